// Stand-in for Unity's SceneManagement.Scene: a loaded scene, known by its name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string _Name;

        internal Scene(string name) { _Name = name; }

        public string name { get { return _Name; } }
    }
}
