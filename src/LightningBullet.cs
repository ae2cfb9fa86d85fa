/*
 * Chaining projectile: each hit damages the struck target and turns the bullet toward a random
 * other enemy within JumpRange until numberOfJumps redirects are used, after which it is removed
 * following a delay.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class LightningBullet : AbstractBullet, IShootable {
    [SerializeField] private float JumpRange;
    [SerializeField] private int numberOfJumps;

    private int currentJumps;
    private IDamageDealer damageOrigin;
    private Collider2D[] shooterCollider;

    public void ShootBullet(Collider2D[] ignoreColliders, Vector3 dir, float tspeed, int dam, float lifeT, IDamageDealer damageDealer) {
        // The shooter colliders are kept for filtering rather than passed to IgnoreCollision, so
        // contacts with them still arrive and are skipped below.
        this.shooterCollider = ignoreColliders;

        this.direction = dir;
        this.travelSpeed = tspeed;
        this.damage = dam;
        this.isShot = true;
        this.lifeTime = lifeT;
        this.damageOrigin = damageDealer;
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (this.shooterCollider.Contains(collision.collider)) return;

        var damageableTarget = collision.collider.GetComponent<IDamagable>();
        if (damageableTarget != null)
            damageableTarget.DealDamage(this.damage, this.damageOrigin);

        var colliders = Physics2D.OverlapCircleAll(this.transform.position, this.JumpRange);
        var hitEnemies = colliders
                        .Where(c => !this.shooterCollider.Contains(c))
                        .Select(c => c.GetComponent<IEnemy>())
                        .Where(c => c != null && c != damageableTarget)
                        .ToArray();

        if (hitEnemies.Length > 0) {
            var target = hitEnemies[Random.Range(0, hitEnemies.Length)].Position;
            // The offset is not normalized, so the velocity set in moveBullet grows with distance:
            // a target 2 units away moves the bullet twice as fast as a direction of length 1.
            this.direction = target - this.transform.position;
            this.currentJumps++;
        } else {
            this.direction = this.direction.normalized;
            StartCoroutine(this.delayedDestroy());
        }

        // With numberOfJumps 3, the third redirect schedules removal, but the bullet keeps flying
        // for up to 3 seconds or until its lifetime ends.
        if (this.currentJumps >= this.numberOfJumps) StartCoroutine(this.delayedDestroy());
    }

    private IEnumerator delayedDestroy() {
        yield return new WaitForSeconds(3f);
        Destroy(this.gameObject);
    }

    private void Update() {
        this.lifeTime -= Time.deltaTime;

        if (this.lifeTime <= 0) Destroy(this.gameObject);
    }

    private void FixedUpdate() {
        this.moveBullet();
    }
}
