using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZENRIVAN.Games.RA.Game.CrateSystem;
using ZENRIVAN.Games.RA.Game.RewardSystem;
using static GameScene;
using static RewardTests;

public class CrateTests : EngineTest
{
    readonly LootCrateType wood = Crate("wood", 1, false, 5), steel = Crate("steel", 3600, true, 20);
    readonly LootCrateManager crates = Asset<LootCrateManager>();
    readonly CrateRewardType crateReward;
    readonly LevelUpCratesBuilder levelUps;
    LootCrateWorldObject onMap;

    static float Parts => GameBalance.Instance.PartsBalance.Amount;
    static float Crowbars => GameBalance.Instance.CrowbarBalance.Amount;

    static LootCrateType Crate(string id, long seconds, bool crowbar, float parts) => Asset<LootCrateType>("uniqueId", id, "openDurationInSeconds", seconds, "crowbarOpenable", crowbar,
        "styleDefinition", Asset<LootCrateStyleDefinition>(), "bundleDefinition", Asset<RewardBundleDefinition>("numOfRewards", 1, "forceAll", true, "_weightedRewards", new[] { Entry(Asset<PartsRewardType>(), parts) }));

    public CrateTests()
    {
        var progression = Asset<LootCrateProgression>("steps", new[] { new LootCrateProgression.ProgressionStep { FromWave = 1, CrateType = wood }, new LootCrateProgression.ProgressionStep { FromWave = 3, CrateType = steel } });
        crateReward = Asset<CrateRewardType>("crateManager", crates);
        levelUps = Asset<LevelUpCratesBuilder>("crateProgression", progression, "crateReward", crateReward, "crowbarReward", Asset<CrowbarRewardType>(), "partsReward", Asset<PartsRewardType>(),
            "levelOverrides", new LevelUpCratesBuilder.LevelOverride[0]);
        Set(crates, "crateTypeResolvers", new ScriptableObject[] { progression, levelUps });
        EngineHost.RegisterScene("crates", () =>
        {
            BuildDisplay();
            new GameObject("Prestige").AddComponent<PrestigeManager>();
            var go = new GameObject("Crate");
            onMap = Set(Set(go.AddComponent<LootCrateWorldObject>(), "crateManager", crates), "crateRenderer", go.AddComponent<SpriteRenderer>());
        });
        SceneManager.LoadScene("crates");
        EngineHost.Frame();
    }

    // A crate looted on the map unlocks after its time and opens once; a level-up crate opens at once; a crowbar opens a rewarded one.
    [Fact]
    public void ACrateUnlocksInItsTimeAndOpensOnce()
    {
        onMap.Setup(wood);
        onMap.Loot();
        var crate = crates.Crates.Single();
        Assert.True(crate.IsLocked);
        Assert.False(crates.Open(crate));
        crate.StartUnlock();
        Assert.True(crate.IsUnlocking);
        Assert.False(crates.Open(crate));
        Thread.Sleep(1100);
        Assert.True(crates.Open(crate));
        Assert.False(crates.Open(crate));
        Assert.Empty(crates.Crates);
        Assert.Equal(5, Parts);

        crates.AddCrate(new LootCrateInstance(levelUps.CrateForLevel(7)), false);
        Assert.True(crates.Open(crates.Crates.Single()));
        Assert.Equal(5 + 11, Parts);

        new RewardBundle(new[] { new Reward(new RewardDefinition { RewardType = crateReward, Arguments = { Amount = 1, ObjectArg = steel } }) }).Redeem();
        crates.AddCrate(new LootCrateInstance(wood), false);
        var (rewarded, plain) = (crates.Crates[0], crates.Crates[1]);
        Assert.True(rewarded.IsLocked);
        Assert.False(crates.OpenWithCrowbar(rewarded));
        GameBalance.Instance.CrowbarBalance.AddAmount(1);
        Assert.False(crates.OpenWithCrowbar(plain));
        Assert.True(crates.OpenWithCrowbar(rewarded));
        Assert.Equal(new[] { 0f, 16f + 20f }, new[] { Crowbars, Parts });
        Assert.Same(plain, crates.Crates.Single());
    }

    // Crates are kept in the save by type id across a restart, level-up ones through their builder, unknown types dropped.
    [Fact]
    public void CratesAreKeptInTheSaveAcrossARestart()
    {
        crates.AddCrate(new LootCrateInstance(steel), true);
        crates.AddCrate(new LootCrateInstance(levelUps.CrateForLevel(10)), false);
        crates.AddCrate(new LootCrateInstance(Crate("retired", 60, false, 1)), false);

        Restart();
        Set(crates, "crates", null);
        Assert.Equal(new[] { "steel", "lvlup-10" }, crates.Crates.Select(c => c.CrateType.UniqueId));
        Assert.InRange(crates.Crates[0].RemainingSeconds, 3590, 3600);
        Assert.True(crates.Open(crates.Crates[1]));
        Assert.Equal(1, Crowbars);
        Assert.Equal(new[] { "steel", "wood" }, crates.Crates.Select(c => c.CrateType.UniqueId));
    }
}
