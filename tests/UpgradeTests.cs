/*
 * Builds the upgrade UI around the game scene: a panel with its texts and holder objects, an
 * UpgradeGUI over the Shelter and Tv, and a toggle manager that makes a toggle tile per upgradable
 * from a prefab. Shown folds the panel into one string of active holders, lock and button state
 * and texts, so each step is checked as one line. Levels are paid for in parts through the panel's
 * button and read again after a restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameScene;
using Amount = GameBalance.GameEconomyAmount;

public class UpgradeTests : EngineTest
{
    /// <summary>An upgrade toggle opens its upgradable's panel (locked, upgradable, maxed); Upgrade pays and raises the level, fails without parts, and unlocks the usable locked to it.</summary>
    [Fact]
    public void UpgradeTogglesOpenThePanelWhereUpgradesArePaid()
    {
        Register();
        SceneManager.LoadScene("Game");
        // Both upgradables get a fresh UsableMeta before the UI is built.
        foreach (var u in new[] { Shelter, Tv }) Set(u, "meta", ScriptableObject.CreateInstance<UsableMeta>());
        Set(Shelter.gameObject.AddComponent<UpgradeDescriptions>(), "descriptions", new[] { "Unlock the shelter", "Room for five" });
        // Heal is locked to Shelter level 2, so its toggle stays hidden until the Shelter reaches
        // it.
        Heal.gameObject.AddComponent<UpgradeLockForUsable>().SetUpgradable(Shelter, 2);

        Text cost = Add<Text>(), level = Add<Text>(), next = Add<Text>(), name = Add<Text>(), description = Add<Text>();
        var button = Add<Button>(); var lockImage = Add<Image>();
        var panel = Add<UpgradePanel>(null, "costText", cost, "currentLevelText", level, "nextlevelText", next, "nameText", name,
            "description", description, "upgradeButton", button, "lockImage", lockImage, "animator", Add<Animator>());
        // Holders keyed by the field names they fill; Shown reports only the first four keys.
        var holders = "levelHolder unlockHolder maxHolder priceHolder nameHolder descriptionHolder defaultPanel".Split(' ').ToDictionary(h => h, h => new GameObject(h));
        foreach (var h in holders) Set(panel, h.Key, h.Value);
        Add<UpgradeGUI>(null, "upgradables", new[] { Shelter, Tv }, "upgradePanel", panel);
        var tile = EngineHost.CreatePrefab("Upgrade toggle");
        Add<UpgradeCategoryButton>(tile, "background", Child(tile, "Background").AddComponent<Image>(), "toggle", tile.AddComponent<Toggle>());
        tile.AddComponent<Animator>();
        var list = Add<ToggleGroup>();
        Add<UpgradeToggleManager>(null, "target", list.transform, "togglePrefab", tile, "pageAnimator", Add<Animator>());
        EngineHost.Frame();
        // Starting the game opens the upgrade toggles; currency loot is then removed so parts come
        // only from AddAmount.
        StartButton.onClick.Invoke();
        foreach (var loot in Object.FindObjectsOfType<AbstractCurrencyLoot>()) Object.Destroy(loot.gameObject);
        var healToggle = Toggles.GetComponentInChildren<UsableToggleInstance>(true).gameObject;
        Assert.False(healToggle.activeSelf);

        string Shown() => string.Join(" ", holders.Keys.Take(4).Where(h => holders[h].activeSelf)) + (lockImage.enabled ? " lock" : "") + (button.gameObject.activeSelf ? " button" : "")
            + $" {name.text} {level.text}>{next.text} cost {cost.text}: {description.text}";
        var toggles = list.GetComponentsInChildren<Toggle>();
        // One toggle per upgradable: the first opens the Shelter, the second the Tv.
        Assert.Equal(2, toggles.Length);
        toggles[0].OnPointerClick(null);
        EngineHost.Run(0.6f);
        // Shelter at level 0 shows the unlock view with the lock, a cost of 1 and the first
        // description.
        Assert.Equal("unlockHolder priceHolder lock button Shelter 0>1 cost 1: Unlock the shelter", Shown());
        button.onClick.Invoke();
        // With no parts the upgrade is refused and the level stays 0.
        Assert.Equal(0, Shelter.CurrentLevel);
        GameBalance.Instance.AddAmount(new Amount { Parts = 3 });
        // With 3 parts, level 1 costs 1 and leaves 2 for the next step.
        button.onClick.Invoke();
        Assert.Equal("levelHolder priceHolder button Shelter 1>2 cost 2: Room for five", Shown());
        Assert.False(healToggle.activeSelf);
        // Level 2 spends the last 2 parts and shows the Heal toggle.
        button.onClick.Invoke();
        Assert.True(healToggle.activeSelf);
        Assert.Equal(0, GameBalance.Instance.PartsBalance.Amount);

        toggles[1].OnPointerClick(null);
        EngineHost.Run(0.6f);
        GameBalance.Instance.AddAmount(new Amount { Parts = 40 });
        // Three Tv steps from 40 parts leave 5, so they cost 35 together; the panel then shows the
        // max view with cost 0.
        for (int i = 0; i < 3; i++) button.onClick.Invoke();
        Assert.Equal("maxHolder TV 3>4 cost 0: Room for five", Shown());
        Assert.Equal(5, GameBalance.Instance.PartsBalance.Amount);
        // Both levels come back from the save after a restart.
        Restart();
        Assert.Equal((2, 3), (Shelter.CurrentLevel, Tv.CurrentLevel));
    }
}
