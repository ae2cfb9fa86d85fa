/*
 * Scene singleton that grants a bundle's rewards at once, then plays the reward display sequence
 * and passes the bundle to the optional callback when it ends.
 */
using System;
using UnityEngine;
using ZENRIVAN.Games.RA.Game.RewardSystem;

public class RewardRedeemerController : GameObjectSingleton<RewardRedeemerController>
{
	private RewardDisplayManager rewardDisplay;

	protected override bool dontDestroyOnLoad => false;

	void Awake()
	{
		rewardDisplay = RewardDisplayManager.Instance;
	}

	public void RedeemBundle(RewardBundle bundle, Action<RewardBundle> callback = null)
	{
		bundle.Redeem();
		rewardDisplay.StartRewardSequence(bundle, () =>
		{
			if (callback != null) callback(bundle);
		});
	}
}
