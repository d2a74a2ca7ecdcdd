// NewInGame's popups: the mission panel, pause, clear, fail, the infinite and VS results, the toast and the ad notice,
// all under one PopupUI whose background they share with GameManager.
using UnityEngine;

public static partial class NewInGameScene
{
    static void Popups(GameManager gm, GameObject ui)
    {
        // Buttons that GameManager handles use its object as target.
        GameObject go = gm.gameObject;
        PopupUI root = Ui.Add<PopupUI>(ui, "PopupRoot");
        // GameManager and PopupUI hold the same background object, and the mission panel is built
        // under it.
        gm._BackGround = root._BackGround = Ui.Child(root.gameObject, "BackGround");
        Mission(gm, gm._BackGround);

        // Popup<T> leaves each popup inactive, and each is a direct child of PopupRoot.
        PausePopup pause = Popup<PausePopup>(root, "PausePopup");
        pause._parentPopupUI = root;
        pause._StageInfoObj = Ui.Child(pause.gameObject, "StageInfo");
        // The stage number label lives in the pause popup but is held by GameManager.
        gm._PauseStageNum = Ui.Add<UILabel>(pause._StageInfoObj, "PauseStageNum");
        Ui.Button(pause.gameObject, "ResumeBtn", pause.gameObject, "OnResumeBtn");
        Ui.Button(pause.gameObject, "StageBtn", go, "PauseStageBtn");
        gm._PauseOption = pause.gameObject;

        // The VS pause popup has the same two buttons but no stage info.
        PausePopup multiPause = Popup<PausePopup>(root, "MultiPausePopup");
        multiPause._parentPopupUI = root;
        Ui.Button(multiPause.gameObject, "ResumeBtn", multiPause.gameObject, "OnResumeBtn");
        Ui.Button(multiPause.gameObject, "StageBtn", go, "PauseStageBtn");
        gm._MultiPauseOption = multiPause.gameObject;

        ClearPopup clear = Popup<ClearPopup>(root, "ClearPopup");
        clear._parentPopupUI = root;
        // Lock children are numbered from 0: SkillLock0 to SkillLock4 and FurnitureLock0 to
        // FurnitureLock13.
        for (int i = 0; i < 5; i++) clear._ListSkillLock.Add(Ui.Child(clear.gameObject, "SkillLock" + i));
        for (int i = 0; i < 14; i++) clear._ListFurnitureLock.Add(Ui.Child(clear.gameObject, "FurnitureLock" + i));
        clear._AdditionKeyBtn = AddKeyButton(clear.gameObject);
        // Each button is named after the function it sends to the clear popup; their colliders are
        // listed in the order stage, next stage, rank.
        foreach (string function in new[] { "OnStageBtn", "OnNextStageBtn", "OnRankBtn" })
            clear._LBtnList.Add(Ui.Button(clear.gameObject, function, clear.gameObject, function).GetComponent<BoxCollider>());
        gm._ClearOption = clear.gameObject;
        gm._ClearPopup = clear;

        FailPopup fail = Popup<FailPopup>(root, "FailPopup");
        fail._parentPopupUI = root;
        fail._AdditionKeyBtn = AddKeyButton(fail.gameObject);
        // The fail popup's buttons follow the same naming, but their colliders are not collected.
        foreach (string function in new[] { "OnReplayBtn", "OnStageBtn", "OnRankBtn" })
            Ui.Button(fail.gameObject, function, fail.gameObject, function);
        gm._FailOption = fail.gameObject;

        InfinityPopup infinity = Popup<InfinityPopup>(root, "InfinityPopup");
        // The infinite and VS results have no handler of their own for leaving: StageBtn sends
        // PauseStageBtn to GameManager, which is also what AndroidEscape calls for them.
        Ui.Button(infinity.gameObject, "StageBtn", go, "PauseStageBtn");
        gm._InfinityOption = infinity.gameObject;

        MultiPopup multi = Popup<MultiPopup>(root, "MultiPopup");
        multi._WinObj = Ui.Add<UILabel>(multi.gameObject, "Win").gameObject;
        multi._LoseObj = Ui.Add<UILabel>(multi.gameObject, "Lose").gameObject;
        // Both captions are fixed texts set at build time.
        multi._WinObj.GetComponent<UILabel>().text = "WIN";
        multi._LoseObj.GetComponent<UILabel>().text = "LOSE";
        Ui.Button(multi.gameObject, "StageBtn", go, "PauseStageBtn");
        gm._MultiOption = multi.gameObject;

        ToastPopup toast = Popup<ToastPopup>(root, "ToastPopup");
        gm._ToastPopup = toast.gameObject;
        // These labels are named ToastTxt1 and ToastTxt2, without the underscore that MainScene's
        // toast labels have.
        gm._ToastTxt_1 = Ui.Add<UILabel>(toast.gameObject, "ToastTxt1");
        gm._ToastTxt_2 = Ui.Add<UILabel>(toast.gameObject, "ToastTxt2");

        // The VS waiting screen sits directly under the UI object and starts hidden.
        gm._MultiStandLoading = Ui.Child(ui, "MultiStandLoading");
        gm._MultiStandLoading.SetActive(false);
        gm.opponentPrefab = new GameObject("OpponentCar");
        gm.opponentPrefab.tag = "MultiCar";
        gm.opponentPrefab.SetActive(false);
        gm.opponentPrefab.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);
        gm.opponentPrefab.AddComponent<AI_MultiCar>();

        // Only the inner NoticePopup object is hidden; NoticePopup's ADsPause setter shows it and
        // sets its text.
        NoticePopup notice = Ui.Add<NoticePopup>(ui, "Notice");
        notice._PopupObj = Ui.Child(notice.gameObject, "NoticePopup");
        notice._NoticeTxt = Ui.Add<UILabel>(notice._PopupObj, "NoticeTxt");
        notice._PopupObj.SetActive(false);
    }

    // The mission panel under the background, which StartStage hides; the stage type moves its goal, oil and time
    // into the slots.
    static void Mission(GameManager gm, GameObject background)
    {
        GameObject panel = gm._MissionPanel = Ui.Child(background, "MissionPanel");
        panel.SetActive(false);
        gm._MissionTitleTxt = Ui.Add<UILabel>(panel, "Title");
        // GearObj, OilObj and TimeObj each group a caption and a value label.
        gm._GearObj = Ui.Child(panel, "Gear");
        gm._GearTxt = Ui.Add<UILabel>(gm._GearObj, "GearTxt");
        gm._GearVal = Ui.Add<UILabel>(gm._GearObj, "GearVal");
        gm._OilObj = Ui.Child(panel, "Oil");
        gm._OilTxt = Ui.Add<UILabel>(gm._OilObj, "OilTxt");
        gm._OilVal = Ui.Add<UILabel>(gm._OilObj, "OilVal");
        gm._TimeObj = Ui.Child(panel, "Time");
        gm._TimeTxt = Ui.Add<UILabel>(gm._TimeObj, "TimeTxt");
        gm._TimeVal = Ui.Add<UILabel>(gm._TimeObj, "TimeVal");
        gm._MPLeftPos = Ui.Child(panel, "LeftPos");
        gm._MPLPos = Ui.Child(panel, "LPos");
        gm._MPMiddlePos = Ui.Child(panel, "MiddlePos");
        gm._MPRPos = Ui.Child(panel, "RPos");
        gm._MPRightPos = Ui.Child(panel, "RightPos");
        // The panel's start button sends StartStage to GameManager.
        Ui.Button(panel, "StartBtn", gm.gameObject, "StartStage");
    }

    static T Popup<T>(PopupUI root, string name) where T : Component
    {
        GameObject go = Ui.Child(root.gameObject, name);
        // Deactivating before AddComponent means the component's Awake and OnEnable wait until the
        // popup is first shown.
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    // The button for more keys after an ad: a sprite that the popups grey out and a collider they disable.
    static GameObject AddKeyButton(GameObject popup)
    {
        // The button sends ShowAdsForKey to the popup that contains it.
        GameObject button = Ui.Button(popup, "AddKeyBtn", popup, "ShowAdsForKey").gameObject;
        button.AddComponent<UISprite>();
        return button;
    }
}
