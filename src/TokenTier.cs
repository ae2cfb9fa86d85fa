/*
 * Asset listing the token types in one tier, from which TokenRewardType picks one at random.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Tokens/Single Usable Token Tier")]
public class TokenTier : ScriptableObject
{
	[SerializeField]
	private PersistentSingleUsableTokens[] tokensInTier;

	public PersistentSingleUsableTokens[] TokensInTier
	{
		get { return tokensInTier; }
	}
}
