/*
 * Fills the level's spawn points with scrap and part items at the start of each wave. Start builds
 * two curves keyed by wave from the inspector tables: one gives the share of points to fill, the
 * other the share of the parts budget to use. Each wave, scrap gets (1 - maxPercentageOfParts) of
 * the points scaled by the first curve and parts get maxPercentageOfParts scaled by the second.
 * CurrencyItemsSpawned then fires so listeners can reset their counts. Other spawners place their
 * items through PossibleSpawnPoints.
 */
using System;
using System.Linq;
using UnityEngine;

public class CurrencyItemSpawner : MonoBehaviour {
    AnimationCurve availableSlotProgressionCurve;
    RAGameManager gameManager;
    [SerializeField] ItemWaveProgression[] numSlotProgressionInfo;
    [SerializeField] ScrapItem[] partPrefabs;
    AnimationCurve partsPercentageCurve;
    [SerializeField] float maxPercentageOfParts = 0.2f;
    [SerializeField] ItemWaveProgression[] partsProgressionInfo;
    [SerializeField] Transform[] possibleSpawnPoints;
    [SerializeField] ScrapItem[] scrapPrefabs;
    public event Action CurrencyItemsSpawned;
    /// <summary>
    /// Number of scrap items that fit into free points this wave, read by the looter as the round's
    /// scrap total.
    /// </summary>
    public int AvailableScrap {
        get; private set;
    }
    public Transform[] PossibleSpawnPoints { get { return possibleSpawnPoints; } }

    void SpawnScrapItems(int amount) {
        // Only as many as there are free points are placed.
        AvailableScrap = Math.Min(amount, PossibleSpawnPoints.Count(t => t.childCount == 0));
        createItems(amount, scrapPrefabs);
    }

    void SpawnPartItems(int amount) {
        createItems(amount, partPrefabs);
    }

    /// <summary>
    /// For each item, picks a random prefab and a random point whose transform has no children. It
    /// stops once no point is free, so it can place fewer than amount.
    /// </summary>
    void createItems(int amount, ScrapItem[] prefabs) {
        for (int i = 0; i < amount; i++) {
            var scrapItemPrefab = prefabs[UnityEngine.Random.Range(0, prefabs.Length)];
            var scrapItemSpawns = PossibleSpawnPoints.Where(t => t.childCount == 0).ToArray();
            if (scrapItemSpawns.Length == 0)
                break;
            var spawnPointForScrapItem = scrapItemSpawns[UnityEngine.Random.Range(0, scrapItemSpawns.Length)];
            Instantiate(scrapItemPrefab, spawnPointForScrapItem);
        }
    }

    /// <summary>
    /// Subscribes before building the curves. Both curves are ready within this Start, before any
    /// wave event can reach the handler.
    /// </summary>
    void Start() {
        gameManager = FindObjectOfType<RAGameManager>();
        gameManager.WaveStarted += SpawnWaveBasedCurrencyItems;
        setupSlotProgressionCurve();
        setupPartsProgressionCurve();
    }

    void setupPartsProgressionCurve() {
        partsPercentageCurve = new AnimationCurve();
        var sortedProgress = partsProgressionInfo.OrderBy((p) => p.wave);
        foreach (var progression in sortedProgress) {
            Keyframe keyframe = new Keyframe(
                                    time: progression.wave,
                                    value: progression.percentage
                                );
            partsPercentageCurve.AddKey(keyframe);
        }
        // Repeats the last table value at float.MaxValue so waves past the table keep that
        // percentage. The table needs at least one entry, because Last throws on an empty key
        // array.
        partsPercentageCurve.AddKey(float.MaxValue, partsPercentageCurve.keys.Last().value);
    }

    void setupSlotProgressionCurve() {
        availableSlotProgressionCurve = new AnimationCurve();
        var sortedProgress = numSlotProgressionInfo.OrderBy((p) => p.wave);
        foreach (var progression in sortedProgress) {
            Keyframe keyframe = new Keyframe(
                                    time: progression.wave,
                                    value: progression.percentage
                                );
            availableSlotProgressionCurve.AddKey(keyframe);
        }
        // take out cap for later wave numbers for smooth progression
        availableSlotProgressionCurve.AddKey(float.MaxValue, 1.0f);
    }

    void SpawnWaveBasedCurrencyItems(int wave) {
        float probabilityForSpawning = availableSlotProgressionCurve.Evaluate(wave);
        var possibleSpawnsCount = PossibleSpawnPoints.Length;

        // For example, a curve value of 0.5 with 40 points and maxPercentageOfParts 0.2 gives
        // (int)(0.5 * 40 * 0.8) = 16 scrap items.
        var numberOfScrapToSpawn = (int)(probabilityForSpawning * possibleSpawnsCount * (1.0f - maxPercentageOfParts));
        SpawnScrapItems(numberOfScrapToSpawn);

        float probabilityForParts = partsPercentageCurve.Evaluate(wave);
        // With a part curve value of 1 and the same numbers, (int)(1 * 40 * 0.2) = 8 parts are
        // placed on the points the scrap left free.
        var numberOfPartsToSpawn = (int)(probabilityForParts * possibleSpawnsCount * maxPercentageOfParts);
        SpawnPartItems(numberOfPartsToSpawn);

        // Fired after both batches, so the looter resets its found count against the new
        // AvailableScrap.
        if (CurrencyItemsSpawned != null) CurrencyItemsSpawned();
    }
}
