/*
 * Holds rewards that are redeemed in order. Builds a bundle from a definition either by repeating
 * every entry or by drawing entries at random according to their weights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENRIVAN.Games.RA.Game.RewardSystem;
using UnityEngine;
using Random = UnityEngine.Random;

public class RewardBundle
{
	public RewardBundle(Reward[] rewards)
	{
		ContainedRewards = rewards;
	}

	public Reward[] ContainedRewards { get; private set; }

	public void Redeem()
	{
		foreach (var containedReward in ContainedRewards)
		{
			containedReward.Redeem();
		}
	}

	public static RewardBundle CreateFromDefintion(RewardBundleDefinition definition)
	{
		var rewardsOutcome = new List<RewardDefinition>();
		// ForceAll ignores weights. E.g. 2 rewards and 3 entries yield 6 rewards, each entry
		// appearing twice.
		if (definition.ForceAll)
		{
			for (int i = 0; i < definition.NumOfRewards; i++)
			{
				for (int j = 0; j < definition.WeightedRewards.Length; j++)
				{
					rewardsOutcome.Add(definition.WeightedRewards[j].RewardDefinition);
				}
			}
		}
		else
		{
			var allPossibleRewards = definition.WeightedRewards.SelectMany(w => Enumerable.Repeat(w.RewardDefinition, w.Weight));
			// Each entry appears Weight times, so weights 3 and 1 give a 3-in-4 chance per draw.
			// The shuffle does not change the odds, because each index is drawn uniformly.
			var preselectedRewardList = allPossibleRewards.OrderBy(o => Random.Range(0, 100)).ToArray();
			for (int i = 0; i < definition.NumOfRewards; i++)
			{
				rewardsOutcome.Add(preselectedRewardList[UnityEngine.Random.Range(0, preselectedRewardList.Length)]);
			}
		}

		return new RewardBundle(rewardsOutcome.Select(d => new Reward(d)).ToArray());
	}
}
