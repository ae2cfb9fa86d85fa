using UnityEngine;

/// <summary>
/// A spent casing, thrown out at a random angle between minAngle and maxAngle (degrees from the
/// left, turning upwards) and removed after its life time. Expects a Rigidbody2D on the same object.
/// </summary>
public class BulletShell : MonoBehaviour {
    public float maxAngle;
    public float minAngle;

    [SerializeField] private float lifeTime = 1f;

    public void Explode(float force) {
        var angle = Random.Range(minAngle, maxAngle) * Mathf.Deg2Rad;
        this.GetComponent<Rigidbody2D>().velocity = new Vector2(-Mathf.Cos(angle), Mathf.Sin(angle)) * force;
        Destroy(this.gameObject, this.lifeTime);
    }
}
