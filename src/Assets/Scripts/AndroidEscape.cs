/*
 * Persists across scenes and, on each press of the Escape key, finds the object that CState points
 * to and calls its back or close handler. The lookup runs at the moment of the press, so nothing
 * is cached between presses; when no such object is found, the press does nothing.
 */
using UnityEngine;

// Where the player is (CurrentState), kept up to date by the pages and popups of every scene for the device's back key,
// which calls what the open page's or popup's own back or close button calls.
public class AndroidEscape : MonoSingleton<AndroidEscape>
{
    public CurrentState CState;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding it fires once.
        if (!Input.GetKeyDown(KeyCode.Escape))
            return;
        switch (CState)
        {
            case CurrentState.STAGE_PAGE:
                Open<LobbyPage>()?.OnBackPage();
                break;
            case CurrentState.INFINITY_PAGE:
                Open<InfinitePage>()?.OnBackPage();
                break;
            case CurrentState.MULTI_PAGE:
                Open<MultiLobby>()?.OnBackPage();
                break;
            case CurrentState.GARAGE:
                Open<GaragePage>()?.OnBackPage();
                break;
            case CurrentState.GARAGE_POPUP:
                // A garage popup takes precedence; the new car popup is closed only when none is
                // open.
                if (Open<GaragePopup>() != null)
                    Open<GaragePopup>().ClosePopup();
                else
                    Open<NewCarPopup>()?.ExitPopup();
                break;
            case CurrentState.OPTION_PAGE:
                Open<MainMenu>()?.CloseOptionPage();
                break;
            case CurrentState.OPTION_LANGUAGE:
                Open<LanguagePopup>()?.CancelBtn();
                break;
            case CurrentState.OPTION_INFO:
                Open<HowtoProlPopup>()?.ExitPopup();
                break;
            case CurrentState.INGAME:
                Open<GameManager>()?.OnPause();
                break;
            case CurrentState.INGAME_POPUP:
                Open<PausePopup>()?.OnResumeBtn();
                break;
            case CurrentState.INGAME_RESULT:
                // Results are tried in order clear, fail, then infinite or VS, which both leave
                // through GameManager.
                if (Open<ClearPopup>() != null)
                    Open<ClearPopup>().OnStageBtn();
                else if (Open<FailPopup>() != null)
                    Open<FailPopup>().OnStageBtn();
                else if (Open<InfinityPopup>() != null || Open<MultiPopup>() != null)
                    Open<GameManager>().PauseStageBtn();
                break;
        }
    }

    /// <summary>
    /// FindObjectOfType skips inactive objects, so a popup or page counts as open only while it is
    /// active.
    /// </summary>
    static T Open<T>() where T : Object
    {
        return FindObjectOfType(typeof(T)) as T;
    }
}
