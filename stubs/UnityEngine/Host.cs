// Stand-in only (no Unity counterpart): plays Unity's part for the example and the tests: the frame loop, the
// scenes, the objects' registry, prefabs and Resources registrations. Input and settings are in HostInput.cs.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>
        /// Each Frame advances game time by this fixed amount times Time.timeScale, never by
        /// elapsed real time as Unity's frames do.
        /// </summary>
        public const float Step = 1f / 30f;
        public static int FrameCount;

        internal const string KeptScene = "DontDestroyOnLoad";
        internal static double _TimeD;
        internal static double _LevelStart;
        internal static readonly Dictionary<string, Object> _Registered = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> _Placeholders = new Dictionary<string, Object>();
        internal static readonly List<GameObject> _Assets = new List<GameObject>();
        private static readonly List<GameObject> _Live = new List<GameObject>();
        private static readonly List<string> _Scenes = new List<string>();
        private static string _ActiveScene;
        private static string _CreationScene;
        private static bool _InFrame;
        private static readonly List<Coroutine> _Coroutines = new List<Coroutine>();
        private static readonly List<AsyncOperation> _Async = new List<AsyncOperation>();
        private static readonly List<Object> _PendingDestroy = new List<Object>();
        private static readonly List<Action> _PendingScene = new List<Action>();

        static partial void ResetInput();

        public static IEnumerable<GameObject> Objects { get { return _Live.ToArray(); } }

        public static IReadOnlyList<string> Scenes { get { return _Scenes.ToArray(); } }

        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name, true);
            _Assets.Add(go);
            return go;
        }

        public static void Register(string path, Object asset)
        {
            _Registered[path] = asset;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Step - 1e-4);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Frame()
        {
            _InFrame = true;
            FrameCount++;
            _TimeD += (double)Step * Time.timeScale;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in _Live.ToArray())
                foreach (Component c in go._Components)
                    if (c is MonoBehaviour mb)
                        behaviours.Add(mb);
            foreach (MonoBehaviour mb in behaviours)
                if (!mb._Started && mb._Awoken && Running(mb))
                {
                    mb._Started = true;
                    Invoke(mb, "Start", null, false);
                }
            foreach (MonoBehaviour mb in behaviours)
                if (mb._Started && Running(mb))
                    Invoke(mb, "Update", null, false);
            foreach (Coroutine co in _Coroutines.ToArray())
                if (co.Ready)
                    co.Advance();
            _Coroutines.RemoveAll(co => co._Done);
            foreach (MonoBehaviour mb in behaviours)
                if (mb._Started && Running(mb))
                    Invoke(mb, "LateUpdate", null, false);
            // Physics is stepped once per frame here, after LateUpdate, while Unity runs its
            // physics on a fixed timestep of its own before Update.
            Physics.Step();
            while (_PendingDestroy.Count > 0)
            {
                Object o = _PendingDestroy[0];
                _PendingDestroy.RemoveAt(0);
                if (o)
                    DestroyNow(o);
            }
            EndFrameInput();
            foreach (AsyncOperation op in _Async.ToArray())
                op.Step();
            _Async.RemoveAll(op => op.isDone);
            while (_PendingScene.Count > 0)
            {
                Action load = _PendingScene[0];
                _PendingScene.RemoveAt(0);
                load();
            }
            _InFrame = false;
        }

        private static bool Running(MonoBehaviour mb)
        {
            return !mb._Destroyed && mb._Enabled && mb._GameObject._LiveActive;
        }

        // Objects made while others are destroyed (a singleton looked up from OnDisable) go too.
        public static void Reset()
        {
            while (_Live.Exists(go => go._Transform._Parent == null && go))
                foreach (GameObject go in _Live.ToArray())
                    if (go._Transform._Parent == null && go)
                        DestroyNow(go);
            _Live.Clear();
            foreach (GameObject go in _Assets)
                go._Destroyed = true;
            _Assets.Clear();
            _Registered.Clear();
            _Placeholders.Clear();
            _Scenes.Clear();
            _ActiveScene = null;
            _CreationScene = null;
            _Coroutines.Clear();
            _Async.Clear();
            _PendingDestroy.Clear();
            _PendingScene.Clear();
            Physics.Reset();
            _TimeD = 0;
            _LevelStart = 0;
            Time.timeScale = 1f;
            FrameCount = 0;
            _InFrame = false;
            ResetInput();
        }

        internal static void RequestLoad(string name, LoadSceneMode mode)
        {
            if (_InFrame)
                _PendingScene.Add(() => LoadNow(name, mode));
            else
                LoadNow(name, mode);
        }

        // Objects created while sceneLoaded is raised belong to that scene; others to the active scene (the last
        // one loaded in Single mode), as Unity keeps the active scene when another is added.
        internal static void LoadNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in _Live.ToArray())
                    if (go._Transform._Parent == null && go._Scene != KeptScene && go)
                        DestroyNow(go);
                _Scenes.Clear();
                _ActiveScene = name;
                _LevelStart = _TimeD;
            }
            _Scenes.Add(name);
            if (_ActiveScene == null)
                _ActiveScene = name;
            string previous = _CreationScene;
            _CreationScene = name;
            try
            {
                SceneManager.RaiseSceneLoaded(new Scene(name), mode);
            }
            finally
            {
                _CreationScene = previous;
            }
        }

        internal static AsyncOperation RequestUnload(string name)
        {
            AsyncOperation op = new AsyncOperation { _SceneName = name };
            Action unload = () =>
            {
                foreach (GameObject go in _Live.ToArray())
                    if (go._Transform._Parent == null && go._Scene == name && go)
                        DestroyNow(go);
                _Scenes.Remove(name);
                if (_ActiveScene == name)
                    _ActiveScene = _Scenes.Count > 0 ? _Scenes[0] : null;
                op.Finish();
            };
            if (_InFrame)
                _PendingScene.Add(unload);
            else
                unload();
            return op;
        }

        internal static void AddAsync(AsyncOperation op) { _Async.Add(op); }

        internal static void AddCoroutine(Coroutine co) { _Coroutines.Add(co); }

        // Stops the owner's coroutines: all, the one started from routine, or those started by methodName.
        internal static void StopCoroutines(MonoBehaviour owner, System.Collections.IEnumerator routine,
            string methodName)
        {
            foreach (Coroutine co in _Coroutines)
                if (co._Owner == (object)owner && !co._Done
                    && (routine == null || co._Routine == routine)
                    && (methodName == null || co._MethodName == methodName))
                    co.Stop();
        }

        // A routine that waited on a coroutine goes on in the frame that coroutine ends.
        internal static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine co in _Coroutines.ToArray())
                if (co._Wait == finished && co.Ready)
                    co.Advance();
        }

        internal static void AddLive(GameObject go)
        {
            go._Scene = _CreationScene ?? _ActiveScene;
            _Live.Add(go);
        }

        internal static List<GameObject> LiveSnapshot() { return _Live; }

        internal static void QueueDestroy(Object o)
        {
            if (!_PendingDestroy.Contains(o))
                _PendingDestroy.Add(o);
        }
    }
}
