/*
 * Builds per-block layout data for map spawning: each entry holds a map number plus lists of
 * transforms where objects, items and obstacles should appear, chosen by weighted random draws
 * from GameDataManager tables. InfiniteMapGenerator loads each stage's tables into GameManager
 * fields and appends one entry per infinite-mode row. GeneralMapGenerator reuses whatever tables
 * those fields already hold. Both take a layout prefab from MapPoolManager only to read its slots,
 * then hand it back. StartMapCreate and StartInifityMapCreate later walk the lists with the shared
 * GeneralIndex, placing Map_ prefabs 24 units apart, and SetMultiBlockInfoList parses a received
 * byte stream into block info for a slave client.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameManager : MonoSingleton<GameManager> {

    /*
        슬레이브
        블럭갯수 + 블럭번호 + ( 오브젝트 종류 + 위치번호 ) * N - 갯수만큼 반복
    */
    public void SetMultiBlockInfoList(byte[] intarr) {

        // Parses the bytes as a small state machine: for each block, a count byte, then a
        // map-number byte, then that many pairs of object type and position index. The result
        // replaces any previous list. Example: 2, 5, 7, 3, 8, 4, 0, 6, 0xF4 gives block 5 with
        // objects (7,3) and (8,4), then block 6 with no objects.
        temp_MultiBlockInfoListForSlave = new List<MultiBlockInfo>();

        // Which byte is expected next: a block's object count (NONE), its map number (BLOCK) or
        // object pair bytes (OBJECT).
        PASERTYPE Type = PASERTYPE.NONE;

        // Within OBJECT, alternates between the type byte and the position byte of one pair.
        OBJTYPE ObjType = OBJTYPE.OBJECTTYPE;

        // The block being assembled. It is added to the list only after its last pair is read, so
        // a block cut off by the end marker or by the array end is dropped.
        MultiBlockInfo TempMBI = new MultiBlockInfo();
        MultiObjectInfo TempMOI = new MultiObjectInfo();
        // targetcount is the pair count announced for the current block and nowcount the pairs
        // read so far; nowcount goes back to 0 whenever a block is closed.
        int targetcount = 0;
        int nowcount = 0;

        for (int i = 0; i < intarr.Length; i++) {
            // EOP Check
            if (intarr [i] == 0xF4) {
                // Any byte equal to 0xF4 ends parsing wherever it falls, including in the middle
                // of a pair.
                break;
            }

            switch (Type) {
            case PASERTYPE.NONE:
                Type = PASERTYPE.BLOCK;
                // A fresh block and pair object are created here, so nothing from the previous
                // block carries over.
                targetcount = intarr [i];
                TempMBI = new MultiBlockInfo ();
                TempMBI.MuliObjectInfoList = new List<MultiObjectInfo> ();
                TempMOI = new MultiObjectInfo ();
                break;
            case PASERTYPE.BLOCK:
                TempMBI.MapNum = intarr [i];
                Type = PASERTYPE.OBJECT;
                if (targetcount == 0) {// no objects: the next byte is the next block's count
                    Type = PASERTYPE.NONE;
                    temp_MultiBlockInfoListForSlave.Add (TempMBI);
                }
                break;
            case PASERTYPE.OBJECT:
                // If the announced pair count is already reached, this byte closes the block
                // instead of being read as an object type.
                if (targetcount == 0 || nowcount == targetcount) {//옵젝트 없음.
                    Type = PASERTYPE.NONE;
                    ObjType = OBJTYPE.OBJECTTYPE;
                    temp_MultiBlockInfoListForSlave.Add (TempMBI);//리스트에 블럭정보를 삽입.
                    nowcount = 0;
                }else{
                    //있다면 루프.
                    switch(ObjType){
                    case OBJTYPE.OBJECTTYPE:
                        TempMOI.ObjType = intarr [i];
                        ObjType = OBJTYPE.POSINDEX;
                        break;
                    case OBJTYPE.POSINDEX:
                        TempMOI.PosIndex = intarr [i];
                        // A block's pairs go into its list in stream order.
                        TempMBI.MuliObjectInfoList.Add(TempMOI);
                        nowcount++;
                        //다 넣었음 종료
                        if(nowcount == targetcount){
                            Type = PASERTYPE.NONE;
                            ObjType = OBJTYPE.OBJECTTYPE;
                            temp_MultiBlockInfoListForSlave.Add (TempMBI);//리스트에 블럭정보를 삽입.
                            nowcount = 0;
                        }else{
                            ObjType = OBJTYPE.OBJECTTYPE;
                        }

                        break;
                    }
                }
                break;
            }
        }

        // 통신 데이터 수신 및 확인 - 2016-02-25                
        for (int i = 0; i < temp_MultiBlockInfoListForSlave.Count; i++) {
            string debugstr = "&&&&&&&&&&&&&&&&&&&&&& temp_MultiBlockInfoListForSlave_{0} : {1}";
            string ts = i.ToString ();
            string debugstr2 = string.Format (debugstr, ts, temp_MultiBlockInfoListForSlave [i].MapNum.ToString ());
        }
    }

    /// <summary>
    /// Thin forwarder: the car type comes from SelectRandomEnemyCarInfinity with the same total
    /// weight and car type table index.
    /// </summary>
    public CarType MultiEnemyCarTypeCreater(int totalvalue, int cartypeindex) {
        return SelectRandomEnemyCarInfinity(totalvalue, cartypeindex);
    }

    /// <summary>
    /// Forwards to GetMultiCarPassive, so the passive for a car type and passive index is picked
    /// exactly as there.
    /// </summary>
    public AI_Enemy.PassiveType MultiEnemyCarPassiveCreater(CarType type, int passiveindex) {
        return GetMultiCarPassive(type, passiveindex);
    }

    private void InfiniteMapGenerator() {
        // Holds the previous block's map number so that consecutive blocks can be made to differ.
        // It lives across all rows of this call.
        int _Stagecheck = -1;

        // Each infinite-mode row first reloads every stage field below, overwriting what the
        // previous row set, and then appends one InfinityMapInfoData, in row order.
        for (int i = 0; i < MonoSingleton<GameDataManager>.instance._InfiniteModeData.Count; i++) {
            _StageNum = MonoSingleton<GameDataManager>.instance._InfiniteModeData[i]._stagenum;
            // Stage numbers are 1-based: stage 1 reads _Stagedata[0].
            _StageIndex = _StageNum-1;
            _MapGroupNum = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._mapindex;
            _ObjectCntIndex = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._objectCntindex;
            _CartypeIndex = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._cartypeindex;
            _carpassive = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._carpassive;
            _itemprob = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._itemprob;
            _oilprob = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._oilprob;
            _timeprob = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._timeprob;
            _keyprob = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._keyprob;
            _obstacleindex = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._obstacleindex;
            _OilAmount = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._oilamount;
            _PlayTime = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._playtime;
            _GoalScore = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._goalscore;
            _Ambulanceprob = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._ambulanceprob;

            _Carspeed = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._carspeed;
            _Stagetype = MonoSingleton<GameDataManager>.instance._Stagedata[_StageIndex]._stagetype;
            // Totals are zeroed and the lists cleared before refilling; otherwise each row would
            // add to the previous row's sums and entries.
            _BlockWeightTotal = _ObjectCntWeightTotal = _ItemCntWeightTotal = _OilCntWeightTotal = _ObstacleCntWeightTotal = _EnemyCatTypeTotal = _TimeCntWeightTotal = _KeyCntWeightTotal = 0;
            _BlockNumList.Clear();
            _BlockWeightList.Clear();
            _ObjectCntNumList.Clear();
            _ObjectCntWeightList.Clear();

            // The block table contributes four group/weight pairs. _BlockNumList[m] and
            // _BlockWeightList[m] stay index-aligned for the weighted pick below.
            for (int j = 0; j < 4; j++) {
                _BlockNumList.Add(MonoSingleton<GameDataManager>.instance._BlockData[_MapGroupNum]._weightList[j]._blocknum);
                _BlockWeightList.Add(MonoSingleton<GameDataManager>.instance._BlockData[_MapGroupNum]._weightList[j]._weight);
                _BlockWeightTotal += MonoSingleton<GameDataManager>.instance._BlockData[_MapGroupNum]._weightList[j]._weight;
            }

            // Twenty object-count choices, again kept index-aligned with their weights.
            for (int j = 0; j < 20; j++) {
                _ObjectCntNumList.Add(MonoSingleton<GameDataManager>.instance._ObjectCntData[_ObjectCntIndex]._weightList[j]._objectnum);
                _ObjectCntWeightList.Add(MonoSingleton<GameDataManager>.instance._ObjectCntData[_ObjectCntIndex]._weightList[j]._weight);
                _ObjectCntWeightTotal += MonoSingleton<GameDataManager>.instance._ObjectCntData[_ObjectCntIndex]._weightList[j]._weight;
            }

            // The item, oil, time and key tables each contribute five weights to their totals; the
            // obstacle table contributes four.
            for (int j = 0; j < 5; j++)
                _ItemCntWeightTotal += MonoSingleton<GameDataManager>.instance._ItempropData[_itemprob]._weightList[j];

            for (int j = 0; j < 5; j++)
                _OilCntWeightTotal += MonoSingleton<GameDataManager>.instance._OilpropData[_oilprob]._weightList[j];

            for (int j = 0; j < 5; j++)
                _TimeCntWeightTotal += MonoSingleton<GameDataManager>.instance._TimepropData[_timeprob]._weightList[j];

            for (int j = 0; j < 5; j++)
                _KeyCntWeightTotal += MonoSingleton<GameDataManager>.instance._KeypropData[_keyprob]._weightList[j];

            for (int j = 0; j < 4; j++)
                _ObstacleCntWeightTotal += MonoSingleton<GameDataManager>.instance._ObstacleData[_obstacleindex]._weightList[j];

            // Car type weights are summed over the whole probability list, and the total is stored
            // with the entry for later car selection.
            for (int j = 0; j < MonoSingleton<GameDataManager>.instance._Cartypedata[_CartypeIndex]._probabilityList.Count; j++)
                _EnemyCatTypeTotal += MonoSingleton<GameDataManager>.instance._Cartypedata[_CartypeIndex]._probabilityList[j];

            // The player's max speed and the invincibility UI are set on every row, so the values
            // from the last row are the ones that remain.
            _PlayerAI.maxspeeed = _Carspeed;

            _playerskillUI.SetInvincibilityUI(CurInvincibility, MaxInvincibilityVal);

            InfinityMapInfoData tempInfinityMapInfoData = new InfinityMapInfoData();
            tempInfinityMapInfoData.cartypeIndex = _CartypeIndex;
            tempInfinityMapInfoData.carpassive = _carpassive;
            tempInfinityMapInfoData.cartypeTotal = _EnemyCatTypeTotal;
            tempInfinityMapInfoData.carspeed = _Carspeed;

            #region OBJECTCOUNT
            int ObjectCnt = -1;
            // Weighted pick: subtract each weight from the draw until the remainder is 1 or less.
            // Example with weights 10, 30, 60 and a draw of 35: 35-10=25, then 25-30=-5, so index
            // 1 and its object count are chosen. If no index passes the test, ObjectCnt stays -1.
            int ObjectCntProb = MonoSingleton<GameDataManager>.instance.Random(0, _ObjectCntWeightTotal);
            for (int j = 0; j < _ObjectCntWeightList.Count; j++) {
                ObjectCntProb -= _ObjectCntWeightList[j];
                if (ObjectCntProb <= 1) {
                    ObjectCnt = _ObjectCntNumList[j];
                    break;
                }
            }
            #endregion
            int calc_Keycnt = -1;

            #region Keycnt
            int _keyvalue = UnityEngine.Random.Range(0, _KeyCntWeightTotal);
            if (_IsNoKey)
                calc_Keycnt = 0;
            else {
                // The key count is the index of the matched slot, so the first weight means zero
                // keys. With weights 50, 30, 20 and a draw of 60: 60-50=10, then 10-30=-20, giving
                // one key.
                for (int j = 0; j < MonoSingleton<GameDataManager>.instance._KeypropData[_keyprob]._weightList.Count; j++) {
                    _keyvalue -= MonoSingleton<GameDataManager>.instance._KeypropData[_keyprob]._weightList[j];
                    if (_keyvalue <= 1) {
                        calc_Keycnt = j;
                        break;
                    }
                }
            }

            // 서버 체크 후, Key 처리 - 2016-02-17
            if (!MonoSingleton<NetworkManager>.instance.CheckNetwork())
                calc_Keycnt = 0;

            // Clamps the -1 left when no slot matched, so the addition below never lowers
            // ObjectCnt.
            if (calc_Keycnt <= 0)
                calc_Keycnt = 0;
            #endregion
            // Keys are counted into ObjectCnt, so the object loop also reserves positions for
            // them, while the key loop places them separately.
            ObjectCnt += calc_Keycnt;
            tempInfinityMapInfoData._keycnt = calc_Keycnt;

            #region OBSTACLECOUNT
            // The obstacle count is fixed per table. Each obstacle still draws its own type, and a
            // NONE draw produces no entry.
            int ObstacleCnt = MonoSingleton<GameDataManager>.instance._ObstacleData[_obstacleindex]._num;
            #endregion

            #region BLOCK
            // Weighted pick over the four block groups, done the same way as the object count.
            // Only the matched branch builds the entry and then leaves the loop, so an unmatched
            // draw leaves the map number and lists at their defaults.
            int value = MonoSingleton<GameDataManager>.instance.Random(0, _BlockWeightTotal);
            for (int m = 0; m < _BlockWeightList.Count; m++) {
                value -= _BlockWeightList[m];

                if (value <= 1) {
                    int BlockNumR = -1;
                    // The first row always uses map 1 and does not update _Stagecheck, so the
                    // second row may also get map 1.
                    if (i == 0) {
                        BlockNumR = 1;
                    }
                    else {
                        while (true) {
                            int temp = _BlockNumList[m];
                            // Picks a random index into the chosen group's map list; group numbers
                            // are 1-based. In group 1 an index of 3 is drawn once more, and that
                            // second draw is kept whatever it is.
                            BlockNumR = UnityEngine.Random.Range(0, MonoSingleton<GameDataManager>.instance._BlockGroupData[temp - 1].Count);
                            if (temp == 1 && BlockNumR == 3) {
                                BlockNumR = UnityEngine.Random.Range(0, MonoSingleton<GameDataManager>.instance._BlockGroupData[temp - 1].Count);
                            }
                            BlockNumR = MonoSingleton<GameDataManager>.instance._BlockGroupData[temp - 1][BlockNumR];

                            // Redraws until the map differs from the previous one, so no two
                            // consecutive rows after the first share a map number.
                            if (BlockNumR != _Stagecheck) {
                                _Stagecheck = BlockNumR;
                                break;
                            }
                            else {
                                continue;
                            }
                        }
                    }                    
                    tempInfinityMapInfoData._mapnum = BlockNumR;

                    // sb is a shared StringBuilder. Resetting its Length first stops the new name
                    // from being appended to the previous one.
                    sb.Length = 0;
                    string ObjPrefab = string.Empty;
                    // Maps 10, 11 and 12 read their slots from the ObjPrefab_Map1 prefab; every
                    // other map uses its own numbered prefab.
                    if (BlockNumR == 10 || BlockNumR == 11 || BlockNumR == 12)
                        ObjPrefab = sb.AppendFormat("ObjPrefab_Map{0}", 1).ToString();
                    else
                        ObjPrefab = sb.AppendFormat("ObjPrefab_Map{0}", BlockNumR).ToString();

                    GameObject TempObject = null;
                    // The pooled layout object is used only to read its slots and goes back to the
                    // pool at the end of this branch.
                    TempObject = MonoSingleton<MapPoolManager>.instance.Instantiate(ObjPrefab);

                    Vector3 Targetpos = new Vector3(0, 0, 0);
                    Transform target = TempObject.transform;
                    target.position = Targetpos;
                    target.localPosition = Targetpos;

                    BlockObjPosManager B_Obj = TempObject.GetComponent<BlockObjPosManager>();

                    // Clearing every slot's shown flag before placement means the IsShow checks
                    // below only see flags set after this point.
                    for (int j = 0; j < B_Obj._BlockObjecComponenttList.Count; j++)
                        B_Obj._BlockObjecComponenttList[j]._IsShow = false;

                    List<int> TempCreatenum = new List<int>();
                    List<CreateObjData> TempCreateObj = new List<CreateObjData>();

                    #region OBJECT
                    // Each object gets a distinct row, tracked in TempCreatenum. The object, key
                    // and obstacle loops each keep their own row list, so an object and a key can
                    // share a row.
                    for (int j = 0; j < ObjectCnt; j++) {
                        int TempY = -1;
                        while (true) {
                            TempY = MonoSingleton<GameDataManager>.instance.Random(1, 20);
                            if (TempCreatenum.Contains(TempY)) { continue; }
                            TempCreatenum.Add(TempY);
                            break;
                        }

                        // Collects the slots on the chosen row; TempX is then matched against
                        // _OrderNum, and the matching slot's transform is what gets recorded.
                        List<BlockObject> Obj = new List<BlockObject>();
                        for (int k = 0; k < B_Obj._BlockObjecComponenttList.Count; k++) {
                            if (B_Obj._BlockObjecComponenttList[k]._LineNum == TempY) {
                                Obj.Add(B_Obj._BlockObjecComponenttList[k]);
                            }
                        }

                        int TempX = MonoSingleton<GameDataManager>.instance.Random(1, Obj.Count);

                        Transform TempTransform = null;
                        bool IsShow = false;

                        for (int k = 0; k < Obj.Count; k++) {
                            if (Obj[k]._OrderNum == TempX) {
                                if (Obj[k]._IsShow)
                                    IsShow = true;
                                TempTransform = Obj[k].gameObject.transform;
                                break;
                            }
                        }

                        // A slot already marked shown is skipped, but the loop counter still
                        // advances, so the list can hold fewer than ObjectCnt entries.
                        if (IsShow) {
                            continue;
                        }

                        CreateObjData TempObj = new CreateObjData();
                        TempObj._trans = TempTransform;
                        TempCreateObj.Add(TempObj);
                    }
                    #endregion

                    #region ITEM
                    List<int> TempCreateItem = new List<int>();
                    List<CreateItemObjData> TempCreateItemObj = new List<CreateItemObjData>();
                    // Keys use the same row and slot draw, but through UnityEngine.Random, whose
                    // integer Range excludes its maximum, so rows come from 1 to 19.
                    for (int j = 0; j < calc_Keycnt; j++) {
                        int TempY = -1;
                        while (true) {
                            TempY = UnityEngine.Random.Range(1, 20);
                            if (TempCreateItem.Contains(TempY)) { continue; }
                            TempCreateItem.Add(TempY);
                            break;
                        }

                        List<BlockObject> Obj = new List<BlockObject>();
                        for (int k = 0; k < B_Obj._BlockObjecComponenttList.Count; k++) {
                            if (B_Obj._BlockObjecComponenttList[k]._LineNum == TempY) {
                                Obj.Add(B_Obj._BlockObjecComponenttList[k]);
                            }
                        }

                        int TempX = UnityEngine.Random.Range(1, Obj.Count);

                        Transform TempTransform = null;
                        bool IsShow = false;

                        for (int k = 0; k < Obj.Count; k++) {
                            if (Obj[k]._OrderNum == TempX) {
                                if (Obj[k]._IsShow)
                                    IsShow = true;
                                TempTransform = Obj[k].gameObject.transform;
                                break;
                            }
                        }

                        if (IsShow) {
                            continue;
                        }

                        CreateItemObjData TempObj = new CreateItemObjData();
                        TempObj._trans = TempTransform;
                        TempCreateItemObj.Add(TempObj);
                    }
                    #endregion

                    #region OBSTACLE
                    List<int> TempCreateObstacle = new List<int>();
                    List<CreateObstacleObjData> TempCreateObstacleObj = new List<CreateObstacleObjData>();

                    // Each obstacle first draws its type by the same weighted subtraction over the
                    // obstacle weights, and the index is then cast to ObstacleType.
                    for (int j = 0; j < ObstacleCnt; j++) {
                        int objtype = -1;
                        int ObstacleProb = MonoSingleton<GameDataManager>.instance.Random(0, _ObstacleCntWeightTotal);
                        for (int k = 0; k < MonoSingleton<GameDataManager>.instance._ObstacleData[_obstacleindex]._weightList.Count; k++) {
                            ObstacleProb -= MonoSingleton<GameDataManager>.instance._ObstacleData[_obstacleindex]._weightList[k];
                            if (ObstacleProb <= 1) {
                                objtype = k;
                                break;
                            }
                        }

                        // A NONE type skips the obstacle entirely, so fewer than ObstacleCnt
                        // obstacles may be placed.
                        if (objtype == (int)ObstacleType.NONE) { continue; }

                        int TempY = -1;
                        while (true) {
                            TempY = MonoSingleton<GameDataManager>.instance.Random(1, 20);
                            if (TempCreateObstacle.Contains(TempY)) { continue; }
                            TempCreateObstacle.Add(TempY);
                            break;
                        }

                        List<BlockObject> Obj = new List<BlockObject>();
                        for (int k = 0; k < B_Obj._BlockObjecComponenttList.Count; k++) {
                            if (B_Obj._BlockObjecComponenttList[k]._LineNum == TempY) {
                                Obj.Add(B_Obj._BlockObjecComponenttList[k]);
                            }
                        }

                        int TempX = MonoSingleton<GameDataManager>.instance.Random(1, Obj.Count);

                        // Speed bumps redraw the order number until no side slot in the row has
                        // it, which keeps them off the row's side slots.
                        if (objtype == (int)ObstacleType.SPEEDBUMP) {
                            while (true) {
                                TempX = MonoSingleton<GameDataManager>.instance.Random(1, Obj.Count);
                                if (!Obj.Exists(o => o._OrderNum == TempX && o._IsSide)) { break; }
                            }
                        }

                        Transform TempTransform = null;
                        for (int k = 0; k < Obj.Count; k++) {
                            if (Obj[k]._OrderNum == TempX) {
                                TempTransform = Obj[k].gameObject.transform;
                                break;
                            }
                        }

                        CreateObstacleObjData TempObj = new CreateObstacleObjData();
                        TempObj._type = (ObstacleType)objtype;
                        TempObj._trans = TempTransform;
                        TempCreateObstacleObj.Add(TempObj);
                    }
                    #endregion

                    // The lists hold references to the pooled layout object's Transforms, not
                    // copied positions, so later reads see wherever that pooled object then sits.
                    tempInfinityMapInfoData._createobjdatalist = TempCreateObj;
                    tempInfinityMapInfoData._createitemobjdatalist = TempCreateItemObj;
                    tempInfinityMapInfoData._createobstacleobjdatalist = TempCreateObstacleObj;

                    #region BLOCKCREATE
                    MonoSingleton<MapPoolManager>.instance.Remove(TempObject, ObjPrefab);
                    #endregion

                    break;
                }
            }
            #endregion

            // An entry is added for every row, even when no block weight matched.
            _InfinityMapInfoList.Add(tempInfinityMapInfoData);
        }
    }

    /// <summary>
    /// Infinity를 위해서 만들어질 맵종류를 한꺼번에.
    /// </summary>
    public int[] GetMapNumInfo() {
        // Map numbers come back in list order, one per generated entry; an empty list gives an
        // empty array.
        int[] tempArr = new int[_InfinityMapInfoList.Count];
        for (int i = 0; i < _InfinityMapInfoList.Count; i++) {
            tempArr[i] = _InfinityMapInfoList[i]._mapnum;
        }
        return tempArr;
    }

    /// <summary>
    /// Builds count entries from the weight lists, totals and table indices already held in fields,
    /// so the stage data must be loaded before this call. It appends to _GeneralMapInfoList without
    /// clearing it.
    /// </summary>
    private void GeneralMapGenerator(int count) {
        // The previous block's map number, used so that consecutive blocks differ.
        int check = -1;

        for (int i = 0; i < count; i++) {
            GeneralMapInfoData tempGeneralMapInfoData = new GeneralMapInfoData();

            #region OBJECTCOUNT
            int ObjectCnt = -1;
            // Unlike the infinite generator, every draw here uses UnityEngine.Random.Range, whose
            // integer maximum is exclusive.
            int ObjectCntProb = UnityEngine.Random.Range(0, _ObjectCntWeightTotal);
            for(int j=0; j<_ObjectCntWeightList.Count; j++){
                ObjectCntProb -= _ObjectCntWeightList[j];
                if(ObjectCntProb <= 1){
                    ObjectCnt = _ObjectCntNumList[j];
                    break;
                }
            }
            #endregion

            #region ItemCount
            int calc_Itemcnt= -1;
            int _value = UnityEngine.Random.Range(0,_ItemCntWeightTotal);
            for(int j=0; j < MonoSingleton<GameDataManager>.instance._ItempropData[_itemprob]._weightList.Count; j++){
                _value -= MonoSingleton<GameDataManager>.instance._ItempropData[_itemprob]._weightList[j];
                if(_value <= 1){
                    // The item count is the slot index plus one, so the first weight gives one
                    // item. Oil, time and key counts use the index itself, so their first weight
                    // gives zero.
                    calc_Itemcnt = j + 1;
                    break;
                }
            }
            #endregion
            #region Oilcnt
            int calc_Oilcnt = -1;
            int _oilvalue = UnityEngine.Random.Range(0, _OilCntWeightTotal);
            if (_IsNoOil)
                calc_Oilcnt = 0;
            else {
                for (int j = 0; j < MonoSingleton<GameDataManager>.instance._OilpropData[_oilprob]._weightList.Count; j++) {
                    _oilvalue -= MonoSingleton<GameDataManager>.instance._OilpropData[_oilprob]._weightList[j];
                    if (_oilvalue <= 1) {
                        calc_Oilcnt = j;
                        break;
                    }
                }
            }
            #endregion
            #region Timecnt
            int calc_Timecnt = -1;
            int _timevalue = UnityEngine.Random.Range(0, _TimeCntWeightTotal);
            if (_IsNoTime)
                calc_Timecnt = 0;
            else {
                for (int j = 0; j < MonoSingleton<GameDataManager>.instance._TimepropData[_timeprob]._weightList.Count; j++) {
                    _timevalue -= MonoSingleton<GameDataManager>.instance._TimepropData[_timeprob]._weightList[j];
                    if (_timevalue <= 1) {
                        calc_Timecnt = j;
                        break;
                    }
                }
            }
            #endregion
            #region Keycnt
            int calc_Keycnt = -1;
            int _keyvalue = UnityEngine.Random.Range(0, _KeyCntWeightTotal);
            if (_IsNoKey)
                calc_Keycnt = 0;
            else {
                for (int j = 0; j < MonoSingleton<GameDataManager>.instance._KeypropData[_keyprob]._weightList.Count; j++) {
                    _keyvalue -= MonoSingleton<GameDataManager>.instance._KeypropData[_keyprob]._weightList[j];
                    if (_keyvalue <= 1) {
                        calc_Keycnt = j;
                        break;
                    }
                }
            }

            // 서버 체크 후, Key 처리 - 2016-02-17
            if (!MonoSingleton<NetworkManager>.instance.CheckNetwork())
                calc_Keycnt = 0;
            #endregion

            // All pickup counts are folded into ObjectCnt, and calc_Itemcnt becomes the sum of
            // items, oil, time and keys. Example: object 5, item 2, oil 1, time 0 and key 1 give
            // ObjectCnt 9 and calc_Itemcnt 4.
            ObjectCnt = calc_Itemcnt + calc_Oilcnt + ObjectCnt + calc_Timecnt + calc_Keycnt;
            calc_Itemcnt += calc_Oilcnt;
            calc_Itemcnt += calc_Timecnt;
            calc_Itemcnt += calc_Keycnt;

            #region OBSTACLECOUNT
            int ObstacleCnt = MonoSingleton<GameDataManager>.instance._ObstacleData[_obstacleindex]._num;
            #endregion

            // The stored _itemcnt is the combined pickup count; the oil, time and key counts are
            // also kept separately.
            tempGeneralMapInfoData._itemcnt = calc_Itemcnt;
            tempGeneralMapInfoData._oilcnt = calc_Oilcnt;
            tempGeneralMapInfoData._timecnt = calc_Timecnt;
            tempGeneralMapInfoData._keycnt = calc_Keycnt;

            #region BLOCK
            int value = UnityEngine.Random.Range(0, _BlockWeightTotal);
            for (int j = 0; j < _BlockWeightList.Count; j++) {
                value -= _BlockWeightList[j];

                if (value <= 1) {
                    int BlockNumR = -1;
                    // As in the infinite generator, the first entry is map 1 and leaves check
                    // untouched.
                    if (i == 0) {
                        BlockNumR = 1;
                    }
                    else {
                        while (true) {
                            int temp = _BlockNumList[j];
                            BlockNumR = UnityEngine.Random.Range(0, MonoSingleton<GameDataManager>.instance._BlockGroupData[temp - 1].Count);
                            if (temp == 1 && BlockNumR == 3) {
                                BlockNumR = UnityEngine.Random.Range(0, MonoSingleton<GameDataManager>.instance._BlockGroupData[temp - 1].Count);
                            }
                            BlockNumR = MonoSingleton<GameDataManager>.instance._BlockGroupData[temp - 1][BlockNumR];

                            if (BlockNumR != check) {
                                check = BlockNumR;
                                break;
                            }
                            else {
                                continue;
                            }
                        }
                    }

                    tempGeneralMapInfoData._mapnum = BlockNumR;

                    sb.Length = 0;
                    string ObjPrefab = string.Empty;
                    if(BlockNumR == 10 || BlockNumR == 11 || BlockNumR == 12)
                        ObjPrefab = sb.AppendFormat("ObjPrefab_Map{0}", 1).ToString();
                    else
                        ObjPrefab = sb.AppendFormat("ObjPrefab_Map{0}", BlockNumR).ToString();

                    GameObject TempObject = null;
                    TempObject = MonoSingleton<MapPoolManager>.instance.Instantiate(ObjPrefab);

                    Vector3 Targetpos = new Vector3(0, 0, 0);
                    Transform target = TempObject.transform;
                    target.position = Targetpos;
                    target.localPosition = Targetpos;

                    BlockObjPosManager B_Obj = TempObject.GetComponent<BlockObjPosManager>();

                    for (int k = 0; k < B_Obj._BlockObjecComponenttList.Count; k++)
                        B_Obj._BlockObjecComponenttList[k]._IsShow = false;

                    List<int> TempCreatenum = new List<int>();
                    List<CreateObjData> TempCreateObj = new List<CreateObjData>();

                    #region OBJECT
                    // Objects draw rows 1 to 19, with no row repeated within TempCreatenum.
                    for (int k = 0; k < ObjectCnt; k++) {
                        int TempY = -1;
                        while (true) {
                            TempY = UnityEngine.Random.Range(1, 20);
                            if (TempCreatenum.Contains(TempY)) { continue; }
                            TempCreatenum.Add(TempY);
                            break;
                        }

                        List<BlockObject> Obj = new List<BlockObject>();
                        for (int m = 0; m < B_Obj._BlockObjecComponenttList.Count; m++) {
                            if (B_Obj._BlockObjecComponenttList[m]._LineNum == TempY) {
                                Obj.Add(B_Obj._BlockObjecComponenttList[m]);
                            }
                        }

                        // Range(1, Obj.Count) yields 1 to Obj.Count-1, and a row with a single
                        // slot always gives 1.
                        int TempX = UnityEngine.Random.Range(1, Obj.Count);

                        Transform TempTransform = null;
                        bool IsShow = false;

                        for (int m = 0; m < Obj.Count; m++) {
                            if (Obj[m]._OrderNum == TempX) {
                                if (Obj[m]._IsShow)
                                    IsShow = true;
                                TempTransform = Obj[m].gameObject.transform;
                                break;
                            }
                        }

                        if (IsShow) {
                            continue;
                        }

                        CreateObjData TempObj = new CreateObjData();
                        TempObj._trans = TempTransform;
                        TempCreateObj.Add(TempObj);
                    }
                    #endregion

                    #region ITEM
                    List<int> TempCreateItem = new List<int>();
                    List<CreateItemObjData> TempCreateItemObj = new List<CreateItemObjData>();
                    // Items, oil, time and keys share this one placement loop, which records at
                    // most calc_Itemcnt entries.
                    for (int k = 0; k < calc_Itemcnt; k++) {
                        int TempY = -1;
                        while (true) {
                            TempY = UnityEngine.Random.Range(1, 20);
                            if (TempCreateItem.Contains(TempY)) { continue; }
                            TempCreateItem.Add(TempY);
                            break;
                        }

                        List<BlockObject> Obj = new List<BlockObject>();
                        for (int m = 0; m < B_Obj._BlockObjecComponenttList.Count; m++) {
                            if (B_Obj._BlockObjecComponenttList[m]._LineNum == TempY) {
                                Obj.Add(B_Obj._BlockObjecComponenttList[m]);
                            }
                        }

                        int TempX = UnityEngine.Random.Range(1, Obj.Count);

                        Transform TempTransform = null;
                        bool IsShow = false;

                        for (int m = 0; m < Obj.Count; m++) {
                            if (Obj[m]._OrderNum == TempX) {
                                if (Obj[m]._IsShow)
                                    IsShow = true;
                                TempTransform = Obj[m].gameObject.transform;
                                break;
                            }
                        }

                        if (IsShow) {
                            continue;
                        }

                        CreateItemObjData TempObj = new CreateItemObjData();
                        TempObj._trans = TempTransform;
                        TempCreateItemObj.Add(TempObj);
                    }
                    #endregion

                    #region OBSTACLE
                    List<CreateObstacleObjData> TempCreateObstacleObj = new List<CreateObstacleObjData>();

                    for (int k = 0; k < ObstacleCnt; k++) {
                        int objtype = -1;
                        int ObstacleProb = UnityEngine.Random.Range(0, _ObstacleCntWeightTotal);
                        for (int m = 0; m < MonoSingleton<GameDataManager>.instance._ObstacleData[_obstacleindex]._weightList.Count; m++) {
                            ObstacleProb -= MonoSingleton<GameDataManager>.instance._ObstacleData[_obstacleindex]._weightList[m];
                            if (ObstacleProb <= 1) {
                                objtype = m;
                                break;
                            }
                        }

                        // A NONE type is skipped, so fewer than ObstacleCnt obstacles may be
                        // recorded.
                        if (objtype == (int)ObstacleType.NONE) { continue; }

                        int TempY = -1;
                        while (true) {
                            TempY = UnityEngine.Random.Range(1, 20);
                            // Obstacles record their rows in TempCreateItem, the same list the
                            // item loop filled, so in this generator an obstacle never shares a
                            // row with an item or with another obstacle.
                            if (TempCreateItem.Contains(TempY)) { continue; }
                            TempCreateItem.Add(TempY);
                            break;
                        }

                        List<BlockObject> Obj = new List<BlockObject>();
                        for (int m = 0; m < B_Obj._BlockObjecComponenttList.Count; m++) {
                            if (B_Obj._BlockObjecComponenttList[m]._LineNum == TempY) {
                                Obj.Add(B_Obj._BlockObjecComponenttList[m]);
                            }
                        }

                        int TempX = UnityEngine.Random.Range(1, Obj.Count);

                        if (objtype == (int)ObstacleType.SPEEDBUMP) {
                            while (true) {
                                TempX = UnityEngine.Random.Range(1, Obj.Count);
                                if (!Obj.Exists(o => o._OrderNum == TempX && o._IsSide)) { break; }
                            }
                        }

                        Transform TempTransform = null;
                        for (int m = 0; m < Obj.Count; m++) {
                            if (Obj[m]._OrderNum == TempX) {
                                TempTransform = Obj[m].gameObject.transform;
                                break;
                            }
                        }

                        CreateObstacleObjData TempObj = new CreateObstacleObjData();
                        TempObj._type = (ObstacleType)objtype;
                        TempObj._trans = TempTransform;
                        TempCreateObstacleObj.Add(TempObj);
                    }
                    #endregion

                    tempGeneralMapInfoData._createobjdatalist = TempCreateObj;
                    tempGeneralMapInfoData._createitemobjdatalist = TempCreateItemObj;
                    tempGeneralMapInfoData._createobstacleobjdatalist = TempCreateObstacleObj;

                    #region BLOCKCREATE
                    // The layout object goes back to the pool once its slots have been read.
                    MonoSingleton<MapPoolManager>.instance.Remove(TempObject, ObjPrefab);
                    #endregion

                    break;
                }
            }
            #endregion

            // One entry is appended per iteration, including when no block weight matched.
            _GeneralMapInfoList.Add(tempGeneralMapInfoData);
        }
    }

    /// <summary>
    /// Clears pooled objects at or beyond depth z. Enemy-tagged objects go back to the pool under
    /// their own name. For each ITEM-tagged object, its root's position is tested and the root is
    /// returned under the root's name.
    /// </summary>
    private void DeleteEnemyCar(float z) {
        GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < targets.Length; i++) {
            if (targets[i].gameObject.transform.position.z >= z) {  // 플레이어 시작 지점 확인 - 2016-03-18
                MonoSingleton<MapPoolManager>.instance.Remove(targets[i].gameObject, targets[i].gameObject.name);
            }
        }
        GameObject[] Items = GameObject.FindGameObjectsWithTag("ITEM");
        for (int i = 0; i < Items.Length; i++) {
            if (Items[i].transform.root.gameObject.transform.position.z >= z) {  // 플레이어 시작 지점 확인 - 2016-03-18
                // Clock items are not pooled here; their root's AI_Item.TakeItem is called
                // instead.
                if (Items[i].transform.root.gameObject.name == "Item_Clock") {
                    Items[i].transform.root.gameObject.GetComponent<AI_Item>().TakeItem();
                } else
                    MonoSingleton<MapPoolManager>.instance.Remove(Items[i].transform.root.gameObject, Items[i].transform.root.gameObject.name);
            }
        }
    }

    /// <summary>
    /// Spawns the next infinite-mode map prefab, named Map_ plus the entry's map number. It goes 24
    /// units along z past the last spawned map, or at z 24 when none has been placed yet.
    /// </summary>
    private void StartInifityMapCreate() {
        sb.Length = 0;
        string ObjPrefab = sb.AppendFormat("Map_{0}", _InfinityMapInfoList[GeneralIndex]._mapnum).ToString();

        GameObject TempObject = null;
        TempObject = MonoSingleton<MapPoolManager>.instance.Instantiate(ObjPrefab);

        Transform target = TempObject.transform;
        if (_BackMapTrans == null) {
            Vector3 Targetpos = _VZero;
            Targetpos.z = 24;
            target.position = Targetpos;
            _BackMapTrans = null;
        }
        else {
            Vector3 Targetpos = _BackMapTrans.position;
            Targetpos.z += 24;
            target.position = Targetpos;
        }
        // Storing this map as the back one makes each call chain onto the previous, so the maps
        // line up 24 units apart.
        _BackMapTrans = target;

        // GeneralIndex wraps to 0, so the stored entries repeat in a cycle. It and _BackMapTrans
        // are shared with StartMapCreate.
        GeneralIndex += 1;
        if (GeneralIndex >= _InfinityMapInfoList.Count)
            GeneralIndex = 0;
    }

    /// <summary>
    /// Uses the same chaining for the general list, except that the first map sits at _VZero rather
    /// than at z 24.
    /// </summary>
    private void StartMapCreate() {
        sb.Length = 0;
        string ObjPrefab = sb.AppendFormat("Map_{0}", _GeneralMapInfoList[GeneralIndex]._mapnum).ToString();

        GameObject TempObject = null;
        TempObject = MonoSingleton<MapPoolManager>.instance.Instantiate(ObjPrefab);

        Transform target = TempObject.transform;
        if (_BackMapTrans == null) {
            Vector3 Targetpos = _VZero;
            target.position = Targetpos;
        }
        else {
            Vector3 Targetpos = _BackMapTrans.position;
            Targetpos.z += 24;
            target.position = Targetpos;
        }
        _BackMapTrans = target;

        GeneralIndex += 1;
        if (GeneralIndex >= _GeneralMapInfoList.Count)
            GeneralIndex = 0;
    }
}
