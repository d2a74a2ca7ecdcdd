// Stand-in only (no Unity counterpart): the engine's handling of objects for Host: messages by reflection,
// activation, destruction, Instantiate's deep copy and the serialized-field defaults of AddComponent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
            | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, int), MethodInfo> _Methods =
            new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name with at most maxParams parameters, public or not.
        internal static MethodInfo FindMethod(Type type, string name, int maxParams)
        {
            if (_Methods.TryGetValue((type, name, maxParams), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Members))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxParams
                        && (found == null || m.GetParameters().Length > found.GetParameters().Length))
                        found = m;
            _Methods[(type, name, maxParams)] = found;
            return found;
        }

        // Calls the component's method of that name (with arg when it takes one); a returned IEnumerator runs as a
        // coroutine; an exception is printed and the caller goes on, as Unity logs and continues.
        internal static bool Invoke(Component c, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, withArg ? 1 : 0);
            if (m == null)
                return false;
            try
            {
                object result = m.Invoke(c, withArg && m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && c is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                LogException(e);
            }
            return true;
        }

        internal static void SendToBehaviours(GameObject go, string name, object arg)
        {
            foreach (Component c in go._Components.ToArray())
                if (c)
                    Invoke(c, name, arg, true);
        }

        /// <summary>
        /// Writes one line to standard error with the exception's type, its message and the first
        /// line of its stack trace, while Unity's Debug.LogException sends the exception with its
        /// full stack trace to the Unity console.
        /// </summary>
        internal static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " " + at);
        }

        private static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            void Walk(GameObject go)
            {
                list.Add(go);
                foreach (Transform child in go._Transform._Children)
                    Walk(child._GameObject);
            }
            Walk(root);
            return list;
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (GameObject go in Tree(root))
                foreach (Component c in go._Components.ToArray())
                    if (c is MonoBehaviour mb)
                        mb.Refresh();
        }

        internal static void MakeAsset(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                go._IsAsset = true;
                _Live.Remove(go);
                _Assets.Add(go);
            }
        }

        /// <summary>
        /// A Transform passed here is ignored without any message, while Unity refuses to destroy a
        /// Transform and logs an error.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o is GameObject root)
            {
                List<GameObject> tree = Tree(root);
                foreach (GameObject go in tree)
                    foreach (Component c in go._Components.ToArray())
                        if (c is MonoBehaviour mb && mb._OnEnabled && !mb._Destroyed)
                        {
                            mb._OnEnabled = false;
                            Invoke(mb, "OnDisable", null, false);
                        }
                foreach (GameObject go in tree)
                    foreach (Component c in go._Components.ToArray())
                        if (c is MonoBehaviour mb && mb._Awoken && !mb._Destroyed)
                            Invoke(mb, "OnDestroy", null, false);
                if (root._Transform._Parent != null)
                    root._Transform._Parent._Children.Remove(root._Transform);
                foreach (GameObject go in tree)
                {
                    foreach (Component c in go._Components)
                    {
                        if (c is MonoBehaviour mb)
                            StopCoroutines(mb, null, null);
                        c._Destroyed = true;
                    }
                    go._Destroyed = true;
                    _Live.Remove(go);
                    _Assets.Remove(go);
                }
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb._OnEnabled)
                    {
                        mb._OnEnabled = false;
                        Invoke(mb, "OnDisable", null, false);
                    }
                    if (mb._Awoken)
                        Invoke(mb, "OnDestroy", null, false);
                    StopCoroutines(mb, null, null);
                }
                c._GameObject._Components.Remove(c);
                c._Destroyed = true;
            }
            else if (!(o is Component))
                o._Destroyed = true;
        }

        // Instantiate: copies the hierarchy with its components; references into the copied hierarchy point at the
        // copies; arrays, lists and [Serializable] class values are copied; other reference values that Unity would
        // not serialize keep what the new component's constructor gave them.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.MemberwiseCopy();
                copy._Destroyed = false;
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject CopyTree(GameObject src, Transform parent)
            {
                GameObject dst = new GameObject(src.name, false);
                dst.tag = src.tag;
                dst._ActiveSelf = src._ActiveSelf;
                dst._Transform._LocalPosition = src._Transform._LocalPosition;
                dst._Transform._LocalRotation = src._Transform._LocalRotation;
                dst._Transform._LocalScale = src._Transform._LocalScale;
                map[src] = dst;
                map[src._Transform] = dst._Transform;
                if (parent != null)
                {
                    dst._Transform._Parent = parent;
                    parent._Children.Add(dst._Transform);
                }
                foreach (Component c in src._Components)
                {
                    if (c is Transform)
                        continue;
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc._GameObject = dst;
                    dst._Components.Add(cc);
                    map[c] = cc;
                    sources.Add(c);
                }
                foreach (Transform child in src._Transform._Children)
                    CopyTree(child._GameObject, dst._Transform);
                return dst;
            }
            GameObject clone = CopyTree(source, null);
            foreach (Component c in sources)
            {
                Component cc = (Component)map[c];
                if (c is Behaviour b)
                    ((Behaviour)cc)._Enabled = b._Enabled;
                CopyFields(c, cc, c.GetType(), map);
            }
            clone.name = source.name + "(Clone)";
            if (source._Transform._Parent != null)
            {
                clone._Transform._LocalPosition = source._Transform.position;
                clone._Transform._LocalRotation = source._Transform.rotation;
                clone._Transform._LocalScale = source._Transform._LossyScale;
            }
            if (position.HasValue)
                clone._Transform._LocalPosition = position.Value;
            if (rotation.HasValue)
                clone._Transform._LocalRotation = rotation.Value;
            foreach (GameObject go in Tree(clone))
                AddLive(go);
            RefreshTree(clone);
            return (Object)map[original];
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object)
                || t == typeof(object);
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    // Every writable field is copied, private fields without SerializeField
                    // included, while Unity's Instantiate copies only serialized fields and leaves
                    // the others as the constructor set them.
                    if (!f.IsInitOnly && CopyValue(f.GetValue(from), map, out object copy))
                        f.SetValue(to, copy);
                }
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t);
        }

        // False when the value is of a kind Instantiate does not copy (the clone keeps its own).
        private static bool CopyValue(object v, Dictionary<object, object> map, out object copy)
        {
            copy = v;
            if (v == null || v is string || v.GetType().IsValueType)
                return true;
            if (v is Object o)
            {
                if (map.TryGetValue(o, out object mapped))
                    copy = mapped;
                return true;
            }
            if (map.TryGetValue(v, out object done))
            {
                copy = done;
                return true;
            }
            Type t = v.GetType();
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++)
                    if (CopyValue(a.GetValue(i), map, out object e))
                        na.SetValue(e, i);
                copy = na;
                return true;
            }
            if (IsList(t))
            {
                IList list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (object item in (IList)v)
                    list.Add(CopyValue(item, map, out object e) ? e : null);
                copy = list;
                return true;
            }
            if (IsSerializableClass(t))
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                // The map keeps one copy for each shared instance, so two fields that held the
                // same object still share one copy, while Unity's serializer copies such plain
                // classes by value, one copy for each field.
                map[v] = n;
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (FieldInfo f in bt.GetFields(Members))
                        if (CopyValue(f.GetValue(v), map, out object e))
                            f.SetValue(n, e);
                copy = n;
                return true;
            }
            return false;
        }

        // AddComponent: serialized fields (public or [SerializeField]) of reference type get Unity's defaults.
        internal static void SetSerializedDefaults(object target, int depth)
        {
            if (depth > 7)
                return;
            for (Type t = target.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)
                        || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(target) != null)
                        continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string))
                        f.SetValue(target, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (IsList(ft))
                        f.SetValue(target, Activator.CreateInstance(ft));
                    else if (IsSerializableClass(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object v = Activator.CreateInstance(ft);
                        SetSerializedDefaults(v, depth + 1);
                        f.SetValue(target, v);
                    }
                }
        }
    }
}
