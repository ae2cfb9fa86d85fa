using Pathfinding;
using UnityEngine;

/// <summary>
/// The survivor in the scene for one Character. Each frame it runs the target handler (looting,
/// picking up items, fighting) whose best target has the highest priority, and stands still when
/// none has one. It walks through the pathfinding agent on the same object.
/// </summary>
public class CharacterBehaviour : MonoBehaviour, IDamagable {
    [SerializeField] private WeaponItem startWeapon;
    [SerializeField] private float baseSpeed = 1f;
    [SerializeField] private float speedPerAgility = 0.1f;
    [SerializeField] private float runningSpeedFactor = 1.5f;

    private IAstarAI agent;
    private bool weaponShown;

    public Character Character { get; private set; }

    public Vector3 Position {
        get { return transform.position; }
    }

    /// <summary>
    /// Set by a handler for the current frame only.
    /// </summary>
    public bool IsRunning { get; set; }

    public bool Invincible { get; set; }

    public void AssignCharacter(Character character) {
        this.Character = character;
    }

    private void Awake() {
        this.agent = GetComponent<IAstarAI>();
    }

    /// <summary>
    /// The speed is baseSpeed plus speedPerAgility per agility point, less the armour's speed
    /// reduction, times runningSpeedFactor while running. Example: agility 10, no armour, running
    /// gives (1 + 1) * 1.5 = 3 units per second.
    /// </summary>
    public void MoveTowards(Vector3 target) {
        var stats = this.Character.Stats;
        var speed = this.baseSpeed + stats.Agility * this.speedPerAgility;
        if (stats.ArmorSlot != null) speed -= stats.ArmorSlot.ArmorType.SpeedReduction;
        if (this.IsRunning) speed *= this.runningSpeedFactor;

        this.agent.maxSpeed = speed;
        this.agent.isStopped = false;
        if (this.agent.destination == target) return;

        this.agent.destination = target;
        this.agent.SearchPath();
    }

    /// <summary>
    /// Armour soaks the hit through the stats. The dead character leaves the scene; a wounded one
    /// uses its carried utility once its health is down to half.
    /// </summary>
    public void DealDamage(int damage, IDamageDealer damageDealer) {
        if (this.Invincible) return;

        var stats = this.Character.Stats;
        stats.ApplyDamage(damage, damageDealer);

        if (stats.IsDead) {
            Destroy(this.gameObject);
            return;
        }

        if (stats.UtilitySlot != null && stats.RemainingHealthPercentage <= 0.5f) stats.UtilitySlot.Use(this);
    }

    private void Update() {
        // Equipped on the first frame, after every Start, so the ammo bar and the weapon sprite
        // already listen. A character that carries a weapon keeps it; others get the start weapon.
        if (!this.weaponShown) {
            this.weaponShown = true;
            var weapon = this.Character.Stats.WeaponItemSlot ?? new WeaponInstance { WeaponType = this.startWeapon };
            if (weapon.WeaponType != null) weapon.Equip(this);
        }

        this.IsRunning = false;

        AbstractTargetHandler chosenHandler = null;
        float highestPriority = 0;
        foreach (var handler in GetComponents<AbstractTargetHandler>()) {
            if (!handler.enabled) continue;

            var priority = handler.FindBestTarget();
            if (priority <= highestPriority) continue;

            highestPriority = priority;
            chosenHandler = handler;
        }

        if (chosenHandler == null) this.agent.isStopped = true;
        else chosenHandler.HandleBestTarget();
    }
}
