// Stand-in for UnityEngine.Random (Unity engine): random numbers from a private System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        // Integer range: min inclusive, max exclusive (returns min when they are equal).
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive > minInclusive)
                return (int)(minInclusive + (long)(rng.NextDouble() * ((long)maxExclusive - minInclusive)));
            if (maxExclusive == minInclusive) return minInclusive;
            return (int)(minInclusive - (long)(rng.NextDouble() * ((long)minInclusive - maxExclusive)));
        }

        // Float range: both ends inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        // A random point on the surface of the unit sphere.
        public static Vector3 onUnitSphere
        {
            get
            {
                double z = rng.NextDouble() * 2.0 - 1.0;
                double phi = rng.NextDouble() * 2.0 * Math.PI;
                double r = Math.Sqrt(1.0 - z * z);
                return new Vector3((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)), (float)z);
            }
        }
    }
}
