/*
 * Checks, inside a fresh GameRun, that GameDataManager's tables match the raw rows read through
 * VT_GameData's SQL queries, and that every stage's indexes resolve. The first test compares stage
 * 0, the block weights of its map, the level 7 skill row and the English and Korean text of id 0
 * with those rows. The second walks all 100 stages and the text ids from 600 to 699. Each test
 * disposes its GameRun, which resets the Host and deletes its data folder.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Returns the first row the query gives for that index; "index" is quoted in the SQL because
    /// it is a keyword there.
    /// </summary>
    static Hashtable Row(string table, int index)
    {
        return MonoSingleton<VT_GameData>.instance.GetGameData("select * from " + table + " where \"index\" = " + index)[0];
    }

    [Fact]
    public void TablesAreLoadedAtLaunchAsTheLoaderStoresThem()
    {
        using (GameRun game = new GameRun())
        {
            GameDataManager data = MonoSingleton<GameDataManager>.instance;

            Hashtable stage = Row("stage", 0);
            StageData s1 = data._Stagedata[0];
            Assert.Equal(Convert.ToInt32(stage["goalscore"]), s1._goalscore);
            Assert.Equal(Convert.ToInt32(stage["playtime"]), s1._playtime);
            Assert.Equal(Convert.ToInt32(stage["oilamount"]), s1._oilamount);
            Assert.Equal(Convert.ToInt32(stage["keymoney"]), s1._KeyMoney);
            Assert.Equal(Convert.ToInt32(stage["mapindex"]), s1._mapindex);

            // The cell holds values split by '|': the first is checked as the block number and the
            // second as the weight of the first entry, so "3|40" must give 3 and 40.
            string[] cell = Convert.ToString(Row("block", s1._mapindex)["block1weight"]).Split('|');
            Assert.Equal(int.Parse(cell[0]), data._BlockData[s1._mapindex]._weightList[0]._blocknum);
            Assert.Equal(int.Parse(cell[1]), data._BlockData[s1._mapindex]._weightList[0]._weight);

            Hashtable skill = MonoSingleton<VT_GameData>.instance.GetGameData("select * from SkillData where Level = 7")[0];
            Assert.Equal(Convert.ToSingle(skill["booster"]), data._BoosterSkillData[7]._fvalue);
            Assert.Equal(Convert.ToInt32(skill["bumper"]), data._BumperSkillData[7]._ivalue);
            Assert.Equal(Convert.ToInt32(skill["price"]), data._SkillPriceData[7]._value);

            UILabel label = new GameObject("label").AddComponent<UILabel>();
            // Switching _Language between the two calls shows that SetTextLanguage picks the
            // column by the current language, eng and then kor, for the same text id.
            MonoSingleton<GameInfoManager>.instance._Language = LANGUAGE.ENG;
            data.SetTextLanguage(label, 0);
            Assert.Equal(Convert.ToString(Row("GameText", 0)["eng"]), label.text);
            MonoSingleton<GameInfoManager>.instance._Language = LANGUAGE.KOR;
            data.SetTextLanguage(label, 0);
            Assert.Equal(Convert.ToString(Row("GameText", 0)["kor"]), label.text);
        }
    }

    [Fact]
    public void EveryStageFindsTheRowsItPointsAt()
    {
        using (GameRun game = new GameRun())
        {
            GameDataManager data = MonoSingleton<GameDataManager>.instance;
            Assert.Equal(100, data._Stagedata.Count);
            foreach (StageData s in data._Stagedata.Values)
            {
                foreach (blockweight b in data._BlockData[s._mapindex]._weightList)
                    Assert.True(data._BlockGroupData.ContainsKey(b._blocknum - 1));
                Assert.True(data._ObjectCntData.ContainsKey(s._objectCntindex));
                Assert.True(data._ItempropData.ContainsKey(s._itemprob) && data._OilpropData.ContainsKey(s._oilprob));
                Assert.True(data._TimepropData.ContainsKey(s._timeprob) && data._KeypropData.ContainsKey(s._keyprob));
                Assert.True(data._ObstacleData.ContainsKey(s._obstacleindex) && data._Cartypedata.ContainsKey(s._cartypeindex));
                Assert.True(data._CarPassiveProbdata.ContainsKey(s._carpassive));
            }
            for (int tip = 600; tip < 700; tip++) Assert.True(data._GameTextData.ContainsKey(tip));
        }
    }
}
