/*
 * Spawns an effect, deals damage to every IDamagable collider within a radius on the set layers,
 * plays a sound and destroys its own GameObject.
 */
using UnityEngine;
using System.Linq;

public class Explodable : MonoBehaviour {
    [SerializeField] protected AudioSource audioSource;
    [SerializeField] protected int damage;
    [SerializeField] protected float explosionRadius = 2;
    [SerializeField] protected GameObject explosion;
    [SerializeField] protected VariableSound variableSound;
    [SerializeField] LayerMask layermask;

    public virtual void Explode(float rad, int damage, IDamageDealer damageDealer) {
        // The arguments overwrite the serialized damage and radius, so the inspector values have
        // no effect whenever this is called.
        this.damage = damage;
        this.explosionRadius = rad;

        Instantiate(this.explosion, transform.position, transform.rotation);

        var hitObjects = Physics2D.OverlapCircleAll(this.transform.position, this.explosionRadius, layermask);
        var damageableObjects = hitObjects.Select(c => c.GetComponent<IDamagable>()).Where(t => t != null).ToArray();

        foreach (var obj in damageableObjects)
            obj.DealDamage(this.damage, damageDealer);

        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(variableSound, transform.position);

        Destroy(this.gameObject);
    }
}
