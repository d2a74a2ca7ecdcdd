// Stand-in for NGUI's TweenScale: tweens its object's localScale.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float value)
    {
        transform.localScale = from * (1f - value) + to * value;
    }
}
