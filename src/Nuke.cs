/*
 * Runs a nuke sequence as soon as the object starts. It plays the warning sound four times back to
 * back and waits one second. Then it triggers the animation, plays the explosion sound, shakes the
 * camera and deals 999999 damage to every StupidEnemy present, and the object is destroyed 5
 * seconds later.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using System.Collections;
using UnityEngine;

public class Nuke : MonoBehaviour, IDamageDealer {

    /// <summary>
    /// This is the dealer name passed with the damage through IDamageDealer.
    /// </summary>
    public string Name { get { return "nuke"; } }
        
    private ProCamera2DShake shakeCam;
    [SerializeField]
    private float delay;
    [SerializeField]
    private VariableSound warningSound;
    [SerializeField]
    private VariableSound ExplosionSound;
    [SerializeField]
    private Animator nukeAnimator;

    private void Start() {
        // The first ProCamera2DShake in the scene is found here, because delayExplosion uses it
        // for the shake.
        shakeCam = FindObjectOfType<ProCamera2DShake>();
        ActivateNuke();
    }

    public void ActivateNuke() {
        StartCoroutine(playWarningSound());
    }

    private IEnumerator playWarningSound(){
        // With i running from 0 to 3 inclusive, the warning plays four times.
        for(int i = 0; i <= 3; i++){
           var warning = GameObjectSingleton<SoundSpawner>.Instance.PlaySound(warningSound);
           // Waiting the clip's length makes the warnings play one after another without
           // overlapping.
           yield return new WaitForSeconds(warning.clip.length);
        }

        StartCoroutine(delayExplosion());
    }

    private IEnumerator delayExplosion(){
        yield return new WaitForSeconds(1);
        nukeAnimator.SetTrigger("Nuke");
        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(ExplosionSound);
        shakeCam.Shake("LargeExplosion");
        // Only enemies that exist at this moment are hit. Later spawns are untouched.
        var enemies = FindObjectsOfType<StupidEnemy>();
        foreach (var enemy in enemies) {
            enemy.DealDamage(999999,this);
        }

        Destroy(gameObject, 5);
    }
}
