/*
 * Reward asset that adds a loot crate to the configured crate manager, using the crate type
 * carried in the arguments' ObjectArg.
 */
using ZENRIVAN.Games.RA.Game.CrateSystem;
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Reward Types/Crate Reward")]
public class CrateRewardType : AbstractRewardType
{
	[SerializeField]
	private LootCrateManager crateManager;

	public override RewardArguments ProvideReward(RewardArguments arguments)
	{
		var type = crateType(arguments);
		// If ObjectArg is not a crate type, no crate is added and default arguments are returned.
		if (type == null)
		{
			return default(RewardArguments);
		}

		crateManager.AddCrate(new LootCrateInstance(type), false);

		return arguments;
	}

	private static ILootCrateType crateType(RewardArguments arguments)
	{
		return arguments.ObjectArg as ILootCrateType;
	}
}
