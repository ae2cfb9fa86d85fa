// Stand-in for Unity's Time (engine not available here). EngineHost.Frame advances it; there is no
// wall clock, so realtimeSinceStartup is the unscaled game time.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD;

        public static float time => (float)timeD;
        public static float unscaledTime => (float)unscaledD;
        public static float realtimeSinceStartup => (float)unscaledD;
        /// <summary>The frame's scaled step; fixedDeltaTime during FixedUpdate.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }
}
