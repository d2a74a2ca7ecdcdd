// Stand-in for NGUI's UIPanel: the holder of a group of widgets, with an alpha of its own (0..1).
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}
