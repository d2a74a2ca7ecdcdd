// Stand-in for Unity's Physics: plain box overlaps once a frame (trigger/collision messages) and ray tests. No forces.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Physics
    {
        private static readonly Dictionary<(Collider, Collider), bool> _Touching =
            new Dictionary<(Collider, Collider), bool>(PairComparer.Instance);

        // Pairs by reference: a destroyed collider equals null (and every other destroyed one) under ==.
        private sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            internal static readonly PairComparer Instance = new PairComparer();

            public bool Equals((Collider, Collider) a, (Collider, Collider) b)
            {
                return ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2);
            }

            public int GetHashCode((Collider, Collider) p)
            {
                return HashCode.Combine(RuntimeHelpers.GetHashCode(p.Item1), RuntimeHelpers.GetHashCode(p.Item2));
            }
        }

        internal static void Reset() { _Touching.Clear(); }

        private static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Host.LiveSnapshot())
                if (go._LiveActive)
                    foreach (Component c in go._Components)
                        if (c is Collider col && col.enabled)
                            list.Add(col);
            return list;
        }

        private static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t._Parent)
                if (t == b)
                    return true;
            for (Transform t = b; t != null; t = t._Parent)
                if (t == a)
                    return true;
            return false;
        }

        // The frame's physics check: new overlaps send OnTriggerEnter / OnCollisionEnter, ended trigger overlaps
        // OnTriggerExit. Colliders of one body (an object and its own children) do not touch each other.
        internal static void Step()
        {
            List<Collider> cols = LiveColliders();
            int n = cols.Count;
            Vector3[] min = new Vector3[n], max = new Vector3[n];
            for (int i = 0; i < n; i++)
                cols[i].GetBounds(out min[i], out max[i]);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(PairComparer.Instance);
            List<(Collider, Collider, bool)> entered = new List<(Collider, Collider, bool)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    // Any overlapping pair counts here, even with no Rigidbody on either collider;
                    // Unity sends trigger and collision messages only when at least one of the two
                    // has a Rigidbody.
                    if (!Overlap(min[i], max[i], min[j], max[j]) || Related(cols[i].transform, cols[j].transform))
                        continue;
                    (Collider, Collider) key = (cols[i], cols[j]);
                    now.Add(key);
                    if (!_Touching.ContainsKey(key))
                    {
                        bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                        _Touching[key] = trigger;
                        entered.Add((cols[i], cols[j], trigger));
                    }
                }
            List<(Collider, Collider)> ended = new List<(Collider, Collider)>();
            foreach (KeyValuePair<(Collider, Collider), bool> kv in _Touching)
                if (!now.Contains(kv.Key))
                    ended.Add(kv.Key);
            foreach ((Collider a, Collider b, bool trigger) in entered)
            {
                if (trigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter", new Collision(b));
                    Send(b, "OnCollisionEnter", new Collision(a));
                }
            }
            foreach ((Collider a, Collider b) key in ended)
            {
                bool trigger = _Touching[key];
                _Touching.Remove(key);
                if (trigger)
                {
                    Send(key.a, "OnTriggerExit", key.b);
                    Send(key.b, "OnTriggerExit", key.a);
                }
            }
        }

        /// <summary>
        /// Compares axis-aligned boxes, not the colliders' real shapes, and boxes that only share a
        /// face do not overlap because the tests are strict.
        /// </summary>
        private static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y
                && amin.z < bmax.z && bmin.z < amax.z;
        }

        // To the collider's object, and to the object of the Rigidbody above it when that is another one.
        private static void Send(Collider to, string message, object arg)
        {
            if (!to || !to.gameObject._LiveActive)
                return;
            GameObject go = to.gameObject;
            Host.SendToBehaviours(go, message, arg);
            for (Transform t = go._Transform._Parent; t != null; t = t._Parent)
                if (t._GameObject.GetComponent<Rigidbody>() != null)
                {
                    Host.SendToBehaviours(t._GameObject, message, arg);
                    break;
                }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider c in LiveColliders())
            {
                c.GetBounds(out Vector3 min, out Vector3 max);
                float t = Hit(ray.origin, ray.direction, min, max);
                if (t < best)
                {
                    best = t;
                    hitInfo.collider = c;
                    hitInfo.distance = t;
                    hitInfo.point = ray.origin + ray.direction * t;
                }
            }
            return !float.IsPositiveInfinity(best);
        }

        // Distance along the ray to the box (slab test), or +infinity.
        private static float Hit(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            double near = 0, far = double.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int k = 0; k < 3; k++)
            {
                if (Math.Abs(dd[k]) < 1e-12)
                {
                    if (oo[k] < lo[k] || oo[k] > hi[k])
                        return float.PositiveInfinity;
                    continue;
                }
                double t1 = (lo[k] - oo[k]) / dd[k], t2 = (hi[k] - oo[k]) / dd[k];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return float.PositiveInfinity;
            }
            // An origin inside a box gives a hit at distance 0, as near stays 0, whereas Unity
            // does not report colliders that the ray starts inside.
            return (float)near;
        }
    }
}
