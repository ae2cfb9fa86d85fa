// Stand-in for Unity's ParticleSystem (engine not available here): nothing is simulated or drawn; emitted
// particles are counted and expire after startLifetime seconds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        /// <summary>Settings live on the system; the module is a view on it, as in Unity.</summary>
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get => ps.m_Duration; set => ps.m_Duration = value; }
        }

        [SerializeField] float m_Duration = 5f;
        [SerializeField] bool m_Loop = true;
        [SerializeField] MinMaxCurve m_StartLifetime = 5f;
        [SerializeField] int m_MaxParticles = 1000;
        [NonSerialized] readonly List<float> deaths = new List<float>();
        [NonSerialized] bool playing;
        [NonSerialized] float playStart;

        public MainModule main => new MainModule(this);

        List<float> Alive
        {
            get
            {
                deaths.RemoveAll(t => t <= Time.time);
                return deaths;
            }
        }

        public int particleCount => Alive.Count;

        /// <summary>A system that does not loop stops playing once its duration has passed.</summary>
        public bool isPlaying => playing && (m_Loop || Time.time - playStart < m_Duration);

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            if (!isPlaying) playStart = Time.time;
            playing = true;
            if (withChildren) ForChildren(p => p.Play(false));
        }

        public void Emit(int count)
        {
            var alive = Alive;
            for (int i = 0; i < count && alive.Count < m_MaxParticles; i++) alive.Add(Time.time + m_StartLifetime.constant);
        }

        void ForChildren(Action<ParticleSystem> action)
        {
            foreach (var p in GetComponentsInChildren<ParticleSystem>())
                if (p != this) action(p);
        }
    }
}
