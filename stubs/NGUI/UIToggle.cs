// Stand-in for NGUI's UIToggle: an on/off switch that announces each change of value to its onChange handlers.
// Toggles of one group (not 0) are radio buttons: turning one on turns the others off, and a click on the one that is
// on changes nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    // The toggle whose change is being announced.
    public static UIToggle current;

    public int group;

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
            if (value && group != 0)
                foreach (UIToggle other in list.ToArray())
                    if (other != this && other.group == group)
                        other.value = false;
            if (onChange == null)
                return;
            UIToggle previous = current;
            current = this;
            onChange();
            current = previous;
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void OnClick()
    {
        if (group == 0 || !value)
            value = !value;
    }
}
