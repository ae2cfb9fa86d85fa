using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScene;
using Amount = GameBalance.GameEconomyAmount;

public class LootingTests : EngineTest
{
    // A clicked scrap item pays prestige-scaled scrap and points once, counts as found and shows its number;
    // survivors loot scrap by themselves but leave crowbars to the player.
    [Fact]
    public void ClickedAndSurvivorLootPaysPrestigeScaledAmounts()
    {
        Random.InitState(3);
        StartGame(() => Set(Object.FindObjectOfType<CrowbarItemSpawner>(), "crowbarBaseProbability", 1f), start: false);
        var balance = GameBalance.Instance;
        balance.AddAmount(new Amount { Parts = 50 });
        Prestige.Prestige();
        StartButton.onClick.Invoke();
        Manager.StartNextWave();
        var scrap = Object.FindObjectsOfType<ScrapItem>().First(i => i.name.StartsWith("Scrap"));
        var crowbar = Object.FindObjectOfType<CrowbarLoot>();

        Click(scrap.Position);
        Click(scrap.Position);
        var stats = GameSessionStatsFactory.Instance;
        Assert.Equal((20f, 20L, 20L, 1), (balance.ScrapBalance.Amount, stats.Points, stats.LootedScrap, Looter.AlreadyFoundScrap));
        Assert.Equal("+20", ScrapWorldSpaceFeedback.Instance.GetComponentInChildren<Text>().text);

        EngineHost.Run(3);
        Assert.True(Looter.AlreadyFoundScrap > 1 && balance.ScrapBalance.Amount > 20 && stats.LootedScrap == (long)balance.ScrapBalance.Amount);
        Assert.True(crowbar != null && balance.CrowbarBalance.Amount == 0);
        Click(crowbar.Position);
        EngineHost.Frame();
        Assert.Equal(1f, balance.CrowbarBalance.Amount);
        Assert.Equal("+1", CrowbarWorldSpaceFeedback.Instance.GetComponentInChildren<Text>().text);
    }

    // Only items that give scrap count as found: a clicked parts item pays parts alone, and once the survivors
    // have looted the rest, found is what was spawned.
    [Fact]
    public void OnlyScrapItemsCountAsFoundScrap()
    {
        Random.InitState(3);
        StartGame(withoutZombies: true);
        Click(Object.FindObjectsOfType<ScrapItem>().First(i => i.name.StartsWith("Parts")).Position);
        Assert.Equal((2f, 0), (GameBalance.Instance.PartsBalance.Amount, Looter.AlreadyFoundScrap));
        RunUntil(() => Object.FindObjectOfType<ScrapItem>() == null, 60);
        Assert.Equal((true, Looter.ScrapAvailableInRound), (Object.FindObjectOfType<ScrapItem>() == null, Looter.AlreadyFoundScrap));
    }
}
