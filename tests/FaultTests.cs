/*
 * Checks three game behaviours: a group heal's per-second rate and its duration, the spread of
 * inaccurate ranged shots, and how the highscore and its badge follow several games in a row. Each
 * test builds or loads a scene and then drives it by frames or by seconds through EngineHost. It
 * reads its results from scene objects and game singletons, and the static imports of CombatTests
 * and GameScene supply the helpers that are called without a class name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static CombatTests;
using static GameScene;

public class FaultTests : EngineTest
{
    /// <summary>A group heal gives healPerSecond each second and stops after its duration.</summary>
    [Fact]
    public void GroupHealHealsPerSecondForItsDuration()
    {
        // Both are filled by the scene builder, which runs inside LoadScene, so they are set
        // before the lines below read them.
        CharacterBehaviour survivor = null; GroupHealSpawner spawner = null;
        EngineHost.RegisterScene("heal", () => {
            survivor = Survivor(null, health: 1000);
            var prefab = EngineHost.CreatePrefab("heal");
            var heal = prefab.AddComponent<GroupHeal>();
            // A mask of 1 selects only layer 0.
            Set(heal, "duration", 2f); Set(heal, "healPerSecond", 50f); Set(heal, "characterMask", (LayerMask)1);
            spawner = new GameObject("spawner").AddComponent<GroupHealSpawner>();
            spawner.GroupHealPrefab = prefab;
        });
        SceneManager.LoadScene("heal");
        var stats = survivor.Character.Stats;
        // Health starts at 10, far under the 1000 maximum, so no cap can hide the healing.
        stats.CurrentHealth = 10;
        spawner.SpawnGroupHeal(Vector3.zero);

        // After one second about 50 has been added, 10 + 50 = 60, and the range allows for frame
        // timing.
        EngineHost.Run(1);
        Assert.InRange(stats.CurrentHealth, 55, 66);
        // After three more seconds only the two-second duration counts, 10 + 2 × 50 = 110, so this
        // range shows the heal stopped.
        EngineHost.Run(3);
        Assert.InRange(stats.CurrentHealth, 105, 116);
    }

    /// <summary>Inaccurate shots stray to both sides of the aim.</summary>
    [Fact]
    public void InaccurateShotsStrayToBothSides()
    {
        CharacterBehaviour survivor = null;
        Load(() => survivor = Survivor(Asset<WeaponItem>("range", 20f, "ammoInClip", 10, "bulletPrefab", BulletPrefab<Bullet>())));
        EngineHost.Frame();

        // Every shot aims straight along +x, so any y in a bullet's direction is stray.
        for (int i = 0; i < 100; i++) survivor.GetComponent<AttackExecuter>().ExecuteRangedAttack(new Vector2(10, 0), 20, 10, 0);
        var sides = Object.FindObjectsOfType<Bullet>().Select(b => Get<Vector3>(b, "direction").y).ToArray();
        Assert.Equal(100, sides.Length);
        Assert.Contains(sides, y => y > 0.01f);
        Assert.Contains(sides, y => y < -0.01f);
    }

    /// <summary>The highscore stays the highest score after a poorer game; the badge shows only at or above it.</summary>
    [Fact]
    public void HighscoreStaysTheHighestAndItsBadgeShowsOnlyForANewOne()
    {
        // The scores are 500, then a poorer 200, then an equal 500. The text stays "500"
        // throughout, and the badge shows in the first and third games but not the second.
        foreach (var points in new[] { 500L, 200L, 500L })
        {
            StartGame();
            GameSessionStatsFactory.Instance.AddPoints(points);
            Manager.GameOver();
            Assert.Equal(("500", points == 500), (HighscoreText.text, HighscoreBadge.activeSelf));
        }
    }
}
