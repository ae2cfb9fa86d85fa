/*
 * Read-only weapon data, authored as an asset from the Equipment menu. Each serialized field is
 * exposed only through a getter, so the values change only in the editor. WeaponInstance copies
 * AmmoInClip into its own clip count on every equip and on each refill.
 */
using UnityEngine;

/// <summary>
/// Asset data for one weapon type; instances track the clip separately. A range of 0 makes it a
/// melee weapon.
/// </summary>
[CreateAssetMenu(fileName = "Weapon", menuName = "Equipment/Weapon", order = 0)]
public class WeaponItem : ScriptableObject {

    [SerializeField] private Sprite weaponIcon;
    [SerializeField] private float range;
    [SerializeField] private int damage;
    [SerializeField] private int accuracy;
    /// <summary>
    /// Defaults to half a second between attacks when the asset does not set it.
    /// </summary>
    [SerializeField] private float attackDelay = 0.5f;
    /// <summary>
    /// Copied into WeaponInstance.CurrentAmmoInClip, so shots never lower the asset's value.
    /// </summary>
    [SerializeField] private int ammoInClip;
    /// <summary>
    /// Both sounds are VariableSound assets, so each play can draw a different clip, volume and
    /// pitch from their ranges.
    /// </summary>
    [SerializeField] private VariableSound meleeSound;
    [SerializeField] private VariableSound shootSound;
    [SerializeField] private GameObject bulletPrefab;
    [SerializeField] private float bulletSpeed;
    [SerializeField] private float bulletLifeTime;
    [SerializeField] private BulletShell bulletShell;

    public Sprite WeaponIcon {
        get { return this.weaponIcon; }
    }

    public float Range {
        get { return this.range; }
    }

    public int Damage {
        get { return this.damage; }
    }

    /// <summary>
    /// 0 to 100; 100 never strays from the target.
    /// </summary>
    public int Accuracy {
        get { return this.accuracy; }
    }

    /// <summary>
    /// Seconds between two attacks.
    /// </summary>
    public float AttackDelay {
        get { return this.attackDelay; }
    }

    public int AmmoInClip {
        get { return this.ammoInClip; }
    }

    public VariableSound MeleeSound {
        get { return this.meleeSound; }
    }

    public VariableSound ShootSound {
        get { return this.shootSound; }
    }

    public GameObject BulletPrefab {
        get { return this.bulletPrefab; }
    }

    public float BulletSpeed {
        get { return this.bulletSpeed; }
    }

    public float BulletLifeTime {
        get { return this.bulletLifeTime; }
    }

    public BulletShell BulletShell {
        get { return this.bulletShell; }
    }
}
