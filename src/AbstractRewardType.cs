/*
 * Base asset for reward kinds. Each subclass grants its reward in ProvideReward and returns
 * arguments describing what was given. Icon and names come from serialized fields.
 */
using UnityEngine;

public abstract class AbstractRewardType : ScriptableObject
{
	[SerializeField]
	private Sprite rewardIcon;

	[SerializeField]
	private string rewardName;

	[SerializeField]
	private string rewardNamePlural;

	public abstract RewardArguments ProvideReward(RewardArguments arguments);

	public virtual Sprite GetRewardIcon(RewardArguments arguments)
	{
		return rewardIcon;
	}

	public virtual string GetRewardName()
	{
		return Loca.Get(rewardName);
	}

	public virtual string GetRewardNamePlural()
	{
		return Loca.Get(rewardNamePlural);
	}
}
