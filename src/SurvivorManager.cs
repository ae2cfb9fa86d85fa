/*
 * Keeps the survivor characters in GameSettingsFactory in line with a capacity set by the upgrade
 * level, and sells extra survivors. On start and on every upgrade, the character list is grown or
 * trimmed to capacity. TryToAddSurvivor charges Cost, adds one character and respawns. From level
 * 4, the first survivor bought in each wave is free; this resets when RAGameManager raises
 * WaveStarted.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;


public class SurvivorManager : MonoBehaviour, ICost
{
    [SerializeField] private GameBalance.GameEconomyAmount survivorCost;

    private int survivorCapacity = 4;

    private SurvivorSpawner survivorSpawner;
    [SerializeField] private Upgradable upgradable;

    public event Action NumbersChanged;

    public int NumberOfActiveSurvivors => GameSettingsFactory.Instance.Characters.Length;

    public int MaxNumberOfSurvivors
    {
        get
        {
            // Level 0, or any level above 9, falls to the default of 4.
            switch (upgradable.CurrentLevel)
            {
                case 1:
                    return 4;
                case 2:
                    return 5;
                case 3:
                case 4:
                    return 6;
                case 5:
                    return 7;
                case 6:
                case 7:
                    return 8;
                case 8:
                    return 9;
                case 9:
                    return 10;
                default:
                    return 4;
            }
        }
    }

    public GameBalance.GameEconomyAmount Cost => currentSurvivorCost();

    // Use this for initialization
    private void Start()
    {
        survivorSpawner = FindObjectOfType<SurvivorSpawner>();

        upgradable.WasUpgraded += upgradeForLevel;
        // Applying the current level once at start makes the character count match capacity before
        // any upgrade event fires.
        upgradeForLevel(upgradable.CurrentLevel);
        
        gameManager = FindObjectOfType<RAGameManager>();
        gameManager.WaveStarted += OnWaveStarted;
    }

    private void OnDestroy()
    {
        if (upgradable != null)
        {
            upgradable.WasUpgraded -= upgradeForLevel;
        }

        if (gameManager != null)
        {
            gameManager.WaveStarted -= OnWaveStarted;
        }
    }

    private void OnWaveStarted(int waveNumber)
    {
        consumedFreeSurvivor = false;
    }

    private void upgradeForLevel(int level)
    {
        survivorCapacity = MaxNumberOfSurvivors;

        // E.g. capacity 6 with 4 characters adds 2; capacity 4 with 5 characters removes 1.
        var missingSurvivors = survivorCapacity - NumberOfActiveSurvivors;
        if (missingSurvivors > 0)
        {
            GameSettingsFactory.Instance.AddCharacters(missingSurvivors);
        }
        else if (missingSurvivors < 0)
        {
            int survivorsToRemove = -missingSurvivors;
            GameSettingsFactory.Instance.RemoveCharacters(survivorsToRemove);
        }

        NumbersChanged?.Invoke();
    }

    private bool HasFreeSurvivor => upgradable.CurrentLevel >= 4 && !consumedFreeSurvivor;

    public void TryToAddSurvivor()
    {
        var priceToPay = Cost;
        // Nothing is charged or added if funds are short or capacity is already reached.
        if (!GameBalance.Instance.SufficientFunds(priceToPay))
        {
            return;
        }

        if (NumberOfActiveSurvivors >= survivorCapacity)
        {
            return;
        }

        GameSettingsFactory.Instance.AddCharacters(1);
        var reduceAmount = GameBalance.Instance.ReduceAmount(priceToPay);

        GameAnalyticsHelper.Resource(GAResourceFlowType.Sink, "parts", reduceAmount.Parts, "craft", "survivor");

        // Cost was read before this flag is set, so the free survivor costs nothing. The next
        // purchase in the same wave pays the normal price.
        if (HasFreeSurvivor)
        {
            GameAnalyticsHelper.Design("free_shelter_survivor");
            consumedFreeSurvivor = true;
        }
        survivorSpawner.SpawnSurvivors();
        NumbersChanged?.Invoke();
    }

    private GameBalance.GameEconomyAmount currentSurvivorCost ()
    {
        if (HasFreeSurvivor)
        {
            return new GameBalance.GameEconomyAmount();
        }

        // Levels below 7 pay the serialized cost. From level 7, scrap and parts are halved, e.g.
        // 20 parts become 10.
        if (upgradable.CurrentLevel < 7)
        {
            return survivorCost;
        }

        var halvedSurvivorCost = survivorCost;
        halvedSurvivorCost.Scrap /= 2;
        halvedSurvivorCost.Parts /= 2;
        return halvedSurvivorCost;
    }

    private RAGameManager gameManager;
    private bool consumedFreeSurvivor;
}
