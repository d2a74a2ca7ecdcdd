// Stand-in for NGUI's TweenRotation: tweens its object's localRotation between two sets of Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float value)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - value) + to * value);
    }
}
