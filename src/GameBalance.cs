/*
 * Lazily created singleton that holds the scrap, parts and crowbar balances and moves scrap and
 * parts together as one GameEconomyAmount. ReduceAmount subtracts without checking, so callers
 * such as the activator call SufficientFunds first.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameBalance : IGameBalanceAdder {

    [System.Serializable]
    public struct GameEconomyAmount {
        public long Scrap, Parts;
    }

    public enum InsufficientFundsType {
        InsufficientParts,
        InsufficientScrap,
        InsufficientPartsAndScrap,
        Unknown
    }

    private static GameBalance _instance;
    private GameBalance() {
        ScrapBalance = new ScrapBalance();
        PartsBalance = new PartsBalance();
        CrowbarBalance = new CrowbarBalance();
    }
    public static GameBalance Instance => _instance ?? (_instance = new GameBalance());
    public ScrapBalance ScrapBalance { get; private set; }
    public PartsBalance PartsBalance { get; private set; }

    public CrowbarBalance CrowbarBalance { get; private set; }

    public GameEconomyAmount AddAmount(GameEconomyAmount amount) {
        ScrapBalance.AddAmount(amount.Scrap);
        PartsBalance.AddAmount(amount.Parts);
        return amount;
    }

    public GameEconomyAmount ReduceAmount(GameEconomyAmount amount) {
        ScrapBalance.AddAmount(-amount.Scrap);
        PartsBalance.AddAmount(-amount.Parts);
        return amount;
    }

    public bool SufficientFunds(GameEconomyAmount amountToCheck) {
        // A zero requirement passes whatever that balance holds. For example, Scrap 0 and Parts 5
        // needs only PartsBalance of at least 5.
        return (amountToCheck.Scrap == 0 || ScrapBalance.Amount >= amountToCheck.Scrap) &&
               (amountToCheck.Parts == 0 || PartsBalance.Amount >= amountToCheck.Parts);
    }

    /// <summary>
    /// Meant for amounts already found unaffordable. It returns Unknown when neither balance is
    /// below its requirement.
    /// </summary>
    public InsufficientFundsType InsufficientFundsReason(GameEconomyAmount amountToCheck) {
        if (ScrapBalance.Amount < amountToCheck.Scrap && PartsBalance.Amount < amountToCheck.Parts) return InsufficientFundsType.InsufficientPartsAndScrap;
        if (ScrapBalance.Amount < amountToCheck.Scrap) return InsufficientFundsType.InsufficientScrap;
        if (PartsBalance.Amount < amountToCheck.Parts) return InsufficientFundsType.InsufficientParts;
        return InsufficientFundsType.Unknown;
    }

}
