/*
 * Reward asset that adds Amount, truncated to int, as scrap to the game balance. It reports the
 * scrap amount that AddAmount returns to analytics.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Reward Types/Scrap Reward")]
public class ScrapRewardType : AbstractRewardType
{
	public override RewardArguments ProvideReward(RewardArguments arguments)
	{
		var added = GameBalance.Instance.AddAmount(new GameBalance.GameEconomyAmount()
		{
			Scrap = (int)arguments.Amount
		});

		GameAnalyticsHelper.ResourceWithPresetVariables(GameAnalyticsSDK.GAResourceFlowType.Source, "scrap", added.Scrap, "reward", "scrap");

		return arguments;
	}
}
