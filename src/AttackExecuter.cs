/*
 * Carries out a character's melee and ranged attacks: each spends one stamina, runs damage through
 * crit, multiplier and prestige scaling, and plays the weapon's sound. Melee hits every IEnemy in
 * a circle; ranged spawns the weapon's bullet toward a jittered target and hands it the colliders
 * gathered in OnEnable. Start must first cache the character, audio source and melee
 * representation.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AttackExecuter : MonoBehaviour {
    private AudioSource audioSource;
    private Collider2D[] ignoreColliders;
    private MeleeAttackRepresentation mAttack;
    private Character myCharacter;

    [SerializeField] private LayerMask shootIgnoreLayer;
    private int damageMultiplier = 1;

    public int DamageMultiplier
    {
        get { return damageMultiplier; }
        set { damageMultiplier = value; }
    }

    private void Start() {
        this.audioSource = this.GetComponent<AudioSource>();
        this.myCharacter = this.GetComponent<CharacterBehaviour>().Character;
        this.mAttack = this.GetComponentInChildren<MeleeAttackRepresentation>();
    }

    /// <summary>
    /// Takes a snapshot of this object's collider plus those of every CharacterBehaviour present
    /// when the component is enabled, so bullets fired later skip all of them.
    /// </summary>
    private void OnEnable() {
        List<Collider2D> colList = new List<Collider2D>() {
            this.GetComponent<Collider2D>()
        };

        IEnumerable<Collider2D> bulletIgnoreCollision = FindObjectsOfType<CharacterBehaviour>().Select(c => c.GetComponent<Collider2D>());
        colList.AddRange(bulletIgnoreCollision);

        this.ignoreColliders = colList.ToArray();
    }

    public void SetupMeleeAttack() {
        this.mAttack.Setup(this.myCharacter);
    }

    public void ExecuteMeleeAttack(float range, int damage) {
        this.myCharacter.Stats.CurrentStamina -=1;

        // Stamina is spent before this check, so the attack that brings it to 0 is already halved;
        // integer division turns 7 into 3.
        if (myCharacter.Stats.CurrentStamina <= 0)
        {
            damage /= 2;
        }

        // Every collider in range is checked, with one DealDamage per collider that carries an
        // IEnemy.
        var hitObjects = Physics2D.OverlapCircleAll(this.transform.position, range);
        var hitEnemies = hitObjects.Select(c => c.GetComponent<IEnemy>()).Where(c => c != null).ToArray();
        this.mAttack.TrigerMeleeAttack();

        damage = calculatedDamage(damage);


        foreach (var enemy in hitEnemies) enemy.DealDamage(damage, this.myCharacter);

        playVariableSound(this.myCharacter.Stats.WeaponItemSlot.WeaponType.MeleeSound);
    }

    private void playVariableSound(VariableSound varSound)
    {
        if (varSound == null) return;

        var randomSound = varSound.GetNewSound();
        if (randomSound.clip == null) return;

        this.audioSource.clip = randomSound.clip;
        this.audioSource.pitch = randomSound.pitch;
        this.audioSource.volume = randomSound.volume * 0.2f;
        this.audioSource.loop = false;
        this.audioSource.Play();
    }

    /// <summary>
    /// Doubles damage when a roll of 0 to 99 is at most Luck / 10 with integer division: Luck 50
    /// gives rolls 0 to 5, a 6% chance, and Luck 0 still crits on a roll of 0.
    /// </summary>
    int checkCrit(int damage) {
        int critChance = this.myCharacter.Stats.Luck;
        int rng = Random.Range(0, 100);

        if(rng > critChance / 10) {
            return damage;
        }
        else {
            damage *= 2;
            return damage;
        }        
    }

    public void ExecuteRangedAttack(Vector2 targetPosition, float range, int damage, int accuracy) {
		this.myCharacter.Stats.CurrentStamina -= 1;

		if (myCharacter.Stats.CurrentStamina <= 0)
		{
			// Exhausted stamina halves accuracy with integer division, so 75 becomes 37 and the
			// spread below widens.
			accuracy /= 2;
		}

		// The float overload strays to either side. The offset is at most 1 unit when accuracy is 0.
		var dir = Random.Range(-1f, 1f);
        // One random value shifts both x and y, so misses fall along a diagonal; accuracy 80 gives
        // an offset of up to 0.2 on each axis.
        var norm = (100 - accuracy) / 100f;

        targetPosition.x += norm * dir;
        targetPosition.y += norm * dir;

        damage = calculatedDamage(damage);


        var direction = (targetPosition - (Vector2)this.transform.position).normalized;
        var weapon = this.myCharacter.Stats.WeaponItemSlot.WeaponType;
        var bullet = Instantiate(weapon.BulletPrefab, this.transform.position, this.transform.rotation);
        bullet.GetComponent<IShootable>()
            .ShootBullet(this.ignoreColliders, direction,
                         weapon.BulletSpeed, damage,
                         weapon.BulletLifeTime, this.myCharacter);

        if (weapon.BulletShell != null)
        {
            var shell = Instantiate(weapon.BulletShell, this.transform.position, Quaternion.identity);
            // Vector2.Angle is unsigned, from 0 to 180, so the shell gets a 20-degree band that
            // ends at that angle.
            var angle = Vector2.Angle(direction, Vector2.left);
            var secondAngle = angle - 20;
            shell.maxAngle = Mathf.Max(angle, secondAngle);
            shell.minAngle = Mathf.Min(angle, secondAngle);
            shell.Explode(1f);
        }

        playVariableSound(this.myCharacter.Stats.WeaponItemSlot.WeaponType.ShootSound);

    }

    int calculatedDamage(int damage)
    {
        damage = checkCrit(damage);
        damage *= DamageMultiplier;
        damage = PrestigeBasedDamageMultiplierFactory.Instance.IncreaseDamage(damage);
        return damage;
    }
}
