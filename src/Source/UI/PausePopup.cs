/*
 * Pause dialog. SetPausePopupInfo hides the stage info during infinite runs. The resume button
 * resumes the game, clears the pause flag, and hides both this popup and its parent's background.
 */
using UnityEngine;

public class PausePopup : MonoBehaviour
{
    public UILabel _MultiPauseTxt;
    public GameObject _StageInfoObj; // holds GameManager._PauseStageNum
    public PopupUI _parentPopupUI;

    public void SetPausePopupInfo(int stagenum, bool isinfinity)
    {
        _StageInfoObj.SetActive(!isinfinity);
    }

    public void OnResumeBtn()
    {
        GameManager.instance.Resume();
        MonoSingleton<GameInfoManager>.instance._IsPause = false;
        gameObject.SetActive(false);
        _parentPopupUI._BackGround.SetActive(false);
    }
}
