// Stand-in for Unity's Time: the loop's fixed step (Host.Step) scaled by timeScale.
namespace UnityEngine
{
    public class Time
    {
        private static float _TimeScale = 1f;

        public static float timeScale
        {
            get { return _TimeScale; }
            set { _TimeScale = value; }
        }

        public static float deltaTime { get { return Host.Step * _TimeScale; } }

        /// <summary>
        /// Unity smooths this over frames, but here it equals deltaTime.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }

        public static float unscaledDeltaTime { get { return Host.Step; } }

        public static float time { get { return (float)Host._TimeD; } }

        public static float timeSinceLevelLoad { get { return (float)(Host._TimeD - Host._LevelStart); } }
    }
}
