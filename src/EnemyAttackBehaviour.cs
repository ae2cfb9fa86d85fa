using UnityEngine;

/// <summary>
/// Attacks the nearest zombie within the weapon's range: melee for weapons of range 0, otherwise a
/// shot that uses one round of the clip. Needs an AttackExecuter on the same object.
/// </summary>
public class EnemyAttackBehaviour : AbstractTargetHandler<StupidEnemy> {
    [SerializeField] private float meleeRange = 1f;
    [SerializeField] private float reloadDuration = 1.5f;

    AttackExecuter attackExecuter;
    float nextAttackTime;

    protected override float GetPriorityImpl(StupidEnemy target) {
        // Fighting (3 to 4) comes before picking up items (2 to 3) and looting (1 to 2).
        return 3f + nearnessScore(target);
    }

    protected override void HandleImpl(StupidEnemy target) {
        // The character stands still while it fights.
        CharacterResponsibleFor.MoveTowards(CharacterResponsibleFor.Position);
        if (Time.time < nextAttackTime) return;

        var weapon = CharacterResponsibleFor.Character.Stats.WeaponItemSlot;
        var weaponType = weapon.WeaponType;
        if (weaponType.Range == 0) {
            attackExecuter.SetupMeleeAttack();
            attackExecuter.ExecuteMeleeAttack(meleeRange, weaponType.Damage);
            nextAttackTime = Time.time + weaponType.AttackDelay;
            return;
        }

        attackExecuter.ExecuteRangedAttack(target.Position, weaponType.Range, weaponType.Damage, weaponType.Accuracy);
        weapon.UseRound();
        // Emptying the clip costs the reload time before the next shot.
        nextAttackTime = Time.time + (weapon.CurrentAmmoInClip == 0 ? reloadDuration : weaponType.AttackDelay);
    }

    protected override bool IsValidTargetImpl(StupidEnemy target) {
        var weapon = CharacterResponsibleFor.Character.Stats.WeaponItemSlot;
        if (weapon == null) return false;

        var range = weapon.WeaponType.Range == 0 ? meleeRange : weapon.WeaponType.Range;
        return Vector2.Distance(target.Position, CharacterResponsibleFor.Position) <= range;
    }

    protected override void doOnEnable() {
        attackExecuter = GetComponent<AttackExecuter>();
    }
}
