using UnityEngine;
using System.Collections;

// A short message: its owner sets the labels and _Delay, then shows it; it hides itself after _Delay seconds.
public class ToastPopup : MonoBehaviour
{
    public float _Delay;

    void OnEnable()
    {
        StartCoroutine(HidePopup());
    }

    IEnumerator HidePopup()
    {
        yield return new WaitForSeconds(_Delay);
        gameObject.SetActive(false);
    }
}
