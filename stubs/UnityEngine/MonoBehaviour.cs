// Stand-in for Unity's MonoBehaviour: a script component with lifecycle messages and coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _Awoken;
        internal bool _Started;
        internal bool _OnEnabled;

        public static void print(object message)
        {
            // The message goes to standard error, while Unity's print sends it to the Unity
            // console as Debug.Log does.
            Console.Error.WriteLine(message);
        }

        // Brings Awake/OnEnable/OnDisable in line with the object's activity and the enabled flag.
        internal void Refresh()
        {
            if (_Destroyed || _GameObject == null)
                return;
            bool live = _GameObject._LiveActive;
            if (live && !_Awoken)
            {
                _Awoken = true;
                Host.Invoke(this, "Awake", null, false);
                if (_Destroyed)
                    return;
                live = _GameObject._LiveActive;
            }
            bool on = live && _Enabled;
            if (on && !_OnEnabled)
            {
                _OnEnabled = true;
                Host.Invoke(this, "OnEnable", null, false);
            }
            else if (!on && _OnEnabled)
            {
                _OnEnabled = false;
                Host.Invoke(this, "OnDisable", null, false);
            }
            if (!_GameObject._LiveActive)
                Host.StopCoroutines(this, null, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                // Unity reports this error in its console log, not on standard error.
                Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started! (" + GetType().Name + ")");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!_GameObject._LiveActive)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name
                    + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            Host.AddCoroutine(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine != null)
                Host.StopCoroutines(this, routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            Host.StopCoroutines(this, null, methodName);
        }
    }
}
