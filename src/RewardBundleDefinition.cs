/*
 * Asset describing a reward bundle: how many rewards to produce, reward definitions with integer
 * weights, and whether every entry is granted instead of weighted draws.
 */
using System;
using ZENRIVAN.Games.RA.Game.RewardSystem;
using UnityEngine;
using Random = UnityEngine.Random;

[CreateAssetMenu(menuName = "RA/Rewards/Reward Bundle Definition")]
public class RewardBundleDefinition : ScriptableObject
{
	[SerializeField]
	private int numOfRewards;

	[Serializable]
	public struct WeightedRewardDefinition
	{
		public RewardDefinition RewardDefinition;

		public int Weight;
	}

	[SerializeField]
	private WeightedRewardDefinition[] _weightedRewards;
	[SerializeField]
	private bool forceAll;

	public WeightedRewardDefinition[] WeightedRewards
	{
		get { return _weightedRewards; }
	}

	public int NumOfRewards
	{
		get { return numOfRewards; }
		// NumOfRewards can be changed at runtime, unlike the other settings.
		set { numOfRewards = value; }
	}

	public bool ForceAll { get { return forceAll; } }
}
