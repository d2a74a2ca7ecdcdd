// Stand-in for NGUI's EventDelegate: a component's method chosen in the inspector (a tween's onFinished), called
// by name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public void Execute()
    {
        if (mTarget != null)
            mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(mTarget, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        // A null list throws here; NGUI returns quietly.
        foreach (EventDelegate d in list.ToArray())
            d.Execute();
    }
}
