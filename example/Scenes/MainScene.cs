// The Main scene as its scene file holds it: the menu's pool, MainMenu with its pages in PAGE order (the title shows;
// the others wait inactive), the option page's popups. The pages read their references when enabled, so they are
// filled before the title is turned on.
using System.Collections.Generic;
using UnityEngine;

public static partial class MainScene
{
    public static void Build()
    {
        // The pool object is inactive while its arrays are set: Unity holds back Awake of
        // components added to an inactive object until it is switched on, so MenuPoolManager wakes
        // with its lists filled.
        GameObject poolObj = new GameObject("MenuPoolManager");
        poolObj.SetActive(false);
        MenuPoolManager pool = poolObj.AddComponent<MenuPoolManager>();
        pool._HudList = new[] { (GameObject)Resources.Load("Prefabs/UI/RewardHudUI") };
        // Each count array has one element, matching its prefab array.
        pool._HudNum = new[] { 20 };
        pool._EffectGeneralList = new[] { (GameObject)Resources.Load("Prefabs/Effect/KeyEffect") };
        pool._EffectGaneralNum = new[] { 1 };
        poolObj.SetActive(true);

        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        GameObject root = menu.gameObject;
        // Every builder leaves its page inactive, and Option takes the MainMenu itself because it
        // also fills _LanguagePopup and _HowtoProlPopup.
        menu.UIPages = new List<GameObject> { Title(root), Lobby(root), Infinite(root), VS(root), Garage(root), Option(menu) };
        // The true flag includes components on inactive objects, which here is all of the pages.
        foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
            Placeholders.Fill(mb, false);
        menu.UIPages[(int)PAGE.P_TITLE].SetActive(true);
    }

    static GameObject Title(GameObject menu)
    {
        GameObject page = Page(menu, "TitlePage");
        MainTitle t = page.AddComponent<MainTitle>();
        // Each TitleButton call hands back its slide tween through the out parameter, straight
        // into MainTitle's field.
        t._StartBtn = TitleButton(page, "StartBtn", "StageStart", out t._StartTweenPosition);
        t._InfinityBtn = TitleButton(page, "InfinityBtn", "InfinityStart", out t._InfinityTweenPosition);
        t._MultiplayBtn = TitleButton(page, "MultiplayBtn", "MultiStart", out t._MultiplayTweenPosition);
        // A null function makes the logo a plain child with no collider or click.
        t._TitleLogo = TitleButton(page, "TitleLogo", null, out t._TitleLogoTweenPosition);
        Labels(t, t._StartBtn, "_StageLabel");
        Labels(t, t._MultiplayBtn, "_VSLabel");
        Labels(t, t._InfinityBtn, "_InfinityLabel");
        t._EarthObj = Ui.Child(page, "Earth");
        t._EarthObjTweenPosition = Tween<TweenPosition>(t._EarthObj);
        t._EarthObj.AddComponent<MainEarth>();
        // These three buttons send to the title page object, not to the menu.
        t._GoogleAchiBtn = Button(page, "AchievementBtn", page, "OnGoogleAchievement");
        t._GoogleLeaderBtn = Button(page, "LeaderboardBtn", page, "OnGoogleRanking");
        t._OptionBtn = Button(page, "OptionBtn", page, "OptionPage");
        // The toast's two labels come back through out parameters into MainTitle's fields.
        t._ToastPopup = Toast(page, out t._ToastTxt_1, out t._ToastTxt_2);
        return page;
    }

    // A title element that slides and fades in (a button when it has a function).
    static GameObject TitleButton(GameObject page, string name, string function, out TweenPosition slide)
    {
        GameObject go = function != null ? Button(page, name, page, function) : Ui.Child(page, name);
        go.AddComponent<UISprite>();
        // The fade tween is added and disabled but not kept; only the slide tween is returned.
        Tween<TweenAlpha>(go);
        slide = Tween<TweenPosition>(go);
        return go;
    }

    static GameObject Option(MainMenu menu)
    {
        GameObject page = Page(menu.gameObject, "OptionPage");
        // The option page's buttons all send to the MainMenu object.
        Button(page, "LanguageBtn", menu.gameObject, "ShowLanguagePopup");
        Button(page, "HowtoPrologueBtn", menu.gameObject, "ShowHowtoProlPopup");
        Button(page, "BackBtn", menu.gameObject, "CloseOptionPage");

        GameObject lang = Ui.Child(page, "LanguagePopup");
        lang.SetActive(false);
        LanguagePopup popup = lang.AddComponent<LanguagePopup>();
        Labels(popup, lang, "_TitleTxt");
        Labels(popup, Button(lang, "CancelBtn", lang, "CancelBtn"), "_CancelBtnTxt");
        Labels(popup, Button(lang, "ChangeBtn", lang, "ChangeBtn"), "_ChangeBtnTxt");
        popup._LangUI = Ui.Add<UILanguageView>(lang, "List");
        // The loop steps through every integer value from KOR to GMH inclusive, one item each,
        // named "Lang_" plus the value's ToString.
        for (LANGUAGE l = LANGUAGE.KOR; l <= LANGUAGE.GMH; l++)
        {
            GameObject item = SelfButton(popup._LangUI.gameObject, "Lang_" + l, "ClickBtn");
            LanguageItem li = item.AddComponent<LanguageItem>();
            li._name = Ui.Add<UILabel>(item, "Name");
            li._Checking = Ui.Child(item, "Check");
            li._LangToggle = item.AddComponent<LanguageToggle>();
            // The item keeps the click component that SelfButton added.
            li._UIBtnClick = item.GetComponent<UIButtonClick>();
            popup._LangUI._Items.Add(li);
        }
        menu._LanguagePopup = lang;

        GameObject howto = Ui.Child(page, "HowtoProlPopup");
        howto.SetActive(false);
        HowtoProlPopup hp = howto.AddComponent<HowtoProlPopup>();
        hp._ProToggle = Ui.Add<UIToggle>(howto, "PrologueBtn_2");
        hp._HowToggle = Ui.Add<UIToggle>(howto, "HowToBtn_2");
        hp._ProToggle.onChange = hp.OnChangeToggle;
        hp._HowToggle.onChange = hp.OnChangeToggle;
        // Both toggles share one handler and NGUI group 1, so turning one on turns the other off.
        hp._ProToggle.group = hp._HowToggle.group = 1;
        hp._ProloguePopup = Host.Prefab("Prologue");
        hp._TutorialPopup = Host.Prefab("TUtorial_Full");
        // What they show: the prologue and the how-to, as the Prologue and Tutorial_Mode scenes hold them.
        Host.Prefab("ProloguePopup").transform.parent = hp._ProloguePopup.transform;
        Host.Prefab("TutorialModePopup").transform.parent = hp._TutorialPopup.transform;
        Button(howto, "ExitBtn", howto, "ExitPopup");
        menu._HowtoProlPopup = howto;
        return page;
    }

    static GameObject Page(GameObject menu, string name)
    {
        GameObject page = Ui.Child(menu, name);
        // New pages start inactive; Build switches on only the title.
        page.SetActive(false);
        return page;
    }

    static GameObject Button(GameObject parent, string name, GameObject target, string function, string param = "")
    {
        return Ui.Button(parent, name, target, function, param).gameObject;
    }

    // A button that sends to the object it is on.
    static GameObject SelfButton(GameObject parent, string name, string function)
    {
        UIButtonClick b = Ui.Button(parent, name, null, function);
        // The target can only be set after Ui.Button has made the object, so null is passed and
        // replaced.
        b._target = b.gameObject;
        return b.gameObject;
    }

    // A tween the scene holds switched off until its code plays it.
    static T Tween<T>(GameObject go) where T : UITweener
    {
        T t = go.AddComponent<T>();
        // Disabled so it stays still until code enables or plays it.
        t.enabled = false;
        return t;
    }

    // One label per named field of owner, each a child of parent named after its field.
    static void Labels(Component owner, GameObject parent, params string[] fields)
    {
        // Each field is looked up by name on owner's runtime type and set to a new label;
        // "_KeyText" gives a child KeyText. GetField finds public fields only, so a missing or
        // private name returns null and the SetValue call throws.
        foreach (string f in fields)
            owner.GetType().GetField(f).SetValue(owner, Ui.Add<UILabel>(parent, f.TrimStart('_')));
    }

    static GameObject Toast(GameObject page, out UILabel text1, out UILabel text2)
    {
        GameObject toast = Ui.Child(page, "ToastPopup");
        toast.SetActive(false);
        toast.AddComponent<ToastPopup>();
        text1 = Ui.Add<UILabel>(toast, "ToastTxt_1");
        text2 = Ui.Add<UILabel>(toast, "ToastTxt_2");
        return toast;
    }
}
