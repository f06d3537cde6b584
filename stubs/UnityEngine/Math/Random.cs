// Stand-in for the engine's Random (UnityEngine): Range over a System.Random with a fixed seed, so runs repeat.
namespace UnityEngine
{
    public static partial class Random
    {
        static System.Random sRandom = new System.Random(12345);

        // Both ends inclusive (in practice max itself is almost never returned).
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (float)sRandom.NextDouble();

        // max is exclusive; min == max gives min; min > max gives a value in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return sRandom.Next(minInclusive, maxExclusive);
            if (minInclusive > maxExclusive) return minInclusive - sRandom.Next(0, minInclusive - maxExclusive);
            return minInclusive;
        }
    }
}
