// Stand-in for NGUI's UIRect: the base of widgets and panels, each with an alpha of 0..1.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}
