// Stand-in for Unity's Ray: an origin and a unit direction.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 _Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _Direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get { return _Direction; } set { _Direction = value.normalized; } }

    }
}
