// The Main scene's stage map, infinite and VS pages.
using System.Collections.Generic;
using UnityEngine;

public static partial class MainScene
{
    /// <summary>
    /// Each entry names a public List&lt;GameObject&gt; field of Testrotation that Cars fills by
    /// reflection; Substring(5) drops the five-character "_List" prefix, so "_ListBrake" gives
    /// children Brake0 to Brake4.
    /// </summary>
    static readonly string[] PartLists = { "_ListAntenna", "_ListBrake", "_ListBumper", "_ListGauge", "_ListMuffler", "_ListSpoiler" };

    /// <summary>
    /// Builds the stage page: its own back, garage and review buttons send to the page object,
    /// while the option button sends to the menu.
    /// </summary>
    static GameObject Lobby(GameObject menu)
    {
        GameObject page = Page(menu, "LobbyPage");
        LobbyPage p = page.AddComponent<LobbyPage>();
        p._PrevBtn = Button(page, "BackBtn", page, "OnBackPage");
        p._OptionBtn = Button(page, "OptionBtn", menu, "ChangeOptionPage");
        p._PrevBtn.AddComponent<UISprite>();
        p._OptionBtn.AddComponent<UISprite>();
        Button(page, "GarageBtn", page, "OnGarage");
        // Each shop panel writes its key label into the LobbyPage field named here.
        p._ShopBtn = Shop(page, "ShopBtn", p, "_KeyText");
        p._ShopBtnForX = Shop(page, "ShopBtnForX", p, "_KeyTextForX");
        // The loading panel starts hidden; its two labels still go into the page's fields.
        GameObject loading = Ui.Child(page, "Loading");
        loading.SetActive(false);
        Labels(p, loading, "_LoadingTxt", "_LoadingTipTxt");

        p._ReviewPopup = Ui.Child(page, "ReviewPopup");
        p._ReviewPopup.SetActive(false);
        Labels(p, p._ReviewPopup, "_ReviewPopupTitleTxt", "_ReviewPopupTxt");
        Labels(p, Button(p._ReviewPopup, "YesBtn", page, "ClickReviewBtnToYes"), "_ReviewPopupYESTxt");
        Labels(p, Button(p._ReviewPopup, "NoBtn", page, "ClickReviewBtnToNo"), "_ReviewPopupNOTxt");

        GameObject mapObj = Ui.Child(page, "StageMap");
        StageMap map = p._mStageMap = mapObj.AddComponent<StageMap>();
        map._HudPanel = Ui.Child(page, "HudPanel");
        // Stage buttons are numbered 1 to 100 and added to _LBtn in that order, so stage n sits at
        // index n - 1; each sends StartStage to itself.
        for (int n = 1; n <= 100; n++)
        {
            StageBtn b = SelfButton(mapObj, "Stage" + n, "StartStage").AddComponent<StageBtn>();
            b._mStageNum = n;
            // Reward markers go on stage 4 and every fifth stage from 10 to 95, nineteen buttons
            // in all; stages 5 and 100 get none.
            b._IsShowRewardUI = n == 4 || (n >= 10 && n <= 95 && n % 5 == 0);
            b._mObjTrans.Add(Ui.Add<MeshRenderer>(b.gameObject, "Mark").transform);
            map._LBtn.Add(b);
        }
        // The same walker is both the page's _StageCar and the map's _Car, and gets the Road
        // spline built next.
        SplineWalker car = p._StageCar = map._Car = Ui.Add<SplineWalker>(page, "StageCar");
        car.spline = Spline(page);
        // false leaves out the garage-only headlights and twist effect.
        car._CarList = Cars(car.gameObject, false);
        return page;
    }

    /// <summary>
    /// Builds the infinite-mode page; back and start go to the page object, option and garage to
    /// the menu.
    /// </summary>
    static GameObject Infinite(GameObject menu)
    {
        GameObject page = Page(menu, "InfinitePage");
        InfinitePage p = page.AddComponent<InfinitePage>();
        Button(page, "BackBtn", page, "OnBackPage");
        Button(page, "OptionBtn", menu, "ChangeOptionPage");
        Button(page, "GarageBtn", menu, "OnGaragePage");
        GameObject start = Button(page, "StartBtn", page, "StartInfinity");
        p._StartCollider = start.GetComponent<BoxCollider>();
        Labels(p, start, "_StartTitle");
        p._ShopBtn = Shop(page, "ShopBtn", p, "_KeyText");
        p._ShopBtnForX = Shop(page, "ShopBtnForX", p, "_KeyTextForX");
        p._InfiInfo = Ui.Add<UIPanel>(page, "Info");
        Labels(p, p._InfiInfo.gameObject, "_BestTitle", "_BestMilesTxt", "_TotalTitle", "_TotalMilesTxt");
        p._TutorialBtn = HowtoButton(page);
        GameObject loading = Ui.Child(page, "Loading");
        p.slider = Ui.Add<UISprite>(loading, "Slider");
        Labels(p, loading, "_text", "_LoadingTipTxt");
        p._InfiCar = Ui.Add<SplineWalkerForInfi>(page, "InfiCar");
        p._InfiCar._CarList = Cars(p._InfiCar.gameObject, false);
        return page;
    }

    // The VS page with the matchmaking lobby (MultiLobby and its LobbyCamera) on a child.
    static GameObject VS(GameObject menu)
    {
        GameObject page = Page(menu, "VSPage");
        MultiPage p = page.AddComponent<MultiPage>();
        // MultiLobby and LobbyCamera share one child object, which is the target of the back and
        // search buttons instead of the page.
        GameObject lobbyObj = Ui.Child(page, "MultiLobby");
        MultiLobby l = lobbyObj.AddComponent<MultiLobby>();
        LobbyCamera cam = lobbyObj.AddComponent<LobbyCamera>();
        GameObject back = Button(page, "BackBtn", lobbyObj, "OnBackPage");
        GameObject option = Button(page, "OptionBtn", menu, "ChangeOptionPage");
        Button(page, "GarageBtn", menu, "OnGaragePage");
        p._TutorialBtn = HowtoButton(page);
        // Back, option and tutorial colliders go to the lobby's list; the garage button's collider
        // is not among them.
        foreach (GameObject b in new[] { back, option, p._TutorialBtn })
            l._BtnColliders.Add(b.GetComponent<BoxCollider>());
        l._3DBtnObj = Button(page, "SearchBtn", lobbyObj, "OnSeachBtn");
        p._StartCollider = l._3DBtnObj.GetComponent<BoxCollider>();
        Labels(l, l._3DBtnObj, "_Searchtxt");
        // The shop panels are stored on the lobby, but their key labels are written into
        // MultiPage's fields.
        l._ShopBtn = Shop(page, "ShopBtn", p, "_KeyText");
        l._ShopBtnForX = Shop(page, "ShopBtnForX", p, "_KeyTextForX");

        GameObject me = Ui.Child(page, "Player");
        Labels(l, me, "_ID", "_Twinningrate", "_Odds", "_Twins", "_Win", "_TotalPlayCnt");
        l._StrakTex = Ui.Add<UISprite>(me, "Streak");
        GameObject enemy = Ui.Child(page, "Enemy");
        Labels(l, enemy, "_EID", "_ETwinningrate", "_EOdds", "_ETwins", "_EWin", "_ETotalPlayCnt");
        l._EStrakTex = Ui.Add<UISprite>(enemy, "Streak");

        l._PlayerCar = Ui.Add<MultiLobbyMyCar>(page, "MyCar");
        // One child per CarNum value, named after it and listed in the enum's order.
        foreach (CarNum c in System.Enum.GetValues(typeof(CarNum)))
            l._PlayerCar._CarList.Add(Ui.Child(l._PlayerCar.gameObject, c.ToString()));
        l._MLEC = Ui.Add<MultiLobbyEnemyCar>(page, "EnemyCar");
        l._EnemyCar = l._MLEC.transform;
        l._EnemyCar.localPosition = new Vector3(4.8f, 0f, 0f);

        cam._LoadingObj = Ui.Child(page, "Loading");
        cam._LoadingObj.SetActive(false);
        l.slider = Ui.Add<UISprite>(cam._LoadingObj, "Slider");
        Labels(l, cam._LoadingObj, "_text", "_LoadingTipTxt", "_MultiTipTxt");
        return page;
    }

    // The shop button's panel (UIPanel > Back > Button) that also shows the key count.
    static UIPanel Shop(GameObject page, string name, Component owner, string keyField)
    {
        UIPanel panel = Ui.Add<UIPanel>(page, name);
        // The collider sits on the nested Back/Button object, not on the panel itself.
        Ui.Child(Ui.Child(panel.gameObject, "Back"), "Button").AddComponent<BoxCollider>();
        // The key label is a direct child of the panel, named after keyField without its
        // underscore.
        Labels(owner, panel.gameObject, keyField);
        return panel;
    }

    // The how-to button of the infinite and VS pages: opens Tutorial_Mode; its small x hides it for good.
    static GameObject HowtoButton(GameObject page)
    {
        GameObject go = SelfButton(page, "HowtoBtn", "ShowHowtoPopup");
        // The sprite is on the button object itself, and HowtoBtn holds it.
        go.AddComponent<HowtoBtn>()._HowtoBntSprite = go.AddComponent<UISprite>();
        // DelBtn is a child of the how-to button and sends DelTutorialBtn back to it.
        Button(go, "DelBtn", go, "DelTutorialBtn");
        return go;
    }

    static BezierSpline Spline(GameObject page)
    {
        BezierSpline road = Ui.Add<BezierSpline>(page, "Road");
        // Four points on the y = 0 plane: from the origin 10 forward, 10 along x, then 10 forward
        // again.
        road.points = new[] { Vector3.zero, new Vector3(0f, 0f, 10f), new Vector3(10f, 0f, 10f), new Vector3(10f, 0f, 20f) };
        return road;
    }

    // The two car models (CarNum order), each with five grades of each tune-up part, hidden until a skill level shows one.
    static List<Testrotation> Cars(GameObject parent, bool garage)
    {
        List<Testrotation> cars = new List<Testrotation>();
        foreach (CarNum c in System.Enum.GetValues(typeof(CarNum)))
        {
            Testrotation t = Ui.Add<Testrotation>(parent, c.ToString());
            t._IsGarage = garage;
            foreach (string list in PartLists)
                for (int i = 0; i < 5; i++)
                {
                    // Worked example: list "_ListSpoiler" with i = 3 makes a hidden child
                    // Spoiler3, which goes into t._ListSpoiler at index 3.
                    GameObject part = Ui.Child(t.gameObject, list.Substring(5) + i);
                    part.SetActive(false);
                    ((List<GameObject>)typeof(Testrotation).GetField(list).GetValue(t)).Add(part);
                }
            // Only garage cars get the two headlight flares and the twist effect, which starts
            // hidden.
            if (garage)
            {
                t._LeftHeadLight = Ui.Add<LensFlare>(t.gameObject, "LeftHeadLight").gameObject;
                t._RightHeadLight = Ui.Add<LensFlare>(t.gameObject, "RightHeadLight").gameObject;
                t._TwistEff = Ui.Add<ParticleSystem>(t.gameObject, "TwistEff").transform;
                t._TwistEff.gameObject.SetActive(false);
            }
            cars.Add(t);
        }
        return cars;
    }
}
