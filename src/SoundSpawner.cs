using UnityEngine;

/// <summary>
/// Plays each VariableSound on an AudioSource of its own, removed once the clip is over. A missing
/// sound plays nothing.
/// </summary>
public class SoundSpawner : GameObjectSingleton<SoundSpawner> {
    public AudioSource PlaySound(VariableSound sound) {
        return PlaySound(sound, transform.position);
    }

    /// <summary>
    /// The position counts only for sounds played in 3D.
    /// </summary>
    public AudioSource PlaySound(VariableSound sound, Vector3 position) {
        if (sound == null) return null;

        var newSound = sound.GetNewSound();
        var source = new GameObject("Sound " + sound.name).AddComponent<AudioSource>();
        source.transform.position = position;
        source.clip = newSound.clip;
        source.volume = newSound.volume;
        source.pitch = newSound.pitch;
        source.spatialBlend = sound.PlayIn3D ? 1 : 0;
        source.rolloffMode = sound.RolloffMode;
        source.minDistance = sound.MinimumRange;
        source.maxDistance = sound.MaximumRange;
        source.Play();

        Destroy(source.gameObject, newSound.clip == null ? 0 : newSound.clip.length / newSound.pitch);
        return source;
    }
}
