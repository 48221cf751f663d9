using System;

namespace Ixberex
{
    /// <summary>
    /// Game random numbers from one seeded generator; setting seed restarts the sequence.
    /// </summary>
    public static class RandomHelper
    {
        private static int s_Seed = Environment.TickCount;
        private static Random s_Random = new Random(s_Seed);

        public static int seed
        {
            get { return s_Seed; }
            set
            {
                s_Seed = value;
                s_Random = new Random(value);
            }
        }

        /// <summary>
        /// A number from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return s_Random.Next(min, max);
        }
    }
}
