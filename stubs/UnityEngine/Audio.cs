// Stand-in for Unity's AudioClip, AudioSource and AudioListener (engine not available here): no sound,
// but playback time runs with the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>While true no AudioSource advances.</summary>
        public static bool pause;
        public static float volume = 1f;
    }

    /// <summary>
    /// Play runs the clip from <see cref="time"/>; each frame time advances by Time.deltaTime * pitch
    /// (not while AudioListener.pause) and a clip that is not looping stops at its length.
    /// PlayOneShot clips run beside it without touching clip or time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float pitch = 1f;
        public float spatialBlend;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        [SerializeField] float m_Volume = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] bool paused;
        [NonSerialized] float delay;
        [NonSerialized] float position;
        [NonSerialized] List<float> oneShots;

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float time { get => position; set => position = Mathf.Max(0f, value); }
        public bool isPlaying => (playing && !paused) || (oneShots != null && oneShots.Count > 0);

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable()
        {
            playing = false;
            oneShots?.Clear();
        }

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            if (position >= clip.length) position = 0f;
            playing = true;
            paused = false;
            this.delay = delay;
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            (oneShots ?? (oneShots = new List<float>())).Add(clip.length);
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
            oneShots?.Clear();
        }

        public void Pause() => paused = true;
        public void UnPause() => paused = false;

        void Update()
        {
            if (AudioListener.pause || paused) return;
            float step = Time.deltaTime * pitch;
            if (oneShots != null)
            {
                for (int i = 0; i < oneShots.Count; i++) oneShots[i] -= step;
                oneShots.RemoveAll(t => t <= 0f);
            }
            if (!playing || clip == null) return;
            if (delay > 0f) { delay -= Time.deltaTime; return; }
            position += step;
            if (position >= clip.length)
            {
                if (loop && clip.length > 0f) position %= clip.length;
                else { playing = false; position = 0f; }
            }
        }
    }
}
