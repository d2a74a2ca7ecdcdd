// Stand-in-only: the input, device-setting and Social half of Host (Host.cs holds the loop), with which the example
// and the tests play the player's and the device's part.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Host
    {
        // Application.internetReachability.
        public static bool Reachable = true;

        // Social.localUser.userName once authenticated.
        public static string PlayerName = "Player";

        // What Social.ReportProgress and Social.ReportScore were last sent, by id.
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        public static void KeyDown(KeyCode key) { Input._Keys.Add(key); }

        public static void Touches(params Touch[] touches) { Input._Touches = touches; }

        // The mouse position stays after the frame; the button's down and up last that frame only.
        public static void Mouse(Vector3 position, bool down, bool up)
        {
            Input._MousePosition = position;
            Input._MouseDown = down;
            Input._MouseUp = up;
        }

        // The app leaving the screen (true) or coming back (false): OnApplicationPause to every active behaviour.
        public static void ApplicationPause(bool pause)
        {
            foreach (GameObject go in _Live.ToArray())
                foreach (Component c in go._Components.ToArray())
                    if (c is MonoBehaviour mb && Running(mb))
                        Invoke(mb, "OnApplicationPause", pause, true);
        }

        // Called by Frame at the end of every frame.
        internal static void EndFrameInput()
        {
            Input._Keys.Clear();
            Input._Touches = new Touch[0];
            Input._MouseDown = false;
            Input._MouseUp = false;
        }

        static partial void ResetInput()
        {
            EndFrameInput();
            Input._MousePosition = Vector3.zero;
            Achievements.Clear();
            Scores.Clear();
            Social.SignOut();
            PlayerPrefs.Unload();
        }
    }
}
