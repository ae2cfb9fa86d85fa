/*
 * Reward asset that gives Amount tokens of one type, picked at random from the TokenTier in
 * ObjectArg. It then replaces ObjectArg with the chosen token type, so GetRewardIcon can show that
 * type's icon.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Reward Types/Token Reward")]
public class TokenRewardType : AbstractRewardType
{
	public override RewardArguments ProvideReward(RewardArguments arguments)
	{
		var tier = tokenTier(arguments);
		if (tier == null)
		{
			Debug.LogError("Expected ObjectArg to be of type Token Tier.");
			return default(RewardArguments);
		}

		var selectedTokenType = tier.TokensInTier[Random.Range(0, tier.TokensInTier.Length)];

		if (selectedTokenType == null)
		{
			return default(RewardArguments);
		}

		selectedTokenType.AddTokens((int)arguments.Amount);
		arguments.ObjectArg = selectedTokenType;
		return arguments;
	}

	private static TokenTier tokenTier(RewardArguments arguments)
	{
		return arguments.ObjectArg as TokenTier;
	}

	/// <summary>
	/// While ObjectArg still holds a tier rather than a token type, the asset's own icon is
	/// returned.
	/// </summary>
	public override Sprite GetRewardIcon(RewardArguments arguments)
	{
		var tokenType = arguments.ObjectArg as PersistentSingleUsableTokens;

		return tokenType == null ? base.GetRewardIcon(arguments) : tokenType.Icon;
	}
}
