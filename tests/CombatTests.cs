/*
 * Runs combat end to end in scenes built in code, with survivors at the origin and zombies placed
 * on the x axis, so a zombie's x is its distance. The internal helpers create the scene with a
 * PrestigeManager, bullet prefabs, weapon assets and armed survivors. Weapon and Survivor are
 * internal so that other tests in the assembly can reuse them. Each test runs game time with
 * EngineHost and then checks kills, health, ammo, sprites or the multiplier value.
 */
using System;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class CombatTests : EngineTest
{
    internal static void Load(Action build)
    {
        // The PrestigeManager is created ahead of the objects that build adds.
        EngineHost.RegisterScene("combat", () => { new GameObject("prestige").AddComponent<PrestigeManager>(); build(); });
        SceneManager.LoadScene("combat");
    }

    internal static GameObject BulletPrefab<T>() where T : AbstractBullet
    {
        // The prefab is named after the bullet type, for example Bullet or LightningBullet.
        var prefab = EngineHost.CreatePrefab(typeof(T).Name);
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<CircleCollider2D>().radius = 0.1f;
        prefab.AddComponent<T>();
        return prefab;
    }

    /// <summary>
    /// Every weapon has accuracy 100, a speed of 10 and a 2 second life, so a bullet can fly 20
    /// units, far past any range used here. A weapon with range 0 and no bullet serves as the melee
    /// bat below.
    /// </summary>
    internal static WeaponItem Weapon(float range, int damage, int clip, GameObject bullet = null) =>
        Asset<WeaponItem>("range", range, "damage", damage, "accuracy", 100, "ammoInClip", clip, "bulletPrefab", bullet, "bulletSpeed", 10f, "bulletLifeTime", 2f,
            "weaponIcon", Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));

    /// <summary>
    /// health goes in as the first CharacterStats value; armour is equipped only when it is given.
    /// </summary>
    internal static CharacterBehaviour Survivor(WeaponItem weapon, ArmorItem armour = null, int health = 100)
    {
        var go = new GameObject("survivor");
        go.AddComponent<AIPath>(); go.AddComponent<CircleCollider2D>(); go.AddComponent<AudioSource>();
        var survivor = go.AddComponent<CharacterBehaviour>();
        Set(survivor, "startWeapon", weapon);
        survivor.AssignCharacter(new Character(new CharacterIdentity { FirstName = "Ann" }, new CharacterStats(health, 100, 5, 5, 5, 0)));
        if (armour != null) new ArmorInstance { ArmorType = armour }.Equip(survivor);
        go.AddComponent<AttackExecuter>(); go.AddComponent<EnemyAttackBehaviour>();
        return survivor;
    }

    /// <summary>
    /// Tests pass speed 0 for zombies that must stay at their x, and layer 8 for one that an
    /// explosion mask should leave out.
    /// </summary>
    static StupidEnemy Zombie(float x, int health, float speed = 1, int layer = 0)
    {
        var go = new GameObject("zombie") { layer = layer };
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<AIPath>().maxSpeed = speed;
        go.AddComponent<CircleCollider2D>();
        var zombie = go.AddComponent<StupidEnemy>();
        Set(zombie, "health", health);
        return zombie;
    }

    /// <summary>A survivor shoots the zombie in reach dead, leaves the one out of reach, and the ammo bar and weapon sprite follow.</summary>
    [Fact]
    public void SurvivorsShootZombiesInReachDead()
    {
        CharacterBehaviour survivor = null; StupidEnemy near = null, far = null; Image fill = null, bar = null; SpriteRenderer sprite = null; WeaponItem pistol = null;
        Load(() => {
            // Range 4 and damage 50 against 100 health: near at x 3 is in reach and needs two
            // hits, while far at x -10 is out of reach.
            survivor = Survivor(pistol = Weapon(4, 50, 3, BulletPrefab<Bullet>()));
            var ammo = survivor.gameObject.AddComponent<AmmoRepresentation>();
            Set(ammo, "ammoFill", fill = Child<Image>(survivor)); Set(ammo, "ammoImage", bar = Child<Image>(survivor));
            Set(survivor.gameObject.AddComponent<InventoryIngameRepresentation>(), "weaponRenderer", sprite = Child<SpriteRenderer>(survivor));
            // The ammo bar starts hidden, so the assert below shows that firing turned it on.
            bar.gameObject.SetActive(false);
            near = Zombie(3, 100);
            far = Zombie(-10, 100, 0);
        });
        EngineHost.Run(1.5f);

        Assert.True(near == null && far != null);
        Assert.Equal(1, GameSessionStatsFactory.Instance.Kills);
        var weapon = survivor.Character.Stats.WeaponItemSlot;
        Assert.InRange(weapon.CurrentAmmoInClip, 1, 2);
        // The fill is the rounds left over the clip of 3, for example 1/3 with one round left.
        Assert.Equal(weapon.CurrentAmmoInClip / 3f, fill.fillAmount);
        Assert.True(bar.gameObject.activeSelf);
        Assert.Same(pistol.WeaponIcon, sprite.sprite);
        // No zombie reached the survivor, so its health stays at 100.
        Assert.Equal(100, survivor.Character.Stats.CurrentHealth);
    }

    /// <summary>A zombie's hits are soaked by armour until its block is used up, then wound and kill the survivor, who strikes back in melee.</summary>
    [Fact]
    public void ZombiesWoundThroughArmourAndKillSurvivorsWhoStrikeBack()
    {
        CharacterBehaviour survivor = null; StupidEnemy zombie = null; SpriteRenderer swing = null; WeaponItem bat = null;
        Load(() => {
            survivor = Survivor(bat = Weapon(0, 10, 0), Asset<ArmorItem>("armorValue", 5, "blockAmount", 20));
            Set(Child<MeleeAttackRepresentation>(survivor), "swingRenderer", swing = Child<SpriteRenderer>(survivor));
            // At half a unit, with speed 0 and 1000 health, the zombie stays in melee reach and
            // outlives the survivor.
            zombie = Zombie(0.5f, 1000, 0);
        });
        EngineHost.Run(2.5f);

        var stats = survivor.Character.Stats;
        Assert.Equal(80, stats.CurrentHealth);
        Assert.Null(stats.ArmorSlot);
        // Losing 40 to 100 of its 1000 health to 10-damage swings means 4 to 10 melee hits in 2.5
        // seconds.
        Assert.InRange(Get<int>(zombie, "health"), 900, 960);
        Assert.Same(bat.WeaponIcon, swing.sprite);
        // Nine more seconds let the zombie finish off the survivor.
        EngineHost.Run(9);
        Assert.True(survivor == null && zombie != null);
    }

    /// <summary>A lightning bullet kills the zombie it hits and jumps on to kill one out of the shooter's reach.</summary>
    [Fact]
    public void LightningJumpsFromTheHitZombieToTheNext()
    {
        Load(() => {
            var bolt = BulletPrefab<LightningBullet>();
            // With JumpRange 3 the bolt can go from the zombie at 2.5 to the one at 5, 2.5
            // further. That zombie lies beyond the weapon's range of 3.
            Set(bolt.GetComponent<LightningBullet>(), "JumpRange", 3f); Set(bolt.GetComponent<LightningBullet>(), "numberOfJumps", 2);
            Survivor(Weapon(3, 20, 5, bolt));
            // Each zombie has 20 health against the weapon's 20 damage, so a single hit kills each
            // one.
            Zombie(2.5f, 20, 0); Zombie(5, 20, 0);
        });
        EngineHost.Run(1);

        Assert.Equal(2, GameSessionStatsFactory.Instance.Kills);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<StupidEnemy>());
    }

    /// <summary>An explosion hurts what is in its radius and layer mask only, shows its effect and is gone.</summary>
    [Fact]
    public void ExplosionsHurtOnlyWhatIsInTheirRadiusAndMask()
    {
        Explodable bomb = null; StupidEnemy near = null, masked = null, far = null;
        Load(() => {
            bomb = new GameObject("bomb").AddComponent<Explodable>();
            var fire = EngineHost.CreatePrefab("fire");
            fire.AddComponent<SpriteRenderer>();
            // Mask value 1 covers layer 0 only, so the zombie on layer 8 is spared even at 0.5.
            Set(bomb, "explosion", fire); Set(bomb, "layermask", (LayerMask)1);
            near = Zombie(1, 50, 0); masked = Zombie(0.5f, 50, 0, 8); far = Zombie(3, 50, 0);
        });
        EngineHost.Frame();
        // Each zombie has 50 health. With 2 and 60 passed, the zombie at 1 must die and the one at
        // 3 must be left.
        bomb.Explode(2, 60, null);
        EngineHost.Frame();

        Assert.True(near == null && masked != null && far != null && bomb == null);
        Assert.Equal(1, GameSessionStatsFactory.Instance.Kills);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>());
    }

    /// <summary>
    /// Two increases 0.6 s apart take the value from 1 to 3. No reset has come 0.6 s after the
    /// second increase. By 1.2 s after it, MultiplierReset has reported 3 and the value is back to
    /// 1.
    /// </summary>
    [Fact]
    public void MultiplierClimbsWithEachIncreaseAndDropsBackAfterItsCoolDown()
    {
        var multiplier = new GameObject("multiplier").AddComponent<Multiplier>();
        float reached = 0;
        // reached stays 0 until a reset reports the value it dropped from.
        multiplier.MultiplierReset += v => reached = v;
        multiplier.increaseMultiplier();
        EngineHost.Run(0.6f);
        multiplier.increaseMultiplier();
        EngineHost.Run(0.6f);
        Assert.Equal((3f, 0f), (multiplier.Value, reached));
        EngineHost.Run(0.6f);
        Assert.Equal((1f, 3f), (multiplier.Value, reached));
    }
}
