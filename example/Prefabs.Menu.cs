// The Main scene's prefabs: the stage map's reward tag, the garage's popups and effect. (The menu pool's KeyEffect is
// the game's Prefabs/Effect/KeyEffect.)
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterMenu()
    {
        GameObject tag = Make("Prefabs/UI/RewardHudUI", typeof(UIPanel), typeof(RewardHudUI));
        tag.tag = "Hud";
        tag.GetComponent<RewardHudUI>()._IconTex = MenuPart(tag, "Icon").AddComponent<UISprite>();

        Make("Prefabs/Effect/eff_Furniture_twinkle");

        GaragePopup skill = Make("Prefabs/UI/GaragePopup", typeof(GaragePopup)).GetComponent<GaragePopup>();
        MenuLabels(skill, skill.gameObject, "_TitleText", "_ExplanText", "_FunctionText", "_InfoValueText");
        skill._MainTex = MenuPart(skill.gameObject, "Icon").AddComponent<UISprite>();
        skill._BntObj = MenuButton(skill.gameObject, "UpgradeBtn", "SkillUpgrade");
        skill._UpgrageTex = skill._BntObj.AddComponent<UISprite>();
        MenuLabels(skill, skill._BntObj, "_PriceText", "_UpgradeTxt");
        skill._MaxSpriteObj = MenuPart(skill.gameObject, "MaxLevel");
        MenuLabels(skill, skill._MaxSpriteObj, "_MaxLevelTxt");
        skill._NoUpgradePopup = MenuPart(skill.gameObject, "NoUpgradePopup");
        skill._NoUpgradePopup.SetActive(false);
        MenuButton(skill.gameObject, "CloseBtn", "ClosePopup");
        Placeholders.Fill(skill, true);

        NewCarPopup car = Make("Prefabs/UI/NewCarPPopup", typeof(NewCarPopup)).GetComponent<NewCarPopup>();
        MenuLabels(car, car.gameObject, "_ExplanText");
        MenuLabels(car, MenuButton(car.gameObject, "YesBtn", "OnPurchase"), "_YesBtnTxt");
        MenuLabels(car, MenuButton(car.gameObject, "NoBtn", "ExitPopup"), "_NoBtnTxt");
        Placeholders.Fill(car, true);
    }

    static GameObject MenuPart(GameObject parent, string name)
    {
        GameObject go = Host.Prefab(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // A button of a popup prefab that sends `function` to the popup's root.
    static GameObject MenuButton(GameObject root, string name, string function)
    {
        GameObject go = MenuPart(root, name);
        go.AddComponent<BoxCollider>();
        UIButtonClick b = go.AddComponent<UIButtonClick>();
        b._target = root;
        b._functionName = function;
        return go;
    }

    // One label per named field of owner, each a child of parent named after its field.
    static void MenuLabels(Component owner, GameObject parent, params string[] fields)
    {
        foreach (string f in fields)
            owner.GetType().GetField(f).SetValue(owner, MenuPart(parent, f.TrimStart('_')).AddComponent<UILabel>());
    }
}
