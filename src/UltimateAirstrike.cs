/*
 * Launches airstrikes on up to numberOfEnemies enemies picked at random, spaced duration /
 * numberOfEnemies seconds apart.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class UltimateAirstrike : MonoBehaviour {

    [SerializeField] private AirstrikeLauncher launcher;

    private StupidEnemy[] enemies;

    [SerializeField]
    private float duration;
    [SerializeField]
    private int numberOfEnemies;

    public void LaunchUltimateAirstrike() {
        // Sorting on a random key from 0 to 99 shuffles the enemies, and Take keeps at most
        // numberOfEnemies of them.
        enemies = FindObjectsOfType<StupidEnemy>().OrderBy(z => Random.Range(0, 100)).Take(numberOfEnemies).ToArray();
        StartCoroutine(ultimateAirstrikeRoutine());
    }

    private IEnumerator ultimateAirstrikeRoutine() {
        // The loop stops at the smaller of the two counts. With duration 5 and numberOfEnemies 10,
        // strikes come 0.5 s apart, so 4 enemies give 4 strikes. A count of 0 skips the loop.
        for (int count = 0; count < numberOfEnemies && count < enemies.Length ; count++) {
            // Enemies destroyed since selection compare equal to null and are skipped, but their
            // wait still passes.
            if(enemies[count] != null)
                launcher.LaunchAirStrike(enemies[count].Position);

            yield return new WaitForSeconds(duration / numberOfEnemies);
        }
    }
}
