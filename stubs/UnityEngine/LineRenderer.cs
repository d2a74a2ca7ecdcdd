// Stand-in for Unity's LineRenderer: holds its widths and points; draws nothing.
using System;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private Vector3[] _Positions = new Vector3[0];

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;

        public int positionCount
        {
            get { return _Positions.Length; }
            set { Array.Resize(ref _Positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { _Positions[index] = position; }
    }
}
