// Stand-in for the engine's Random. Tests make it repeatable with Random.InitState(seed).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>A number in [0, 1].</summary>
        public static float value { get { return (float)rng.NextDouble(); } }

        /// <summary>An int in [min, max): max is excluded; min when max is not above it.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        /// <summary>A float in [min, max].</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
