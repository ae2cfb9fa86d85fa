/*
 * Loot item whose pickup adds its configured economy amount through the prestige multiplier. It
 * then shows, logs to analytics and records in session stats whatever parts and scrap were
 * actually added.
 */
using UnityEngine;

public class ScrapItem : AbstractCurrencyLoot {
    [SerializeField] GameBalance.GameEconomyAmount currencyAmount;
    /// <summary>
    /// Checks the unmultiplied configured amount, which is what looters use to decide whether a
    /// pickup counts as scrap.
    /// </summary>
    public bool GivesScrap { get { return currencyAmount.Scrap > 0; } }

    protected override void lootImpl() {
        var addedAmount = PrestigeGameAmountMultiplicatorFactory.Instance.AddAmount(currencyAmount);
        lootAnimation();
        float timeDelayOfOtherEmission = 0.0f;
        if (addedAmount.Parts > 0) {
            PartsWorldSpaceFeedback.Instance.ShowPointsEmission(transform.position, addedAmount.Parts, 0f);
            // When both currencies are emitted, the scrap emission starts 0.25 seconds after the
            // parts emission.
            timeDelayOfOtherEmission = 0.25f;
            GameAnalyticsHelper.Resource(GameAnalyticsSDK.GAResourceFlowType.Source,  "parts", addedAmount.Parts, "maploot", "partsitem");
            GameSessionStatsFactory.Instance.AddLootedParts(addedAmount.Parts);
        }

        if (addedAmount.Scrap > 0) {
            ScrapWorldSpaceFeedback.Instance.ShowPointsEmission(transform.position, addedAmount.Scrap, timeDelayOfOtherEmission);
            GameAnalyticsHelper.Resource(GameAnalyticsSDK.GAResourceFlowType.Source,  "scrap", addedAmount.Scrap, "maploot", "scrapitem");
            GameSessionStatsFactory.Instance.AddLootedScrap(addedAmount.Scrap);
        }
    }
}
