// Stand-in for Unity's Coroutine: a running routine of a MonoBehaviour, resumed by the loop (Host.Frame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _Owner;
        internal readonly IEnumerator _Routine;
        internal readonly string _MethodName;
        private readonly Stack<IEnumerator> _Stack = new Stack<IEnumerator>();
        internal object _Wait;
        private int _WaitFrame;
        private double _WaitUntil;
        internal bool _Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            _Owner = owner;
            _Routine = routine;
            _MethodName = methodName;
            _Stack.Push(routine);
        }

        internal void Stop()
        {
            _Done = true;
            _Stack.Clear();
        }

        internal bool Ready
        {
            get
            {
                if (_Done || Host.FrameCount <= _WaitFrame)
                    return false;
                if (_Wait is WaitForSeconds)
                    return Host._TimeD >= _WaitUntil - 1e-6;
                if (_Wait is Coroutine c)
                    return c._Done;
                if (_Wait is AsyncOperation a)
                    return a.isDone;
                // Any other yielded value resumes one frame later here. In Unity,
                // WaitForEndOfFrame instead resumes at the end of the same frame.
                return true;
            }
        }

        // Runs the routine (and the nested routines it yields) up to its next wait.
        internal void Advance()
        {
            while (!_Done)
            {
                if (_Stack.Count == 0)
                {
                    _Done = true;
                    Host.ResumeWaiters(this);
                    return;
                }
                IEnumerator top = _Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Host.LogException(e);
                    Stop();
                    return;
                }
                if (_Done)
                    return;
                if (!more)
                {
                    _Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    _Stack.Push(nested);
                    continue;
                }
                _Wait = y;
                _WaitFrame = Host.FrameCount;
                if (y is WaitForSeconds w)
                    _WaitUntil = Host._TimeD + w._Seconds;
                return;
            }
        }
    }
}
