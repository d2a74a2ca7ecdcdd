/*
 * A persistent singleton that holds the startup tables in int-keyed dictionaries, along with the
 * bitmap fonts and the text helpers that use them. Awake keeps the object across scene loads and
 * asks TableDataLoder to fill every table. Text lookups read GameTextData by id and take the
 * string at the position of the current GameInfoManager language, and that same language picks the
 * label's font. SendProtocalMSG broadcasts one message to the GameObjects in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDataManager : MonoSingleton<GameDataManager>
{
    public UIFont CurseCasual;
    public UIFont Namsan;
    public UIFont NotoSansBold;
    public UIFont NotoSansCJKjp;
    public UIFont NotoSansCJKsc;
    public UIFont NotoSansCJKtc;

    public Dictionary<int, BlockData> _BlockData = new Dictionary<int, BlockData>();
    public Dictionary<int, ObjectCntData> _ObjectCntData = new Dictionary<int, ObjectCntData>();
    public Dictionary<int, BlankData> _Blankdata = new Dictionary<int, BlankData>();
    public Dictionary<int, CarTypeData> _Cartypedata = new Dictionary<int, CarTypeData>();
    public Dictionary<int, StageData> _Stagedata = new Dictionary<int, StageData>();
    public Dictionary<int, BlockProb> _BlockProbData = new Dictionary<int, BlockProb>();
    public Dictionary<int, CarPassiveData> _CarPassivedata = new Dictionary<int, CarPassiveData>();
    public Dictionary<int, CarPassiveProbData> _CarPassiveProbdata = new Dictionary<int, CarPassiveProbData>();
    public Dictionary<int, List<int>> _BlockGroupData = new Dictionary<int, List<int>>();
    public Dictionary<int, StageMapPosData> _StageMapPosData = new Dictionary<int, StageMapPosData>();
    public Dictionary<int, ObstacleData> _ObstacleData = new Dictionary<int, ObstacleData>();
    public Dictionary<int, ItempropData> _ItempropData = new Dictionary<int, ItempropData>();
    public Dictionary<int, OilpropData> _OilpropData = new Dictionary<int, OilpropData>();
    public Dictionary<int, TimepropData> _TimepropData = new Dictionary<int, TimepropData>();
    public Dictionary<int, KeypropData> _KeypropData = new Dictionary<int, KeypropData>();
    public Dictionary<int, StartGameTextData> _StartGameTextData = new Dictionary<int, StartGameTextData>();
    public Dictionary<int, InfiniteModeData> _InfiniteModeData = new Dictionary<int, InfiniteModeData>();
    public Dictionary<int, List<int>> _MultiModeData = new Dictionary<int, List<int>>();

    public Dictionary<int, SkillData> _BoosterSkillData = new Dictionary<int, SkillData>();
    public Dictionary<int, SkillData> _SlowSkillData = new Dictionary<int, SkillData>();
    public Dictionary<int, SkillData> _TimeSkillData = new Dictionary<int, SkillData>();
    public Dictionary<int, SkillData> _BumperSkillData = new Dictionary<int, SkillData>();
    public Dictionary<int, SkillData> _LuckySkillData = new Dictionary<int, SkillData>();
    public Dictionary<int, SkillData> _MagnetSkillData = new Dictionary<int, SkillData>();
    public Dictionary<int, SkillPrice> _SkillPriceData = new Dictionary<int, SkillPrice>();

    public Dictionary<int, GameTextData> _GameTextData = new Dictionary<int, GameTextData>();
    public Dictionary<int, GameTextData> _StageLoadingTipData = new Dictionary<int, GameTextData>();
    public Dictionary<int, GameTextData> _InfinityLoadingTipData = new Dictionary<int, GameTextData>();
    public Dictionary<int, GameTextData> _VSLoadingTipData = new Dictionary<int, GameTextData>();

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        // The dictionaries stay empty until this object wakes and the loader fills them.
        MonoSingleton<TableDataLoder>.instance.DataLoadToAll();
    }

    public static void SendProtocalMSG(string msg, params object[] args)
    {
        // Only the first extra argument is sent and any others are dropped; with no arguments the
        // message carries null.
        object arg = args.Length > 0 ? args[0] : null;

        // FindObjectsOfType returns active objects only, so inactive ones never get the message.
        // With DontRequireReceiver, an object that has no matching method is simply skipped.
        foreach (Object obj in FindObjectsOfType(typeof(GameObject)))
            ((GameObject)obj).SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
    }

    public int Random(int min, int max)
    {
        // Unity's int Range excludes max, so Random(1, 4) gives 1, 2 or 3.
        return UnityEngine.Random.Range(min, max);
    }

    public string GetTextLanguage(int id)
    {
        // The enum's integer value is the list index, so a KOR player (value 1) reads _LTexts[1].
        // An id missing from the table throws KeyNotFoundException.
        return _GameTextData[id]._LTexts[(int)MonoSingleton<GameInfoManager>.instance._Language];
    }

    public void SetTextLanguage(UILabel label, int id, params object[] args)
    {
        // The table text is used as a format string: a text of "Stage {0}" with args 3 becomes
        // "Stage 3".
        SetTextLanguage(label, string.Format(GetTextLanguage(id), args));
    }

    public void SetTextLanguage(UILabel label, string text)
    {
        label.text = text;
        // The font follows the current language even when the text was not taken from the table.
        label.bitmapFont = GetLanguageFont(MonoSingleton<GameInfoManager>.instance._Language);
    }

    // Texts kept only in Korean and English.
    public void SetTextLanguageForNoTranslate(UILabel label, int id)
    {
        // Every language except KOR falls back to ENG, which reads _LTexts[2] and gets CurseCasual
        // as its font.
        LANGUAGE lang = MonoSingleton<GameInfoManager>.instance._Language == LANGUAGE.KOR ? LANGUAGE.KOR : LANGUAGE.ENG;

        label.text = _GameTextData[id]._LTexts[(int)lang];
        label.bitmapFont = GetLanguageFont(lang);
    }

    private UIFont GetLanguageFont(LANGUAGE lang)
    {
        switch (lang)
        {
            // DEFULT shares the Korean font, while ENG, ITA, SPA, POR, IND, FRM and GMH all fall
            // through to CurseCasual.
            case LANGUAGE.DEFULT:
            case LANGUAGE.KOR:
                return Namsan;
            case LANGUAGE.CHI:
                return NotoSansCJKtc;
            case LANGUAGE.ZHO:
                return NotoSansCJKsc;
            case LANGUAGE.RUS:
                return NotoSansBold;
            case LANGUAGE.JPN:
                return NotoSansCJKjp;
            default:
                return CurseCasual;
        }
    }
}
