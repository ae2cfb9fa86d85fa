using System;

/// <summary>
/// A pool of tokens that usables spend.
/// </summary>
public interface IUsageToken
{
    int AvailableTokens { get; }

    bool UseTokens(int num);
}
