// Stand-in for Unity's Rigidbody: a marker; collision messages of child colliders also reach its object. No forces.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }
}
