// Stand-in for NGUI's UITweener: after `delay`, moves a value from `from` to `to` over `duration` seconds of
// unscaled time along `animationCurve`; a Once tween disables itself at the end and calls its onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public float delay;
    public float duration = 1f;
    public Style style = Style.Once;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));

    bool mStarted;
    float mWait;
    float mFactor;
    float mDirection = 1f;

    // Applies the curve's value for this point of the tween (0 = from, 1 = to).
    protected abstract void OnUpdate(float value);

    protected void Start()
    {
        Update();
    }

    protected void Update()
    {
        float delta = Time.unscaledDeltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
            delta = 0f;
        }
        mWait -= delta;
        if (mWait > 0f)
            return;

        mFactor += duration == 0f ? 1f : mDirection * delta / duration;
        if (style == Style.Loop && mFactor > 1f)
        {
            mFactor -= (float)System.Math.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor > 1f ? 2f - mFactor : -mFactor);
            mDirection = -mDirection;
        }

        if (style == Style.Once && mFactor >= 1f)
        {
            mFactor = 1f;
            Sample(1f);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor);
        }
    }

    void Sample(float factor)
    {
        OnUpdate(animationCurve.Evaluate(factor));
    }

    // Plays on; a stopped tween starts again from the beginning of its delay.
    public void PlayForward()
    {
        if (enabled)
            return;
        enabled = true;
        mStarted = false;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = 0f;
        mDirection = 1f;
        Sample(0f);
    }
}
