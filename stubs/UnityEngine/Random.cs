// Stand-in for the Unity engine: the engine's random numbers.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static int seed
        {
            set { _random = new System.Random(value); }
        }

        public static float value
        {
            get { return (float)_random.NextDouble(); }
        }

        /// <summary>
        /// max is exclusive.
        /// </summary>
        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }
    }
}
