// Stand-in for Unity's Debug: the scripts only name the type (`using Debug = UnityEngine.Debug;`).
namespace UnityEngine
{
    public static class Debug
    {
    }
}
