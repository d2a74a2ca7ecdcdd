// Stand-in for Unity's GameObject: a named, tagged node holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _Components = new List<Component>();
        internal readonly Transform _Transform;
        internal bool _ActiveSelf = true;
        internal bool _IsAsset;
        internal string _Scene;
        private string _Tag = "Untagged";

        public GameObject(string name) : this(name, false)
        {
            Host.AddLive(this);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            _IsAsset = asset;
            _Transform = new Transform();
            _Transform._GameObject = this;
            _Components.Add(_Transform);
        }

        public Transform transform { get { return _Transform; } }

        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return _Tag; }
            // Any string is accepted as a tag here, while Unity throws when the tag is not defined
            // in the project's tag list.
            set { _Tag = value; }
        }

        public bool activeSelf { get { return _ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _Transform; t != null; t = t._Parent)
                    if (!t._GameObject._ActiveSelf)
                        return false;
                return true;
            }
        }

        internal bool _LiveActive { get { return !_Destroyed && !_IsAsset && activeInHierarchy; } }

        public bool CompareTag(string tag) { return _Tag == tag; }

        public void SetActive(bool value)
        {
            if (_ActiveSelf == value)
                return;
            _ActiveSelf = value;
            Host.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.requiredComponent) == null)
                    AddComponent(rc.requiredComponent);
            Component c = (Component)Activator.CreateInstance(type, true);
            c._GameObject = this;
            Host.SetSerializedDefaults(c, 0);
            _Components.Add(c);
            if (c is MonoBehaviour mb)
                mb.Refresh();
            return c;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in _Components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _Components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go._Components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in go._Transform._Children)
                Collect(child._GameObject, includeInactive, found);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy && !_IsAsset)
                foreach (Component c in _Components.ToArray())
                    received |= Host.Invoke(c, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        /// <summary>
        /// Only the plain name is matched, while Unity's Find also takes a slash-separated path
        /// that reaches a child object.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.LiveSnapshot())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, while Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.LiveSnapshot())
                if (go._Tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Host.LiveSnapshot())
                if (go._Tag == tag && go.activeInHierarchy)
                    found.Add(go);
            return found.ToArray();
        }
    }
}
