// The prefabs the in-game pools (MapPoolManager) load, by Resources folder; GamePools holds each pool list's prefabs
// as the NewInGame scene references them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>
    /// RegisterGame fills this map from pool name to that pool's prefabs, and RegisterOnline adds
    /// "CarMulti"; the order within each array is the order the pool receives them.
    /// </summary>
    public static Dictionary<string, GameObject[]> GamePools;

    /// <summary>
    /// Make registers each prefab under the full path, while the object itself is named after the
    /// last segment.
    /// </summary>
    const string CarDir = "Prefabs/EnemyCharecter/", ItemDir = "Prefabs/Item/", UiDir = "Prefabs/UI/", EffectDir = "Prefabs/Effect/";

    /// <summary>
    /// Map numbers per pool: group 0 becomes "Map" with Map_1, Map_2, Map_3 and Map_10, group 1
    /// becomes "Map2" with Map_4, Map_5 and Map_11, and so on up to "Map4".
    /// </summary>
    static readonly int[][] MapGroups = { new[] { 1, 2, 3, 10 }, new[] { 4, 5, 11 }, new[] { 6, 7, 12 }, new[] { 8, 9 } };

    /// <summary>
    /// ItemPrefab copies each entry's type and item onto the prefab's AI_Item. The five parts are
    /// COMPONENT, and the oil can, clock and key are one each of OIL, TIME and KEY.
    /// </summary>
    static readonly (string name, ItemType type, Item item)[] Items =
    {
        ("Item_Bolt", ItemType.COMPONENT, Item.BOLT), ("Item_Muffler", ItemType.COMPONENT, Item.MUFFLER),
        ("Item_Nut", ItemType.COMPONENT, Item.NUT), ("Item_Pipe", ItemType.COMPONENT, Item.PIPIE),
        ("Item_Wheel", ItemType.COMPONENT, Item.WHEEL), ("Item_Oilcan", ItemType.OIL, Item.OILCAN),
        ("Item_Clock", ItemType.TIME, Item.CLOCK), ("Item_Key", ItemType.KEY, Item.KEY),
    };

    /// <summary>
    /// These are the plain effects of the stage pool in pool order; KeyEffect is appended after
    /// them with its own component.
    /// </summary>
    static readonly string[] StageEffects =
    {
        "eff4_bolt", "eff4_muffler", "eff4_nut", "eff4_oilcan", "eff4_pipe", "eff4_wheel", "eff4_time", "eff4_key",
        "eff_f_bolt", "eff_f_muffler", "eff_f_nut", "eff_f_oil", "eff_f_pipe", "eff_f_wheel",
    };

    static partial void RegisterGame()
    {
        // A fresh dictionary on each call, so registering again replaces every pool, including the
        // "CarMulti" entry that RegisterOnline adds.
        GamePools = new Dictionary<string, GameObject[]>();
        for (int g = 0; g < MapGroups.Length; g++)
            GamePools[g == 0 ? "Map" : "Map" + (g + 1)] = Array.ConvertAll(MapGroups[g], Map);
        GamePools["ObjPos"] = Array.ConvertAll(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, ObjPos);
        GamePools["CarGeneral"] = Array.ConvertAll(new[] { "W1_General", "W3_General", "W8_General", "W9_General" }, n => Car(n, typeof(AI_Slow)));
        GamePools["CarNormal"] = new[]
        {
            Car("Police_B_Slip", typeof(AI_Slip)), Car("Police_S_Slip", typeof(AI_Slip)),
            Car("DestroyCar_Off1", typeof(AI_Slow)), Car("DestroyCar_Off5", typeof(AI_Slow)),
        };
        GamePools["CarAds"] = new[] { Car("AdsCar_Off3AD", typeof(AI_Slow)) };
        GamePools["Item"] = Array.ConvertAll(Items, i => ItemPrefab(i.name, i.type, i.item));
        GamePools["Obstacle"] = new[] { ObstaclePrefab("Obst_barrier", ObstacleType.OBSTACLE), ObstaclePrefab("Obst_skull", ObstacleType.OIL) };
        GamePools["ObstacleSpeed"] = new[] { ObstaclePrefab("Obst_bump", ObstacleType.SPEEDBUMP) };
        GamePools["HudStage"] = new[]
        {
            HudObjectPrefab("GearHudUI"), HudObjectPrefab("OilHudUI"),
            Tagged(UiDir + "OilLackHudUI_Left", "Hud", typeof(OilLackHudObject)), Tagged(UiDir + "OilLackHudUI_Right", "Hud", typeof(OilLackHudObject)),
        };
        GamePools["HudGeneral"] = new[]
        {
            SkillPanelPrefab(), Tagged(UiDir + "BlahHudUI", "Hud", typeof(BlahHud)),
            HelpHudPrefab(), ComboPrefab(), Tagged(UiDir + "ADsHudUI", "Hud", typeof(ADsHudUI)),
        };
        // Each of these effects carries only the "Effect" tag and no components.
        List<GameObject> effects = new List<GameObject>(Array.ConvertAll(StageEffects, n => Tagged(EffectDir + n, "Effect")));
        effects.Add(Tagged(EffectDir + "KeyEffect", "Effect", typeof(KeyEffect)));
        GamePools["EffectStage"] = effects.ToArray();
        GamePools["EffectGeneral"] = Array.ConvertAll(new[] { "eff4_enemyeat", "CrushEffect", "car_eff_bumb", "enemy_eff_bumb", "ClearEffect" }, n => Tagged(EffectDir + n, "Effect"));
        GamePools["DangerCar"] = new[] { DangerCar("Ambulance", AI_Enemy.PassiveType.AMBULANCE), DangerCar("TerminateCar_Off5", AI_Enemy.PassiveType.TERMINATE) };
        GamePools["Prob"] = Array.ConvertAll(new[] { "lack_sign_time", "lack_sign_oil" }, n => Tagged("Prefabs/Probs/" + n, "Prob", typeof(CSign)));
        GamePools["Cloud"] = Array.ConvertAll(new[] { "Cloud_1", "Cloud_2" }, CloudPrefab);
        // Runs once every pool is built, giving every component in every pooled prefab blank
        // assets for its unset references.
        foreach (GameObject[] pool in GamePools.Values)
            foreach (GameObject go in pool)
                FillAsset(go);
    }

    // Leaves the references a prefab's components hold unset pointing at blank assets, as Placeholders does in scenes.
    public static void FillAsset(GameObject go)
    {
        // The true argument includes inactive children, so the components on the parts are filled
        // as well as those on the root.
        foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Placeholders.Fill(mb, true);
    }

    /// <summary>
    /// The components are added and the path registered by Make before the tag is set.
    /// </summary>
    public static GameObject Tagged(string path, string tag, params Type[] components)
    {
        GameObject go = Make(path, components);
        go.tag = tag;
        return go;
    }

    static GameObject Part(GameObject parent, string name)
    {
        // Unlike Make, a part is not registered under a path, so it exists only as a child of its
        // parent.
        GameObject go = Host.Prefab(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    // A road block 24 units long: fever item points along it and a wall on each side.
    static GameObject Map(int n)
    {
        // Each block gets three fever item points and, on each side, a wall that runs along the
        // whole block.
        GameObject map = Tagged("Mapresources/Prefabs/map/Map_" + n, "MAP", typeof(MapController));
        GameObject fever = Part(map, "FeverPos");
        map.GetComponent<MapController>()._FeverPos = fever;
        FeverPos pos = fever.AddComponent<FeverPos>();
        for (int k = 0; k < 3; k++)
        {
            GameObject point = Part(fever, "FeverItem" + k);
            // k = 0, 1, 2 place the points at (-1, 0, 4), (0, 0, 12) and (1, 0, 20): one step
            // across and 8 units forward each time.
            point.transform.localPosition = new Vector3(k - 1, 0, 8 * k + 4);
            Box(point, new Vector3(0.5f, 0.5f, 0.5f), true);
            pos._ItemList.Add(point.AddComponent<FeverItem>());
        }
        foreach (float x in new[] { -2.9f, 2.9f })
        {
            GameObject wall = Part(map, x < 0 ? "WallL" : "WallR");
            wall.tag = "Wall";
            wall.transform.localPosition = new Vector3(x, 0, 12);
            // Centred at z 12 with length 24, each wall spans the block from 0 to 24; the walls
            // are solid, not triggers.
            Box(wall, new Vector3(0.4f, 2f, 24f), false);
        }
        return map;
    }

    // A block's spawn points: 19 lines along it, 5 across the lanes, the outer two on the side.
    static GameObject ObjPos(int n)
    {
        // The layout holds 95 spawn points, 19 lines of 5.
        GameObject layout = Tagged("Prefabs/ObjectCreater/ObjPrefab_Map" + n, "ObjPrefab", typeof(BlockObjPosManager));
        for (int line = 1; line <= 19; line++)
            for (int order = 1; order <= 5; order++)
            {
                GameObject point = Part(layout, "L" + line + "_" + order);
                point.transform.localPosition = new Vector3(order - 3, 0, line * 1.25f);
                BlockObject b = point.AddComponent<BlockObject>();
                b._LineNum = line;
                b._OrderNum = order;
                // The side points are the two at x = -2 and x = 2.
                b._IsSide = order == 1 || order == 5;
            }
        return layout;
    }

    static GameObject Car(string name, Type ai)
    {
        GameObject car = Tagged(CarDir + name, "Enemy");
        // The solid 1 by 1 by 2 body box.
        Box(car, new Vector3(1f, 1f, 2f), false);
        Component enemy = car.AddComponent(ai);
        GameObject passive = Part(car, "Passive");
        // A trigger 3 wide and 6 long around the car, whose CPassive points back to the car's AI
        // component.
        Box(passive, new Vector3(3f, 1f, 6f), true);
        // The cast throws unless the component added from `ai` is an AI_Enemy.
        passive.AddComponent<CPassive>()._enemycar = (AI_Enemy)enemy;
        return car;
    }

    // A car that drives up from behind; the ambulance's siren zone ahead of it makes the traffic give way.
    static GameObject DangerCar(string name, AI_Enemy.PassiveType type)
    {
        GameObject car = Tagged(CarDir + "DangerCar/" + name, "DangerCar");
        Box(car, new Vector3(1f, 1f, 2f), false);
        // Both danger cars use AI_Terminate; they differ only by PassiveType.
        car.AddComponent<AI_Terminate>()._PType = type;
        if (type == AI_Enemy.PassiveType.AMBULANCE)
        {
            GameObject siren = Part(car, "Siren");
            siren.tag = "Ambulance";
            // Centred 4 units ahead with length 6, the siren trigger spans z 1 to 7 in front of
            // the car.
            siren.transform.localPosition = new Vector3(0f, 0f, 4f);
            Box(siren, new Vector3(1.5f, 1f, 6f), true);
        }
        return car;
    }

    // An item; a part's combo ring (a trigger around it) breaks the run of parts when the car passes it by.
    static GameObject ItemPrefab(string name, ItemType type, Item item)
    {
        GameObject go = Tagged(ItemDir + name, "ITEM");
        Box(go, new Vector3(0.8f, 1f, 0.8f), false);
        AI_Item ai = go.AddComponent<AI_Item>();
        ai._type = type;
        ai._item = item;
        // Only the oil can, the one OIL item, has _IsOil set.
        ai._IsOil = type == ItemType.OIL;
        ai._ObjTrans = Part(go, "Obj").transform;
        ai._ComboRound = Part(go, "ComboRound");
        // The combo ring is a trigger 3 units across and 1 deep.
        Box(ai._ComboRound, new Vector3(3f, 1f, 1f), true);
        ai._ComboRound.AddComponent<CItemCombo>();
        ai._IconRenderer = Part(go, "Icon").AddComponent<MeshRenderer>();
        // The icon renderer is given two blank materials.
        ai._IconRenderer.materials = new[] { new Material(), new Material() };
        return go;
    }

    static GameObject ObstaclePrefab(string name, ObstacleType type)
    {
        GameObject go = Tagged("Prefabs/Obstacle/" + name, "Obstacle", typeof(Obstacle));
        go.GetComponent<Obstacle>()._Type = type;
        return go;
    }

    static GameObject HudObjectPrefab(string name)
    {
        GameObject go = Tagged(UiDir + name, "Hud", typeof(UISprite));
        HudObject hud = go.AddComponent<HudObject>();
        hud._ta = go.AddComponent<TweenAlpha>();
        hud._tp = go.AddComponent<TweenPosition>();
        hud._ts = go.AddComponent<TweenScale>();
        // When the alpha tween finishes, the EventDelegate calls the HudObject method named
        // "Ddestory".
        hud._ta.onFinished.Add(new EventDelegate(hud, "Ddestory"));
        return go;
    }

    // The booster gauge in _OriOil and the slow gauge in _BlkOil, each hidden while its skill is not bought.
    static GameObject SkillPanelPrefab()
    {
        GameObject go = Tagged(UiDir + "SkillPanel", "Hud");
        PlayerSkillUI ui = go.AddComponent<PlayerSkillUI>();
        ui._OriOil = Part(go, "Booster");
        // The booster's gauge, seconds label and icon are children of _OriOil, so hiding that
        // object hides them all.
        ui._InvincibilityGaugeUI = Part(ui._OriOil, "Gauge").AddComponent<UISprite>();
        ui._InvincibilityLabelUI = Part(ui._OriOil, "Seconds").AddComponent<UILabel>();
        ui._InvincibillityIcon = Part(ui._OriOil, "Icon").AddComponent<UISprite>();
        ui._BlkOil = Part(go, "Slow");
        // The slow gauge's parts sit under _BlkOil in the same way.
        ui._SlowGaugeUI = Part(ui._BlkOil, "Gauge").AddComponent<UISprite>();
        ui._SlowLabelUI = Part(ui._BlkOil, "Seconds").AddComponent<UILabel>();
        ui._SlowIcon = Part(ui._BlkOil, "Icon").AddComponent<UISprite>();
        return go;
    }

    static GameObject HelpHudPrefab()
    {
        GameObject go = Tagged(UiDir + "HelpHudUI", "Hud", typeof(UISprite));
        HelpHud hud = go.AddComponent<HelpHud>();
        hud._ta = go.AddComponent<TweenAlpha>();
        hud._ts = go.AddComponent<TweenScale>();
        return go;
    }

    static GameObject ComboPrefab()
    {
        GameObject go = Tagged(UiDir + "ComboUI", "Hud");
        ComboUI combo = go.AddComponent<ComboUI>();
        combo._mCombo = Digit(go, "Combo");
        combo._mUUnit = Digit(go, "UUnit");
        combo._mTUnit = Digit(go, "TUnit");
        combo._mTTen = Digit(go, "TTen");
        combo._mHUnit = Digit(go, "HUnit");
        combo._mHTen = Digit(go, "HTen");
        combo._mHHundred = Digit(go, "HHundred");
        // Ten textures num0 to num9, so each texture's index in _NumsList is the digit it shows.
        for (int i = 0; i < 10; i++) combo._NumsList.Add(new Texture { name = "num" + i });
        return go;
    }

    static GameObject Digit(GameObject parent, string name)
    {
        GameObject go = Part(parent, name);
        // Each digit object is given a MeshRenderer.
        go.AddComponent<MeshRenderer>();
        return go;
    }

    static GameObject CloudPrefab(string name)
    {
        GameObject go = Tagged("Prefabs/Cloud/" + name, "Cloud");
        // The Cloud's _Mrenderer is the renderer on its own object.
        go.AddComponent<Cloud>()._Mrenderer = go.AddComponent<MeshRenderer>();
        return go;
    }
}
