// Stand-in for Unity's Profiling.Profiler: a memory probe; nothing is measured here, so every size is 0.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetRuntimeMemorySizeLong(Object o) { return 0; }
    }
}
