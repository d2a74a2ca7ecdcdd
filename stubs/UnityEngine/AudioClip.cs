// Stand-in for Unity's AudioClip: a sound asset; only its name is kept, nothing sounds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
