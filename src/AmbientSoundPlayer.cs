/*
 * Plays random variations of an ambient sound in an endless loop. Before each sound it waits a
 * random delay, and after starting one it waits for the clip's length. The loop runs only while
 * the component is enabled. If a CharacterBehaviour is on the same object, taking damage stops the
 * current sound and restarts the loop with a fresh delay.
 */
using System.Collections;
using UnityEngine;

public sealed class AmbientSoundPlayer : MonoBehaviour
{
    [SerializeField] private VariableSound ambientSound;
    [SerializeField] private AudioSource ambientAudioSource;
    [SerializeField] private float minDelayBetweenSounds;
    [SerializeField] private float maxDelayBetweenSounds;

    private CharacterBehaviour character;

    private void Start()
    {
        character = GetComponent<CharacterBehaviour>();

        if (character != null)
        {
            character.Character.Stats.DamageTakenAmount += TakeDamage;
        }
    }

    private void OnDestroy()
    {
        if (character != null)
        {
            character.Character.Stats.DamageTakenAmount -= TakeDamage;
        }
    }

    /// <summary>
    /// The amount is ignored; any damage interrupts.
    /// </summary>
    public void TakeDamage(float amount)
    {
        Interrupt();
    }

    private void OnEnable()
    {
        StartCoroutine(PlayingLoop());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator PlayingLoop()
    {
        while (true)
        {
            // A new delay is drawn on each pass; for example, min 5 and max 10 gives a wait
            // between 5 and 10 seconds.
            var delay = Random.Range(minDelayBetweenSounds, maxDelayBetweenSounds);
            yield return new WaitForSeconds(delay);
            var randomizedSound = ambientSound.GetNewSound();
            ambientAudioSource.clip = randomizedSound.clip;
            ambientAudioSource.volume = randomizedSound.volume;
            ambientAudioSource.pitch = randomizedSound.pitch;

            if (ambientSound.PlayIn3D)
            {
                // Full 3D uses the sound's rolloff and range settings, while 0 plays it as 2D and
                // ignores position.
                ambientAudioSource.spatialBlend = 1;
                ambientAudioSource.rolloffMode = ambientSound.RolloffMode;
                ambientAudioSource.maxDistance = ambientSound.MaximumRange;
                ambientAudioSource.minDistance = ambientSound.MinimumRange;
            }
            else
            {
                ambientAudioSource.spatialBlend = 0;
            }

            ambientAudioSource.Play();
            // Waiting out the clip means sounds never overlap, and the next delay counts from when
            // this one ends.
            yield return new WaitForSeconds(randomizedSound.clip.length);
        }
    }

    public void Interrupt()
    {
        ambientAudioSource.Stop();
        // Stopping before restarting keeps two loops from running at once.
        StopAllCoroutines();
        StartCoroutine(PlayingLoop());
    }
}
