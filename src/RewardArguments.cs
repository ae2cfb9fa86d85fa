using System;
using UnityEngine;

/// <summary>
/// What a reward grants: an amount, and an asset for rewards that need one (a token tier, a crate
/// type).
/// </summary>
[Serializable]
public struct RewardArguments
{
	public float Amount;

	public UnityEngine.Object ObjectArg;
}
