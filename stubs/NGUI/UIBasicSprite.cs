// Stand-in for NGUI's UIBasicSprite: a widget drawn from an image, shown in part by fillAmount (0..1).
using UnityEngine;

public class UIBasicSprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
