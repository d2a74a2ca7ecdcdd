using UnityEngine;

// The in-game notice over a paused game while an ad plays (or a result is saved); closed when it is over.
public class NoticePopup : MonoSingleton<NoticePopup>
{
    public GameObject _PopupObj;
    public UILabel _NoticeTxt;

    public string ADsPause
    {
        set
        {
            _NoticeTxt.text = value;
            _PopupObj.SetActive(true);
        }
    }

    public void ClosePopupToADs()
    {
        _PopupObj.SetActive(false);
    }

    public void ClosePopupToResult()
    {
        _PopupObj.SetActive(false);
    }
}
