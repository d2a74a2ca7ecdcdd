using UnityEngine;

// The VS race's result: won or lost, the score and the keys earned.
public class MultiPopup : MonoBehaviour
{
    public GameObject _WinObj;
    public GameObject _LoseObj;
    public UILabel _ScoreText;
    public UILabel _KeyText;

    public int _Keyvalue;
    public int _AddKey = -1;

    // GameManager sets _Keyvalue before it shows the popup, after SetMultiPopupInfo when the race is lost.
    void OnEnable()
    {
        MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INGAME_RESULT; //back key state
        _KeyText.text = string.Format("+{0}", _Keyvalue);
    }

    public void SetMultiPopupInfo(bool win)
    {
        _WinObj.SetActive(win);
        _LoseObj.SetActive(!win);
        _ScoreText.text = string.Format("{0}", MonoSingleton<GameInfoManager>.instance._TempMultiUserInfo._Score);
    }
}
