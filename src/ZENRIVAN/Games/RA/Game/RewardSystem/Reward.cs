/*
 * Wraps one reward definition. Redeem asks its reward type to grant the reward and keeps the
 * returned arguments as OutcomeArguments, which hold default values until then.
 */
namespace ZENRIVAN.Games.RA.Game.RewardSystem
{
	public class Reward
	{
		private readonly RewardDefinition definition;

		public Reward(RewardDefinition definition)
		{
			this.definition = definition;
		}

		public RewardArguments OutcomeArguments { get; private set; }

		public RewardDefinition Definition
		{
			get { return definition; }
		}

		public void Redeem()
		{
			OutcomeArguments = definition.RewardType.ProvideReward(definition.Arguments);
		}
	}
}
