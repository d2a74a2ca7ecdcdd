/*
 * Builds the road ahead of the player one pooled map piece at a time and fills each piece with
 * enemy cars, pickups and obstacles, with separate builders for infinity, multiplayer and general
 * play. Each builder reads one entry of a map-info list, chosen by GeneralIndex or MultiMapIndex.
 * It places the new piece 24 units past the previous one recorded in _BackMapTrans, and it turns
 * the entry's spawn points into world positions by adding the piece's z. Car types come from
 * weighted rolls over GameDataManager tables, and a second weighted table picks each car's passive
 * behaviour. _IsCreateADs is cleared at the start of every piece and set when an ad car is picked,
 * and later rolls in the same general piece read it. The rest of the file spawns HUD markers under
 * _HudPanel and drives the low-time warning sound coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameManager : MonoSingleton<GameManager> {

	/// <summary>
	/// Builds the next infinity-mode piece from _InfinityMapInfoList[GeneralIndex] and then
	/// advances GeneralIndex, so consecutive calls chain pieces through _BackMapTrans in list
	/// order.
	/// </summary>
	void InfinityMapCreate()
	{
        // Speed comes from the entry only when neither invincibility nor slow-down is active, so
        // those effects keep their own _Carspeed and player max speed while they last.
        if (!_IsInvincibility && !IsSlowly)
        {
            _Carspeed = _InfinityMapInfoList[GeneralIndex].carspeed;
            _PlayerAI.maxspeeed = _Carspeed;
        }

        _IsCreateADs = false;

		// sb is a shared StringBuilder, and clearing it first keeps the previous name from being
		// appended to; for example, an entry with _mapnum 7 gives "Map_7".
		sb.Length = 0;
		string MapName = sb.AppendFormat("Map_{0}",_InfinityMapInfoList[GeneralIndex]._mapnum).ToString();

		// Pieces, items and cars all come from MapPoolManager by name, so every name built in this
		// file has to match a pooled prefab.
		GameObject GroundObj = MonoSingleton<MapPoolManager>.instance.Instantiate(MapName);
		Transform TransMap = GroundObj.transform;
		
		// The first piece goes to z = 24, and each later one goes 24 past the last piece; for
		// example, a last piece at z = 48 puts this one at z = 72.
		if(_BackMapTrans == null)
		{
			Vector3 temp = _VZero;
			temp.z = 24;
			TransMap.position = temp;
		}
		else
		{
			Vector3 temp = _BackMapTrans.position; 
			temp.z += 24;
			TransMap.position = temp;
		}
		
		// Recorded before anything is spawned so that the next call stacks onto this piece.
		_BackMapTrans = TransMap;

        // DeleteEnemyCar is called with the new piece's z only while the game is running.
        if (_IsGamePlaying)
        {
            DeleteEnemyCar(TransMap.position.z);

        }

        // The first _keycnt spawn slots become key items, read from _createitemobjdatalist at the
        // same index, so that list needs at least that many entries; the remaining slots of
        // _createobjdatalist become cars. For example, 5 slots with _keycnt 2 put keys at slots 0
        // and 1 and cars at 2, 3 and 4.
        int keycnt = _InfinityMapInfoList[GeneralIndex]._keycnt;
        for (int i = 0; i < _InfinityMapInfoList[GeneralIndex]._createobjdatalist.Count; i++)
        {
            if (keycnt > 0)
            {
                Vector3 InstantPos = _InfinityMapInfoList[GeneralIndex]._createitemobjdatalist[i]._trans.position;
                // Stored positions are offset only in z; x and y are used as stored.
                InstantPos.z += TransMap.position.z;
                CreateKeyItem(InstantPos);
                keycnt--;
            }
            else
            {
                Vector3 InstantPos = _InfinityMapInfoList[GeneralIndex]._createobjdatalist[i]._trans.position;
                InstantPos.z += TransMap.position.z;
                
                CarType cartype = CarType.NONE;
                
                // The entry supplies both the roll range and the _Cartypedata row, and its
                // carpassive picks the passive table row inside CreateInfinityMapCar.
                cartype = SelectRandomEnemyCarInfinity(_InfinityMapInfoList[GeneralIndex].cartypeTotal,_InfinityMapInfoList[GeneralIndex].cartypeIndex);
                
                CreateInfinityMapCar(cartype, InstantPos, _InfinityMapInfoList[GeneralIndex].carpassive);
            }
        }
        
        for (int i = 0; i < _InfinityMapInfoList[GeneralIndex]._createobstacleobjdatalist.Count; i++)
        {
            Vector3 InstantPos = _InfinityMapInfoList[GeneralIndex]._createobstacleobjdatalist[i]._trans.position;
            // Obstacles sit at a fixed height of 0.06 whatever the stored y is; CreateObstacleItem
            // raises barriers further.
            InstantPos.y = 0.06f;
            InstantPos.z += TransMap.position.z;
            CreateObstacleItem(InstantPos, _InfinityMapInfoList[GeneralIndex]._createobstacleobjdatalist[i]._type);
        }

		// Past the end, the index steps back 15 entries, so the last 15 entries repeat forever;
		// with 40 entries, index 40 becomes 25 and entries 25 to 39 cycle. The list needs at least
		// 15 entries for the index to stay non-negative.
		GeneralIndex++;
		
		if(GeneralIndex >= _InfinityMapInfoList.Count)
		{
			GeneralIndex -= 15;
		}
	}

    /// <summary>
    /// Builds the next multiplayer piece from _InfinityMapInfoList[MultiMapIndex], walking the list
    /// downward, and ends the race with a success game-over once the index runs low.
    /// </summary>
    void MultiMapCreate()
    {
        if (!_IsInvincibility && !IsSlowly)
        {
            _Carspeed = _InfinityMapInfoList[MultiMapIndex].carspeed;
            _PlayerAI.maxspeeed = _Carspeed;
        }

        _IsCreateADs = false;

        sb.Length = 0;
        string MapName = sb.AppendFormat("Map_{0}", _InfinityMapInfoList[MultiMapIndex]._mapnum).ToString();

        GameObject GroundObj = MonoSingleton<MapPoolManager>.instance.Instantiate(MapName);
        Transform TransMap = GroundObj.transform;

        // Placement uses the same 24-unit chain as the infinity builder, with the first piece at z
        // = 24.
        if (_BackMapTrans == null)
        {
            Vector3 temp = _VZero;
            temp.z = 24;
            TransMap.position = temp;
        }
        else
        {
            Vector3 temp = _BackMapTrans.position;
            temp.z += 24;
            TransMap.position = temp;
        }

        // The finish line is attached once, to the first piece built with an index of 4 or less.
        // It is a child placed 1650 units along the piece's local z at scale 33, and _IsGoalLine
        // keeps later calls from adding another copy while it stays true.
        if (MultiMapIndex <= 4 &&!_IsGoalLine)
        {
            _IsGoalLine = true;
            GameObject GoalLineObj = Resources.Load("Prefabs/UI/finish_line") as GameObject;
            GameObject InstaneGoalLineObj = GameObject.Instantiate(GoalLineObj);
            InstaneGoalLineObj.transform.parent = GroundObj.transform;
            InstaneGoalLineObj.transform.localPosition = new Vector3(0,5.2f,1650);
            InstaneGoalLineObj.transform.localScale = new Vector3(33,33,33);
        }

        _BackMapTrans = TransMap;

        if (_IsGamePlaying)
        {
            DeleteEnemyCar(TransMap.position.z);

        }

        // Key slots come first, as in the infinity builder, but here the car type and passive are
        // not rolled; they are read from each slot's _Mtype.
        int keycnt = _InfinityMapInfoList[MultiMapIndex]._keycnt;
        for (int i = 0; i < _InfinityMapInfoList[MultiMapIndex]._createobjdatalist.Count; i++)
        {
            if (keycnt > 0)
            {
                Vector3 InstantPos = _InfinityMapInfoList[MultiMapIndex]._createitemobjdatalist[i]._trans.position;
                InstantPos.z += TransMap.position.z;
                CreateKeyItem(InstantPos);
                keycnt--;
            }
            else
            {
                Vector3 InstantPos = _InfinityMapInfoList[MultiMapIndex]._createobjdatalist[i]._trans.position;
                InstantPos.z += TransMap.position.z;

                CarType cartype = CarType.NONE;

                AI_Enemy.PassiveType passive = AI_Enemy.PassiveType.NONE;
                // Each MULTIOBJECTTYPE value pairs one car type with one passive; a value outside
                // these nine leaves both as NONE.
                switch (_InfinityMapInfoList[MultiMapIndex]._createobjdatalist[i]._Mtype)
                {
                    case (int)MULTIOBJECTTYPE.DESTROY_AVOIDER: 
                        cartype = CarType.DESTROY;
                        passive = AI_Enemy.PassiveType.AVOIDER;
                        break;
                    case (int)MULTIOBJECTTYPE.DESTROY_NONE: 
                        cartype = CarType.DESTROY;
                        passive = AI_Enemy.PassiveType.NONE;
                        break;
                    case (int)MULTIOBJECTTYPE.DESTROY_STALKER:
                        cartype = CarType.DESTROY;
                        passive = AI_Enemy.PassiveType.STALKER;
                        break;
                    case (int)MULTIOBJECTTYPE.SLIP_AVOIDER: 
                        cartype = CarType.SLIP;
                        passive = AI_Enemy.PassiveType.AVOIDER;
                        break;
                    case (int)MULTIOBJECTTYPE.SLIP_NONE:
                        cartype = CarType.SLIP;
                        passive = AI_Enemy.PassiveType.NONE;
                        break;
                    case (int)MULTIOBJECTTYPE.SLIP_STALKER:
                        cartype = CarType.SLIP;
                        passive = AI_Enemy.PassiveType.STALKER;
                        break;
                    case (int)MULTIOBJECTTYPE.SLOW_AVOIDER: 
                        cartype = CarType.SLOW;
                        passive = AI_Enemy.PassiveType.AVOIDER;
                        break;
                    case (int)MULTIOBJECTTYPE.SLOW_NONE:
                        cartype = CarType.SLOW;
                        passive = AI_Enemy.PassiveType.NONE;
                        break;
                    case (int)MULTIOBJECTTYPE.SLOW_STALKER:
                        cartype = CarType.SLOW;
                        passive = AI_Enemy.PassiveType.STALKER;
                        break;
                }
                
                CreateMultiMapCar(cartype, InstantPos, passive);
            }
        }

        // Obstacle slots are typed by _Mtype, compared against ObstacleType values, and get the
        // same 0.06 height and z offset as the other builders.
        for (int i = 0; i < _InfinityMapInfoList[MultiMapIndex]._createobstacleobjdatalist.Count; i++)
        {
            Vector3 InstantPos = _InfinityMapInfoList[MultiMapIndex]._createobstacleobjdatalist[i]._trans.position;
            InstantPos.y = 0.06f;
            InstantPos.z += TransMap.position.z;

            ObstacleType type = ObstacleType.NONE;
            switch (_InfinityMapInfoList[MultiMapIndex]._createobstacleobjdatalist[i]._Mtype)
            {
                case (int)ObstacleType.SPEEDBUMP: 
                    type = ObstacleType.SPEEDBUMP;
                    CreateObstacleItem(InstantPos, type);
                    break;
                case (int)ObstacleType.OIL: 
                    type = ObstacleType.OIL;
                    break;
                case (int)ObstacleType.OBSTACLE: 
                    type = ObstacleType.OBSTACLE;
                    break;
            }
            
        }

        // Example: after the piece at index 4 carries the finish line, pieces 3 and 2 follow;
        // building piece 2 drops the index to 1, which resets it to the last entry and calls
        // GameOver with SUCCESS_GAME right away.
        MultiMapIndex--;

        if (MultiMapIndex <= 1)
        {
            MultiMapIndex = _InfinityMapInfoList.Count - 1;
            GameOver(GameOverType.SUCCESS_GAME);
        }
    }

    /// <summary>
    /// Builds the next piece for general play from _GeneralMapInfoList[GeneralIndex] and wraps to
    /// the first entry after the last one.
    /// </summary>
    void GeneralMapCreate()
    {
        _IsCreateADs = false;

        sb.Length = 0;
        string MapName = sb.AppendFormat("Map_{0}", _GeneralMapInfoList[GeneralIndex]._mapnum).ToString();

        GameObject GroundObj = MonoSingleton<MapPoolManager>.instance.Instantiate(MapName);
        Transform TransMap = GroundObj.transform;

        // Unlike the other two builders, the first general piece sits at z = 0.
        if (_BackMapTrans == null)
        {
            TransMap.position = _VZero;
        }
        else
        {
            Vector3 temp = _BackMapTrans.position;
            temp.z += 24;
            TransMap.position = temp;
        }

        _BackMapTrans = TransMap;

        if (_IsGamePlaying)
        {
            DeleteEnemyCar(TransMap.position.z);

        }
        // During fever only the ground piece is placed, with no items, cars, obstacles or
        // ambulance.
        if (!_IsFever)
        {
            // Limits each piece to one destroy car: once one has spawned, later rolls are repeated
            // until they give another type.
            bool IsCreateDestroyCar = false;

            // Counts are used up in priority order across the first _itemcnt slots: keys first,
            // then time slots, then oil, then component items for the rest. For example, itemcnt
            // 4, keycnt 1, timecnt 1 and oilcnt 1 give key, time or component, oil and component
            // at slots 0 to 3, and slots 4 onward become cars.
            int oilcnt = _GeneralMapInfoList[GeneralIndex]._oilcnt;
            int itemcnt = _GeneralMapInfoList[GeneralIndex]._itemcnt;
            int timecnt = _GeneralMapInfoList[GeneralIndex]._timecnt;
            int keycnt = _GeneralMapInfoList[GeneralIndex]._keycnt;

            for (int i = 0; i < _GeneralMapInfoList[GeneralIndex]._createobjdatalist.Count; i++)
            {
                if (itemcnt > 0)
                {
                    if (keycnt > 0)
                    {
                        Vector3 InstantPos = _GeneralMapInfoList[GeneralIndex]._createitemobjdatalist[i]._trans.position;
                        InstantPos.z += TransMap.position.z;
                        CreateKeyItem(InstantPos);
                        keycnt--;
                    }
                    else
                    {
                        if (timecnt > 0)
                        {
                            Vector3 InstantPos = _GeneralMapInfoList[GeneralIndex]._createitemobjdatalist[i]._trans.position;
                            InstantPos.z += TransMap.position.z;
                            // A time item spawns only when _StageTime is 15 seconds or less;
                            // otherwise the slot still uses up a time count but gets a component
                            // item.
                            if (_StageTime <= 15f)
                            {
                                CreateTimeItem(InstantPos);
                            }
                            else
                            {
                                CreateComponentItem(InstantPos, false);
                            }
                            timecnt--;
                        }
                        else
                        {
                            if (oilcnt > 0)
                            {
                                Vector3 InstantPos = _GeneralMapInfoList[GeneralIndex]._createitemobjdatalist[i]._trans.position;
                                InstantPos.z += TransMap.position.z;
                                CreateOilItem(InstantPos);
                                oilcnt--;
                            }
                            else
                            {
                                Vector3 InstantPos = _GeneralMapInfoList[GeneralIndex]._createitemobjdatalist[i]._trans.position;
                                InstantPos.z += TransMap.position.z;
                                CreateComponentItem(InstantPos, false);
                            }
                        }
                    }
                    itemcnt--;
                }
                else
                {
                    Vector3 InstantPos = _GeneralMapInfoList[GeneralIndex]._createobjdatalist[i]._trans.position;
                    InstantPos.z += TransMap.position.z;

                    CarType cartype = CarType.NONE;
                    // Before a destroy car exists, the first roll is kept; after that, DESTROY is
                    // rolled again, so this loop depends on the car-type table giving some other
                    // type a chance.
                    while (true)
                    {
                        // Passing _IsCreateADs means that once an ad car is picked in this piece,
                        // SelectRandomEnemyCar turns later ad rolls into other types.
                        cartype = SelectRandomEnemyCar(_IsCreateADs);
                        if (IsCreateDestroyCar)
                        {
                            if (cartype != CarType.DESTROY)
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    // CreateCar always returns true, so any DESTROY roll sets the flag.
                    if (CreateCar(cartype, InstantPos))
                    {
                        if (cartype == CarType.DESTROY)
                            IsCreateDestroyCar = true;
                    }
                }
            }

            for (int i = 0; i < _GeneralMapInfoList[GeneralIndex]._createobstacleobjdatalist.Count; i++)
            {
                    Vector3 InstantPos = _GeneralMapInfoList[GeneralIndex]._createobstacleobjdatalist[i]._trans.position;
                    InstantPos.y = 0.06f;
                    InstantPos.z += TransMap.position.z;
                    CreateObstacleItem(InstantPos, _GeneralMapInfoList[GeneralIndex]._createobstacleobjdatalist[i]._type);
            }

            // The ambulance is skipped when its probability is 0 or _IsNoOilFray is set; otherwise
            // a roll from GameDataManager.Random(1, 101) at or below _Ambulanceprob spawns one.
            if (_Ambulanceprob != 0 && !MonoSingleton<GameInfoManager>.instance._IsNoOilFray)
            {
                int i = MonoSingleton<GameDataManager>.instance.Random(1, 101);
                if (i <= _Ambulanceprob)
                {
                    CreateAmbulanceCar();
                }
            }
        }

        GeneralIndex++;

        // General pieces cycle through the whole list, unlike the infinity builder's repeat of the
        // last 15.
        if (GeneralIndex >= _GeneralMapInfoList.Count)
        {
            GeneralIndex = 0;
        }
    }

    /// <summary>
    /// Places one starting block at the origin, choosing a block group by weight and then a random
    /// member of that group.
    /// </summary>
    void StartBlockCreate()
    {
        // Weighted pick over _BlockWeightList with _BlockWeightTotal as the roll range, where an
        // entry wins once the remaining roll is at most 1. With weights 3 and 7 and a total of 10,
        // rolls 0 to 4 pick the first group and rolls 5 to 9 pick the second.
        int rand = Random.Range(0, _BlockWeightTotal);

        for (int i = 0; i < _BlockWeightList.Count; i++)
        {
            rand -= _BlockWeightList[i];

            if (rand <= 1)
            {
                // _BlockNumList holds 1-based group numbers, hence index - 1 into _BlockGroupData.
                int index = _BlockNumList[i];
                int rindex = Random.Range(0, MonoSingleton<GameDataManager>.instance._BlockGroupData[index - 1].Count);

                // Member 3 of group 1 gets one reroll, which can land on 3 again, so it becomes
                // less likely but is not excluded.
                if (index == 1 && rindex == 3)
                {
                    rindex = Random.Range(0, MonoSingleton<GameDataManager>.instance._BlockGroupData[index - 1].Count);
                }

                // The chosen list value is the map number used to build the pool name.
                rindex = MonoSingleton<GameDataManager>.instance._BlockGroupData[index - 1][rindex];

                sb.Length = 0;
                string BlockName = sb.AppendFormat("Map_{0}", rindex).ToString();

                GameObject Block = MonoSingleton<MapPoolManager>.instance.Instantiate(BlockName);
                Vector3 SGpos = new Vector3(0f, 0f, 0f);
                SGpos.z = 0f;
                Block.transform.position = SGpos;

                break;
            }
        }
    }

    /// <summary>
    /// Clears every steering flag on the player and on both on-screen buttons, so a direction held
    /// when this is called does not carry on afterwards.
    /// </summary>
    public void ResetADsPostEvent()
	{
		_PlayerAI.preRight = false;
		_PlayerAI.preLeft = false;
		_PlayerAI.IsLeft = false;
		_PlayerAI.IsRight = false;
		_PlayerAI.IsClick = false;
		_leftBtn.buttonDown = false;
		_rightBtn.buttonDown = false;
	}

    /// <summary>
    /// Spawns a pooled oil pickup at pos in its non-fever form with the combo ring hidden.
    /// </summary>
    private void CreateOilItem(Vector3 pos)
    {
        GameObject Item = null;
        Item = MonoSingleton<MapPoolManager>.instance.Instantiate(OilName);
        Item.transform.position = pos;
        Item.GetComponent<AI_Item>()._IsFeverVer = false;
        Item.GetComponent<AI_Item>()._ComboRound.SetActive(false);
    }

    /// <summary>
    /// Spawns a pooled time pickup at pos in its non-fever form with the combo ring hidden.
    /// </summary>
    private void CreateTimeItem(Vector3 pos)
    {
        GameObject Item = null;
        Item = MonoSingleton<MapPoolManager>.instance.Instantiate(TimeName);
        Item.transform.position = pos;
        Item.GetComponent<AI_Item>()._IsFeverVer = false;
        Item.GetComponent<AI_Item>()._ComboRound.SetActive(false);
    }

    /// <summary>
    /// Spawns a pooled key pickup at pos in its non-fever form with the combo ring hidden.
    /// </summary>
    private void CreateKeyItem(Vector3 pos)
    {
        GameObject Item = null;

        Item = MonoSingleton<MapPoolManager>.instance.Instantiate(KeyName);
        Item.transform.position = pos;
        Item.GetComponent<AI_Item>()._IsFeverVer = false;
        Item.GetComponent<AI_Item>()._ComboRound.SetActive(false);
    }    
    
    /// <summary>
    /// Picks one of ItemName[0] to ItemName[4] at random, so ItemName needs at least five entries
    /// and the icon renderer needs a second material. The fever form gets reflection and emission
    /// of 0.5 and no combo ring; the normal form uses 0.2 and shows the ring.
    /// </summary>
    public void CreateComponentItem(Vector3 pos, bool isfever)
    {
        GameObject Item = null;
        if (isfever)
        {
            Item = null;
            int rand = Random.Range(0, 5);
            Item = MonoSingleton<MapPoolManager>.instance.Instantiate(ItemName[rand]);
            AI_Item AItem = Item.GetComponent<AI_Item>();
            Item.transform.position = pos;

            AItem._IconRenderer.materials[1].SetFloat("_ReflectionStrength", 0.5f);
            AItem._IconRenderer.materials[1].SetFloat("_EnvironmentLight", 0.2f);
            AItem._IconRenderer.materials[1].SetFloat("_Emission", 0.5f);
            AItem._IsFeverVer = true;
            AItem._ComboRound.SetActive(false);
        }
        else
        {
            Item = null;

            int rand = Random.Range(0, 5);

            Item = MonoSingleton<MapPoolManager>.instance.Instantiate(ItemName[rand]);
            AI_Item AItem = Item.GetComponent<AI_Item>();
            Item.transform.position = pos;

            AItem._IconRenderer.materials[1].SetFloat("_ReflectionStrength", 0.2f);
            AItem._IconRenderer.materials[1].SetFloat("_EnvironmentLight", 0.2f);
            AItem._IconRenderer.materials[1].SetFloat("_Emission", 0.2f);
            AItem._IsFeverVer = false;
            AItem._ComboRound.SetActive(true);
        }
    }

    /// <summary>
    /// Maps an obstacle type to its pooled prefab; barriers are raised to y = 0.2, while bumps and
    /// the OIL-type obstacle keep the y they are given.
    /// </summary>
    void CreateObstacleItem(Vector3 pos, ObstacleType type)
    {
        GameObject obstacle = null;
       
        switch (type)
        {
            case ObstacleType.OBSTACLE:
                obstacle = MonoSingleton<MapPoolManager>.instance.Instantiate("Obst_barrier");
                pos.y = 0.2f;
                break;
            case ObstacleType.SPEEDBUMP:
                obstacle = MonoSingleton<MapPoolManager>.instance.Instantiate("Obst_bump");
                break;
            case ObstacleType.OIL:
                obstacle = MonoSingleton<MapPoolManager>.instance.Instantiate("Obst_skull");
                break;
        }

        obstacle.transform.position = pos;
    }

    /// <summary>
    /// Spawns a multiplayer car of the given type and applies the passive fixed by the map data,
    /// with no passive roll. An ADS request becomes a random general car when the user has no-ads
    /// set, and the method always returns true.
    /// </summary>
    bool CreateMultiMapCar(CarType cartype, Vector3 pos, AI_Enemy.PassiveType passive)
    {
        string CarName = string.Empty;

        switch(cartype)
        {
            case CarType.SLOW:
                int i = Random.Range(0, General.Length);
                CarName = General[i];
                break;
            case CarType.SLIP:
                int iS = Random.Range(0, MultiSlip.Length);
                CarName = MultiSlip[iS];
                break;
            case CarType.DESTROY:
                int iD = Random.Range(0, MultiDestroy.Length);
                CarName = MultiDestroy[iD];
                break;
            case CarType.ADS:
                if(!MonoSingleton<UserDataManager>.instance._UserInfo._IsNoADs)
                {
                    CarName = ADsName;
                }
                else
                {
                    int iA = Random.Range(0, General.Length);
                    CarName = General[iA];
                }
                break;
        }

        GameObject car = null;
        car = MonoSingleton<MapPoolManager>.instance.Instantiate(CarName);
        car.transform.position = pos;

        AI_Enemy AEnemy = car.GetComponent<AI_Enemy>();

        AEnemy.SetPassive(passive);

        return true;
    }

    /// <summary>
    /// Spawns an infinity-mode car and rolls its passive from two tables: row passive of
    /// _CarPassiveProbdata, column prob, gives the index of a weight list in _CarPassivedata, and
    /// the winning entry of that list sets the passive.
    /// </summary>
    bool CreateInfinityMapCar(CarType cartype, Vector3 pos, int passive)
    {
        string CarName = string.Empty;
        // prob is the column for the car kind: 0 for slow, 1 for slip and 2 for destroy; an ADS
        // request keeps 0 when the ad car is used and takes 1 when it is replaced by a general
        // car.
        int prob = 0;

        switch (cartype)
        {
            case CarType.SLOW: 
                int i = Random.Range(0, General.Length);
                CarName = General[i];
                prob = 0;
                break;
            case CarType.SLIP: 
                int iS = Random.Range(0, NormalSlip.Length);
                CarName = NormalSlip[iS];
                prob = 1;
                break;
            case CarType.DESTROY: 
                int iD = Random.Range(0, NormalDestroy.Length);
                CarName = NormalDestroy[iD];
                prob = 2;
                break;
            case CarType.ADS:
                if (!MonoSingleton<UserDataManager>.instance._UserInfo._IsNoADs)
                {
                    CarName = ADsName;
                }
                else
                {
                    int iA = Random.Range(0, General.Length);
                    CarName = General[iA];
                    prob = 1;
                }
                break;
        }

        GameObject car = null;
        car = MonoSingleton<MapPoolManager>.instance.Instantiate(CarName);
        car.transform.position = pos;

        AI_Enemy AEnemy = car.GetComponent<AI_Enemy>();

        int idx = MonoSingleton<GameDataManager>.instance._CarPassiveProbdata[passive]._probabilityList[prob];
        int temptotal = 0;
        for (int j = 0; j < MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList.Count; j++)
        {
            temptotal += MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList[j];
            
        }
        // Same at-most-1 rule as the other weighted picks. With weights 6, 2, 2 and 0 (total 10),
        // rolls 0 to 7 pick entry 0 and rolls 8 and 9 pick entry 1.
        int rand = Random.Range(0, temptotal);
        for (int j = 0; j < MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList.Count; j++)
        {
            rand -= MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList[j];
            if (rand <= 1)
            {
                // In this builder, entries 0 and 1 both give NONE, entry 2 gives STALKER and entry
                // 3 gives AVOIDER.
                if(j == 0)
                {
                    AEnemy.SetPassive(AI_Enemy.PassiveType.NONE);
                }                
                else if (j == 1)
                {
                    AEnemy.SetPassive(AI_Enemy.PassiveType.NONE);
                }
                else if (j == 2)
                {
                    AEnemy.SetPassive(AI_Enemy.PassiveType.STALKER);
                }
                else if (j == 3)
                {                    
                    AEnemy.SetPassive(AI_Enemy.PassiveType.AVOIDER);
                }
                break;
            }

        }

        return true;
    }
    
    /// <summary>
    /// Runs the same two-table passive roll as the car builders but returns the result instead of
    /// applying it. Entry 1 gives AVOIDER, entry 2 STALKER, and entries 0 and 3 NONE; NONE is also
    /// returned when the weight list is empty.
    /// </summary>
    AI_Enemy.PassiveType GetMultiCarPassive(CarType cartype, int passive)
    {
        int prob = 0;

        switch (cartype)
        {
            case CarType.SLOW:
                prob = 0;
                break;
            case CarType.SLIP:
                prob = 1;
                break;
            case CarType.DESTROY:
                prob = 2;
                break;
            case CarType.ADS:
                // An ADS request uses column 1 only when no-ads is set and otherwise stays in
                // column 0.
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsNoADs)
                {
                    prob = 1;
                }
                break;
        }

        int idx = MonoSingleton<GameDataManager>.instance._CarPassiveProbdata[passive]._probabilityList[prob];
        int temptotal = 0;
        for (int j = 0; j < MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList.Count; j++)
        {
            temptotal += MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList[j];

        }
        int rand = Random.Range(0, temptotal);
        AI_Enemy.PassiveType type = AI_Enemy.PassiveType.NONE;
        for (int j = 0; j < MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList.Count; j++)
        {
            rand -= MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList[j];
            if (rand <= 1)
            {
                if (j == 0)
                {
                    type = AI_Enemy.PassiveType.NONE;
                }
                else if (j == 1)
                {
                    type = AI_Enemy.PassiveType.AVOIDER;
                }
                else if (j == 2)
                {
                    type = AI_Enemy.PassiveType.STALKER;
                }
                else if (j == 3)
                {
                    type = AI_Enemy.PassiveType.NONE;
                }
                break;
            }

        }

        return type;
    }

    /// <summary>
    /// Spawns a general-mode car and rolls its passive like CreateInfinityMapCar, but the table row
    /// is the field _carpassive rather than a parameter, and entry 1 gives AVOIDER while entry 3
    /// gives NONE. It always returns true.
    /// </summary>
    bool CreateCar(CarType cartype, Vector3 pos)
    {
        string CarName = string.Empty;
        int prob = 0;

        switch (cartype)
        {
            case CarType.SLOW: 
                int i = Random.Range(0, General.Length);
                CarName = General[i];
                prob = 0;
                break;
            case CarType.SLIP: 
                int iS = Random.Range(0, NormalSlip.Length);
                CarName = NormalSlip[iS];
                prob = 1;
                break;
            case CarType.DESTROY: 
                int iD = Random.Range(0, NormalDestroy.Length);
                CarName = NormalDestroy[iD];
                prob = 2;
                break;
            case CarType.ADS:
                if (!MonoSingleton<UserDataManager>.instance._UserInfo._IsNoADs)
                {
                    CarName = ADsName;
                }
                else
                {
                    int iA = Random.Range(0, General.Length);
                    CarName = General[iA];
                    prob = 1;
                }
                break;
        }

        GameObject car = null;
        car = MonoSingleton<MapPoolManager>.instance.Instantiate(CarName);
        car.transform.position = pos;

        AI_Enemy AEnemy = car.GetComponent<AI_Enemy>();

        // For example, _carpassive 2 with a slip car reads
        // _CarPassiveProbdata[2]._probabilityList[1] to find the weight list.
        int idx = MonoSingleton<GameDataManager>.instance._CarPassiveProbdata[_carpassive]._probabilityList[prob];
        int temptotal = 0;
        for (int j = 0; j < MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList.Count; j++)
        {
            temptotal += MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList[j];
            
        }
        int rand = Random.Range(0, temptotal);
        for (int j = 0; j < MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList.Count; j++)
        {
            rand -= MonoSingleton<GameDataManager>.instance._CarPassivedata[idx]._probabilityList[j];
            if (rand <= 1)
            {
                if(j == 0)
                {
                    AEnemy.SetPassive(AI_Enemy.PassiveType.NONE);
                }                
                else if (j == 1)
                {
                    AEnemy.SetPassive(AI_Enemy.PassiveType.AVOIDER);
                }
                else if (j == 2)
                {
                    AEnemy.SetPassive(AI_Enemy.PassiveType.STALKER);
                }
                else if (j == 3)
                {                    
                    AEnemy.SetPassive(AI_Enemy.PassiveType.NONE);
                }
                break;
            }

        }

        return true;
    }

    /// <summary>
    /// Weighted pick over _Cartypedata[index] with total as the roll range, so total is expected to
    /// equal that row's weight sum; NONE comes back only if no entry wins. Entries 0 to 2 give
    /// SLOW, SLIP and DESTROY, and entry 3 gives an ad car except in MULTIPLAY and AIPLAY modes,
    /// where it becomes SLOW.
    /// </summary>
    CarType SelectRandomEnemyCarInfinity(int total, int index)
    {
        CarType Temptype = CarType.NONE;
        int typeweight = 0;

        typeweight = Random.Range(0, total);

        for (int i = 0; i < MonoSingleton<GameDataManager>.instance._Cartypedata[index]._probabilityList.Count; i++)
        {
            typeweight -= MonoSingleton<GameDataManager>.instance._Cartypedata[index]._probabilityList[i];
            if (typeweight <= 1)
            {
                if (i == 0)
                {
                    Temptype = CarType.SLOW;
                }
                else if (i == 1)
                {
                    Temptype = CarType.SLIP;
                }
                else if (i == 2)
                {
                    Temptype = CarType.DESTROY;
                }
                else if (i == 3)
                {
                    if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY || MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
                    {
                        Temptype = CarType.SLOW;
                    }
                    else
                    {
                        Temptype = CarType.ADS;
                        _IsCreateADs = true;
                    }
                }                
                break;
            }
        }
        return Temptype;
    }

    /// <summary>
    /// Weighted pick over _Cartypedata[_CartypeIndex] with _EnemyCatTypeTotal as the range. The two
    /// branches differ only at entry 3: with iscreateads false it yields ADS and sets _IsCreateADs,
    /// and with it true the ad is replaced, so each general piece gets at most one ad car.
    /// </summary>
    CarType SelectRandomEnemyCar(bool iscreateads)
    {
        CarType Temptype = CarType.NONE;
        int plustweight = 0;
        if(iscreateads)
        {
            plustweight = Random.Range(0, _EnemyCatTypeTotal);

            for (int i = 0; i < MonoSingleton<GameDataManager>.instance._Cartypedata[_CartypeIndex]._probabilityList.Count; i++)
            {
                plustweight -= MonoSingleton<GameDataManager>.instance._Cartypedata[_CartypeIndex]._probabilityList[i];
                if (plustweight <= 1)
                {
                    if (i == 0)
                    {
                        Temptype = CarType.SLOW;
                    }
                    else if (i == 1)
                    {
                        Temptype = CarType.SLIP;
                    }
                    else if (i == 2)
                    {
                        Temptype = CarType.DESTROY;
                    }
                    else if (i == 3)
                    {
                        // Random.Range with int bounds excludes the upper bound, so only 1 or 2
                        // can come out.
                        Temptype = (CarType)Random.Range(1,3);  //SLIP, DESTROY 랜덤뽑기
                    }
                    break;
                }
            }
        }
        else
        {
            plustweight = Random.Range(0, _EnemyCatTypeTotal);
            for (int i = 0; i < MonoSingleton<GameDataManager>.instance._Cartypedata[_CartypeIndex]._probabilityList.Count; i++)
            {
                plustweight -= MonoSingleton<GameDataManager>.instance._Cartypedata[_CartypeIndex]._probabilityList[i];
                if (plustweight <= 1)
                {
                    if (i == 0)
                    {
                        Temptype = CarType.SLOW;
                    }
                    else if (i == 1)
                    {
                        Temptype = CarType.SLIP;
                    }
                    else if (i == 2)
                    {
                        Temptype = CarType.DESTROY;
                    }
                    else if (i == 3)
                    {
                        Temptype = CarType.ADS;
                        _IsCreateADs = true;
                    }
                    break;
                }
            }
        }
        return Temptype;
    }

    /// <summary>
    /// Stage types S_ and S_O set the warning type to NONE, a value the warning coroutine loops
    /// over without playing anything.
    /// </summary>
    public void SetWarnningSND()
    {
        if((StageType)_Stagetype == StageType.S_ || (StageType)_Stagetype == StageType.S_O)
        {
            _WarnSndType = TIMELECKSOUND.NONE;
        }
    }

    /// <summary>
    /// Coroutine that repeats the time-warning effect while _WarnSndType stays FAST_SND (every 0.25
    /// s plus one frame) or SLOW_SND (every 0.5 s plus one frame). It clears _IsLeckSndOn and ends
    /// once the type becomes NORMAL_SND, and any other value just waits a frame, so it keeps
    /// running until NORMAL_SND is set.
    /// </summary>
    IEnumerator OnTimeLeckSound()
    {
        bool temp_isexitsnd = true;

        // In STAGE mode the first loop runs, and when it ends the flag is already false, so the
        // second loop, which behaves the same way, runs only in other modes.
        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.STAGE)
        {
            while (temp_isexitsnd)
            {
                switch (_WarnSndType)
                {
                    case TIMELECKSOUND.NORMAL_SND:
                        _IsLeckSndOn = false;
                        temp_isexitsnd = false;
                        break;
                    case TIMELECKSOUND.FAST_SND:
                        MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_WARNNING_TIME);
                        yield return new WaitForSeconds(0.25f);
                        break;
                    case TIMELECKSOUND.SLOW_SND:
                        MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_WARNNING_TIME);
                        yield return new WaitForSeconds(0.5f);
                        break;
                }
                yield return null;
            }
        }

        while (temp_isexitsnd)
        {
            switch (_WarnSndType)
            {
                case TIMELECKSOUND.NORMAL_SND:
                    _IsLeckSndOn = false;
                    temp_isexitsnd = false;
                    break;
                case TIMELECKSOUND.FAST_SND:
                    MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_WARNNING_TIME);
                    yield return new WaitForSeconds(0.25f);
                    break;
                case TIMELECKSOUND.SLOW_SND:
                    MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_WARNNING_TIME);
                    yield return new WaitForSeconds(0.5f);
                    break;
            }
            yield return null;
        }
    }

    public void PlayWarningSound(int num) {
        // 무한 모드에서 실행시키 않도록 한다.
        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.INFINITY)
        {
            return ;
        }
    }
    
    /// <summary>
    /// Takes a pooled oil HUD label, parents it under _HudPanel and sets its text and the transform
    /// it follows. It then activates the label and calls StaticHudUI.
    /// </summary>
    public void AddOilHud(Transform trans, string _text)
    {
        GameObject hudUICounter = MonoSingleton<MapPoolManager>.instance.Instantiate("OilHudUI");
        Transform _element = hudUICounter.transform;
        HudObject _hObject = hudUICounter.GetComponent<HudObject>();

        // Setting parent keeps the world scale and rotation, so both are reset to identity in the
        // panel's space afterwards.
        _element.parent = _HudPanel.transform;
        _element.localScale = Vector3.one;
        _element.localRotation = Quaternion.identity;
        
        _hObject._label.text = _text;
        _hObject._target = trans;

        hudUICounter.SetActive(true);
        
        _hObject.StaticHudUI();
    }

    /// <summary>
    /// Same steps as AddOilHud with the gear prefab, except that SetHudType receives the type and
    /// text instead of the label being set directly.
    /// </summary>
    public void AddGearHud(HudUIType htype, Transform trans, string _text) {
        GameObject hudUICounter = MonoSingleton<MapPoolManager>.instance.Instantiate("GearHudUI");
        Transform _element = hudUICounter.transform;
        HudObject _hObject = hudUICounter.GetComponent<HudObject>();

        _hObject.SetHudType(htype, _text);

        _element.parent = _HudPanel.transform;
        _element.localScale = Vector3.one;
        _element.localRotation = Quaternion.identity;

        _hObject._target = trans;
       
        hudUICounter.SetActive(true);

        _hObject.StaticHudUI();
    }

    /// <summary>
    /// Like the other HUD builders but at half scale, and the object is returned so the caller can
    /// keep hold of it.
    /// </summary>
    public GameObject TimeAdsHudUI(Transform trans)
    {
        GameObject TimeAdsHudUI = MonoSingleton<MapPoolManager>.instance.Instantiate("ADsHudUI");
        Transform _element = TimeAdsHudUI.transform;
        ADsHudUI _ADShudUI = TimeAdsHudUI.GetComponent<ADsHudUI>();

        _element.parent = _HudPanel.transform;
        
        _element.localPosition = new Vector3(1000000,0,0); //크로스페이드 시간동안 보이지 않도록
        _element.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        _element.localRotation = Quaternion.identity;

        _ADShudUI._target = trans;

        TimeAdsHudUI.SetActive(true);

        _ADShudUI.StaticHudUI();

        return TimeAdsHudUI;
    }

    /// <summary>
    /// Does nothing unless _IsOilLackMode is set; a fair coin then picks the right or left prefab.
    /// </summary>
    public void AddOilLackHud(Transform trans, string _text)
    {
        if (!_IsOilLackMode)
        {
            return;
        }

        int i = Random.Range(0,2);
        GameObject OilLackHudUI = null;
        if(i == 1)
        {
            OilLackHudUI = MonoSingleton<MapPoolManager>.instance.Instantiate("OilLackHudUI_Right");
        }
        else
        {
            OilLackHudUI = MonoSingleton<MapPoolManager>.instance.Instantiate("OilLackHudUI_Left");
        }
        
        Transform _element = OilLackHudUI.transform;
        OilLackHudObject _OilLackHud = OilLackHudUI.GetComponent<OilLackHudObject>();

        _element.parent = _HudPanel.transform;
        _element.localScale = Vector3.one;
        _element.localRotation = Quaternion.identity;

        _OilLackHud._label.text = _text;
        _OilLackHud._target = trans;

        OilLackHudUI.SetActive(true);

        _OilLackHud.StaticHudUI();
    }

    /// <summary>
    /// Pooled help marker that follows trans; isright true hides _RightObj and false hides
    /// _LeftObj, leaving the other one visible.
    /// </summary>
    public void AddHelpHud(Transform trans, bool isright)
    {
        GameObject HelpHudUI = MonoSingleton<MapPoolManager>.instance.Instantiate("HelpHudUI");
        Transform _element = HelpHudUI.transform;
        HelpHud _HelpHud = HelpHudUI.GetComponent<HelpHud>();

        _element.parent = _HudPanel.transform;
        _element.localScale = Vector3.one;
        _element.localRotation = Quaternion.identity;

        _HelpHud._target = trans;
        if(isright)
        {
            _HelpHud._RightObj.SetActive(false);
        }
        else
        {
            _HelpHud._LeftObj.SetActive(false);
        }

        HelpHudUI.SetActive(true);

        _HelpHud.StaticHudUI();
    }
}
