// Stand-in for Unity's Resources: assets the example registered by path (Host.Register); a path nothing registered
// gives a blank placeholder AudioClip named after it (missing art: src loads only sounds by a path of its own).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Resources
    {
        public static Object Load(string path)
        {
            if (Host._Registered.TryGetValue(path, out Object asset))
                return asset;
            if (!Host._Placeholders.TryGetValue(path, out asset))
            {
                asset = new AudioClip { name = path };
                Host._Placeholders[path] = asset;
            }
            return asset;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>();
            HashSet<Object> seen = new HashSet<Object>(ReferenceEqualityComparer.Instance);
            void Add(Object o)
            {
                if (o && type.IsInstanceOfType(o) && seen.Add(o))
                    found.Add(o);
            }
            void AddTree(GameObject go)
            {
                Add(go);
                foreach (Component c in go._Components)
                    Add(c);
            }
            foreach (GameObject go in Host.LiveSnapshot())
                AddTree(go);
            foreach (GameObject go in Host._Assets)
                AddTree(go);
            foreach (Object o in Host._Registered.Values)
                Add(o);
            foreach (Object o in Host._Placeholders.Values)
                Add(o);
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
                result.SetValue(found[i], i);
            return (Object[])result;
        }
    }
}
