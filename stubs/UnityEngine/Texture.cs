// Stand-in for Unity's Texture: an image asset; only its name is kept, nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
