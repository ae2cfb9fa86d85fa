using System;

namespace ZENRIVAN.Games.RA.Game.RewardSystem
{
	/// <summary>
	/// One reward as authored: the reward type asset and the arguments it is granted with.
	/// </summary>
	[Serializable]
	public class RewardDefinition
	{
		public AbstractRewardType RewardType;

		public RewardArguments Arguments;
	}
}
