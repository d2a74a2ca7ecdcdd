using UnityEngine;

// A look that shows only while its button is down or its item checked (UIButtonClick._UpAndDownObj, check marks).
public class CheckAnimation : MonoBehaviour
{
    /// <summary>
    /// Keep parameterless: EventDelegate.Execute calls its target with no arguments.
    /// </summary>
    public void SetActiveTrue()
    {
        gameObject.SetActive(true);
    }

    public void SetActiveFalse()
    {
        gameObject.SetActive(false);
    }
}
