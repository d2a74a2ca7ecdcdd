using UnityEngine;
using System.Collections.Generic;

// A list of the names in GameInfoManager._RankData, one LanguageItem each (its DelRank removes one), for trying the
// ranking out from the title.
public class UIRanking : MonoSingleton<UIRanking>
{
    public List<LanguageItem> _Items;

    public void AddRanking(int count)
    {
        List<string> ranks = MonoSingleton<GameInfoManager>.instance._RankData;
        for (int i = 0; i < count; i++)
        {
            ranks.Add(string.Format("Player {0}", ranks.Count + 1));
        }
        RefreshInfo();
    }

    public void RefreshInfo()
    {
        List<string> ranks = MonoSingleton<GameInfoManager>.instance._RankData;
        for (int i = 0; i < _Items.Count; i++)
        {
            _Items[i].gameObject.SetActive(i < ranks.Count);
            if (i < ranks.Count)
            {
                _Items[i].Init(new ITEM_INFO(ranks[i], LANGUAGE.DEFULT), true);
            }
        }
    }
}
