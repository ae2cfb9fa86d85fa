/*
 * Reward asset that adds the arguments' Amount to the crowbar balance and reports it to analytics
 * as a crowbar source.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Reward Types/Crowbar Reward")]
public class CrowbarRewardType : AbstractRewardType
{
	public override RewardArguments ProvideReward(RewardArguments arguments)
	{
		var arg = arguments.Amount;
		GameBalance.Instance.CrowbarBalance.AddAmount(arg);

		GameAnalyticsHelper.ResourceWithPresetVariables(GameAnalyticsSDK.GAResourceFlowType.Source, "crowbars", arg, "reward", "crowbar");

		return arguments;
	}
}
