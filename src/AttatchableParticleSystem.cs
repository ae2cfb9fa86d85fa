using UnityEngine;

/// <summary>
/// A particle effect that plays once on a moving object, following it until the effect's duration
/// ends or the object is gone. Expects a ParticleSystem on the same object.
/// </summary>
public class AttatchableParticleSystem : MonoBehaviour {
    private Transform target;

    public void FollowTransform(Transform targetToFollow) {
        this.target = targetToFollow;
        this.transform.position = targetToFollow.position;

        var particles = this.GetComponent<ParticleSystem>();
        particles.Play();
        Destroy(this.gameObject, particles.main.duration);
    }

    private void LateUpdate() {
        if (this.target == null) {
            Destroy(this.gameObject);
            return;
        }

        this.transform.position = this.target.position;
    }
}
