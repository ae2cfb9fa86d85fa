using System.Collections;
using UnityEngine;

/// <summary>
/// Sends the plane over a position and, once it is there, blows up a bomb that damages everything
/// in its radius.
/// </summary>
public class AirstrikeLauncher : MonoBehaviour, IDamageDealer {
    [SerializeField] private PlaneMover planeMover;
    [SerializeField] private Explodable bombPrefab;
    [SerializeField] private float delay = 0.5f;
    [SerializeField] private float radius = 2f;
    [SerializeField] private int damage = 200;

    public void LaunchAirStrike(Vector3 position) {
        this.planeMover.FlyOver(position);
        StartCoroutine(this.dropBomb(position));
    }

    private IEnumerator dropBomb(Vector3 position) {
        yield return new WaitForSeconds(this.delay);

        var bomb = Instantiate(this.bombPrefab, position, Quaternion.identity);
        bomb.Explode(this.radius, this.damage, this);
    }
}
