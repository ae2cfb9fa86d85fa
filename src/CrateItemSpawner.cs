/*
 * When each wave above zero starts, this makes one roll against a fixed probability. On success it
 * places one loot crate on a random free spawn point taken from the currency spawner and sets it
 * up with a crate type chosen at random from those the progression offers for that wave.
 */
using System.Linq;
using ZENRIVAN.Games.RA.Game.CrateSystem;
using UnityEngine;

public class CrateItemSpawner : MonoBehaviour {
    [SerializeField] float crateBaseProbability = 0.001f;

    [SerializeField] LootCrateProgression crateProgression;
    [SerializeField] LootCrateWorldObject crateWorldObjectPrefab;

    CurrencyItemSpawner currencyItemSpawner;
    RAGameManager gameManager;
    PrestigeManager prestigeManager;

    void createItems(int amount, System.Action<LootCrateWorldObject> postProcess) {
        for (int i = 0; i < amount; i++) {
            // Free points are recomputed on each pass, because an instance placed on a point makes
            // that point's transform have a child.
            var CurrencyItemSpawns = currencyItemSpawner.PossibleSpawnPoints.Where(t => t.childCount == 0).ToArray();
            // Stops early once every point is taken, so fewer crates than amount may be placed.
            if (CurrencyItemSpawns.Length == 0) break;
            var spawnForCrate = CurrencyItemSpawns[Random.Range(0, CurrencyItemSpawns.Length)];
            var crateInstance = Instantiate(crateWorldObjectPrefab, spawnForCrate);
            if (postProcess != null) postProcess(crateInstance);
        }
    }

    void Start() {
        currencyItemSpawner = FindObjectOfType<CurrencyItemSpawner>();
        gameManager = FindObjectOfType<RAGameManager>();
        gameManager.WaveStarted += SpawnSpecialItemsForWave;
        
        prestigeManager = PrestigeManager.FindInstance();
    }

    void SpawnSpecialItemsForWave(int wave) {
        if (wave <= 0) return;
        
        spawnCrates(wave);
    }

    void spawnCrates(int wave) {
        var availableCrateTypes = crateProgression.AvailableCrateTypes(wave);
        // The chance does not grow with the wave, so at 0.001 about one wave in a thousand gets a
        // crate.
        if (Random.value < crateBaseProbability) 
        createItems(1, (c) => {
            c.Setup(availableCrateTypes[Random.Range(0, availableCrateTypes.Length)]);
        });
    }
}
