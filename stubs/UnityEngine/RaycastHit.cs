// Stand-in for Unity's RaycastHit: what Physics.Raycast hit (filled in by the physics stand-in).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }
}
