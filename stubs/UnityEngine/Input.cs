// Stand-in for Unity's Input: the keys, mouse and touches that Host.KeyDown/Mouse/Touches set for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> _Keys = new HashSet<KeyCode>();
        internal static Touch[] _Touches = new Touch[0];
        internal static Vector3 _MousePosition;
        internal static bool _MouseDown;
        internal static bool _MouseUp;

        // A key given to Host.KeyDown goes down and comes up within that frame.
        public static bool GetKeyDown(KeyCode key) { return _Keys.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return _Keys.Contains(key); }

        // The stand-in's mouse has one button, 0.
        public static bool GetMouseButtonDown(int button) { return button == 0 && _MouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && _MouseUp; }

        public static Vector3 mousePosition { get { return _MousePosition; } }

        public static int touchCount { get { return _Touches.Length; } }

        public static Touch[] touches { get { return (Touch[])_Touches.Clone(); } }
    }
}
