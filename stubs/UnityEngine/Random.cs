// Stand-in for Unity's Random: a System.Random underneath, so InitState(seed) makes every draw repeatable.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _Rng = new System.Random();

        public static void InitState(int seed) { _Rng = new System.Random(seed); }

        // max exclusive; min when the range is empty.
        public static int Range(int min, int max) { return max > min ? _Rng.Next(min, max) : min; }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(_Rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                        return v;
                }
            }
        }
    }
}
