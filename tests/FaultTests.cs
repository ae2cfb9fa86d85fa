using System.Linq;
using System.Reflection;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FaultTests : EngineTest
{
    static CharacterBehaviour Survivor(WeaponItem weapon = null)
    {
        var go = new GameObject("survivor");
        go.AddComponent<AIPath>(); go.AddComponent<CircleCollider2D>(); go.AddComponent<AudioSource>();
        var survivor = go.AddComponent<CharacterBehaviour>();
        Set(survivor, "startWeapon", weapon);
        survivor.AssignCharacter(new Character(new CharacterIdentity(), new CharacterStats(1000, 100, 5, 5, 5, 0)));
        return survivor;
    }

    /// <summary>A group heal gives healPerSecond each second and stops after its duration.</summary>
    [Fact]
    public void GroupHealHealsPerSecondForItsDuration()
    {
        CharacterBehaviour survivor = null; GroupHealSpawner spawner = null;
        EngineHost.RegisterScene("heal", () => {
            survivor = Survivor();
            var prefab = EngineHost.CreatePrefab("heal");
            var heal = prefab.AddComponent<GroupHeal>();
            Set(heal, "duration", 2f); Set(heal, "healPerSecond", 50f); Set(heal, "characterMask", (LayerMask)1);
            spawner = new GameObject("spawner").AddComponent<GroupHealSpawner>();
            spawner.GroupHealPrefab = prefab;
        });
        SceneManager.LoadScene("heal");
        var stats = survivor.Character.Stats;
        stats.CurrentHealth = 10;
        spawner.SpawnGroupHeal(Vector3.zero);

        EngineHost.Run(1);
        Assert.InRange(stats.CurrentHealth, 55, 66);
        EngineHost.Run(3);
        Assert.InRange(stats.CurrentHealth, 105, 116);
    }

    /// <summary>Inaccurate shots stray to both sides of the aim.</summary>
    [Fact]
    public void InaccurateShotsStrayToBothSides()
    {
        CharacterBehaviour survivor = null;
        EngineHost.RegisterScene("shots", () => {
            new GameObject("prestige").AddComponent<PrestigeManager>();
            var bullet = EngineHost.CreatePrefab("bullet");
            bullet.AddComponent<Rigidbody2D>(); bullet.AddComponent<CircleCollider2D>(); bullet.AddComponent<Bullet>();
            var gun = ScriptableObject.CreateInstance<WeaponItem>();
            Set(gun, "range", 20f); Set(gun, "ammoInClip", 10); Set(gun, "bulletPrefab", bullet);
            survivor = Survivor(gun);
            survivor.gameObject.AddComponent<AttackExecuter>();
        });
        SceneManager.LoadScene("shots");
        EngineHost.Frame();

        for (int i = 0; i < 100; i++) survivor.GetComponent<AttackExecuter>().ExecuteRangedAttack(new Vector2(10, 0), 20, 10, 0);
        var field = typeof(AbstractBullet).GetField("direction", BindingFlags.Instance | BindingFlags.NonPublic);
        var sides = Object.FindObjectsOfType<Bullet>().Select(b => ((Vector3)field.GetValue(b)).y).ToArray();
        Assert.Equal(100, sides.Length);
        Assert.Contains(sides, y => y > 0.01f);
        Assert.Contains(sides, y => y < -0.01f);
    }

    /// <summary>The highscore stays the highest score after a poorer game; the badge shows only at or above it.</summary>
    [Fact]
    public void HighscoreStaysTheHighestAndItsBadgeShowsOnlyForANewOne()
    {
        GameScene.Register();
        foreach (var points in new[] { 500L, 200L, 500L })
        {
            SceneManager.LoadScene("Game");
            EngineHost.Frame();
            GameScene.StartButton.onClick.Invoke();
            GameSessionStatsFactory.Instance.AddPoints(points);
            GameScene.Manager.GameOver();
            Assert.Equal(("500", points == 500), (GameScene.HighscoreText.text, GameScene.HighscoreBadge.activeSelf));
        }
    }
}
