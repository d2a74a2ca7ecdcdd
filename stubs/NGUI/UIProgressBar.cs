// Stand-in for NGUI's UIProgressBar: a bar whose value runs 0..1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue;

    public float value
    {
        get { return mValue; }
        // Unlike NGUI's, setting this value notifies no onChange handlers.
        set { mValue = Mathf.Clamp01(value); }
    }
}
