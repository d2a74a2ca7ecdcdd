// Stand-in for Unity's AsyncOperation: a scene load or unload that the loop finishes over a few frames.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string _SceneName;
        internal SceneManagement.LoadSceneMode _Mode;
        private bool _IsDone;
        private float _Progress;

        public bool allowSceneActivation { get; set; } = true;

        public bool isDone { get { return _IsDone; } }

        public float progress { get { return _Progress; } }

        // One frame's worth of loading: progress rises to 0.9, then the scene loads once activation is allowed.
        internal void Step()
        {
            // Reaches 0.9 in three fixed steps; Unity's progress follows the real load.
            if (_Progress < 0.9f)
                _Progress = System.Math.Min(0.9f, _Progress + 0.3f);
            else if (allowSceneActivation)
            {
                Host.LoadNow(_SceneName, _Mode);
                Finish();
            }
        }

        internal void Finish()
        {
            _Progress = 1f;
            _IsDone = true;
        }
    }
}
