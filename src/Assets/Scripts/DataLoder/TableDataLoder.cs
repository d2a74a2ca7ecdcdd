/*
 * Loads game configuration tables into in-memory lookups held by the GameDataManager singleton.
 * Awake runs InitGD on the VT_GameData singleton, and DataLoadToAll then calls the loaders in
 * turn. Each loader sends a "select * from" query for one table through GetGameData and walks the
 * returned rows, each a Hashtable keyed by column name. It converts the cells with Convert and
 * adds one entry per row to a GameDataManager collection. The loaders share no state beyond those
 * collections and only add to them, and the text loader must store its rows before it copies the
 * loading-tip ranges out of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Derives from MonoSingleton&lt;TableDataLoder&gt;, so the instance is reached through that
/// generic type's static instance member, the same way this class reaches VT_GameData and
/// GameDataManager.
/// </summary>
public class TableDataLoder : MonoSingleton<TableDataLoder>
{
    /// <summary>
    /// Every loader queries VT_GameData through GetGameData, so InitGD is run on that singleton
    /// here when the component wakes.
    /// </summary>
    protected override void Awake()
    {
        MonoSingleton<VT_GameData>.instance.InitGD();
    }

	/// <summary>
	/// Each loader that writes fills its own GameDataManager collection, and only
	/// DataLoadToGameText reads back what it stored, within its own body, so reordering these calls
	/// does not change what is loaded. The loaders never clear their collections, so a second call
	/// passes every key to Add again.
	/// </summary>
	public void DataLoadToAll()
	{
		DataLoadToMap();
		DataLoadToBlank();
		DataLoadTocarType();

		DataLoadToStage();
		DataLoadToWight();
		DataLoadToObjectCnt();
        DataLoadToCarPassive();
        DataLoadToCarpassiveprob();
        DataLoadToblockgroup();
        DataLoadToStageMapPos();

        DataLoadToObstacle();
        DataLoadToitemprop();
        DataLoadTooilprop();

        DataLoadToLoadingTip();
        DataLoadToStartGameText();
        DataLoadToInfiniteModeData();
        DataLoadToMultiModeData();
        DataLoadToSkillData();
        DataLoadToGameText();

        DataLoadTotimeprop();
        DataLoadTokeyprop();
	}

	public void DataLoadToMap()
	{
		// Each row of the block table becomes one BlockData keyed by its index column.
		List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from block"));

		int cnt = table.Count;

		for (int i = 0; i < cnt; i++)
		{
			BlockData addData = new BlockData();
			// The dictionary key and _index are read from the same column, so they always agree.
			int index = Convert.ToInt32(table[i]["index"]);
			addData._index = Convert.ToInt32(table[i]["index"]);

			addData._weightList = new List<blockweight>();

			// Exactly four columns, block1weight to block4weight, are read. Each holds
			// "number|weight", so "3|50" gives _blocknum 3 and _weight 50. A cell with no '|'
			// leaves num with a single element, so num[1] throws IndexOutOfRangeException, and a
			// non-numeric part makes Convert.ToInt32 throw FormatException.
			for (int j = 0; j < 4; j++)
			{
				blockweight blockdata = new blockweight();
				string strkey = string.Format("block{0}weight", (j + 1).ToString());
				string[] num;
				string str = Convert.ToString(table[i][strkey]);
				num = str.Split('|');

				blockdata._blocknum = Convert.ToInt32(num[0]);
				blockdata._weight = Convert.ToInt32(num[1]);

				addData._weightList.Add(blockdata);
			}

			// Entries are added, not assigned, so the collection's own handling of a repeated
			// index applies.
			MonoSingleton<GameDataManager>.instance._BlockData.Add(index, addData);
		}
	}

    public void DataLoadToObjectCnt()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from ObjectCnt"));

        int cnt = table.Count;

        for (int i = 0; i < cnt; i++)
        {
            ObjectCntData addData = new ObjectCntData();
            int index = Convert.ToInt32(table[i]["index"]);
            addData._index = Convert.ToInt32(table[i]["index"]);
            // Besides the index, each ObjectCnt row carries a name string stored alongside its
            // weights.
            addData._name = Convert.ToString(table[i]["name"]);

            addData._weightList = new List<objectweight>();

            // Twenty columns, car1 to car20, are read in order, so list position j holds column
            // car(j+1). Each uses the same "objectnum|weight" pair format as the block table and
            // fails the same way on a cell without '|'.
            for (int j = 0; j < 20; j++)
            {
                objectweight objectdata = new objectweight();
                string strkey = string.Format("car{0}", (j + 1).ToString());
                string[] num;
                string str = Convert.ToString(table[i][strkey]);
                num = str.Split('|');

                objectdata._objectnum = Convert.ToInt32(num[0]);
                objectdata._weight = Convert.ToInt32(num[1]);

                addData._weightList.Add(objectdata);
            }


            MonoSingleton<GameDataManager>.instance._ObjectCntData.Add(index, addData);
        }
    }

	public void DataLoadToBlank()
	{
		List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from blank"));

		int cnt = table.Count;

		for (int i = 0; i < cnt; i++)
		{
			BlankData addData = new BlankData();
			int index = Convert.ToInt32(table[i]["index"]);
			addData._index = Convert.ToInt32(table[i]["index"]);

		
			// List positions 0 to 4 hold columns b0 to b4, so a position equals the column's
			// digit.
			addData._probabilityList = new List<int>();
			addData._probabilityList.Add(Convert.ToInt32(table[i]["b0"]));
			addData._probabilityList.Add(Convert.ToInt32(table[i]["b1"]));
			addData._probabilityList.Add(Convert.ToInt32(table[i]["b2"]));
			addData._probabilityList.Add(Convert.ToInt32(table[i]["b3"]));
			addData._probabilityList.Add(Convert.ToInt32(table[i]["b4"]));

			MonoSingleton<GameDataManager>.instance._Blankdata.Add(index, addData);
		}
	}

	public void DataLoadTocarType()
	{
		List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from cartype"));

		int cnt = table.Count;
		
		for (int i = 0; i < cnt; i++)
		{
			CarTypeData addData = new CarTypeData();
			int index = Convert.ToInt32(table[i]["index"]);
			addData._index = Convert.ToInt32(table[i]["index"]);
			addData._typename = Convert.ToString(table[i]["name"]);

			// Positions 0 to 3 hold columns cara, carb, carc and card in that order. The table's
			// name column goes to _typename.
			addData._probabilityList = new List<int>();
            addData._probabilityList.Add(Convert.ToInt32(table[i]["cara"]));
            addData._probabilityList.Add(Convert.ToInt32(table[i]["carb"]));
            addData._probabilityList.Add(Convert.ToInt32(table[i]["carc"]));
            addData._probabilityList.Add(Convert.ToInt32(table[i]["card"]));

			MonoSingleton<GameDataManager>.instance._Cartypedata.Add(index, addData);
		}
	}

	public void DataLoadToStage()
	{
		List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from stage"));

		int cnt = table.Count;

		for (int i = 0; i < cnt; i++)
		{
			// One StageData per row is filled with plain integers. The column names don't all
			// match the fields: "ambulance" goes to _ambulanceprob and "keymoney" goes to
			// _KeyMoney. The values are stored as read, and nothing here checks them against the
			// other loaded tables.
			StageData addData = new StageData();
			int index = Convert.ToInt32(table[i]["index"]);
			addData._index = Convert.ToInt32(table[i]["index"]);
			addData._stagenum = Convert.ToInt32(table[i]["stagenum"]);
			addData._mapindex = Convert.ToInt32(table[i]["mapindex"]);
			addData._objectCntindex = Convert.ToInt32(table[i]["objectcntindex"]);
			addData._cartypeindex = Convert.ToInt32(table[i]["cartypeindex"]);
            addData._carpassive = Convert.ToInt32(table[i]["carpassive"]);
            addData._itemprob = Convert.ToInt32(table[i]["itemprob"]);
			addData._obstacleindex = Convert.ToInt32(table[i]["obstacleindex"]);
			addData._timeprob = Convert.ToInt32(table[i]["timeprob"]);
			addData._keyprob = Convert.ToInt32(table[i]["keyprob"]);
			addData._oilprob = Convert.ToInt32(table[i]["oilprob"]);
			addData._blankprob = Convert.ToInt32(table[i]["blankprob"]);
			addData._oilamount = Convert.ToInt32(table[i]["oilamount"]);
			addData._playtime = Convert.ToInt32(table[i]["playtime"]);
			addData._goalscore = Convert.ToInt32(table[i]["goalscore"]);
            addData._ambulanceprob = Convert.ToInt32(table[i]["ambulance"]);
            addData._carspeed = Convert.ToInt32(table[i]["carspeed"]);
            addData._stagetype = Convert.ToInt32(table[i]["stagetype"]);
            addData._KeyMoney = Convert.ToInt32(table[i]["keymoney"]);

			MonoSingleton<GameDataManager>.instance._Stagedata.Add(index, addData);
		}
	}

	public void DataLoadToWight()
	{
		List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from weight"));

		int cnt = table.Count;

		for (int i = 0; i < cnt; i++)
		{
			BlockProb addData = new BlockProb();
			int index = Convert.ToInt32(table[i]["index"]);
			addData._index = Convert.ToInt32(table[i]["index"]);
			addData._num = Convert.ToInt32(table[i]["count"]);

			addData._weightList = new List<mapweight>();

			// The row's count column decides how many mapNweight columns are read. For example,
			// count 2 reads map1weight and map2weight, and count 0 or less leaves _weightList
			// empty. Each cell is a "mapnum|weight" pair split on '|'.
			int mapcount = addData._num;

			for (int j = 0; j < mapcount; j++ )
			{
				mapweight mapdata = new mapweight();
				string strkey = string.Format("map{0}weight", (j + 1).ToString());
				string[] num;
				string str = Convert.ToString(table[i][strkey]);
				num = str.Split('|');

				mapdata._mapnum = Convert.ToInt32(num[0]);
				mapdata._weight = Convert.ToInt32(num[1]);

				addData._weightList.Add(mapdata);
			}

			MonoSingleton<GameDataManager>.instance._BlockProbData.Add(index, addData);
		}
	}

    public void DataLoadToCarPassive()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from carpassive"));

        int cnt = table.Count;

        for (int i = 0; i < cnt; i++)
        {
            CarPassiveData addData = new CarPassiveData();
            int index = Convert.ToInt32(table[i]["index"]);
            addData._index = Convert.ToInt32(table[i]["index"]);
            addData._name = Convert.ToString(table[i]["name"]);

            // Positions 0 to 3 hold the general, escape, follow and random columns, so code
            // indexing this list depends on that order.
            addData._probabilityList = new List<int>();
            addData._probabilityList.Add(Convert.ToInt32(table[i]["general"]));
            addData._probabilityList.Add(Convert.ToInt32(table[i]["escape"]));
            addData._probabilityList.Add(Convert.ToInt32(table[i]["follow"]));
            addData._probabilityList.Add(Convert.ToInt32(table[i]["random"]));

            MonoSingleton<GameDataManager>.instance._CarPassivedata.Add(index, addData);
        }
    }

    public void DataLoadToCarpassiveprob()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from carpassiveprob"));

        int cnt = table.Count;

        for (int i = 0; i < cnt; i++)
        {
            CarPassiveProbData addData = new CarPassiveProbData();
            int index = Convert.ToInt32(table[i]["index"]);
            addData._index = Convert.ToInt32(table[i]["index"]);
            addData._name = Convert.ToString(table[i]["name"]);

            // Positions 0 to 3 hold slow, explosion, slip and ads, in column order.
            addData._probabilityList = new List<int>();
            addData._probabilityList.Add(Convert.ToInt32(table[i]["slow"]));
            addData._probabilityList.Add(Convert.ToInt32(table[i]["explosion"]));
            addData._probabilityList.Add(Convert.ToInt32(table[i]["slip"]));
            addData._probabilityList.Add(Convert.ToInt32(table[i]["ads"]));

            MonoSingleton<GameDataManager>.instance._CarPassiveProbdata.Add(index, addData);
        }
    }

    public void DataLoadToblockgroup()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from blockgroup"));

        int cnt = table.Count;

        for (int i = 0; i < cnt; i++)
        {
            int index = Convert.ToInt32(table[i]["index"]);
            // Unlike the other loaders, a block group is stored as a bare List<int> rather than a
            // data object.
            int maxcount = Convert.ToInt32(table[i]["count"]);

            List<int> numList = new List<int>();

            // The count column sets how many mapnameN columns are read. For example, count 3 reads
            // mapname1, mapname2 and mapname3 into positions 0 to 2. Those cells go through
            // Convert.ToInt32, so they must hold numbers.
            for (int j = 0; j < maxcount; j++)
            {
                string mapName = string.Format("mapname{0}", (j+1));
                int mapnum = Convert.ToInt32(table[i][mapName]);
                numList.Add(mapnum);
            }

            MonoSingleton<GameDataManager>.instance._BlockGroupData.Add(index, numList);
        }
    }
    

	public void DataLoadToObstacle()
	{
		List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from obstacle"));

		int cnt = table.Count;

		for (int i = 0; i < cnt; i++)
		{
			ObstacleData addData = new ObstacleData();
			int index = Convert.ToInt32(table[i]["index"]);
			addData._index = Convert.ToInt32(table[i]["index"]);
			addData._num = Convert.ToInt32(table[i]["num"]);

            // Positions 0 to 3 hold the speedbump, oil, barrier and none weights.
            addData._weightList = new List<int>();
            addData._weightList.Add(Convert.ToInt32(table[i]["speedbump"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["oil"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["barrier"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["none"]));

			MonoSingleton<GameDataManager>.instance._ObstacleData.Add(index, addData);
		}
	}

    /// <summary>
    /// Reads the same obstacle table into the same _ObstacleData collection under the same index
    /// keys as DataLoadToObstacle. It keeps only the speedbump, oil and barrier weights, so its
    /// lists have three entries instead of four.
    /// </summary>
    public void DataLoadToAmbulance()
	{
		List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from obstacle"));

		int cnt = table.Count;

		for (int i = 0; i < cnt; i++)
		{
			ObstacleData addData = new ObstacleData();
			int index = Convert.ToInt32(table[i]["index"]);
			addData._index = Convert.ToInt32(table[i]["index"]);
			addData._num = Convert.ToInt32(table[i]["num"]);

            addData._weightList = new List<int>();
            addData._weightList.Add(Convert.ToInt32(table[i]["speedbump"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["oil"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["barrier"]));

			MonoSingleton<GameDataManager>.instance._ObstacleData.Add(index, addData);
		}
	}

	public void DataLoadToitemprop()
	{
		List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from itemprop"));

		int cnt = table.Count;

		for (int i = 0; i < cnt; i++)
		{
			ItempropData addData = new ItempropData();
			int index = Convert.ToInt32(table[i]["index"]);
			addData._index = Convert.ToInt32(table[i]["index"]);

			// Column "1item" lands at position 0 and "5item" at position 4, so a position is the
			// column's digit minus one.
			addData._weightList = new List<int>();
			addData._weightList.Add(Convert.ToInt32(table[i]["1item"]));
			addData._weightList.Add(Convert.ToInt32(table[i]["2item"]));
			addData._weightList.Add(Convert.ToInt32(table[i]["3item"]));
			addData._weightList.Add(Convert.ToInt32(table[i]["4item"]));
			addData._weightList.Add(Convert.ToInt32(table[i]["5item"]));

			MonoSingleton<GameDataManager>.instance._ItempropData.Add(index, addData);
		}
	}

    public void DataLoadToStageMapPos()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from StageMapPos"));

        int cnt = table.Count;

        for (int i = 0; i < cnt; i++)
        {
            StageMapPosData addData = new StageMapPosData();
            int index = Convert.ToInt32(table[i]["index"]);
            addData._index = Convert.ToInt32(table[i]["index"]);

            // Progress is converted with Convert.ToSingle, so fractional values such as 0.5
            // survive.
            addData._progressvalue = Convert.ToSingle(table[i]["progress"]);
   
            MonoSingleton<GameDataManager>.instance._StageMapPosData.Add(index, addData);
        }
    }

    public void DataLoadToLoadingTip()
    {
    }

    public void DataLoadToStartGameText()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from StartGameText"));

        int cnt = table.Count;

        for (int i = 0; i < cnt; i++)
        {
            StartGameTextData addData = new StartGameTextData();
            int index = Convert.ToInt32(table[i]["index"]);
            addData._index = Convert.ToInt32(table[i]["index"]);

            // Each row keeps two strings, texteng and textkor, side by side in one
            // StartGameTextData.
            addData._texteng = Convert.ToString(table[i]["texteng"]);
            addData._textkor = Convert.ToString(table[i]["textkor"]);

            MonoSingleton<GameDataManager>.instance._StartGameTextData.Add(index, addData);
        }
    }

	public void DataLoadTooilprop()
	{
		List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from oilprop"));

		int cnt = table.Count;

		for (int i = 0; i < cnt; i++)
		{
			OilpropData addData = new OilpropData();
			int index = Convert.ToInt32(table[i]["index"]);
			addData._index = Convert.ToInt32(table[i]["index"]);

			// Here positions match the column digit, from "0item" at 0 to "4item" at 4, one lower
			// than itemprop's numbering.
			addData._weightList = new List<int>();
			addData._weightList.Add(Convert.ToInt32(table[i]["0item"]));
			addData._weightList.Add(Convert.ToInt32(table[i]["1item"]));
			addData._weightList.Add(Convert.ToInt32(table[i]["2item"]));
			addData._weightList.Add(Convert.ToInt32(table[i]["3item"]));
			addData._weightList.Add(Convert.ToInt32(table[i]["4item"]));
            
			MonoSingleton<GameDataManager>.instance._OilpropData.Add(index, addData);
		}
	}

    public void DataLoadToInfiniteModeData()
    {
       List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from InfiniteModeData"));

       int cnt = table.Count;

	   for (int i = 0; i < cnt; i++)
	   {
            InfiniteModeData addData = new InfiniteModeData();
            int index = Convert.ToInt32(table[i]["index"]);
            addData._index = Convert.ToInt32(table[i]["index"]);
            // The table's stage column is stored as _stagenum, keyed by the row's index.
            addData._stagenum = Convert.ToInt32(table[i]["stage"]);
            MonoSingleton<GameDataManager>.instance._InfiniteModeData.Add(index, addData);
	   }

    }

    public void DataLoadToSkillData()
    {
         List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from SkillData"));

	   // The locals are declared once outside the loop, but each row overwrites all of them before
	   // use, so no value carries over between rows.
	   int cnt = table.Count;
       int index = 0;
       int level = 0;
       float booster = 0.0f;
       float slow = 0.0f;
       float time = 0.0f;
       int bumper = 0;
       int lucky = 0;
       float magnet = 0.0f;
       int price = 0;
       int ulevel = 0;
       for (int i = 0; i < cnt; i++)
       {
            // Each row produces seven objects: six SkillData records that share the row's level,
            // index and ulevel, plus one SkillPrice.
            SkillData _Booster = new SkillData();
            SkillData _Slow = new SkillData();
            SkillData _time = new SkillData();
            SkillData _Bumper = new SkillData();
            SkillData _Lucky = new SkillData();
            SkillData _Magnet = new SkillData();
            SkillPrice _SkillPrice = new SkillPrice();

             index = Convert.ToInt32(table[i]["index"]);
             level = Convert.ToInt32(table[i]["Level"]);
             booster = Convert.ToSingle(table[i]["booster"]);
             slow = Convert.ToSingle(table[i]["slow"]);
             time = Convert.ToSingle(table[i]["time"]);
             bumper = Convert.ToInt32(table[i]["bumper"]);
             lucky = Convert.ToInt32(table[i]["lucky"]);
             magnet = Convert.ToSingle(table[i]["magnet"]);
             price = Convert.ToInt32(table[i]["price"]);
             ulevel = Convert.ToInt32(table[i]["ulevel"]);

            // The booster, slow, time and magnet values are read as floats and stored in _fvalue.
            // Bumper and lucky are read as ints and stored in _ivalue, and each record's other
            // value field is left at its default.
            _Booster._level = level;
            _Booster._fvalue = booster;
            _Booster._index = index;
            _Booster._Ulevel = ulevel;

            _Slow._level = level;
            _Slow._fvalue = slow;
            _Slow._index = index;
            _Slow._Ulevel = ulevel;

            _time._level = level;
            _time._fvalue = time;
            _time._index = index;
            _time._Ulevel = ulevel;

            _Bumper._level = level;
            _Bumper._ivalue = bumper;
            _Bumper._index = index;
            _Bumper._Ulevel = ulevel;

            _Lucky._level = level;
            _Lucky._ivalue = lucky;
            _Lucky._index = index;
            _Lucky._Ulevel = ulevel;

            _Magnet._level = level;
            _Magnet._fvalue = magnet;
            _Magnet._index = index;
            _Magnet._Ulevel = ulevel;

            _SkillPrice._level = level;
            _SkillPrice._index = index;
            _SkillPrice._value = price;

           // All seven collections are keyed by the Level column, not by index. A level therefore
           // names one row, and two rows with the same level pass the same key to Add.
           MonoSingleton<GameDataManager>.instance._SkillPriceData.Add(level, _SkillPrice);
           MonoSingleton<GameDataManager>.instance._BoosterSkillData.Add(level, _Booster);
           MonoSingleton<GameDataManager>.instance._SlowSkillData.Add(level, _Slow);
           MonoSingleton<GameDataManager>.instance._TimeSkillData.Add(level, _time);
           MonoSingleton<GameDataManager>.instance._BumperSkillData.Add(level, _Bumper);
           MonoSingleton<GameDataManager>.instance._LuckySkillData.Add(level, _Lucky);
           MonoSingleton<GameDataManager>.instance._MagnetSkillData.Add(level, _Magnet);
       }
    }

    public void DataLoadToGameText()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from GameText"));

        int cnt = table.Count;
        for (int i = 0; i < cnt; i++)
        {
            GameTextData addData = new GameTextData();
            int index = Convert.ToInt32(table[i]["index"]);
              // Each row becomes a list of 13 strings whose positions act as language slots. Slot
              // 0 is eng, 1 is kor, 2 is eng again, 3 is chi, and so on through 12, which is gmh.
              // Inserting a column mid-list would shift every later slot.
              List<string> GTText = new List<string>();
              GTText.Add(Convert.ToString(table[i]["eng"]));
              GTText.Add(Convert.ToString(table[i]["kor"]));
              GTText.Add(Convert.ToString(table[i]["eng"])); //en-gb
              GTText.Add(Convert.ToString(table[i]["chi"]));
              GTText.Add(Convert.ToString(table[i]["zho"]));
              GTText.Add(Convert.ToString(table[i]["ita"]));
              GTText.Add(Convert.ToString(table[i]["spa"]));
              GTText.Add(Convert.ToString(table[i]["por"]));
              GTText.Add(Convert.ToString(table[i]["rus"]));
              GTText.Add(Convert.ToString(table[i]["ind"]));
              GTText.Add(Convert.ToString(table[i]["jpn"]));
              GTText.Add(Convert.ToString(table[i]["frm"]));
              GTText.Add(Convert.ToString(table[i]["gmh"]));


              addData._index = index;
              addData._LTexts = GTText;

            
            MonoSingleton<GameDataManager>.instance._GameTextData.Add(index, addData);
        }


        // Entries 600 to 629, 30 in all, are copied into _StageLoadingTipData. They are looked up
        // by key i, so GameText must contain those indices, and this loop must run after the row
        // loop above has stored them.
        for (int i = 600; i < 630; i++)
        {
            GameTextData addData1 = new GameTextData();
            List<string> StageTexts = new List<string>();

            // Entries were stored under their own index, so index1 equals i.
            int index1 =  MonoSingleton<GameDataManager>.instance._GameTextData[i]._index;

            // Each copy gets a new list holding the same 13 strings, so adding or removing items
            // in one list leaves the other untouched.
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[0]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[1]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[2]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[3]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[4]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[5]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[6]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[7]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[8]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[9]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[10]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[11]);
            StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[12]);

            addData1._index = index1;
            addData1._LTexts = StageTexts;


            MonoSingleton<GameDataManager>.instance._StageLoadingTipData.Add(index1, addData1);
        }


         // Entries 630 to 659, another 30, go into _InfinityLoadingTipData in the same way, again
         // keyed by their stored index.
         for (int i = 630; i < 660; i++)
         {
              GameTextData addData1 = new GameTextData();
              List<string> StageTexts = new List<string>();

              int index1 = MonoSingleton<GameDataManager>.instance._GameTextData[i]._index;

              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[0]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[1]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[2]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[3]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[4]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[5]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[6]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[7]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[8]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[9]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[10]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[11]);
              StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[12]);

              addData1._index = index1;
              addData1._LTexts = StageTexts;


              MonoSingleton<GameDataManager>.instance._InfinityLoadingTipData.Add(index1, addData1);
          }

           // Entries 660 to 699, 40 in all, go into _VSLoadingTipData. This makes 100 consecutive
           // GameText indices, 600 to 699, that must exist for this method to finish.
           for (int i = 660; i < 700; i++)
           {
                GameTextData addData1 = new GameTextData();
                List<string> StageTexts = new List<string>();

                int index1 = MonoSingleton<GameDataManager>.instance._GameTextData[i]._index;

                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[0]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[1]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[2]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[3]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[4]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[5]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[6]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[7]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[8]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[9]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[10]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[11]);
                StageTexts.Add(MonoSingleton<GameDataManager>.instance._GameTextData[i]._LTexts[12]);

                addData1._index = index1;
                addData1._LTexts = StageTexts;


                MonoSingleton<GameDataManager>.instance._VSLoadingTipData.Add(index1, addData1);
          }
    }

    public void DataLoadToMultiModeData()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from MultiModeData"));

        int cnt = table.Count;

        // Turns the table's columns into lists. For each column blockN, with N from 1 to 10, it
        // gathers that column's value from every row in the order GetGameData returned them and
        // stores the list under key N. For example, two rows with block1 values 4 and 7 give key 1
        // the list [4, 7]. The index column isn't read, so a list position follows row order, and
        // every list has cnt entries.
        List<int> blockData1 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData1.Add(Convert.ToInt32(table[i]["block1"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(1, blockData1);

        List<int> blockData2 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData2.Add(Convert.ToInt32(table[i]["block2"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(2, blockData2);

        List<int> blockData3 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData3.Add(Convert.ToInt32(table[i]["block3"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(3, blockData3);


        List<int> blockData4 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData4.Add(Convert.ToInt32(table[i]["block4"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(4, blockData4);

        List<int> blockData5 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData5.Add(Convert.ToInt32(table[i]["block5"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(5, blockData5);

        List<int> blockData6 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData6.Add(Convert.ToInt32(table[i]["block6"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(6, blockData6);

        List<int> blockData7 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData7.Add(Convert.ToInt32(table[i]["block7"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(7, blockData7);

        List<int> blockData8 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData8.Add(Convert.ToInt32(table[i]["block8"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(8, blockData8);

        List<int> blockData9 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData9.Add(Convert.ToInt32(table[i]["block9"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(9, blockData9);

        List<int> blockData10 = new List<int>();

        for (int i = 0; i < cnt; i++)
            blockData10.Add(Convert.ToInt32(table[i]["block10"]));

        MonoSingleton<GameDataManager>.instance._MultiModeData.Add(10, blockData10);
    }

    public void DataLoadTotimeprop()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from timeprop"));

        int cnt = table.Count;

        for (int i = 0; i < cnt; i++)
        {
            TimepropData addData = new TimepropData();
            int index = Convert.ToInt32(table[i]["index"]);
            addData._index = Convert.ToInt32(table[i]["index"]);

            // Uses the same layout as oilprop, with "0item" to "4item" at positions 0 to 4.
            addData._weightList = new List<int>();
            addData._weightList.Add(Convert.ToInt32(table[i]["0item"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["1item"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["2item"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["3item"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["4item"]));

            MonoSingleton<GameDataManager>.instance._TimepropData.Add(index, addData);
        }
    }

    public void DataLoadTokeyprop()
    {
        List<Hashtable> table = MonoSingleton<VT_GameData>.instance.GetGameData(string.Format("select * from keyprop"));

        int cnt = table.Count;

        for (int i = 0; i < cnt; i++)
        {
            KeypropData addData = new KeypropData();
            int index = Convert.ToInt32(table[i]["index"]);
            addData._index = Convert.ToInt32(table[i]["index"]);

            // Also uses the oilprop layout, with position equal to the column digit, from "0item"
            // to "4item".
            addData._weightList = new List<int>();
            addData._weightList.Add(Convert.ToInt32(table[i]["0item"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["1item"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["2item"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["3item"]));
            addData._weightList.Add(Convert.ToInt32(table[i]["4item"]));

            MonoSingleton<GameDataManager>.instance._KeypropData.Add(index, addData);
        }
    }
}
