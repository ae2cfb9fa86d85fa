/*
 * Checks usables: heal tokens, the HUD toggle that picks a usable, and abilities that act where
 * the player clicks. Use wraps any ability in an EventBasedUsable that costs one heal token,
 * activates it through the UsableManager and then clicks a world position. Every ability therefore
 * goes through the same validator and token path, and TokensText shows what has been spent.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class UsableTests : EngineTest
{
    static void Click(float x, float y) => GameScene.Click(new Vector3(x, y));

    static void Use(IPositionValidator validator, UnityAction<Vector3> ability, float x = 0, float y = 0)
    {
        var onUse = new UnityEvent<Vector3>();
        onUse.AddListener(ability);
        // Token type HealTokens makes every use spend from the counter TokensText shows.
        Object.FindObjectOfType<UsableManager>().ActivateUsable(Add<EventBasedUsable>(null, "requiredAmountOfTokens", 1, "tokenType", HealTokens, "positionValidator", validator, "onUse", onUse));
        Click(x, y);
    }

    static GameObject Prefab(out Animator animator)
    {
        var prefab = EngineHost.CreatePrefab("prefab");
        animator = prefab.AddComponent<Animator>();
        return prefab;
    }

    /// <summary>
    /// Moves a survivor and, only for a health above 0, sets its current health; returns the stats
    /// so later changes can be read.
    /// </summary>
    static CharacterStats Place(CharacterBehaviour c, float x, float y, float health = 0)
    {
        c.transform.position = new Vector3(x, y, 0);
        if (health > 0) c.Character.Stats.CurrentHealth = health;
        return c.Character.Stats;
    }

    /// <summary>The wave's toggle picks Heal; a click heals the weakest wounded survivor in reach and spends a token; refused clicks and a hidden HUD do nothing; the count is kept.</summary>
    [Fact]
    public void AChosenHealHealsTheWeakestWoundedSurvivorInReach()
    {
        // The toggle selector is added to Toggles through StartGame's setup action.
        StartGame(() => Toggles.gameObject.AddComponent<SelectFirstAvailableToggleOnEnable>(), withoutZombies: true, frameAfterStart: true);
        var toggle = Toggles.GetComponentsInChildren<Toggle>().Single();
        Assert.True(toggle.isOn);
        // One addTokens brings the count to 3.
        HealBundle.addTokens();
        Assert.Equal("3", TokensText.text);
        var s = Object.FindObjectsOfType<CharacterBehaviour>();
        Place(s[0], -5, 3);
        // A survivor with no wound under the click is not healed, and no token is spent.
        Click(-5, 3);
        Assert.Equal("3", TokensText.text);

        var weak = Place(s[0], -5, 3, 20); var hurt = Place(s[1], -4, 3, 60); var far = Place(s[2], 5, -3, 10);
        // Click at (-4.5, 3) with weak (20) and hurt (60) both in reach: only weak is healed, by
        // 50 to 70, and the far one at (5, -3) is untouched.
        Click(-4.5f, 3);
        Assert.Equal(new[] { 70f, 60f, 10f }, new[] { weak.CurrentHealth, hurt.CurrentHealth, far.CurrentHealth });
        Assert.Equal("2", TokensText.text);

        // While the upgrade screen is shown, a click heals no one.
        UI.ShowUpgradeScreen();
        EngineHost.Run(1);
        Place(s[1], -4, 3);
        Click(-4, 3);
        Assert.Equal(60f, hurt.CurrentHealth);
        UI.ShowHud();
        EngineHost.Frame();
        // Back on the HUD the toggle is still on, and hurt at 60 ends at 100.
        Assert.True(toggle.isOn);
        Place(s[1], -4, 3);
        Click(-4, 3);
        Assert.Equal(100f, hurt.CurrentHealth);
        Assert.Equal("1", TokensText.text);
        // A new wave keeps the toggle on.
        Manager.StartNextWave();
        EngineHost.Frame();
        Assert.True(Toggles.GetComponentsInChildren<Toggle>().Single().isOn);

        EngineHost.Reset();
        Restart();
        StartGame(withoutZombies: true, frameAfterStart: true);
        // The count of 1 comes back from the save.
        Assert.Equal("1", TokensText.text);
    }

    /// <summary>Invincibility goes to a survivor in reach and blocks damage, the mega heal heals all for its time, a medkit drops, the slow gas stops the zombies, the airstrike and the nuke kill them.</summary>
    [Fact]
    public void AbilitiesDoWhatTheySayWhereTheyAreUsed()
    {
        StartGame(withoutZombies: true, frameAfterStart: true);
        HealBundle.addTokens();
        HealBundle.addTokens();
        var s = Object.FindObjectsOfType<CharacterBehaviour>();
        var shield = Add<InvincibilityMaker>(null, "invincibilityPrefab", Add<Invincibility>(EngineHost.CreatePrefab("shield")).gameObject);
        // A click at (9.4, 5.2) gives no shield; the next, on s[0] at (6, -1), does.
        Use(shield, shield.GiveInvincibilityAtPosition, 9.4f, 5.2f);
        Place(s[0], 6, -1, 90);
        Use(shield, shield.GiveInvincibilityAtPosition, 6, -1);
        EngineHost.Frame();
        // Health stays at 90 after 50 damage: the shield took the hit.
        s[0].DealDamage(50, s[1].Character);
        Assert.Equal(90f, s[0].Character.Stats.CurrentHealth);

        var effect = new GameObject("effect");
        var healer = Add<MegaHealer>(null, "duration", 1.5f, "healAmountPerSecond", 20, "representaion", Add<MegaHealRepresentation>(null, "megaHeal", effect));
        foreach (var c in s) c.Character.Stats.CurrentHealth = 10;
        Use(null, _ => healer.Heal());
        Assert.True(effect.activeSelf);
        // After 3 s the effect is off again and every survivor has gone from 10 to 50.
        EngineHost.Run(3);
        Assert.False(effect.activeSelf);
        Assert.All(s, c => Assert.Equal(50f, c.Character.Stats.CurrentHealth));

        var medkit = ScriptableObject.CreateInstance<UtilityItem>();
        var drop = Add<MediKitSpawner>(null, "ContainerPrefab", Add<ItemContainer>(EngineHost.CreatePrefab("box")).gameObject, "mediItem", medkit, "planeMover", Add<PlaneMover>(null));
        Use(null, drop.SpawnContainer, 3, -3);
        EngineHost.Run(0.6f);
        var box = Object.FindObjectOfType<ItemContainer>();
        // The box lands at the click and holds a utility of the medkit type.
        Assert.Equal((new Vector3(3, -3, 0), medkit), (box.transform.position, ((UtilityInstance)box.ContainedItem).UtilityType));

        // Adds a shake preset named LargeExplosion to the main camera.
        Camera.main.gameObject.AddComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake>().ShakePresets.Add(new() { Name = "LargeExplosion" });
        var zombie = PlaceZombie(new Vector3(9, -5, 0));
        PlaceZombie(new Vector3(-9, 5, 0)); PlaceZombie(new Vector3(9, 5, 0));
        // freezeDuration 2: the zombie has not moved at 1.9 s and has moved more than 0.5 by 4.9
        // s.
        Add<SlowGas>(Prefab(out var gasAnimator), "gasAnimator", gasAnimator, "freezeDuration", 2f);
        Use(null, Add<SingleUsablePrefabSpawner>(null, "prefabToSpawn", gasAnimator.gameObject).SpawnPrefab);
        EngineHost.Frame();
        var at = zombie.transform.position;
        EngineHost.Run(1.9f);
        Assert.Equal(at, zombie.transform.position);
        EngineHost.Run(3);
        Assert.True(Vector3.Distance(at, zombie.transform.position) > 0.5f);

        // A layermask of -1 matches every layer.
        var bomb = Add<Explodable>(EngineHost.CreatePrefab("bomb"), "explosion", EngineHost.CreatePrefab("explosion"), "layermask", (LayerMask)(-1));
        var launcher = Add<AirstrikeLauncher>(null, "planeMover", Add<PlaneMover>(null), "bombPrefab", bomb);
        // numberOfEnemies 2: two of the three zombies die within 2 s.
        var strike = Add<UltimateAirstrike>(null, "launcher", launcher, "duration", 1f, "numberOfEnemies", 2);
        Use(null, _ => strike.LaunchUltimateAirstrike());
        EngineHost.Run(2);
        Assert.Equal(2, GameSessionStatsFactory.Instance.Kills);
        var last = Object.FindObjectOfType<StupidEnemy>();
        // The last zombie is moved to (60, 60) and stopped; the nuke still has to kill it.
        last.transform.position = new Vector3(60, 60, 0);
        last.StopMoving(10);

        var warning = ScriptableObject.CreateInstance<VariableSound>();
        warning.Clips = new[] { AudioClip.Create("siren", 100, 1, 1000, false) };
        Add<Nuke>(Prefab(out var nukeAnimator), "nukeAnimator", nukeAnimator, "warningSound", warning);
        Use(null, Add<SingleUsablePrefabSpawner>(null, "prefabToSpawn", nukeAnimator.gameObject).SpawnPrefab);
        // No kill at 1.2 s; by 1.6 s the third zombie is dead.
        EngineHost.Run(1.2f);
        Assert.Equal(2, GameSessionStatsFactory.Instance.Kills);
        EngineHost.Run(0.4f);
        Assert.Equal(3, GameSessionStatsFactory.Instance.Kills);
        Assert.Equal("0", TokensText.text);
    }
}
