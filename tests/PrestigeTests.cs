/*
 * Tests prestige and the badge parts that color themselves from a badge level. Badge builds each
 * part on an inactive child so all its serialized fields are set before it wakes; each state pairs
 * a level with a color and whether the part shows. One test follows prestige cost, the kept level,
 * damage scaling and badge colors across a restart. The other shows a part hidden at its level
 * becoming visible when prestige rises later in the same scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameScene;
using Amount = GameBalance.GameEconomyAmount;
using State = BadgePartRepresentation.BadgeStateForLevel;

public class PrestigeTests : EngineTest
{
    // A badge part on a child of the badge that holds its level.
    static Image Badge<T>(params (int level, Color color, bool shown)[] states) where T : Component, IBadgeLevel
    {
        var badge = new GameObject("Badge");
        var go = Child(badge, "Part");
        // The child stays inactive until all three fields are set, so the part has complete data
        // when SetActive(true) wakes it.
        go.SetActive(false);
        var part = go.AddComponent<BadgePartRepresentation>();
        Set(part, "badgeLevel", badge.AddComponent<T>());
        Set(part, "colorablePart", go.AddComponent<Image>());
        Set(part, "badgeStates", states.Select(s => new State { Enabled = s.shown, BadgeLevel = s.level, Color = Asset<BadgeColor>("color", s.color) }).ToArray());
        go.SetActive(true);
        return go.GetComponent<Image>();
    }

    // Prestiging pays its cost once affordable (the button shakes then), raises the kept level, scales damage,
    // and badges follow the prestige level and the user level.
    [Fact]
    public void PrestigingPaysRaisesTheKeptLevelAndBadgesFollowLevels()
    {
        Random.InitState(4);
        Register();
        SceneManager.LoadScene("Game");
        var button = new GameObject("Prestige button").AddComponent<Animator>();
        button.gameObject.AddComponent<ShakeIfPrestigeAvailable>();
        // The states are listed out of level order. Gray at prestige 0 and user level 1, then red
        // at prestige 1 and user level 4, fit picking the state with the highest level not above
        // the current one.
        var prestigeBadge = Badge<PrestigeBadgeLevel>((1, Color.red, true), (0, Color.gray, true));
        var userBadge = Badge<UserBadgeLevel>((5, Color.yellow, true), (1, Color.gray, true), (3, Color.red, true));
        EngineHost.Run(1);
        Assert.Equal((Color.gray, Color.gray), (prestigeBadge.color, userBadge.color));

        var balance = GameBalance.Instance;
        // 49 parts are one short of the first cost of 50: the button does not shake, and Prestige
        // leaves the level at 0.
        balance.AddAmount(new Amount { Parts = 49 });
        Assert.False(button.GetBool("canPrestige"));
        Prestige.Prestige();
        Assert.Equal(0, Prestige.CurrentPrestigeLevel);
        balance.AddAmount(new Amount { Parts = 1 });
        Assert.True(button.GetBool("canPrestige"));
        Prestige.Prestige();
        // After the first prestige, scrap and parts are both 0 and the next prestige costs 100
        // parts.
        Assert.Equal((1, 0f, 0f, 0L, 100L), (Prestige.CurrentPrestigeLevel, balance.ScrapBalance.Amount, balance.PartsBalance.Amount, Prestige.Cost.Scrap, Prestige.Cost.Parts));
        Assert.False(button.GetBool("canPrestige"));

        // A level reward of 3 lifts the user level from 1 to 4, which the check after the restart
        // reads back.
        ScriptableObject.CreateInstance<LevelRewardType>().ProvideReward(new RewardArguments { Amount = 3 });
        StartButton.onClick.Invoke();
        var zombie = PlaceZombie(Object.FindObjectOfType<CharacterBehaviour>().Position + Vector3.right * 0.5f);
        // Frames run until the zombie's health drops below 150 or 200 frames have passed.
        for (int i = 0; i < 200 && Get<int>(zombie, "health") == 150; i++) EngineHost.Frame();
        var damage = 150 - Get<int>(zombie, "health");
        // The damage taken must be a positive multiple of 11, the per-hit amount expected at
        // prestige level 1.
        Assert.True(damage > 0 && damage % 11 == 0, "damage " + damage);
        EngineHost.Run(1);
        Assert.Equal((Color.red, Color.red), (prestigeBadge.color, userBadge.color));

        // Restart drops the singletons and rereads the save, so the levels read after the reload
        // come from saved data.
        Restart();
        SceneManager.LoadScene("Game");
        Assert.Equal((1, 4), (Prestige.CurrentPrestigeLevel, UserLevelFactory.Instance.Level));
    }

    // A badge part hidden below its level keeps listening, so it shows once prestige reaches that level in the same scene.
    [Fact]
    public void AHiddenBadgePartShowsWhenPrestigeReachesItsLevel()
    {
        StartGame(start: false);
        var part = Badge<PrestigeBadgeLevel>((0, Color.gray, false), (2, Color.red, true)).gameObject;
        EngineHost.Run(1);
        Assert.False(part.activeSelf);
        // 150 parts pay 50 for the first prestige and 100 for the second, reaching level 2.
        GameBalance.Instance.AddAmount(new Amount { Parts = 150 });
        Prestige.Prestige();
        Prestige.Prestige();
        EngineHost.Run(1);
        Assert.Equal((2, true, Color.red), (Prestige.CurrentPrestigeLevel, part.activeSelf, part.GetComponent<Image>().color));
    }
}
