/*
 * On pickup, adds one crowbar to the global balance and logs it as map loot. It then shows
 * world-space feedback and plays the shrinking loot animation.
 */
using UnityEngine;

public class CrowbarLoot : AbstractCurrencyLoot {

    private const int amount = 1;

    protected override void lootImpl() {
        GameBalance.Instance.CrowbarBalance.AddAmount(amount);
        GameAnalyticsHelper.Resource(GameAnalyticsSDK.GAResourceFlowType.Source,
            "crowbars", amount, "maploot", "crowbarsitem");

        CrowbarWorldSpaceFeedback.Instance.ShowPointsEmission(transform.position, amount, 0);
        lootAnimation();
    }
}
