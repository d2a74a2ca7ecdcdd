/*
 * Builds the per-stage state and pre-generated map layouts that a racing run plays on. The same
 * file also drives the timed skill states: fever, inverse and magnet. InitStageInfo copies one
 * stage row from GameDataManager into GameManager fields and sums the weight tables that later
 * random picks draw from. MultiMapGenerator repeats that loading for each infinite-mode entry. For
 * each one it fills _InfinityMapInfoList and _MultiBlockInfoList by laying cars, keys and
 * obstacles onto a pooled block prefab. GetMultiBlockInfoList packs _MultiBlockInfoList into
 * bytes. The label setters share the class StringBuilder sb, so each one clears it before
 * formatting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class GameManager : MonoSingleton<GameManager>
{
	/// <summary>
	/// Turning fever on clears the road around the player and makes the player AI enter fever.
	/// Turning it off only tells the player AI, then leaves _IsFeverSkill set for two more seconds
	/// through ResetSpeed.
	/// </summary>
	public void SetFever(bool state)
	{

		_IsFever = state;
		if(state)
		{
			// A player caught in SLIP gets both escape counters set to 2 while fever runs.
			if(_PlayerAI.state == AI_Base.AISTATE.SLIP)
			{
				_PlayerAI.escapeLeft = 2;
				_PlayerAI.escapeRight = 2;
			}

			_IsFeverSkill = true;
			GameInfoManager.instance._IsNoOilFray = true;
			SoundManager.instance.PlayEFM(UEFFCLIP.EFF_FEVER);
			// Random.Range with int arguments excludes the maximum, so this draws 0, 1 or 2 and
			// plays exactly one of the three voice clips.
			switch (Random.Range(0, 3))
			{
			case 0:
				SoundManager.instance.PlayEFM(UEFFCLIP.EFF_FEVER_VOICE_1);
				break;
			case 1:
				SoundManager.instance.PlayEFM(UEFFCLIP.EFF_FEVER_VOICE_2);
				break;
			case 2:
				SoundManager.instance.PlayEFM(UEFFCLIP.EFF_FEVER_VOICE_3);
				break;
			}

			// FindGameObjectsWithTag returns only active objects, so pooled objects that are
			// already inactive are not touched.
			GameObject [] Monster = GameObject.FindGameObjectsWithTag("Enemy");
			GameObject [] Obs = GameObject.FindGameObjectsWithTag("Obstacle");
			GameObject [] Items = GameObject.FindGameObjectsWithTag("ITEM");
			GameObject [] DangerCar = GameObject.FindGameObjectsWithTag("DangerCar");

			for(int i = 0; i<Obs.Length; i++)
			{
				MapPoolManager.instance.Remove(Obs[i], Obs[i].name);
			}

			for(int i = 0; i<Monster.Length; i++)
			{
				Monster[i].GetComponent<AI_Enemy>().ChangeState(AI_Base.AISTATE.DESTORY);
			}
			
			
			// A clock item is collected for the player through TakeItem, while every other item is
			// simply returned to the pool.
			for(int i = 0 ; i < Items.Length; i++)
			{
				if(Items[i].name == "Item_Clock")
				{
					Items[i].GetComponent<AI_Item>().TakeItem();
				}
				else
				{
					MapPoolManager.instance.Remove(Items[i], Items[i].name);
				}
			}

			for(int i = 0; i < DangerCar.Length; i++)
			{
				DangerCar[i].GetComponent<AI_Enemy>().ChangeState(AI_Base.AISTATE.DESTORY);
			}

			_PlayerAI.SetFever(state);
		}
		else
		{
			_PlayerAI.SetFever(state);
			// _IsFeverSkill stays true until ResetSpeed finishes, two seconds after the player AI
			// has left fever.
			StartCoroutine(ResetSpeed());
		}


	}

	public void InverseSkillLauncher()
	{
		// Relaunching does not stop an earlier coroutine, so each call's own timer clears _Inverse
		// three seconds after that call.
		StartCoroutine(OnInverse());
	}

	IEnumerator OnInverse()
	{
		// _Inverse is true for three seconds, and SetInverseBtn is called with the new value on
		// both edges.
		_Inverse = true;
		SetInverseBtn(_Inverse);
		yield return new WaitForSeconds(3);
		_Inverse = false;
		SetInverseBtn(_Inverse);
	}

	public void SetInverseBtn(bool isinverse)
	{
	}


	public void MagnetSkillLauncher()
	{
		// As with inverse, each launch runs its own three-second timer, and the earliest one to
		// finish clears _Magnet.
		StartCoroutine(OnMagnet());
	}
	
	IEnumerator OnMagnet()
	{
		_Magnet = true;
		yield return new WaitForSeconds(3);
		_Magnet = false;
	}

	/// <summary>
	/// Runs after fever ends; the fever score is calculated from _PlayerTrans only after the
	/// two-second wait and the speed reset.
	/// </summary>
	IEnumerator ResetSpeed()
	{
		yield return new WaitForSeconds(2); 
		_IsFeverSkill = false;
		_PlayerAI.ResetPlayerSpeed();
		GameInfoManager.instance.CalculateFeverScore(_PlayerTrans);
	}

	private void SetStageTimerLabel()
	{
		sb.Length = 0;
		// The cast truncates the remaining time; for example, 12.7 seconds shows as "12 s".
		_StageTimerLabel.text = sb.AppendFormat("{0} s", (int)_StageTime).ToString();
	}
	
	private void SetFuelLabel()
	{
		sb.Length = 0;
		_FuelLabel.text = sb.AppendFormat("{0}L", _CurFuel).ToString();
	}
	
	private void SetFuelGaugeFillAmount()
	{
		// Both operands are cast to float so the result is a fraction; for example, 30 of 100
		// gives 0.3 instead of the integer result 0. A _MaxFuel of zero gives a float infinity or
		// NaN, not an exception.
		_FuelGauge.fillAmount = (float)_CurFuel / (float)_MaxFuel;
	}
	
	private void SetScoreLabel()
	{
		sb.Length = 0;

		// Clamping writes back into _CurGoalScore itself, so a score of 120 against a goal of 100
		// becomes 100 and shows "100 / 100".
		if(_CurGoalScore >= _MaxGoalScore)
		{
			_CurGoalScore = _MaxGoalScore;
		}
		_ScoreLabel.text = sb.AppendFormat ("{0} / {1}", _CurGoalScore, _MaxGoalScore).ToString ();
	}
	
	private void SetScoreGaugeFillAmount()
	{
		// Only raises _IsScoreFillGauge; the gauge image is not changed in this method.
		_IsScoreFillGauge = true;
	}

	private void InitStageInfo()
	{
		_StageNum = GameInfoManager.instance._mCurStage;
		// Stage numbers are 1-based and _Stagedata is 0-based, so stage 1 reads row 0.
		_StageIndex = _StageNum - 1;
		_MapGroupNum = GameDataManager.instance._Stagedata [_StageIndex]._mapindex;
		_ObjectCntIndex = GameDataManager.instance._Stagedata [_StageIndex]._objectCntindex;
		_CartypeIndex = GameDataManager.instance._Stagedata[_StageIndex]._cartypeindex;
		_carpassive = GameDataManager.instance._Stagedata[_StageIndex]._carpassive;
		_itemprob = GameDataManager.instance._Stagedata[_StageIndex]._itemprob;
		_oilprob = GameDataManager.instance._Stagedata[_StageIndex]._oilprob;
		_timeprob = GameDataManager.instance._Stagedata[_StageIndex]._timeprob;
		_keyprob = GameDataManager.instance._Stagedata[_StageIndex]._keyprob;
		_obstacleindex = GameDataManager.instance._Stagedata[_StageIndex]._obstacleindex;
		_OilAmount = GameDataManager.instance._Stagedata[_StageIndex]._oilamount;
		_PlayTime = GameDataManager.instance._Stagedata[_StageIndex]._playtime;
		_GoalScore = GameDataManager.instance._Stagedata[_StageIndex]._goalscore;
		_Ambulanceprob = GameDataManager.instance._Stagedata[_StageIndex]._ambulanceprob;
		_Carspeed = GameDataManager.instance._Stagedata[_StageIndex]._carspeed;
		_Stagetype = GameDataManager.instance._Stagedata[_StageIndex]._stagetype;
		_KeyMoney = GameDataManager.instance._Stagedata[_StageIndex]._KeyMoney;
		
		// Weight totals are added with += and the lists are appended to, never cleared here. This
		// method therefore expects them to start empty and at zero, as MultiMapGenerator makes
		// them before its own sums.
		for(int i = 0; i < 4; i++)
		{
			_BlockNumList.Add(GameDataManager.instance._BlockData[_MapGroupNum]._weightList[i]._blocknum);
			_BlockWeightList.Add(GameDataManager.instance._BlockData[_MapGroupNum]._weightList[i]._weight);
			_BlockWeightTotal += GameDataManager.instance._BlockData[_MapGroupNum]._weightList[i]._weight;
		}

		// The object-count table is read as exactly 20 entries, the item, oil, time and key tables
		// as 5 each, and the obstacle table as 4.
		for(int i = 0 ; i < 20 ; i++) 
		{
			_ObjectCntNumList.Add(GameDataManager.instance._ObjectCntData[_ObjectCntIndex]._weightList[i]._objectnum);
			_ObjectCntWeightList.Add(GameDataManager.instance._ObjectCntData[_ObjectCntIndex]._weightList[i]._weight);
			_ObjectCntWeightTotal += GameDataManager.instance._ObjectCntData[_ObjectCntIndex]._weightList[i]._weight;
		}
		
		for(int i = 0 ; i < 5 ; i++)
		{
			_ItemCntWeightTotal += GameDataManager.instance._ItempropData[_itemprob]._weightList[i];
		}

		for(int i = 0 ; i < 5 ; i ++)
		{
			_OilCntWeightTotal += GameDataManager.instance._OilpropData[_oilprob]._weightList[i];
		}

		for(int i = 0 ; i < 5 ; i ++)
		{
			_TimeCntWeightTotal += GameDataManager.instance._TimepropData[_timeprob]._weightList[i];
		}

		for(int i = 0 ; i < 5 ; i ++)
		{
			_KeyCntWeightTotal += GameDataManager.instance._KeypropData[_keyprob]._weightList[i];
		}

		for(int i = 0 ; i < 4 ; i ++)
		{
			_ObstacleCntWeightTotal += GameDataManager.instance._ObstacleData[_obstacleindex]._weightList[i];
		}

		// The stage starts with a full tank, the full play time and a score of zero.
		_MaxFuel = _OilAmount;
		_CurFuel = _OilAmount;
		_StageTime = _PlayTime;
		MaxStageTime = _PlayTime;
		
		_MaxGoalScore = _GoalScore;
		_CurGoalScore = 0;
		
		// Unlike the fixed-size tables above, the car-type total sums however many probabilities
		// the car-type row holds.
		for (int j = 0; j < GameDataManager.instance._Cartypedata[_CartypeIndex]._probabilityList.Count; j++)
		{
			_EnemyCatTypeTotal += GameDataManager.instance._Cartypedata[_CartypeIndex]._probabilityList [j];
		}
		
		GameInfoManager.instance.SetUserInfo(UserInfoType.STAGE, _StageNum);


	
		
		_PauseStageNum.text = string.Format("{0} Miles", _StageNum);
		_ClearOption.GetComponent<ClearPopup>().SetClearPopupInfo(_StageNum);
		_FailOption.GetComponent<FailPopup>().SetFailPopupInfo(_StageNum);
		_PauseOption.GetComponent<PausePopup>().SetPausePopupInfo(_StageNum, false);

		_PlayerAI.maxspeeed = _Carspeed;

		_playerskillUI.SetInvincibilityUI(CurInvincibility, MaxInvincibilityVal);
	}

	/// <summary>
	/// Generates count blank-map layouts, each a list of car types and lane positions, and appends
	/// them to _BlankMapInfoList. The pooled base prefab is spawned only so its lane layout can be
	/// read. Its Transforms are stored in the results before it is returned to the pool.
	/// </summary>
	private void BlankMapGenerator(int count)
	{
		GameObject blnakmap = null;
		string keyname = "ObjPrefab_SpecialBase";
		blnakmap = MapPoolManager.instance.Instantiate(keyname);
		Vector3 popupPos = new Vector3(0, 0, 0);
		Transform parent = blnakmap.transform;
		parent.position = popupPos;
		parent.localPosition = popupPos;

		for (int k = 0; k < count; k ++)
		{
			int _curnum = -1;
			int rndBlankCarCnt = -1;
			
			// The draw is rejected while it is 0, giving a value from 1 to _BlankCarCntTotal - 1.
			// This needs _BlankCarCntTotal of at least 2 for the loop to end.
			while(true)
			{
				rndBlankCarCnt = Random.Range(0, _BlankCarCntTotal);
				if(rndBlankCarCnt == 0) continue;
				break;
			}
			
			// Subtracts weights until the remainder is at most 1, and the index reached becomes
			// the number of cars. For weights [3,5,2] and a draw of 6: 6-3=3 stays above 1, then
			// 3-5=-2 selects index 1, so one car is placed. If no index is reached, _curnum stays
			// -1 and no car is placed. _BlanktypeIndex is 1-based.
			for(int i = 0; i < GameDataManager.instance._Blankdata[_BlanktypeIndex - 1]._probabilityList.Count; i++)
			{
				rndBlankCarCnt -= GameDataManager.instance._Blankdata[_BlanktypeIndex - 1]._probabilityList[i];
				if(rndBlankCarCnt <= 1)
				{
					_curnum = i;
					break;
				}
			}

			GBOManager _GBOManager = blnakmap.GetComponent<GBOManager>();
			List<CreateBlankObjData> result = new List<CreateBlankObjData>();
			List<int> duplicationCheck = new List<int>();
			
			// Lanes are drawn without repeats, so _curnum must not exceed the number of lanes in
			// lineListMGR, or the retry loop cannot finish.
			for (int i = 0; i < _curnum; i++)
			{
				int _trackpos =-1;
				while(true)
				{
					_trackpos = Random.Range(0, _GBOManager.lineListMGR.Count);
					if(duplicationCheck.Contains(_trackpos))
						continue;
					
					duplicationCheck.Add(_trackpos);
					break;
				}
				
				int _bestColumn = Random.Range(0, _GBOManager.lineListMGR[_trackpos].lineList.Count);
				// Draws a car type value from 1 to 4 and casts it directly to CarType.
				int _carType = Random.Range(1, 5);
				CreateBlankObjData _tempInitInfo;
				
				_tempInitInfo = new CreateBlankObjData();
				
				Transform transfrom = _GBOManager.lineListMGR[_trackpos].lineList[_bestColumn].transform;
				_tempInitInfo._cartype = (CarType)_carType;
				_tempInitInfo._trans = transfrom;
				result.Add(_tempInitInfo);
			}
			MapPoolManager.instance.Remove(blnakmap, keyname);
			_BlankMapInfoList.Add(result);
		}
	}

	/// <summary>
	/// Builds one InfinityMapInfoData per infinite-mode entry for 45 entries, plus a MultiBlockInfo
	/// when a block is picked. It overwrites the same stage fields InitStageInfo sets, so
	/// afterwards they hold the values of the last entry processed.
	/// </summary>
	private void MultiMapGenerator()
	{
		_MultiBlockInfoList = new List<MultiBlockInfo>();

		for(int i = 0 ; i < 45 ; i++)
		{
			_StageNum = GameDataManager.instance._InfiniteModeData[i]._stagenum;
			_StageIndex = _StageNum - 1;
			_MapGroupNum = GameDataManager.instance._Stagedata[_StageIndex]._mapindex;
			_ObjectCntIndex = GameDataManager.instance._Stagedata[_StageIndex]._objectCntindex;
			_CartypeIndex = GameDataManager.instance._Stagedata[_StageIndex]._cartypeindex;
			_carpassive = GameDataManager.instance._Stagedata[_StageIndex]._carpassive;
			_itemprob = GameDataManager.instance._Stagedata[_StageIndex]._itemprob;
			_oilprob = GameDataManager.instance._Stagedata[_StageIndex]._oilprob;
			_timeprob = GameDataManager.instance._Stagedata[_StageIndex]._timeprob;
			_keyprob = GameDataManager.instance._Stagedata[_StageIndex]._keyprob;
			_obstacleindex = GameDataManager.instance._Stagedata[_StageIndex]._obstacleindex;
			_OilAmount = GameDataManager.instance._Stagedata[_StageIndex]._oilamount;
			_PlayTime = GameDataManager.instance._Stagedata[_StageIndex]._playtime;
			_GoalScore = GameDataManager.instance._Stagedata[_StageIndex]._goalscore;
			_Ambulanceprob = GameDataManager.instance._Stagedata[_StageIndex]._ambulanceprob;
			_Carspeed = GameDataManager.instance._Stagedata[_StageIndex]._carspeed;
			_Stagetype = GameDataManager.instance._Stagedata[_StageIndex]._stagetype;

			// Totals and lists are reset on each pass, since the sums below accumulate and would
			// otherwise carry over from the previous entry.
			_BlockWeightTotal = _ObjectCntWeightTotal = _ItemCntWeightTotal = _OilCntWeightTotal = _ObstacleCntWeightTotal = _EnemyCatTypeTotal = _TimeCntWeightTotal = _KeyCntWeightTotal = 0;
			
			_BlockNumList.Clear();
			_BlockWeightList.Clear();
			_ObjectCntNumList.Clear();
			_ObjectCntWeightList.Clear();
			
			for(int j = 0; j < 4; j++)
			{
				_BlockNumList.Add(GameDataManager.instance._BlockData[_MapGroupNum]._weightList[j]._blocknum);
				_BlockWeightList.Add(GameDataManager.instance._BlockData[_MapGroupNum]._weightList[j]._weight);
				_BlockWeightTotal += GameDataManager.instance._BlockData[_MapGroupNum]._weightList[j]._weight;
			}

			for(int j = 0 ; j < 20 ; j++)
			{
				_ObjectCntNumList.Add(GameDataManager.instance._ObjectCntData[_ObjectCntIndex]._weightList[j]._objectnum);
				_ObjectCntWeightList.Add(GameDataManager.instance._ObjectCntData[_ObjectCntIndex]._weightList[j]._weight);
				_ObjectCntWeightTotal += GameDataManager.instance._ObjectCntData[_ObjectCntIndex]._weightList[j]._weight;
			}
			
			for(int j = 0 ; j < 5 ; j ++)
			{
				_ItemCntWeightTotal += GameDataManager.instance._ItempropData[_itemprob]._weightList[j];
			}
		
			for(int j = 0 ; j < 5 ; j ++)
			{
				_OilCntWeightTotal += GameDataManager.instance._OilpropData[_oilprob]._weightList[j];
			}
			
			for(int j = 0 ; j < 5 ; j ++)
			{
				_TimeCntWeightTotal += GameDataManager.instance._TimepropData[_timeprob]._weightList[j];
			}
			
			for(int j = 0 ; j < 5 ; j ++)
			{
				_KeyCntWeightTotal += GameDataManager.instance._KeypropData[_keyprob]._weightList[j];
			}

			for(int j = 0 ; j < 4 ; j ++)
			{
				_ObstacleCntWeightTotal += GameDataManager.instance._ObstacleData[_obstacleindex]._weightList[j];
			}

			for (int j = 0; j < GameDataManager.instance._Cartypedata[_CartypeIndex]._probabilityList.Count; j++)
			{
				_EnemyCatTypeTotal += GameDataManager.instance._Cartypedata[_CartypeIndex]._probabilityList [j];
			}

			_PlayerAI.maxspeeed = _Carspeed;

			_playerskillUI.SetInvincibilityUI(CurInvincibility, MaxInvincibilityVal);

			InfinityMapInfoData tempInfinityMapInfoData = new InfinityMapInfoData();
			tempInfinityMapInfoData.cartypeIndex = _CartypeIndex;
			tempInfinityMapInfoData.carpassive = _carpassive;
			tempInfinityMapInfoData.cartypeTotal = _EnemyCatTypeTotal;
			tempInfinityMapInfoData.carspeed = _Carspeed;

			int object_cnt = -1;
			// This uses the same subtract-until-at-most-1 pick as the blank map. The chosen
			// entry's object number becomes the car count, and object_cnt stays -1 if nothing is
			// picked.
			int rndObjCnt = Random.Range(0, _ObjectCntWeightTotal);
			for(int j = 0 ; j < _ObjectCntWeightList.Count ; j ++)
			{
				rndObjCnt -= _ObjectCntWeightList[j];
				if(rndObjCnt <= 1)
				{
					object_cnt = _ObjectCntNumList[j];
					break;
				}
				
			}

			// The key count is the index of the chosen key weight, not a value stored in the
			// table. For example, index 2 means two keys.
			int key_cnt = -1;
			int rndKeyCnt = Random.Range(0, _KeyCntWeightTotal);
			if(_IsNoKey)
			{
				key_cnt = 0;
			}
			else
			{
				for(int j = 0; j < GameDataManager.instance._KeypropData[_keyprob]._weightList.Count; j++)
				{
					rndKeyCnt -= GameDataManager.instance._KeypropData[_keyprob]._weightList[j];
					if(rndKeyCnt <= 1)
					{
						key_cnt = j;
						break;
					}
				}
			}

			// With no network the key count is forced to 0. The clamp below also turns the
			// unpicked value -1 into 0.
			if(!NetworkManager.instance.CheckNetwork())
			{
				key_cnt = 0;
			}

			if(key_cnt <= 0)
			{
				key_cnt = 0;
			}

			// Keys are added into object_cnt, so the car loop below runs for the key count as
			// well, while the keys get their own placement loop.
			object_cnt = object_cnt + key_cnt;
			tempInfinityMapInfoData._keycnt = key_cnt;

			int obs_cnt = GameDataManager.instance._ObstacleData[_obstacleindex]._num;				
			
			
			// The block pick only decides whether this entry gets a layout; the chosen blockIdx is
			// not used beyond that. If no weight satisfies the check, an InfinityMapInfoData is
			// still added but no MultiBlockInfo, so the two lists can differ in length.
			int rndBlockCnt = Random.Range(0, _BlockWeightTotal);
			for(int blockIdx = 0 ; blockIdx < _BlockWeightList.Count ; blockIdx ++)
			{
				rndBlockCnt -= _BlockWeightList[blockIdx];
				if(rndBlockCnt <= 1)
				{
					int mapnum = -1;

					//멀티맵 시작
					MultiBlockInfo _tempInitInfo;
					_tempInitInfo = new MultiBlockInfo();
					_tempInitInfo.MuliObjectInfoList = new List<MultiObjectInfo>();
					
					// The map number comes from _MultiModeData for this entry only when it lies in
					// 1 to 12, and otherwise falls back to 1. Entry 0 is always map 1.
					if (_MultiMapIndex != -1)
					{
						if (GameDataManager.instance._MultiModeData.ContainsKey(_MultiMapIndex))
						{
							if(GameDataManager.instance._MultiModeData[_MultiMapIndex][i] < 1 || GameDataManager.instance._MultiModeData[_MultiMapIndex][i] > 12)
							{
								mapnum = 1;
							}
							else
							{
								mapnum = GameDataManager.instance._MultiModeData[_MultiMapIndex][i];
							}
						}
						else
						{
							mapnum = 1;
						}
					}
					else
					{
						mapnum = 1;
					}

					if(i == 0)
					{
						mapnum = 1;
					}

					tempInfinityMapInfoData._mapnum = mapnum;
					_tempInitInfo.MapNum = mapnum;

					sb.Length = 0;
					
					string keyname = string.Empty;
					
					// Map numbers 10, 11 and 12 load the Map1 prefab, while MapNum itself keeps
					// the original value.
					if(mapnum == 10 || mapnum == 11 || mapnum == 12)
					{
						keyname = sb.AppendFormat("ObjPrefab_Map{0}", 1).ToString();
					}
					else
					{
						keyname = sb.AppendFormat("ObjPrefab_Map{0}", mapnum).ToString();
					}
					
					GameObject TempObject = null;
					TempObject = MapPoolManager.instance.Instantiate(keyname);
					
					Vector3 popupPos = new Vector3(0, 0, 0);
					Transform target = TempObject.transform;
					target.position = popupPos;
					target.localPosition = popupPos;

					BlockObjPosManager _BlockObjManager = TempObject.GetComponent<BlockObjPosManager>();

					List<CreateObjData> result_obj = new List<CreateObjData>();
					List<CreateObstacleObjData> result_obstacle = new List<CreateObstacleObjData>();
					List<CreateItemObjData> result_item = new List<CreateItemObjData>();

					// Every slot is marked hidden before placement starts on this pooled instance.
					for (int k = 0; k < _BlockObjManager._BlockObjecComponenttList.Count; k++)
					{
						_BlockObjManager._BlockObjecComponenttList[k]._IsShow = false;
					}
				
					List<int> duplicationCheck = new List<int>();
					
					//object
					result_obj = new List<CreateObjData>();
					// Car lanes come from Random.Range(1, 20), which gives 1 to 19 with no
					// repeats. object_cnt must therefore stay at or below 19 for the retry loop to
					// end.
					for (int j = 0; j < object_cnt; j++)
					{
						int _trackpos =-1;
						while(true)
						{
							_trackpos = Random.Range(1, 20);
							if(duplicationCheck.Contains(_trackpos))
								continue;
							
							duplicationCheck.Add(_trackpos);
							break;
						}

						//해당라인의 오브젝트 배열 지정
						List<BlockObject> temps = new List<BlockObject>();
						for(int l = 0; l < _BlockObjManager._BlockObjecComponenttList.Count; l++)
						{
							if(_BlockObjManager._BlockObjecComponenttList[l]._LineNum == _trackpos)
							{
								temps.Add(_BlockObjManager._BlockObjecComponenttList[l]);
							}
						}

						//array중 해당 오더넘버 구하기
						int _orderNum = Random.Range(1, temps.Count);
						Transform transfrom = null;
						bool isShown = false;
						int objIndex = -1;
						for(int l = 0; l < temps.Count; l++)
						{
							if(temps[l]._OrderNum == _orderNum)
							{
								if(temps[l]._IsShow)
								{
									isShown = true;
								}
								
								transfrom = temps[l].gameObject.transform;

								// objIndex is the slot's position in the full component list,
								// found by matching line and order. It is the PosIndex sent in the
								// byte stream.
								for(int m = 0; m < _BlockObjManager._BlockObjecComponenttList.Count; m++)
								{
									if(_BlockObjManager._BlockObjecComponenttList[m]._LineNum == temps[l]._LineNum && _BlockObjManager._BlockObjecComponenttList[m]._OrderNum == temps[l]._OrderNum)
									{
										objIndex = m;
										break;
									}
								}
								break;
							}
						}
						
						if(isShown)
						{
							continue;
						}

						CarType _CarType = MultiEnemyCarTypeCreater(_EnemyCatTypeTotal, _CartypeIndex);
						AI_Enemy.PassiveType _PassiveType = MultiEnemyCarPassiveCreater(_CarType, _carpassive);
						MultiObjectInfo _MultiObjectInfo;
						_MultiObjectInfo = new MultiObjectInfo();

						MULTIOBJECTTYPE _Type = MULTIOBJECTTYPE.NONE;

						// Each pairing of SLOW, SLIP or DESTROY with NONE, AVOIDER or STALKER maps
						// to one MULTIOBJECTTYPE, and any other pairing stays NONE.
						if(_CarType == CarType.SLOW && _PassiveType == AI_Enemy.PassiveType.NONE)
						{
							_Type = MULTIOBJECTTYPE.SLOW_NONE;
						}
						else if(_CarType == CarType.SLOW && _PassiveType == AI_Enemy.PassiveType.AVOIDER)
						{
							_Type = MULTIOBJECTTYPE.SLOW_AVOIDER;
						}
						else if(_CarType == CarType.SLOW && _PassiveType == AI_Enemy.PassiveType.STALKER)
						{
							_Type = MULTIOBJECTTYPE.SLOW_STALKER;
						}
						else if(_CarType == CarType.SLIP && _PassiveType == AI_Enemy.PassiveType.NONE)
						{
							_Type = MULTIOBJECTTYPE.SLIP_NONE;
						}
						else if(_CarType == CarType.SLIP && _PassiveType == AI_Enemy.PassiveType.AVOIDER)
						{
							_Type = MULTIOBJECTTYPE.SLIP_AVOIDER;
						}
						else if(_CarType == CarType.SLIP && _PassiveType == AI_Enemy.PassiveType.STALKER)
						{
							_Type = MULTIOBJECTTYPE.SLIP_STALKER;
						}
						else if(_CarType == CarType.DESTROY && _PassiveType == AI_Enemy.PassiveType.NONE)
						{
							_Type = MULTIOBJECTTYPE.DESTROY_NONE;
						}
						else if(_CarType == CarType.DESTROY && _PassiveType == AI_Enemy.PassiveType.AVOIDER)
						{
							_Type = MULTIOBJECTTYPE.DESTROY_AVOIDER;
						}
						else if(_CarType == CarType.DESTROY && _PassiveType == AI_Enemy.PassiveType.STALKER)
						{
							_Type = MULTIOBJECTTYPE.DESTROY_STALKER;
						}

						_MultiObjectInfo.ObjType = (int)_Type;
						_MultiObjectInfo.PosIndex = objIndex;

						_tempInitInfo.MuliObjectInfoList.Add(_MultiObjectInfo);

						CreateObjData _tempInfo;
						_tempInfo = new CreateObjData();

						_tempInfo._trans = transfrom; 
						_tempInfo._Mtype = (int)_Type;

						result_obj.Add(_tempInfo);
					}
					
					//key
					List<int> duplicationCheck_2 = new List<int>();
					for (int j = 0; j < key_cnt; j++)
					{
						int _trackpos =-1;
						while(true)
						{
							_trackpos = Random.Range(1, 20);
							if(duplicationCheck_2.Contains(_trackpos))
								continue;
							
							duplicationCheck_2.Add(_trackpos);
							break;
						}

						//해당라인의 오브젝트 배열 지정
						List<BlockObject> temps = new List<BlockObject>();
						for(int l = 0; l < _BlockObjManager._BlockObjecComponenttList.Count; l++)
						{
							if(_BlockObjManager._BlockObjecComponenttList[l]._LineNum == _trackpos)
							{
								temps.Add(_BlockObjManager._BlockObjecComponenttList[l]);
							}
						}
						
						//array중 해당 오더넘버 구하기
						int _orderNum = Random.Range(1, temps.Count);
						Transform transfrom = null;
						bool isShown = false;
						for(int l = 0; l < temps.Count; l++)
						{
							if(temps[l]._OrderNum == _orderNum)
							{
								if(temps[l]._IsShow)
								{
									isShown = true;
								}
								
								transfrom = temps[l].gameObject.transform;
								break;
							}
						}
						
						if(isShown)
						{
							continue;
						}

						CreateItemObjData _tempInfo;
						_tempInfo = new CreateItemObjData();
						
						_tempInfo._trans = transfrom;
						
						result_item.Add(_tempInfo);
					}

					//obs
					List<int> duplicationCheck_3 = new List<int>();
					result_obstacle = new List<CreateObstacleObjData>();
					for(int j = 0 ; j < obs_cnt ; j ++)
					{
						int _obstype = -1;
						
						int rndObstacleCnt = Random.Range(0, _ObstacleCntWeightTotal);
						// The obstacle type is the weighted index. Entries that come out as
						// ObstacleType.NONE are skipped before a lane is used.
						for (int k = 0; k < GameDataManager.instance._ObstacleData[_obstacleindex]._weightList.Count; k++) {
							rndObstacleCnt -= GameDataManager.instance._ObstacleData[_obstacleindex]._weightList [k];
							if (rndObstacleCnt <= 1) {
								_obstype = k;
								break;
							}
						}

						if (_obstype == (int)ObstacleType.NONE)
						{
							continue;
						}
						

						int _trackpos =-1;
						while(true)
						{
							_trackpos = Random.Range(1, 20);
							if(duplicationCheck_3.Contains(_trackpos))
								continue;
							
							duplicationCheck_3.Add(_trackpos);
							break;
						}

						//해당라인의 오브젝트 배열 지정
						List<BlockObject> temps = new List<BlockObject>();
						for(int l = 0; l < _BlockObjManager._BlockObjecComponenttList.Count; l++)
						{
							if(_BlockObjManager._BlockObjecComponenttList[l]._LineNum == _trackpos)
							{
								temps.Add(_BlockObjManager._BlockObjecComponenttList[l]);
							}
						}
						
						//array중 해당 오더넘버 구하기
						int _orderNum = Random.Range(1, temps.Count);
						// Speed bumps redraw the order number until no slot with that order on the
						// lane is a side slot. This needs at least one non-side order on the lane
						// for the loop to end.
						if(_obstype == (int)ObstacleType.SPEEDBUMP)
						{
							while (true) 
							{
								_orderNum = Random.Range(1, temps.Count);
								if(!temps.Exists(t => t._OrderNum == _orderNum && t._IsSide))
								{
									break;
								}
							}
						}
						Transform transfrom = null;
						int objIndex = -1;
						for(int l = 0; l < temps.Count; l++)
						{
							if(temps[l]._OrderNum == _orderNum)
							{
								transfrom = temps[l].gameObject.transform;

								for(int m = 0; m < _BlockObjManager._BlockObjecComponenttList.Count; m++)
								{
									if(_BlockObjManager._BlockObjecComponenttList[m]._LineNum == temps[l]._LineNum && _BlockObjManager._BlockObjecComponenttList[m]._OrderNum == temps[l]._OrderNum)
									{
										objIndex = m;
										break;
									}
								}
								break;
							}
						}

						// An unpicked type (-1) is dropped only after its lane has been added to
						// duplicationCheck_3, so that lane stays unused for the remaining
						// obstacles.
						if (_obstype == -1)
						{
							continue;
						}

						CreateObstacleObjData _tempInfo;
						_tempInfo = new CreateObstacleObjData();

						_tempInfo._type = (ObstacleType)_obstype;
						_tempInfo._trans = transfrom;
						_tempInfo._Mtype = _obstype;

						result_obstacle.Add(_tempInfo);

						MultiObjectInfo _MultiObjectInfo;
						_MultiObjectInfo = new MultiObjectInfo();

						// Obstacles store their raw type index in the same ObjType field that cars
						// fill with a MULTIOBJECTTYPE value.
						_MultiObjectInfo.ObjType = _obstype;
						_MultiObjectInfo.PosIndex = objIndex;
						
						_tempInitInfo.MuliObjectInfoList.Add(_MultiObjectInfo);
					}
					
					tempInfinityMapInfoData._createobjdatalist = result_obj;
					tempInfinityMapInfoData._createitemobjdatalist = result_item;
					tempInfinityMapInfoData._createobstacleobjdatalist = result_obstacle;

					MapPoolManager.instance.Remove(TempObject, keyname);

					_MultiBlockInfoList.Add(_tempInitInfo);
					// Only the first block that satisfies the weight check gets a layout.
					break;
				}
			}

			_InfinityMapInfoList.Add(tempInfinityMapInfoData);
		}
	}

	/// <summary>
	/// Serializes each block as its object count, then its map number, then one ObjType and
	/// PosIndex byte pair per object. For example, map 3 with a single object of type 4 at index 7
	/// gives 1,3,4,7. Values are cast to byte, so a PosIndex of -1 becomes 255 and counts above 255
	/// wrap.
	/// </summary>
	public byte[] GetMultiBlockInfoList()
	{
		List<byte> _updateMessage = new List<byte>();

		for(int i = 0; i < _MultiBlockInfoList.Count; i++)
		{
			_updateMessage.Add((byte)_MultiBlockInfoList[i].MuliObjectInfoList.Count);
			_updateMessage.Add((byte)_MultiBlockInfoList[i].MapNum);

			for(int j = 0; j < _MultiBlockInfoList[i].MuliObjectInfoList.Count; j++)
			{
				_updateMessage.Add((byte)_MultiBlockInfoList[i].MuliObjectInfoList[j].ObjType);
				_updateMessage.Add((byte)_MultiBlockInfoList[i].MuliObjectInfoList[j].PosIndex);
			}
		}

		byte[] temps = new byte[_updateMessage.Count];

		for(int i = 0; i < _updateMessage.Count; i++)
		{
			temps[i] = _updateMessage[i];
		}

		return temps;
	}

	public void TestSizeConfirm(byte[] data)
	{
		List<byte> _updateMessage = new List<byte>();
		_updateMessage.AddRange(data);

		byte[] temps = _updateMessage.ToArray();
	}

	/// <summary>
	/// Each value is converted to a float and serialized through BitConverter, adding four bytes
	/// per entry, so three entries give 12. The count goes into the shared _updateMessage field,
	/// and the unchecked byte cast wraps it: 64 entries give 256, which becomes 0.
	/// </summary>
	public byte GetMultiBlockInfoDataLength(int [] list)
	{
		byte result = 0;
		_updateMessage.Clear ();
		
		for (int i = 0; i < list.Length; i++)
		{
			_updateMessage.AddRange (System.BitConverter.GetBytes ((float)list [i]));
		}

		result = (byte)_updateMessage.Count;

		return result;
	}

}
