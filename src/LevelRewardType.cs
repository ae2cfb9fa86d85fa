/*
 * Reward asset that adds Amount, truncated to int, as user levels.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Reward Types/Level Reward")]
public class LevelRewardType : AbstractRewardType
{
	public override RewardArguments ProvideReward(RewardArguments arguments)
	{
		UserLevelFactory.Instance.AddLevels((int)arguments.Amount);
		return arguments;
	}
}
