// Stand-in for Unity's Time (engine not available here). EngineHost.Frame advances it; there is no
// wall clock.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;

        public static float time => (float)timeD;
        /// <summary>The frame's scaled step; fixedDeltaTime during FixedUpdate.</summary>
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }
}
