using System;
using GameAnalyticsSDK;
using SYMETRO.SaveX.SaveFactory;
using UnityEngine;

/// <summary>
/// Upgrade bought level by level with parts. The level is kept in the save; 0 means locked.
/// </summary>
public class Upgradable : MonoBehaviour
{
    /// <summary>
    /// Save key is this prefix plus ID, so IDs must be unique across upgradables.
    /// </summary>
    private const string upgradeSaveKeyPrefix = "upgrade_";

    [SerializeField]
    private string id;

    [SerializeField]
    private string upgradeName;

    [SerializeField]
    private UsableMeta meta;

    /// <summary>
    /// Parts paid to go from level i to i + 1; the length is the max level.
    /// </summary>
    [SerializeField]
    private long[] levelCosts;

    public event Action<int> WasUpgraded;

    public string Name => upgradeName;
    public UsableMeta Meta => meta;
    public int MaxLevel => levelCosts.Length;

    public int CurrentLevel
    {
        get { return CryptedSaveFile.GetInt(upgradeSaveKeyPrefix + id, 0); }
        private set { CryptedSaveFile.SetInt(upgradeSaveKeyPrefix + id, value); }
    }

    /// <summary>
    /// Zero once maxed.
    /// </summary>
    public long NextLevelCost => CurrentLevel < MaxLevel ? levelCosts[CurrentLevel] : 0;

    /// <summary>
    /// Takes nothing and returns false when maxed or short of parts; otherwise pays and raises the
    /// level.
    /// </summary>
    public bool TryUpgrade()
    {
        var price = new GameBalance.GameEconomyAmount { Parts = NextLevelCost };
        if (CurrentLevel >= MaxLevel || !GameBalance.Instance.SufficientFunds(price))
            return false;

        GameBalance.Instance.ReduceAmount(price);
        CurrentLevel++;
        SaveFile.Save();
        GameAnalyticsHelper.Resource(GAResourceFlowType.Sink, "parts", price.Parts, "upgrade", id);

        WasUpgraded?.Invoke(CurrentLevel);
        return true;
    }
}
