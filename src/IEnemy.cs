/*
 * An enemy: something damageable that also reports its world position.
 */
using UnityEngine;

public interface IEnemy : IDamagable {
    Vector3 Position { get; }
}
