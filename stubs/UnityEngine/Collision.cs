// Stand-in for Unity's Collision: what OnCollisionEnter receives: the other side.
namespace UnityEngine
{
    public class Collision
    {
        private readonly Collider _Collider;

        internal Collision(Collider other) { _Collider = other; }

        public GameObject gameObject { get { return _Collider.gameObject; } }
    }
}
