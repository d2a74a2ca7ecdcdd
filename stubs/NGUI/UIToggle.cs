// Stand-in for NGUI's UIToggle: an on/off switch that announces each change of value to its onChange handlers.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    // The toggle whose change is being announced.
    public static UIToggle current;

    // NGUI's onChange list, as the scene wires it.
    public System.Action onChange;

    [SerializeField] bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
                return;
            mValue = value;
            if (onChange == null)
                return;
            UIToggle previous = current;
            current = this;
            onChange();
            current = previous;
        }
    }

    void OnClick()
    {
        value = !value;
    }
}
