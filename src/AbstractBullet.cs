/*
 * Base state for projectiles: subclasses fill in direction, speed, damage and lifetime when fired,
 * and moveBullet then sets the cached Rigidbody2D velocity each physics step.
 */
using UnityEngine;

public abstract class AbstractBullet : MonoBehaviour {
    protected int damage;
    protected Vector3 direction;
    protected bool isShot;
    protected float lifeTime;
    protected Rigidbody2D myRigid;
    protected float travelSpeed;

    private void Awake() {
        this.myRigid = this.GetComponent<Rigidbody2D>();
    }

    protected void moveBullet() {
        if (this.isShot)
            this.myRigid.velocity = this.direction * this.travelSpeed;
    }
}
