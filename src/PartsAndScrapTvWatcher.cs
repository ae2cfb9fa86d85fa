/*
 * Turns a finished TV watch into a scrap-and-parts reward bundle and redeems it through
 * RewardRedeemerController. The amounts scale with the TV upgrade level and the prestige
 * multiplier. StartWatchTV hands TVWatcher one delegate that grants the reward and another that is
 * the caller's completion callback.
 */
using UnityEngine;
using ZENRIVAN.Games.RA.Game.RewardSystem;
using System.Linq;
using System.Collections.Generic;

public class PartsAndScrapTvWatcher : MonoBehaviour
{
    [SerializeField]
    private PartsRewardType partsRewardType;
    [SerializeField]
    private ScrapRewardType scrapRewardType;
    [SerializeField]
    private Upgradable tvUpgradable;
    [SerializeField]
    private TVWatcher tvWatcher;

    public void StartWatchTV(string callerId, System.Action callback)
    {
        tvWatcher.StartWatchTV(() =>
        {
            provideReward(callerId);
        },
        callback);
    }

    private void provideReward(string callerId)
    {
        var currentTvLevel = tvUpgradable.CurrentLevel;
        var rewardBundle = new List<RewardDefinition>();
        var scrapFromTv = 5 * currentTvLevel;
        // Parts are half the level, truncated. For example, level 3 gives 15 scrap and 1 part, and
        // level 1 gives 5 scrap and 0 parts.
        var partsFromTv = (long)(0.5f * currentTvLevel);

        var amount = PrestigeGameAmountMultiplicatorFactory.Instance.FactorizedAmount(new GameBalance.GameEconomyAmount()
        {
            Parts = partsFromTv,
            Scrap = scrapFromTv
        });

        rewardBundle.Add(new RewardDefinition()
        {
            RewardType = scrapRewardType,
            Arguments = { Amount = amount.Scrap },
        });

        // The check uses the unscaled parts count, so no parts reward is added below TV level 2.
        if (partsFromTv > 0)
        {
            rewardBundle.Add(new RewardDefinition()
            {
                RewardType = partsRewardType,
                Arguments = { Amount = amount.Parts },

            });
        }

        var rewards = rewardBundle.Select(d => new Reward(d)).ToArray();
        var bundle = new RewardBundle(rewards);

        GameAnalyticsHelper.ItemType = "tv_reward";
        GameAnalyticsHelper.ItemId = callerId;
        RewardRedeemerController.Instance.RedeemBundle(bundle);
    }
}
