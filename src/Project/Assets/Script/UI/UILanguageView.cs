/*
 * On enable it starts from the game's current language and fills every item with isFirst true;
 * RefreshInfo refills the items with false. Item i gets entry i of the fixed language table, so
 * _Items must hold no more than the table's twelve entries.
 */
using UnityEngine;
using System.Collections.Generic;

// LanguagePopup's list: one LanguageItem per language. The tapped one is kept in _TempLangauge until the popup's
// change button makes it the game's language.
public class UILanguageView : MonoSingleton<UILanguageView>
{
    public List<LanguageItem> _Items;

    public LANGUAGE _TempLangauge;

    /// <summary>
    /// The order of this table decides which item shows which language, so reordering it moves
    /// languages between items.
    /// </summary>
    static readonly ITEM_INFO[] _Languages =
    {
        new ITEM_INFO("한국어", LANGUAGE.KOR),
        new ITEM_INFO("English", LANGUAGE.ENG),
        new ITEM_INFO("繁體中文", LANGUAGE.CHI),
        new ITEM_INFO("简体中文", LANGUAGE.ZHO),
        new ITEM_INFO("Italiano", LANGUAGE.ITA),
        new ITEM_INFO("Español", LANGUAGE.SPA),
        new ITEM_INFO("Português", LANGUAGE.POR),
        new ITEM_INFO("Русский", LANGUAGE.RUS),
        new ITEM_INFO("Bahasa Indonesia", LANGUAGE.IND),
        new ITEM_INFO("日本語", LANGUAGE.JPN),
        new ITEM_INFO("Français", LANGUAGE.FRM),
        new ITEM_INFO("Deutsch", LANGUAGE.GMH),
    };

    void OnEnable()
    {
        // It is reset on every open, so a choice that was not confirmed last time is dropped.
        _TempLangauge = MonoSingleton<GameInfoManager>.instance._Language;
        SetItems(true);
    }

    public void RefreshInfo()
    {
        SetItems(false);
    }

    void SetItems(bool isFirst)
    {
        for (int i = 0; i < _Items.Count; i++)
        {
            _Items[i].Init(_Languages[i], isFirst);
        }
    }
}
