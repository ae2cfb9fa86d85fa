// Stand-in for Unity's AudioClip, AudioSource and AudioListener (engine not available here): no sound,
// but playback time runs with the frames.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>While true no AudioSource advances. EngineHost.Reset sets it back to false.</summary>
        public static bool pause;

        // Runs on first use; before that pause has its default, false, so no earlier Reset is missed.
        static AudioListener()
        {
            EngineHost.OnReset += () => pause = false;
        }
    }

    /// <summary>
    /// Play runs the clip from <see cref="time"/>; each frame time advances by Time.deltaTime * pitch
    /// (not while AudioListener.pause) and a clip that is not looping stops at its length.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float pitch = 1f;
        public float spatialBlend;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        [SerializeField] float m_Volume = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] float position;

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float time { get => position; set => position = Mathf.Max(0f, value); }
        public bool isPlaying => playing;

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable() => playing = false;

        public void Play()
        {
            if (clip == null) return;
            if (position >= clip.length) position = 0f;
            playing = true;
        }

        public void Stop()
        {
            playing = false;
            position = 0f;
        }

        void Update()
        {
            if (AudioListener.pause || !playing || clip == null) return;
            position += Time.deltaTime * pitch;
            if (position >= clip.length)
            {
                if (loop && clip.length > 0f) position %= clip.length;
                else { playing = false; position = 0f; }
            }
        }
    }
}
