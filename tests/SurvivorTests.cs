/*
 * Checks buying survivors with scrap through the game scene's buy button. StartWithShelter writes
 * the shelter level into the encrypted save before the game starts. Kill frees capacity with
 * lethal damage. Buy adds scrap, then returns how much the button took, so 0 means nothing was
 * bought.
 */
using System.Linq;
using SYMETRO.SaveX.SaveFactory;
using UnityEngine;
using Xunit;
using static GameScene;
using Amount = GameBalance.GameEconomyAmount;

public class SurvivorTests : EngineTest
{
    static float Scrap => GameBalance.Instance.ScrapBalance.Amount;
    static int Count => GameSettingsFactory.Instance.Characters.Length;

    static void StartWithShelter(int shelterLevel)
    {
        // Must be written before StartGame so the shelter starts at this level.
        CryptedSaveFile.SetInt("upgrade_shelter", shelterLevel);
        StartGame(withoutZombies: true, frameAfterStart: true);
    }

    static void Kill(int n)
    {
        // 1000 damage from each survivor's own character is expected to kill it; a frame follows
        // so the dead are gone before the next step.
        foreach (var s in Object.FindObjectsOfType<CharacterBehaviour>().Take(n)) s.DealDamage(1000, s.Character);
        EngineHost.Frame();
    }

    static float Buy(long scrapGiven = 0)
    {
        GameBalance.Instance.AddAmount(new Amount { Scrap = scrapGiven });
        var before = Scrap;
        BuySurvivorButton.onClick.Invoke();
        return before - Scrap;
    }

    /// <summary>A bought survivor is paid for, spawns named on a spawn point and shows in the capacity text; none beyond capacity or without funds.</summary>
    [Fact]
    public void BuyingASurvivorPaysForItAndSpawnsItOnASpawnPoint()
    {
        StartWithShelter(0);
        Assert.Equal("4 / 4", CapacityText.text);
        Kill(2);
        // With no scrap the button takes nothing.
        Assert.Equal(0, Buy());
        Assert.Equal(2, Count);
        // At shelter level 0 a survivor costs 30 scrap.
        Assert.Equal(30, Buy(30));
        Assert.Equal("3 / 4", CapacityText.text);
        var survivors = Object.FindObjectsOfType<CharacterBehaviour>();
        Assert.Equal(3, survivors.Length);
        var spawns = SurvivorSpawnPoints.Select(p => p.position).ToArray();
        foreach (var s in survivors)
        {
            Assert.Contains(s.Position, spawns);
            var id = s.Character.Identity;
            // The last name must come from the lastNames array of the identity's country object.
            Assert.Contains(id.LastName, Get<string[]>(id.Country, "lastNames"));
            Assert.False(string.IsNullOrEmpty(id.FirstName));
        }
        Assert.Equal(30, Buy(30));
        Assert.Equal("4 / 4", CapacityText.text);
        // At 4 / 4 the button takes no scrap.
        Assert.Equal(0, Buy(30));
        Assert.Equal(4, Count);
    }

    /// <summary>Full price below level 4; from level 4 the first survivor of each wave is free; from level 7 the others cost half.</summary>
    [Fact]
    public void SurvivorCostFollowsTheShelterLevel()
    {
        StartWithShelter(3);
        Kill(1);
        Assert.Equal(30, Buy(30));
        GameBalance.Instance.AddAmount(new Amount { Parts = 56 });
        // 56 parts pay for the step from level 3 to 4.
        Assert.True(Shelter.TryUpgrade());
        Kill(2);
        // At level 4 the first buy of the wave is free and the second costs the full 30.
        Assert.Equal(new[] { 0f, 30f }, new[] { Buy(30), Buy() });
        Assert.Equal(6, Count);
        // After 24 s wave 2 has begun, and its first buy is free again.
        EngineHost.Run(24);
        Assert.Equal(2, Manager.WaveInfo.WaveNumber);
        Kill(1);
        Assert.Equal(0, Buy());
        for (int i = 0; i < 3; i++) Shelter.TryUpgrade();
        Assert.Equal(7, Shelter.CurrentLevel);
        Kill(1);
        // At level 7 the price is half of 30.
        Assert.Equal(15, Buy(15));
        Assert.Equal(8, Count);
    }
}
