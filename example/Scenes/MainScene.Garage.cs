// The Main scene's garage page: the six skill buttons, the two cars with their names and select buttons, the toy car's
// buy button, and the garage room with its furniture (GarageManager). GaragePopup and NewCarPopup find it by the name
// "Garage".
using UnityEngine;

public static partial class MainScene
{
    /// <summary>
    /// The first two entries, BOOSTER and SLOW, become the active skills and the rest passive,
    /// because the loop below splits them by index.
    /// </summary>
    static readonly SKILLTYPE[] Skills = { SKILLTYPE.BOOSTER, SKILLTYPE.SLOW, SKILLTYPE.TIME, SKILLTYPE.BUMPER, SKILLTYPE.MAGNET, SKILLTYPE.LUCKY };

    static GameObject Garage(GameObject menu)
    {
        GameObject page = Page(menu, "Garage");
        GaragePage g = page.AddComponent<GaragePage>();
        g._ShopBtn = Ui.Child(page, "ShopBtn");
        g._ShopBtnForX = Ui.Child(page, "ShopBtnForX");
        Labels(g, g._ShopBtn, "_KeyText");
        Labels(g, g._ShopBtnForX, "_KeyTextForX");
        Button(page, "BackBtn", page, "OnBackPage");
        g._NextCarBtn = Button(page, "NextCarBtn", page, "NextCarBtn");
        g._PrevCarBtn = Button(page, "PrevCarBtn", page, "PrevCarBtn");
        g._ToyCarBtnObj = Button(page, "BuyCarBtn", page, "BuyCarReady");
        Button(page, "SkillInfoBtn", page, "ShowSkillInfo");
        g._ShowInfoObj = Ui.Child(page, "SkillInfo");
        g._ShowInfoObj.SetActive(false);
        Labels(g, g._ShowInfoObj, "_NewSkillInfoTxt");
        Button(g._ShowInfoObj, "CloseBtn", page, "OffSkillInfo");
        // Toast returns the toast popup and sets both of its texts through the out parameters.
        g._ToastPopup = Toast(page, out g._ToastTxt_1, out g._ToastTxt_2);

        for (int i = 0; i < Skills.Length; i++)
        {
            SkillItem s = SkillButton(page, Skills[i], i < 2 ? SkillItemType.ACTIVE : SkillItemType.PASSIVE);
            (i < 2 ? g._ActiveSkillObj : g._PassiceSkillObj).Add(s);
            // Colliders are added in Skills order, parallel to the skill buttons.
            g._BtnColliderList.Add(s.GetComponent<BoxCollider>());
        }

        GameObject names = Ui.Child(page, "Info");
        GameObject namesForX = Ui.Child(page, "InfoForX");
        g._ListInfoObj.Add(names);
        g._ListinfoObjForX.Add(namesForX);
        GameObject cars = Ui.Child(page, "Cars");
        foreach (Testrotation car in Cars(cars, true))
        {
            // The index is read before the car is added, so the first car gets 0 and pairs with
            // CarName0 and the select argument "0".
            int i = g._CarObjList.Count;
            Tween<TweenPosition>(car.gameObject);
            g._CarObjList.Add(car.gameObject);
            g._CarObjs.Add(car.gameObject);
            g._ListTestrotationInCar.Add(car.gameObject);
            GameObject name = Ui.Child(names, "CarName" + i);
            Tween<TweenPosition>(name);
            g._NameObjs.Add(name);
            g._ListCarNames.Add(Ui.Add<UILabel>(name, "Name"));
            g._ListCarNamesForX.Add(Ui.Add<UILabel>(Ui.Child(namesForX, "CarName" + i), "Name"));
            // The select button sends SelectMyCarBtn to the page with the car's index as its
            // string argument.
            GameObject select = Button(name, "Select", page, "SelectMyCarBtn", i.ToString());
            g._CarSelectList.Add(select.AddComponent<UISprite>());
        }
        // Only the toy car gets a TweenScale; the list must already hold an entry at TOY_CAR's
        // index.
        Tween<TweenScale>(g._CarObjList[(int)CarNum.TOY_CAR]);
        g._gCarController = Ui.Add<GCarController>(page, "GCarMainTex");

        g._GarageObj = Ui.Child(page, "GarageRoom");
        g._GarageObj.SetActive(false);
        g._GarageFrontRenderer = Ui.Add<MeshRenderer>(g._GarageObj, "Front");
        GarageManager room = g._GarageObj.AddComponent<GarageManager>();
        // One piece per furniture value from DOOR up to, but not including, SIZE. The CHAR lookup
        // below finds the CHAR piece by its int value only when DOOR is 0 and the values run on
        // without gaps.
        for (GARAGE_FURNITURE f = GARAGE_FURNITURE.DOOR; f < GARAGE_FURNITURE.SIZE; f++)
        {
            // CHAR and POSTER use fixed object names; every other piece is named after its enum
            // value.
            string name = f == GARAGE_FURNITURE.CHAR ? "Cylinder001" : f == GARAGE_FURNITURE.POSTER ? "Gposter" : f.ToString();
            GameObject piece = Ui.Child(g._GarageObj, name);
            piece.AddComponent<CFurniture>()._furnitureType = f;
            room._LJunk.Add(piece);
            // One zero position per piece keeps _LFurniturePos the same length as _LJunk.
            room._LFurniturePos.Add(Vector3.zero);
        }
        room._CharTrans = room._LJunk[(int)GARAGE_FURNITURE.CHAR].transform;
        return page;
    }

    // A skill's button (named after the skill; `tap Garage SkillUpgrade Booster`) with its level, title and price, the
    // cover with the lock text, and the level sticks.
    static SkillItem SkillButton(GameObject page, SKILLTYPE type, SkillItemType kind)
    {
        // Capitalises the first letter and lowers the rest, so BOOSTER becomes "Booster".
        string name = type.ToString().Substring(0, 1) + type.ToString().Substring(1).ToLower();
        UIButtonClick b = Ui.Button(page, name, page, "SkillUpgrade");
        // The button passes itself as the GameObject argument, so Tap's fourth word matches the
        // skill by the button's name.
        b._GameObjectArg = b.gameObject;
        b.gameObject.AddComponent<SkillBtn>()._type = type;
        SkillItem s = b.gameObject.AddComponent<SkillItem>();
        s._ItemType = kind;
        Labels(s, b.gameObject, "_SkillTitle", "_level", "_Price");
        s._CoverObj = Ui.Child(b.gameObject, "Cover");
        Labels(s, s._CoverObj, "_LockTxt");
        s._RankPhaseThree = Ui.Child(b.gameObject, "RankThree");
        s._RankPhaseTwo = Ui.Child(b.gameObject, "RankTwo");
        // Three level sticks go in RankThree and two in RankTwo.
        for (int i = 0; i < 3; i++)
            s._ListStickThree.Add(Ui.Add<UISprite>(s._RankPhaseThree, "Stick" + i));
        for (int i = 0; i < 2; i++)
            s._ListStickTwo.Add(Ui.Add<UISprite>(s._RankPhaseTwo, "Stick" + i));
        return s;
    }
}
