// Stand-in for Unity's Transform: position, rotation and scale in a parent/child hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps local position, rotation and scale with links to parent and children, and derives
    /// world values by walking up the parents on each read; SetParent also hands the object's scene
    /// to a new root and calls Host to mark assets and refresh the tree.
    /// </summary>
    public class Transform : Component
    {
        internal Transform _Parent;
        internal readonly List<Transform> _Children = new List<Transform>();
        internal Vector3 _LocalPosition = Vector3.zero;
        internal Quaternion _LocalRotation = Quaternion.identity;
        internal Vector3 _LocalScale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return _Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _Parent)
                return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = _LossyScale;
            string scene = root._GameObject._Scene;
            if (_Parent != null)
                _Parent._Children.Remove(this);
            _Parent = parent;
            if (parent != null)
                parent._Children.Add(this);
            else
                _GameObject._Scene = scene;
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent == null ? Vector3.one : parent._LossyScale;
                _LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (parent != null && parent._GameObject._IsAsset && !_GameObject._IsAsset)
                Host.MakeAsset(_GameObject);
            Host.RefreshTree(_GameObject);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t._Parent != null)
                    t = t._Parent;
                return t;
            }
        }



        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t._Children)
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition
        {
            get { return _LocalPosition; }
            set { _LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _LocalRotation; }
            set { _LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _LocalScale; }
            set { _LocalScale = value; }
        }

        internal Vector3 _LossyScale
        {
            get { return _Parent == null ? _LocalScale : Vector3.Scale(_Parent._LossyScale, _LocalScale); }
        }

        public Vector3 position
        {
            get { return _Parent == null ? _LocalPosition : _Parent.TransformPoint(_LocalPosition); }
            set { _LocalPosition = _Parent == null ? value : _Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _Parent == null ? _LocalRotation : _Parent.rotation * _LocalRotation; }
            set { _LocalRotation = _Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return _LocalRotation.eulerAngles; }
            set { _LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>
        /// The lossy scale is applied per axis and then the rotation, so under a rotated child of a
        /// non-uniformly scaled parent this stub gives other points than Unity, whose full matrix
        /// also carries the skew.
        /// </summary>
        private Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(_LossyScale, p);
        }

        private Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = _LossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }

        private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
                _LocalRotation = _LocalRotation * q;
            else
                rotation = q * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            _LocalRotation = _LocalRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0f)
                rotation = Quaternion.LookRotation(d);
        }
    }
}
