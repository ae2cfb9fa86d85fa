using System;

/// <summary>
/// A pool of tokens that usables spend.
/// </summary>
public interface IUsageToken
{
    int AvailableTokens { get; }

    event Action<IUsageToken> AvailableTokensChanged;

    bool UseTokens(int num);
}
