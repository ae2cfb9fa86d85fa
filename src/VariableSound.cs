using UnityEngine;

/// <summary>
/// A sound that varies: each GetNewSound draws one of its clips, a volume and a pitch from their
/// ranges. With no clips the drawn clip is null.
/// </summary>
[CreateAssetMenu(menuName = "RA/Variable Sound")]
public class VariableSound : ScriptableObject {
    public struct Sound {
        public AudioClip clip;
        public float volume;
        public float pitch;
    }

    public AudioClip[] Clips = new AudioClip[0];
    public float MinVolume = 1, MaxVolume = 1;
    public float MinPitch = 1, MaxPitch = 1;

    public bool PlayIn3D;
    public AudioRolloffMode RolloffMode = AudioRolloffMode.Logarithmic;
    public float MinimumRange = 1, MaximumRange = 500;

    public Sound GetNewSound() {
        return new Sound {
            clip = Clips.Length == 0 ? null : Clips[Random.Range(0, Clips.Length)],
            volume = Random.Range(MinVolume, MaxVolume),
            pitch = Random.Range(MinPitch, MaxPitch)
        };
    }
}
