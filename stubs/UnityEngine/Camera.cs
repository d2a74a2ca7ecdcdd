// Stand-in for Unity's Camera: draws nothing; its point conversions are plain math on its transform.
using System;

namespace UnityEngine
{
    // Every camera maps as a perspective camera with Unity's default 60 degree vertical field of view over pixelRect.
    public class Camera : Behaviour
    {
        private static readonly float _TanHalfFov = (float)Math.Tan(30.0 * Math.PI / 180.0);

        public Rect pixelRect { get; set; } = new Rect(0f, 0f, 720f, 1280f);

        private float Aspect { get { return pixelRect.width / pixelRect.height; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float height = 2f * _TanHalfFov * local.z;
            return new Vector3(0.5f + local.x / (height * Aspect), 0.5f + local.y / height, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2f * _TanHalfFov * position.z;
            Vector3 local = new Vector3((position.x - 0.5f) * height * Aspect, (position.y - 0.5f) * height, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float vx = (pos.x - pixelRect.x) / pixelRect.width;
            float vy = (pos.y - pixelRect.y) / pixelRect.height;
            Vector3 local = new Vector3((vx - 0.5f) * 2f * _TanHalfFov * Aspect, (vy - 0.5f) * 2f * _TanHalfFov, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
