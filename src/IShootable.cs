/*
 * Fires one bullet along a direction, ignoring the given colliders.
 */
using UnityEngine;

public interface IShootable {
    void ShootBullet(Collider2D[] ignoreColliders, Vector3 dir, float tspeed, int dam, float lifeT, IDamageDealer damageDealer);
}
