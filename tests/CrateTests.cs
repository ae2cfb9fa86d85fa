/*
 * Checks loot crates kept by a LootCrateManager asset. Crates looted on the map, given on level-up
 * or granted as a reward unlock and open into parts or crowbars. The manager's crate list must
 * come back from the save after a restart. The constructor runs anew for each test. It builds the
 * crate types, a wave progression and a level-up builder, registers the last two as the manager's
 * crateTypeResolvers, and loads a scene with one crate object on the map.
 */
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
    /// <summary>
    /// Wood unlocks in 1 second and holds 5 parts; steel takes 3600 seconds and holds 20.
    /// </summary>
    readonly LootCrateType wood = Crate("wood", 1, 5), steel = Crate("steel", 3600, 20);
    readonly LootCrateManager crates = Asset<LootCrateManager>();
    readonly CrateRewardType crateReward;
    readonly LevelUpCratesBuilder levelUps;
    LootCrateWorldObject onMap;

    static float Parts => GameBalance.Instance.PartsBalance.Amount;
    static float Crowbars => GameBalance.Instance.CrowbarBalance.Amount;

    /// <summary>
    /// Each type's bundle draws one reward, with forceAll set, from a single entry: a parts reward
    /// of the given amount.
    /// </summary>
    static LootCrateType Crate(string id, long seconds, float parts) => Asset<LootCrateType>("uniqueId", id, "openDurationInSeconds", seconds,
        "styleDefinition", Asset<LootCrateStyleDefinition>(), "bundleDefinition", Asset<RewardBundleDefinition>("numOfRewards", 1, "forceAll", true, "_weightedRewards", new[] { Entry(Asset<PartsRewardType>(), parts) }));

    /// <summary>
    /// Open's result is redeemed here; a second Open on the same crate returns null, as the first
    /// test checks.
    /// </summary>
    static void Open(LootCrateInstance crate) => RewardRedeemerController.Instance.RedeemBundle(crate.Open());

    public CrateTests()
    {
        // Wood is used from wave 1 and steel from wave 3.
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

    // A crate looted on the map unlocks after its time and opens once; a level-up crate opens at once; a forced unlock opens a rewarded one.
    [Fact]
    public void ACrateUnlocksInItsTimeAndOpensOnce()
    {
        onMap.Setup(wood);
        onMap.Loot();
        var crate = crates.Crates.Single();
        Assert.True(crate.IsLocked);
        crate.StartUnlock();
        Assert.True(crate.IsUnlocking);
        // This sleeps in real time, past wood's 1 second, because no frame runs during the sleep
        // and the unlock must still arrive.
        Thread.Sleep(1100);
        Assert.True(crate.IsUnlocked);
        Open(crate);
        Assert.Null(crate.Open());
        Assert.Empty(crates.Crates);
        // The wood crate gave 5 parts.
        Assert.Equal(5, Parts);

        crates.AddCrate(new LootCrateInstance(levelUps.CrateForLevel(7)), false);
        Assert.True(crates.Crates.Single().IsUnlocked);
        Open(crates.Crates.Single());
        // The level 7 crate is unlocked on arrival and gives 11 parts, bringing the total to 16.
        Assert.Equal(5 + 11, Parts);

        // Redeeming a crate reward with steel as its ObjectArg adds a steel crate; the wood crate
        // added after it sits second.
        new RewardBundle(new[] { new Reward(new RewardDefinition { RewardType = crateReward, Arguments = { Amount = 1, ObjectArg = steel } }) }).Redeem();
        crates.AddCrate(new LootCrateInstance(wood), false);
        var (rewarded, plain) = (crates.Crates[0], crates.Crates[1]);
        Assert.True(rewarded.IsLocked);
        rewarded.ForceUnlock();
        Assert.True(rewarded.IsUnlocked);
        Open(rewarded);
        // Steel's 20 parts come on top of the earlier 16.
        Assert.Equal(16f + 20f, Parts);
        Assert.Same(plain, crates.Crates.Single());
    }

    // Crates are kept in the save by type id across a restart, level-up ones through their builder, unknown types dropped.
    [Fact]
    public void CratesAreKeptInTheSaveAcrossARestart()
    {
        crates.AddCrate(new LootCrateInstance(steel), true);
        crates.AddCrate(new LootCrateInstance(levelUps.CrateForLevel(10)), false);
        // The retired type is made here and neither resolver knows it, so it is absent after the
        // reload.
        crates.AddCrate(new LootCrateInstance(Crate("retired", 60, 1)), false);

        Restart();
        // Clearing the field makes Crates rebuild from the save, as the asserts below show.
        Set(crates, "crates", null);
        Assert.Equal(new[] { "steel", "lvlup-10" }, crates.Crates.Select(c => c.CrateType.UniqueId));
        // The save has to keep steel's remaining time, 3590 to 3600 of its 3600 seconds.
        Assert.InRange(crates.Crates[0].RemainingSeconds, 3590, 3600);
        Open(crates.Crates[1]);
        Assert.Equal(1, Crowbars);
        // Opening lvlup-10 gave 1 crowbar and left a wood crate beside the steel one.
        Assert.Equal(new[] { "steel", "wood" }, crates.Crates.Select(c => c.CrateType.UniqueId));
    }
}
