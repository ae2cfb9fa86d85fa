using UnityEngine;

[CreateAssetMenu(menuName = "RA/Reward Types/Parts Reward")]
public class PartsRewardType : AbstractRewardType
{
	public override RewardArguments ProvideReward(RewardArguments arguments)
	{
		var added = GameBalance.Instance.AddAmount(new GameBalance.GameEconomyAmount()
		{
			Parts = (int)arguments.Amount
		});

		// Logs the amount the balance reports as added, which can differ from the requested
		// amount.
		GameAnalyticsHelper.ResourceWithPresetVariables(GameAnalyticsSDK.GAResourceFlowType.Source, "parts", added.Parts, "reward", "parts");

		return arguments;
	}
}
