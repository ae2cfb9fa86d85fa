using System;
using SYMETRO.SaveX.SaveFactory;
using UnityEngine;

/// <summary>
/// The prestige level, kept in the crypted save. Prestiging pays Cost, which grows with every
/// level, and raises the level by one; loot, points and damage scale with it.
/// </summary>
public class PrestigeManager : MonoBehaviour, IPrestigeLevel {
    private const string prestigeLevelKey = "prestige_level";

    [SerializeField] private GameBalance.GameEconomyAmount baseCost;

    public event Action<int> PrestigeLevelChanged;

    public int CurrentPrestigeLevel { get; private set; }

    /// <summary>
    /// The base cost times the next level, e.g. level 2 costs three times the base.
    /// </summary>
    public GameBalance.GameEconomyAmount Cost => new GameBalance.GameEconomyAmount {
        Scrap = baseCost.Scrap * (CurrentPrestigeLevel + 1),
        Parts = baseCost.Parts * (CurrentPrestigeLevel + 1)
    };

    public static PrestigeManager FindInstance() {
        return FindObjectOfType<PrestigeManager>();
    }

    private void Awake() {
        CurrentPrestigeLevel = CryptedSaveFile.GetInt(prestigeLevelKey, 0);
    }

    /// <summary>
    /// Does nothing while the cost is not affordable.
    /// </summary>
    public void Prestige() {
        var cost = Cost;
        if (!GameBalance.Instance.SufficientFunds(cost)) return;

        GameBalance.Instance.ReduceAmount(cost);
        CurrentPrestigeLevel++;
        CryptedSaveFile.SetInt(prestigeLevelKey, CurrentPrestigeLevel);
        PrestigeLevelChanged?.Invoke(CurrentPrestigeLevel);
    }
}
