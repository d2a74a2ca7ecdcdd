// Stand-in for Unity's Component: something attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _GameObject;

        public GameObject gameObject { get { return _GameObject; } }

        public Transform transform { get { return _GameObject._Transform; } }

        public override string name
        {
            get { return _GameObject.name; }
            set { _GameObject.name = value; }
        }

        public T GetComponent<T>() { return _GameObject.GetComponent<T>(); }
    }
}
