// Stand-in for Unity's Animator: plays no animation, so Rebind (back to the default pose) has nothing to do.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void Rebind() { }
    }
}
