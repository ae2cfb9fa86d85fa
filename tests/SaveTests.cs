using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;
using Amount = GameBalance.GameEconomyAmount;
using Reason = GameBalance.InsufficientFundsType;

public class SaveTests : EngineTest
{
    // Parts and crowbars come back after a restart from a file that shows neither their keys nor their values; scrap does not.
    [Fact]
    public void PartsAndCrowbarsSurviveARestartInTheEncryptedSave()
    {
        GameBalance.Instance.AddAmount(new Amount { Scrap = 40, Parts = 12 });
        GameBalance.Instance.CrowbarBalance.AddAmount(3);

        Restart();
        var balance = GameBalance.Instance;
        Assert.Equal(new[] { 0f, 12f, 3f }, new[] { balance.ScrapBalance.Amount, balance.PartsBalance.Amount, balance.CrowbarBalance.Amount });
        var file = JsonDocument.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")));
        var saved = file.RootElement.EnumerateObject().SelectMany(kind => kind.Value.EnumerateObject()).ToList();
        Assert.Equal(2, saved.Count);
        Assert.DoesNotContain(saved, p => p.Name.Contains("balance") || new[] { "12", "3", "40" }.Contains(p.Value.ToString()));
    }

    // Funds checks pass only when both balances cover the cost and name the balance that falls short.
    [Fact]
    public void FundsChecksNameTheShortBalance()
    {
        var balance = GameBalance.Instance;
        balance.AddAmount(new Amount { Scrap = 40, Parts = 12 });
        Amount cost(long scrap, long parts) => new Amount { Scrap = scrap, Parts = parts };

        Assert.True(balance.SufficientFunds(cost(40, 12)));
        Assert.False(balance.SufficientFunds(cost(41, 0)));
        Assert.False(balance.SufficientFunds(cost(0, 13)));
        Assert.Equal(Reason.InsufficientPartsAndScrap, balance.InsufficientFundsReason(cost(41, 13)));
        Assert.Equal(Reason.InsufficientScrap, balance.InsufficientFundsReason(cost(41, 12)));
        Assert.Equal(Reason.InsufficientParts, balance.InsufficientFundsReason(cost(40, 13)));
        Assert.Equal(Reason.Unknown, balance.InsufficientFundsReason(cost(40, 12)));
    }
}
