// The NewInGame scene as its scene file holds it, in its order: the player car, GameManager with the in-game UI and
// popups (NewInGameScene.Popups.cs), the pools, the camera, the clouds.
using System.Collections.Generic;
using UnityEngine;

public static partial class NewInGameScene
{
    /// <summary>
    /// Builds the scene in dependency order: the player car and the main camera come first because
    /// Manager takes both, and Pools runs after Manager has built GameManager and its UI.
    /// </summary>
    public static void Build()
    {
        AI_Player player = PlayerCar();
        GameObject camera = new GameObject("MainCamera");
        // The camera starts 8 units up and 10 back from the origin, behind the player car, which
        // stands at z -2.32.
        camera.transform.position = new Vector3(0, 8, -10);
        GameManager gm = Manager(player, camera.AddComponent<Camera>());
        Pools();

        // GameCamera and MapPoolManager read their references in Awake: set while inactive, then activated.
        GameObject follow = new GameObject("GameCamera");
        follow.SetActive(false);
        GameCamera gc = follow.AddComponent<GameCamera>();
        gc._transform = camera.transform;
        // The listener is a child of GameCamera, so it too exists before the object is switched
        // back on.
        gc._Listener = Ui.Child(follow, "Listener").transform;
        follow.SetActive(true);
        // CloudManager gets no fields set here, so it is added straight to an active object.
        new GameObject("CloudManager").AddComponent<CloudManager>();
    }

    /// <summary>
    /// Builds the car root with a solid collider, then its children: a trigger for FeverCollider, a
    /// trail, shield particles, and a Body holding the car models and upgrade parts.
    /// </summary>
    static AI_Player PlayerCar()
    {
        GameObject car = new GameObject("PlayerCar");
        car.tag = "Player";
        car.transform.position = new Vector3(0, 0, -2.32f);
        car.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);
        AI_Player ai = car.AddComponent<AI_Player>();
        GameObject fever = Ui.Child(car, "FeverCollider");
        BoxCollider box = fever.AddComponent<BoxCollider>();
        // The fever trigger is four times the car collider's width and length (4 by 8 against 1 by
        // 2), so it reaches well past the car on every side.
        box.size = new Vector3(4f, 2f, 8f);
        box.isTrigger = true;
        ai._FCollider = fever.AddComponent<FeverCollider>();
        GameObject trail = Ui.Child(car, "Trail");
        // The LineRenderer goes on the trail object before ManualTrail is added to the same
        // object.
        trail.AddComponent<LineRenderer>();
        ai._ManualTrail = trail.AddComponent<ManualTrail>();
        ai._ManualTrail.trailResolution = 5;
        ai._ManualTrail.localDirectionToUse = ManualTrail.LocalDirections.ZAxis;
        ai._Shield = Ui.Child(car, "Shield");
        ai._Shield.AddComponent<ParticleSystem>();
        GameObject body = Ui.Child(car, "Body");
        ai._RTrans = body.transform;
        ai._mtr = body.AddComponent<TweenRotation>();
        // Two model children, Car0 and Car1, matching the two values CarNum has.
        for (int i = 0; i < 2; i++) ai._CarList.Add(Ui.Child(body, "Car" + i));
        // Each of the four part lists gets five children, Part0 to Part4, all under Body, so Body
        // gains twenty part objects whose names repeat across lists.
        foreach (List<GameObject> parts in new[] { ai._ListAntenna, ai._ListBumper, ai._ListMuffler, ai._ListSpoiler })
            for (int level = 0; level < 5; level++) parts.Add(Ui.Child(body, "Part" + level));
        return ai;
    }

    /// <summary>
    /// GameManager is built inactive, so by the time go.SetActive(true) at the end wakes it, every
    /// reference and UI object below is already filled in.
    /// </summary>
    static GameManager Manager(AI_Player player, Camera camera)
    {
        GameObject go = new GameObject("GameManager");
        go.SetActive(false);
        GameManager gm = go.AddComponent<GameManager>();
        gm._Player = player.gameObject;
        gm._PlayerTrans = player.transform;
        gm._PlayerAI = player;
        gm._MainCamera = camera;

        // The UI Root is a separate top-level object, not a child of GameManager.
        GameObject ui = new GameObject("UI Root");
        gm._UiCamera = Ui.Add<Camera>(ui, "UICamera");
        gm._HudPanel = Ui.Child(ui, "HudPanel");
        gm._PlayerHudpos = Ui.Child(ui, "PlayerHudpos").transform;
        Info(gm, Ui.Child(ui, "InfoPanel"));
        // Both pause buttons send OnPause to the GameManager object; the fields keep the buttons'
        // GameObjects.
        gm._PauseBtnTrans = Ui.Button(ui, "PauseBtn", go, "OnPause").gameObject;
        gm._InfiPauseBtnTrans = Ui.Button(ui, "InfiPauseBtn", go, "OnPause").gameObject;
        gm._leftBtn = Ui.Add<LeftBtn>(ui, "LeftBtn");
        gm._rightBtn = Ui.Add<RightBtn>(ui, "RightBtn");
        gm._SwipMotion = Ui.Add<SwipeMotions>(ui, "Swipe");
        gm._BlackObjUISprite = Ui.Add<UISprite>(ui, "BlackObj");
        // _BlackObj is the same object that carries the BlackObj sprite.
        gm._BlackObj = gm._BlackObjUISprite.gameObject;
        LoadingCover(gm, ui);
        Popups(gm, ui);
        go.SetActive(true);
        return gm;
    }

    // The in-game info: goal gauge, oil, time, the infinite run's miles.
    static void Info(GameManager gm, GameObject info)
    {
        // Each panel is a child of info with its label or gauge as children; the TweenScale sits
        // on the panel itself.
        gm._GearPanel = Ui.Child(info, "GearPanel");
        gm._ScoreLabel = Ui.Add<UILabel>(gm._GearPanel, "ScoreLabel");
        gm._ScoreGauge = Ui.Add<UISprite>(gm._GearPanel, "ScoreGauge");
        gm._GoalTweenScale = gm._GearPanel.AddComponent<TweenScale>();
        gm._Oilpanel = Ui.Child(info, "OilPanel");
        gm._FuelLabel = Ui.Add<UILabel>(gm._Oilpanel, "FuelLabel");
        gm._FuelGauge = Ui.Add<UISprite>(gm._Oilpanel, "FuelGauge");
        gm._OilTweenScale = gm._Oilpanel.AddComponent<TweenScale>();
        gm._TimerPanel = Ui.Child(info, "TimerPanel");
        gm._StageTimerLabel = Ui.Add<UILabel>(gm._TimerPanel, "StageTimerLabel");
        gm._TimeTweenScale = gm._TimerPanel.AddComponent<TweenScale>();
        gm._InfinityObj = Ui.Child(info, "InfinityObj");
        gm._InfinityUI = Ui.Add<UILabel>(gm._InfinityObj, "Miles");
        // VsSliders holds two sliders, one for the player and one for the opponent.
        gm._SliderObj = Ui.Child(info, "VsSliders");
        gm._MySlider = Ui.Add<UISlider>(gm._SliderObj, "MySlider");
        gm._EnemySlider = Ui.Add<UISlider>(gm._SliderObj, "EnemySlider");
        gm._EnemyNameObj = Ui.Child(info, "EnemyName");
        gm._EnemyCarNameTxt = Ui.Add<UILabel>(gm._EnemyNameObj, "EnemyCarName");
    }

    // The cover over the next stage's loading (ClearPopup's next-stage button): the stage numbers it slides, a tip.
    static void LoadingCover(GameManager gm, GameObject ui)
    {
        gm._Coverpanel = Ui.Add<UIPanel>(ui, "LoadingCover");
        GameObject cover = gm._Coverpanel.gameObject;
        // Because the bound is i <= 101, this makes 102 objects, Number0 to Number101, each hidden
        // and added in order, so gm._NumbersObj[i] is Number i.
        for (int i = 0; i <= 101; i++)
        {
            GameObject number = Ui.Child(cover, "Number" + i);
            number.SetActive(false);
            gm._NumbersObj.Add(number);
        }
        gm._LoadingTipTxt = Ui.Add<UILabel>(cover, "Tip");
        gm._LoadTitleTxt = Ui.Add<UILabel>(cover, "Title");
        gm.slider = Ui.Add<UISprite>(cover, "Slider");
        // The whole cover is hidden only after all its children are made, so none of it shows
        // until it is switched on.
        cover.SetActive(false);
    }

    // MapPoolManager's lists: the prefabs Prefabs.Game.cs registers, with how many of each the pools hold.
    static void Pools()
    {
        GameObject go = new GameObject("MapPoolManager");
        go.SetActive(false);
        MapPoolManager m = go.AddComponent<MapPoolManager>();
        // The second argument is the count given to every prefab in that pool; for example, if
        // CarGeneral had three prefabs, its count array would be {3, 3, 3}.
        Pool("CarGeneral", 3, out m._CarGeneralList, out m._CarGaneralNum);
        Pool("CarNormal", 2, out m._CarNormalList, out m._CarNormalNum);
        Pool("CarMulti", 2, out m._CarMultiList, out m._CarMultiNum);
        Pool("CarAds", 1, out m._CarAdsList, out m._CarAdsNum);
        Pool("Item", 3, out m._ItemList, out m._ItemNum);
        Pool("Obstacle", 2, out m._ObstacleList, out m._ObstacleNum);
        Pool("ObstacleSpeed", 2, out m._ObstacleSpeedList, out m._ObstacleSpeedNum);
        Pool("Map", 2, out m._MapList, out m._MapNum);
        Pool("Map2", 2, out m._Map2List, out m._Map2Num);
        Pool("Map3", 2, out m._Map3List, out m._Map3Num);
        Pool("Map4", 2, out m._Map4List, out m._Map4Num);
        Pool("ObjPos", 1, out m._ObjPosList, out m._ObjPosNum);
        Pool("HudStage", 2, out m._HudStageList, out m._HudStageNum);
        Pool("HudGeneral", 1, out m._HudGeneralList, out m._HudGeneralNum);
        Pool("EffectStage", 1, out m._EffectStageList, out m._EffectStageNum);
        Pool("EffectGeneral", 1, out m._EffectGeneralList, out m._EffectGaneralNum);
        Pool("DangerCar", 1, out m._DangerCarList, out m._DangerCarNum);
        Pool("Prob", 1, out m._ProbList, out m._ProbNum);
        Pool("Cloud", 1, out m._CloudList, out m._CloudNum);
        go.SetActive(true);
    }

    /// <summary>
    /// Looks up the prefabs registered under name. A pool with nothing registered gets an empty
    /// array, not null. counts is parallel to list, with one entry per prefab, each set to count.
    /// </summary>
    static void Pool(string name, int count, out GameObject[] list, out int[] counts)
    {
        GameObject[] prefabs;
        list = Prefabs.GamePools.TryGetValue(name, out prefabs) ? prefabs : new GameObject[0];
        counts = new int[list.Length];
        for (int i = 0; i < counts.Length; i++) counts[i] = count;
    }
}
