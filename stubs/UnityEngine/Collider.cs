// Stand-in for Unity's Collider: a shape the plain physics check (Host.Frame) tests for overlaps.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        // The world-space axis-aligned box this collider covers.
        internal virtual void GetBounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }
}
