/*
 * Builds reward assets and a reward display by hand and tests reward bundles. Reward adds the
 * localization terms a reward type names. BuildDisplay wires a single-reward panel, a Next button,
 * and a summary with a scroll list and an End button to a RewardDisplayManager, and adds the
 * redeemer. Entry wraps a type and amount in a weighted definition. One test redeems a bundle of
 * every type and steps through the display; the other draws 400 rewards to check the weights.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZENRIVAN.Games.RA.Game.CrateSystem;
using ZENRIVAN.Games.RA.Game.RewardSystem;
using static GameScene;
using Weighted = RewardBundleDefinition.WeightedRewardDefinition;

public class RewardTests : EngineTest
{
    /// <summary>
    /// The fields come in name-value pairs. The two name terms go after the caller's pairs, e.g.
    /// "reward/scrap" and "reward/scrap_plural".
    /// </summary>
    internal static T Reward<T>(string name, params object[] fields) where T : AbstractRewardType =>
        Asset<T>(fields.Concat(new object[] { "rewardName", "reward/" + name, "rewardNamePlural", "reward/" + name + "_plural" }).ToArray());

    static RewardDisplayGraphic Graphic(GameObject go)
    {
        var texts = new[] { Child(go, "Name").AddComponent<Text>(), Child(go, "Amount").AddComponent<Text>() };
        var icon = Child(go, "Icon").AddComponent<Image>();
        go.AddComponent<Animator>();
        // Set returns its object, so the nested calls wire the name text, amount text and icon
        // onto one RewardDisplayGraphic.
        return Set(Set(Set(go.AddComponent<RewardDisplayGraphic>(), "nameText", texts[0]), "amountText", texts[1]), "icon", icon);
    }

    internal static RewardDisplayManager BuildDisplay()
    {
        var root = new GameObject("RewardDisplay");
        root.AddComponent<Animator>();
        // The graphic sits two levels down, at Single/Graphic, the path the test reads later.
        Graphic(Child(Child(root, "Single"), "Graphic"));
        var next = Child(root, "Next").AddComponent<Button>();
        var summary = Child(root, "Summary");
        summary.AddComponent<Animator>();
        summary.AddComponent<CanvasGroup>();
        Child(summary, "Scroll").AddComponent<ScrollRect>();
        var end = Child(summary, "End").AddComponent<Button>();
        var display = root.AddComponent<RewardDisplayManager>();
        Set(Set(display, "nextButton", next.gameObject), "singleRewardPanel", root.transform.Find("Single").gameObject);
        Set(display, "summaryPanel", Set(summary.AddComponent<RewardSummary>(), "endButton", end.gameObject));
        // Summary entries are made from a prefab graphic and placed under Scroll/Content.
        Set(Set(display, "summaryPanelContent", Child(summary.transform.Find("Scroll").gameObject, "Content").transform), "summaryPanelRewardPrefab", Graphic(EngineHost.CreatePrefab("Entry")));
        next.onClick.AddListener(display.NextReward);
        end.onClick.AddListener(display.ClosePopup);
        new GameObject("Redeemer").AddComponent<RewardRedeemerController>();
        return display;
    }

    /// <summary>
    /// Arguments uses a nested initializer, so it fills the Arguments object the new
    /// RewardDefinition already holds rather than replacing it.
    /// </summary>
    internal static Weighted Entry(AbstractRewardType type, float amount, UnityEngine.Object arg = null, int weight = 1) =>
        new Weighted { Weight = weight, RewardDefinition = new RewardDefinition { RewardType = type, Arguments = { Amount = amount, ObjectArg = arg } } };

    /// <summary>
    /// The shown text is joined from all Text components under the graphic, in hierarchy order.
    /// </summary>
    static string Shown(Component graphic) => string.Concat(graphic.GetComponentsInChildren<Text>().Select(t => t.text));

    // Every reward type of a bundle grants its reward, then the display shows each, the summary, and calls back on close.
    [Fact]
    public void ARedeemedBundleGrantsEachRewardAndShowsItThenTheSummary()
    {
        var tokens = Asset<PersistentSingleUsableTokens>("id", "heal");
        var crates = Asset<LootCrateManager>("crateTypeResolvers", new ScriptableObject[0]);
        // numOfRewards is 1, yet with forceAll true all six entries are granted and shown, as the
        // checks below expect.
        var definition = Asset<RewardBundleDefinition>("numOfRewards", 1, "forceAll", true, "_weightedRewards", new[] {
            Entry(Reward<ScrapRewardType>("scrap"), 25), Entry(Reward<PartsRewardType>("parts"), 7), Entry(Reward<CrowbarRewardType>("crowbar"), 2),
            Entry(Reward<LevelRewardType>("level"), 2), Entry(Reward<TokenRewardType>("token"), 4, Asset<TokenTier>("tokensInTier", new[] { tokens })),
            Entry(Reward<CrateRewardType>("crate", "crateManager", crates), 1, Asset<LootCrateType>("openDurationInSeconds", 60L)) });
        RewardDisplayManager display = null;
        EngineHost.RegisterScene("rewards", () => display = BuildDisplay());
        SceneManager.LoadScene("rewards");
        EngineHost.Frame();

        RewardBundle closed = null;
        var bundle = RewardBundle.CreateFromDefintion(definition);
        RewardRedeemerController.Instance.RedeemBundle(bundle, b => closed = b);
        var balance = GameBalance.Instance;
        // The level reward of 2 lifts the user level from 1 to 3, and the token reward adds 4 to
        // the tier's one token store.
        Assert.Equal(new[] { 25f, 7f, 2f, 3f, 4f }, new[] { balance.ScrapBalance.Amount, balance.PartsBalance.Amount, balance.CrowbarBalance.Amount, UserLevelFactory.Instance.Level, tokens.AvailableTokens });
        // The crate reward adds exactly one crate, and that crate starts locked.
        Assert.True(crates.Crates.Single().IsLocked);

        EngineHost.Frame();
        display.FinishOpening();
        var (graphic, next) = (display.transform.Find("Single/Graphic"), display.transform.Find("Next").gameObject);
        var seen = new string[6];
        // Each turn checks Next is shown, records the screen and taps Next; 0.6 seconds then run
        // so the next screen is in place.
        for (int i = 0; i < 6; i++, EngineHost.Run(0.6f))
        {
            Assert.True(next.activeSelf);
            seen[i] = Shown(graphic);
            next.GetComponent<Button>().onClick.Invoke();
        }
        EngineHost.Run(0.3f);
        var expected = new[] { "Scrap x 25", "Parts x 7", "Crowbars x 2", "Levels x 2", "Tokens x 4", "Crate x 1" };
        Assert.Equal(expected, seen);
        var summary = display.GetComponentInChildren<RewardSummary>();
        // An alpha of 1 means the summary has fully faded in after the sixth tap.
        Assert.Equal(1f, summary.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(expected, summary.transform.Find("Scroll/Content").GetComponentsInChildren<RewardDisplayGraphic>().Select(Shown));
        summary.FinishOpening();
        summary.transform.Find("End").GetComponent<Button>().onClick.Invoke();
        // Closing through End hands the same bundle to the callback given to RedeemBundle, and the
        // overlay is hidden.
        Assert.Same(bundle, closed);
        Assert.False(display.OverlayVisible);
    }

    // A weighted draw picks entries in proportion to their weights and never one of weight zero.
    [Fact]
    public void DrawsFollowTheWeights()
    {
        UnityEngine.Random.InitState(7);
        // 400 draws over weights 3, 1 and 0 expect about 300 scrap to 100 parts, a ratio of 3, and
        // the range 2 to 5 allows for chance. The crowbar, with weight 0, must never be drawn.
        var definition = Asset<RewardBundleDefinition>("numOfRewards", 400, "_weightedRewards", new[] {
            Entry(Reward<ScrapRewardType>("scrap"), 1, weight: 3), Entry(Reward<PartsRewardType>("parts"), 1), Entry(Reward<CrowbarRewardType>("crowbar"), 1, weight: 0) });
        // The bundle is redeemed directly, with no display, so only the balances are checked.
        RewardBundle.CreateFromDefintion(definition).Redeem();
        var balance = GameBalance.Instance;
        Assert.Equal(0, balance.CrowbarBalance.Amount);
        Assert.Equal(400, balance.ScrapBalance.Amount + balance.PartsBalance.Amount);
        Assert.InRange(balance.ScrapBalance.Amount / balance.PartsBalance.Amount, 2f, 5f);
    }
}
