using System.Linq;
using UnityEngine;
using Xunit;
using static GameScene;

public class LootSpawnTests : EngineTest
{
    static int Count(string item) => LootSpawnPoints.Count(p => p.childCount > 0 && p.GetChild(0).name.StartsWith(item));

    // A wave fills free spawn points with scrap and parts by its curves, crowbars come from wave 2, and no point takes two items.
    [Fact]
    public void WavesSpawnScrapAndPartsOnFreePointsAndCrowbarsFromWaveTwo()
    {
        StartGame(() => Set(Object.FindObjectOfType<CrowbarItemSpawner>(), "crowbarBaseProbability", 1f));
        Assert.Equal((7, 2, 0), (Count("Scrap"), Count("Parts"), Count("Crowbar")));
        Assert.Equal(7, LootSpawner.AvailableScrap);

        Manager.StartNextWave();
        Assert.Equal(1, Count("Crowbar"));
        Assert.True(Count("Scrap") > 7 && Count("Parts") > 2);
        Manager.StartWave(10);
        Assert.All(LootSpawnPoints, p => Assert.Equal(1, p.childCount));
    }
}
