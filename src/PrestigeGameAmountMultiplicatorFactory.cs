/// <summary>
/// Gives a multiplicator for the current prestige level: amounts grow by their base for every
/// level, e.g. level 2 triples them.
/// </summary>
public static class PrestigeGameAmountMultiplicatorFactory {
    public static PrestigeGameAmountMultiplicator Instance => new PrestigeGameAmountMultiplicator(PrestigeManager.FindInstance().CurrentPrestigeLevel);
}

public class PrestigeGameAmountMultiplicator : IGameBalanceAdder {
    private readonly long factor;

    public PrestigeGameAmountMultiplicator(int prestigeLevel) {
        factor = prestigeLevel + 1;
    }

    public GameBalance.GameEconomyAmount FactorizedAmount(GameBalance.GameEconomyAmount amount) {
        amount.Scrap *= factor;
        amount.Parts *= factor;
        return amount;
    }

    /// <summary>
    /// Adds the scaled amount to the game balance and returns it.
    /// </summary>
    public GameBalance.GameEconomyAmount AddAmount(GameBalance.GameEconomyAmount amount) {
        return GameBalance.Instance.AddAmount(FactorizedAmount(amount));
    }
}
