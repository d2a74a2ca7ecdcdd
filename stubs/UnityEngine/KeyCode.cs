// Stand-in for Unity's KeyCode: the keys the scripts and the example read, with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        J = 106,
        L = 108,
        Insert = 277,
        Home = 278,
        PageUp = 280
    }
}
