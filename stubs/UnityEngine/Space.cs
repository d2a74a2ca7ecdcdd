// Stand-in for Unity's Space: whether a Translate/Rotate is in world or local axes.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
