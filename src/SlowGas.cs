/*
 * Releases a gas that, each second for freezeDuration seconds, stops every StupidEnemy not already
 * stopped for freezeDuration. The animation is then turned off, and the object is destroyed 5
 * seconds later. Calling activateGas again restarts the whole window.
 */
using System.Collections;
using UnityEngine;

public class SlowGas : MonoBehaviour {
    [SerializeField]
    private Animator gasAnimator;

    [SerializeField]
    private float freezeDuration;


    private bool freezeActive;

    private void Start() {
        activateGas();
    }

    public void activateGas(){
        // Stopping the old coroutines cancels any pending deactivation, so a repeat call starts a
        // full new window.
        StopAllCoroutines();
        // Setting false before true makes the animator see a fresh change to the Gas flag.
        gasAnimator.SetBool("Gas", false);
        gasAnimator.SetBool("Gas", true);
        StartCoroutine(freezeZombies());
        StartCoroutine(deactivateGasAnimation());
    }

    private IEnumerator freezeZombies() {
        freezeActive = true;

        // Enemies that appear during the window are caught within one second.
        while (freezeActive) {
            StupidEnemy[] enemies = FindObjectsOfType<StupidEnemy>();
            foreach (StupidEnemy enemy in enemies) {
                if(enemy.IsStopped == false)
                    enemy.StopMoving(freezeDuration);
            }
            yield return new WaitForSeconds(1);
        }
    }

    private IEnumerator deactivateGasAnimation() {
        yield return new WaitForSeconds(freezeDuration);
        gasAnimator.SetBool("Gas", false);
        // Clearing the flag ends freezeZombies at its next one-second check.
        freezeActive = false;

        Destroy(gameObject, 5);
    }
}
