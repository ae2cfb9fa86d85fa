/*
 * Holds a character's attributes, health, stamina and equipment slots, and reports changes through
 * events. Attribute setters fire StatsChanged only when the value really changes, health and
 * stamina are capped at their maximums, and ApplyDamage passes a hit through the armor slot before
 * it lowers health. Handlers react to these events, so the order of the assignments in ApplyDamage
 * decides what they see.
 */
using System;

public class CharacterStats  {
    private int agility;
    private ArmorInstance armorItemSlot;
    private int currentStamina;

    private int luck;
    private int maxHealth;
    private float currentHealth;
    private int maxStamina;
    private int perception;
    private int strength;
    private WeaponInstance weaponItemSlot;

    public CharacterStats(int maxHealth, int maxStamina, int perception, int strength, int agility, int luck) {
        this.maxHealth = maxHealth;
        this.maxStamina = maxStamina;
        this.perception = perception;
        this.strength = strength;
        this.agility = agility;
        this.luck = luck;
        
        // Assigned through the properties so the caps apply; no handlers can be attached yet, so
        // no event reaches anyone.
        CurrentHealth = maxHealth;
        CurrentStamina = maxStamina;
    }

    public int MaxHealth {
        get { return this.maxHealth; }
        set {
            if (maxHealth == value) return;

            this.maxHealth = value;
            this.fireStatsChanged();
        }
    }

    public int MaxStamina {
        get { return this.maxStamina; }
        set {
            if (maxStamina == value) return;

            this.maxStamina = value;
            this.fireStatsChanged();
        }
    }

    public int Perception {
        get { return this.perception; }
        set {
            if (perception == value) return;

            this.perception = value;
            this.fireStatsChanged();
        }
    }

    public int Strength {
        get { return this.strength; }
        set {
            if (strength == value) return;

            this.strength = value;
            this.fireStatsChanged();
        }
    }

    public int Agility {
        get { return this.agility; }
        set {
            if (agility == value) return;

            this.agility = value;
            this.fireStatsChanged();
        }
    }

    public int Luck {
        get { return this.luck; }
        set {
            if (luck == value) return;

            this.luck = value;
            this.fireStatsChanged();
        }
    }

    /// <summary>
    /// There is no lower bound, so health can go negative. HealthChanged fires on every set, even
    /// when the value does not change.
    /// </summary>
    public float CurrentHealth {
        get { return this.currentHealth; }
        set {
            currentHealth = value;
            if (this.currentHealth > this.maxHealth) currentHealth = this.maxHealth;
            if (HealthChanged != null) HealthChanged();
        }
    }

    /// <summary>
    /// The equality test uses the raw value. Setting 11 when the max is 10 and the current value is
    /// 10 clamps back to 10 and still raises StaminaChanged.
    /// </summary>
    public int CurrentStamina {
        get { return this.currentStamina; }
        set {
            if (currentStamina == value) return;
            currentStamina = value;
            if (this.currentStamina > this.maxStamina) currentStamina = this.maxStamina;
            if (StaminaChanged != null) StaminaChanged(this.currentStamina);
        }
    }

    /// <summary>
    /// A non-null value raises WeaponEquipped when that event has handlers; every other case, null
    /// included, raises WeaponDropped when it has handlers.
    /// </summary>
    public WeaponInstance WeaponItemSlot {
        get { return weaponItemSlot; }
        set {
            this.weaponItemSlot = value;

            if (WeaponEquipped != null && value != null) WeaponEquipped(this.weaponItemSlot);
            else if (WeaponDropped != null) WeaponDropped();
        }
    }

    /// <summary>
    /// Raises ArmorEquipped on every assignment, null included, which is how ApplyDamage reports
    /// armor that has worn out.
    /// </summary>
    public ArmorInstance ArmorSlot {
        get { return this.armorItemSlot; }
        set {
            this.armorItemSlot = value;

            if (ArmorEquipped != null)
                ArmorEquipped(this.armorItemSlot);
        }
    }
    
    public UtilityInstance UtilitySlot { get; set; }

    public bool IsDead {
        get { return this.CurrentHealth <= 0; }
    }

    /// <summary>
    /// A float divided by an int gives a fraction, such as 25 / 100 = 0.25; a MaxHealth of 0 yields
    /// infinity or NaN.
    /// </summary>
    public float RemainingHealthPercentage {
        get { return this.CurrentHealth / this.MaxHealth; }
    }

    public IDamageDealer LastDamageDealer { get; set; }

    public event Action<CharacterStats> StatsChanged;
    public event Action<WeaponInstance> WeaponEquipped;
    public event Action WeaponDropped;
    public event Action<ArmorInstance> ArmorEquipped;
    public event Action HealthChanged;
    public event Action<float> DamageTakenAmount;
    public event Action<int> StaminaChanged;

    private void fireStatsChanged() {
        if (this.StatsChanged != null)
            this.StatsChanged(this);
    }

    /// <summary>
    /// Records the dealer first so handlers of HealthChanged and DamageTakenAmount can read it.
    /// With armor of value 3 and a pool of 4, a hit of 4 removes 1 health, empties the pool and
    /// clears the slot.
    /// </summary>
    public void ApplyDamage(float amount, IDamageDealer damagedealer) {
        this.LastDamageDealer = damagedealer;

        float resultAmount = this.ArmorSlot == null ? amount : this.ArmorSlot.ReduceDamage(amount);

        this.CurrentHealth -= resultAmount;

        if (this.DamageTakenAmount != null)
            this.DamageTakenAmount(resultAmount);

        if (this.ArmorSlot != null) {
            if (this.ArmorSlot.RemainingBlockAmount <= 0)
                this.ArmorSlot = null;
        }
    }
}
