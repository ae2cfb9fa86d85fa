/*
 * From the second wave on, this rolls once per wave to place one crowbar loot prefab, picked at
 * random, on a free spawn point borrowed from the currency spawner.
 */
using System.Linq;
using UnityEngine;

public class CrowbarItemSpawner : MonoBehaviour {
    [SerializeField] AbstractCurrencyLoot[] crowbarPrefabs;
    [SerializeField] float crowbarBaseProbability = 0.001f;

    CurrencyItemSpawner currencyItemSpawner;
    RAGameManager gameManager;

    void createItems(int amount, AbstractCurrencyLoot[] prefabs) {
        for (int i = 0; i < amount; i++) {
            var currencyLootPrefab = prefabs[Random.Range(0, prefabs.Length)];
            // A point counts as free when its transform has no children, and the free points are
            // recomputed for each item.
            var CurrencyItemSpawns = currencyItemSpawner.PossibleSpawnPoints.Where(t => t.childCount == 0).ToArray();
            if (CurrencyItemSpawns.Length == 0)
                break;
            var spawnPointForLoot = CurrencyItemSpawns[Random.Range(0, CurrencyItemSpawns.Length)];
            Instantiate(currencyLootPrefab, spawnPointForLoot);
        }
    }

    void Start() {
        currencyItemSpawner = FindObjectOfType<CurrencyItemSpawner>();
        gameManager = FindObjectOfType<RAGameManager>();
        gameManager.WaveStarted += SpawnSpecialItemsForWave;
    }

    void SpawnSpecialItemsForWave(int wave) {
        // Waves 0 and 1 never roll for crowbars.
        if (wave <= 1) return;
        
        spawnCrowbars(wave);
    }

    void spawnCrowbars(int wave) {
        spawnWithProbability(wave, crowbarBaseProbability, crowbarPrefabs);
    }

    void spawnWithProbability(int wave, float baseProbability, AbstractCurrencyLoot[] prefabs) {
        // The chance grows linearly with the wave: a base of 0.001 at wave 10 gives 0.01. Once the
        // base times the wave exceeds 1, the roll always succeeds.
        var prob = baseProbability * wave;
        if (Random.value < prob)
            createItems(1, prefabs);
    }
}
