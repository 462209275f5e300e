// Stand-in for Unity's UnityEngine.Random (own code; only the members the game calls).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _random = new System.Random();

        public static void InitState(int seed) { _random = new System.Random(seed); }

        // Integer range excludes max; an empty range gives min, as in Unity.
        public static int Range(int min, int max) => max > min ? _random.Next(min, max) : min;

        // Float range includes both ends.
        public static float Range(float min, float max) => min + (max - min) * value;

        public static float value => _random.Next(0x1000001) / (float)0x1000000;

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), angle = Range(0f, 2 * Mathf.PI), r = Mathf.Sqrt(1 - z * z);
                return new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), z);
            }
        }
    }
}
