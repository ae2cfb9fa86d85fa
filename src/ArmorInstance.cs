/*
 * Wraps an ArmorItem with its own block pool, which Equip refills from the item and ReduceDamage
 * drains.
 */
using UnityEngine;

public class ArmorInstance : IEquipable {
    public ArmorItem ArmorType { get; set; }
    public float RemainingBlockAmount { get; private set; }

    public Sprite Icon {
        get { return this.ArmorType.Icon; }
    }

    public void Equip(CharacterBehaviour character) {
        this.RemainingBlockAmount = this.ArmorType.BlockAmount;
        character.Character.Stats.ArmorSlot = this;
    }

    /// <summary>
    /// Only a hit no larger than the pool is reduced. With ArmorValue 3 and a pool of 10, a hit of
    /// 5 returns 2 and leaves 5 in the pool; a later hit of 12 then passes unchanged.
    /// </summary>
    public float ReduceDamage(float inputDamage) {
        float damageToReturn = inputDamage;
        if (RemainingBlockAmount >= inputDamage) {
            damageToReturn = inputDamage - this.ArmorType.ArmorValue;
            if (damageToReturn < 0) damageToReturn = 0;
            RemainingBlockAmount -= Mathf.Clamp(inputDamage, 0, inputDamage);
        }

        return damageToReturn;
    }
}
