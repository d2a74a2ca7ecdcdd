// Stand-in for NGUI's NGUIMath: the spring step that eases a value toward a target.
using UnityEngine;

public static class NGUIMath
{
    // The share of the way covered after deltaTime by a spring of this strength: 1 - e^(-strength * deltaTime).
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        float t = 1f - (float)System.Math.Exp(-strength * deltaTime);
        return from + (to - from) * t;
    }
}
