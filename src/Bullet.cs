/*
 * Plain projectile: ShootBullet arms it and turns off collisions with the given colliders,
 * FixedUpdate moves it, and it is destroyed on its first collision or when its lifetime runs out.
 */
using UnityEngine;

public class Bullet : AbstractBullet, IShootable {
    private IDamageDealer damageOrigin;

    public void ShootBullet(Collider2D[] ignoreColliders, Vector3 dir, float tspeed, int dam, float lifeT, IDamageDealer damageDealer) {
        var myCol = this.GetComponent<Collider2D>();

        foreach (var col in ignoreColliders) Physics2D.IgnoreCollision(myCol, col);

        this.direction = dir;
        this.travelSpeed = tspeed;
        this.damage = dam;
        this.isShot = true;
        this.lifeTime = lifeT;
        this.damageOrigin = damageDealer;
    }

    /// <summary>
    /// Start runs after the ShootBullet call made right after Instantiate, so direction is already
    /// set; it shifts the bullet 2 back on z and one direction length forward.
    /// </summary>
    private void Start() {
        this.transform.Translate(new Vector3(0, 0, -2));
        this.transform.Translate(this.direction);
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        var target = collision.collider.GetComponent<IDamagable>();
        if (target != null)
            target.DealDamage(this.damage, this.damageOrigin);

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
