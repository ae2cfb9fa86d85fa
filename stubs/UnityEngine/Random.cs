// Stand-in for Unity's Random (engine not available here). One shared generator, seedable with InitState.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>Integer range: min inclusive, max exclusive (min when they are equal).</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? rng.Next(min, max) : max + 1 + rng.Next(min - max);
        }

        /// <summary>Float range: both ends inclusive.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>A float in [0, 1], both inclusive.</summary>
        public static float value => (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));
    }
}
