// Stand-in for Unity's LensFlare: holds its brightness; draws nothing.
namespace UnityEngine
{
    public class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
    }
}
