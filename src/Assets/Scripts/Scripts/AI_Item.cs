/*
 * Moves a collectible item along the road relative to the player's car and applies its reward when
 * the player hits it. Each LateUpdate moves the item at slightly below the player's speed so the
 * player catches up with it. It also spins the item, pulls it in while a magnet is active, and
 * returns it to the pool once it falls 5 units behind. OnCollisionEnter picks the reward from
 * _type and updates score, combo, fever, fuel, time or keys on the shared GameManager. It then
 * checks tiered achievements and calls TakeItem, which hands both the item and its ad marker back
 * to MapPoolManager.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Trans, _gameManagerInstance, currentSpeed, maxspeeed, acceleration, _isDrive, _VForward, _VBack
/// and _IsWatched are not declared here; they come through AI_Enemy.
/// </summary>
public class AI_Item : AI_Enemy {

	/// <summary>
	/// Chooses the reward branch in OnCollisionEnter, while _item is what GetItemEffect receives
	/// and what the magnet check compares against CLOCK.
	/// </summary>
	public ItemType _type;

	public Item _item;

	public Transform _ObjTrans;

	/// <summary>
	/// When true, a COMPONENT pickup only adds fever score and skips combo and scoring; TakeItem
	/// clears it, so a pooled item starts false unless set again.
	/// </summary>
	public bool _IsFeverVer;

	public GameObject _ComboRound;

	public bool _IsOil;
	
	public MeshRenderer _IconRenderer;

	/// <summary>
	/// Latch that makes the time-item ad marker get requested at most once per spawn; TakeItem
	/// clears it together with releasing the marker.
	/// </summary>
	private bool _IsShowADsUI;

	private GameObject _ADsObj;

	/// <summary>
	/// 120 degrees per second about world Y once multiplied by delta time.
	/// </summary>
	private static Vector3 _rot = new Vector3(0f,120f,0f);

	/// <summary>
	/// Base points per pickup; reset to 10 on every player hit before the combo multiplier is
	/// applied.
	/// </summary>
	private int temp_Score = 10;

	/// <summary>
	/// These running totals are recomputed just before each achievement ladder reads them; -1 means
	/// not yet computed.
	/// </summary>
	private int temp_ItemCnt = -1;

	private int temp_FeverCnt = -1;

	private int temp_ComboCnt = -1;

	private int temp_OilCnt = -1;

	/// <summary>
	/// Holds an integer roll from 0 to 99, because Random.Range with int arguments excludes the
	/// upper bound.
	/// </summary>
	private float temp_prob;

	/// <summary>
	/// Set when the 30% bonus applies, so the HUD shows the SKILL style; cleared as soon as it is
	/// used.
	/// </summary>
	private bool temp_addscore;

	public override void Start()
	{
		base.Start ();
		Trans = GetComponent<Transform>();
		// Requires an object tagged Player to exist when Start runs, otherwise .transform is read
		// from null.
		_PlayerCar = GameObject.FindWithTag("Player").transform;

		// renderer array
		tempRenderers = gameObject.GetComponentsInChildren<Renderer>(true);
	}

	public void LateUpdate()
	{
		if ( !_gameManagerInstance._IsGamePlaying )
			return;

		if ( !_isDrive  )
			return;
		// A TIME item asks for its ad marker once it comes within 20 units ahead of the player,
		// e.g. player z 100 and item z 120 or less.
		if ( _type == ItemType.TIME && !_IsShowADsUI )
		{
			if ( Trans.position.z <= _gameManagerInstance._PlayerTrans.position.z + 20f )
			{
				_IsShowADsUI = true;
				// Players who own no-ads get no marker, but the latch stays set, so the check does
				// not run again.
				if(!MonoSingleton<UserDataManager>.instance._UserInfo._IsNoADs)
				_ADsObj = _gameManagerInstance.TimeAdsHudUI ( Trans );

			}
		}

		// Once the item is 5 units behind the player it can no longer be picked up, so it goes
		// back to the pool.
		if ( Trans.position.z <= _gameManagerInstance._PlayerTrans.position.z - 5f ) // 플레이어 지나가면
		{
			TakeItem();
		}

		temp_deltaTime = Time.smoothDeltaTime;

		// After the player dies, items move forward at a low speed (start 2, cap 8) and pull away
		// instead of approaching.
		if ( _gameManagerInstance.IsPlayerDie ) // 만약 플레이어가 죽었다면 추월해서 넘어간다.
		{
			currentSpeed = 2;
			maxspeeed = 8;
			temp_direction = _VForward;
		}
		else     // 아니면 플레이어 속도에 맞춰서 감속 해서 추돌유도한다. & 초기컷은 변경한다.
		{
			// Otherwise the speed is tied to the player's: at player speed 30 both values become
			// 28, and the item moves along _VBack, so the player closes in at about 2 units per
			// second.
			currentSpeed = _gameManagerInstance.PlayerCurspeed - 2;
			maxspeeed = _gameManagerInstance.PlayerCurspeed - 2;
			temp_direction = _VBack;
		}
		
		// Because currentSpeed was just set to the cap, adding a non-negative acceleration and
		// taking Min leaves it at maxspeeed, e.g. 28 + 1 gives 28.
		currentSpeed += acceleration;
		currentSpeed = Mathf.Min(currentSpeed, maxspeeed);
		Trans.Translate(temp_direction * (currentSpeed * temp_deltaTime), Space.World);

		// Oil items keep a fixed orientation; every other item spins.
		if ( !_IsOil )
			_ObjTrans.Rotate(_rot * temp_deltaTime, Space.World );
		// 여기에 자석 끌리는거 표시..
		if ( _gameManagerInstance._Magnet && _item != Item.CLOCK && !_gameManagerInstance.IsPlayerDie )
		{
			// The magnet only pulls items still ahead of or level with the player and within
			// _MagnetDistance; clocks are excluded.
			if(_gameManagerInstance._PlayerTrans.position.z <= Trans.position.z)
			{
				if( Vector3.Distance ( _gameManagerInstance._PlayerTrans.position, Trans.position ) < _gameManagerInstance._MagnetDistance )
				{
					// Moves 15 units per second straight toward the player, added on top of the
					// road movement above.
					transform.position += ( _gameManagerInstance._PlayerTrans.position - Trans.position ).normalized * temp_deltaTime * 15f;
				}
			}
		}
	}

	/// <summary>
	/// Moves the item along _VForward and spins it every frame until stopped; unlike LateUpdate it
	/// ignores the player and game state.
	/// </summary>
	protected virtual IEnumerator stateDriving () // Driving State
	{
		for (;;)
		{
			float temp_deltaTime = Time.deltaTime;
			
			currentSpeed += acceleration;
			currentSpeed = Mathf.Min(currentSpeed, maxspeeed);
			
			Trans.Translate(_VForward * (currentSpeed * temp_deltaTime), Space.World);
			_ObjTrans.Rotate(0,120f*temp_deltaTime,0,Space.World);

			yield return null;
		}
	}

	/// <summary>
	/// Hands the item back to the pool, and its ad marker too if one was created, so every removal
	/// path resets the per-spawn state first.
	/// </summary>
	public void TakeItem()
	{
		_IsFeverVer = false;
		
		// Stops by name, which only affects a coroutine that was started with the string
		// "CheckRender".
		StopCoroutine("CheckRender");
		if ( _ADsObj != null)
		{
			MonoSingleton<MapPoolManager>.instance.Remove(_ADsObj, _ADsObj.name);
			_ADsObj = null;
			_IsShowADsUI = false;
		}
		
		MonoSingleton<MapPoolManager>.instance.Remove(gameObject, gameObject.name);
	}

	/// <summary>
	/// Player hits grant the reward and remove the item; Enemy and DangerCar hits only play an
	/// effect and remove it.
	/// </summary>
	private void OnCollisionEnter(Collision col)
	{
		if ( col.gameObject.CompareTag("Player") )
		{
			temp_Score = 10;
			switch(_type)
			{
			case ItemType.NONE :
				break;

			case ItemType.COMPONENT :
				MonoSingleton<SoundManager>.instance.PlayEFMForAndroid ( COMMONEFFCLIP.EFF_GETITEM );
				MonoSingleton<GameInfoManager>.instance.SetUserInfo( UserInfoType.GET_ITEMCOUNT, 1 );


				// Total = saved count + this run's count. Tiers are tested from highest to lowest
				// with else-if, so one pickup unlocks at most one tier, and the outer check skips
				// everything once the top tier is held.
				if ( !MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_08_6 )
				{
					temp_ItemCnt = MonoSingleton<UserDataManager>.instance._UserInfo._GetItemCnt + MonoSingleton<GameInfoManager>.instance._TempUserInfo._GetItemCnt;
				if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_08_6 && temp_ItemCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_08_6)
				{
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COLLECTOR_6);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COLLECTOR_6");
				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_08_5 && temp_ItemCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_08_5) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COLLECTOR_5);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COLLECTOR_5");
				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_08_4 && temp_ItemCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_08_4) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COLLECTOR_4);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COLLECTOR_4");
				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_08_3 && temp_ItemCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_08_3) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COLLECTOR_3);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COLLECTOR_3");
				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_08_2 && temp_ItemCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_08_2) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COLLECTOR_2);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COLLECTOR_2");

				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_08_1 && temp_ItemCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_08_1) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COLLECTOR_1);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COLLECTOR_1");
				}
				}


				// In fever, pickups only add 5 to accumulated fever score and show the effect,
				// with no combo, goal score or achievement updates.
				if ( _IsFeverVer )
				{
					MonoSingleton<GameInfoManager>.instance._AccFeverScore += 5;
					_gameManagerInstance.GetItemEffect( _item, Trans.position, _IsFeverVer );
				}
				else 
				{
					_gameManagerInstance.FeverCombo ++;
					_gameManagerInstance._ComboCnt ++;
					if ( _gameManagerInstance._ComboCnt > 0 )
					{
						// Points scale with the combo: the 3rd pickup in a row gives 10 * 3 = 30.
						// The combo popup only appears from the 2nd pickup on.
						temp_Score *= _gameManagerInstance._ComboCnt;
						if ( _gameManagerInstance._ComboCnt > 1 )
						{
							_gameManagerInstance.GetItemCombo(Trans, _gameManagerInstance._ComboCnt);
						}
					}

					if ( _gameManagerInstance._AdditionScore != 0 )
					{
						// Only when an addition score is set, a roll below 30 (30 of 100 outcomes)
						// adds it, e.g. 30 + 5 = 35.
						temp_prob = Random.Range(0,100);
						if ( temp_prob < 30 )
						{
							temp_addscore = true;
							temp_Score += _gameManagerInstance._AdditionScore; 
						}
					}



					_gameManagerInstance.CurGoalScore += temp_Score;

					// Reaching the goal halves game speed, and in that case the fever check below
					// is skipped for this pickup.
					if ( _gameManagerInstance._CurGoalScore >= _gameManagerInstance._MaxGoalScore )
					{
						Time.timeScale = 0.5f;
					}
					else if ( _gameManagerInstance.FeverCombo >= 10 )
					{
						// Every 10 non-fever pickups start fever; the counter resets so the next
						// fever needs another 10.
						_gameManagerInstance.FeverCombo = 0;
						_gameManagerInstance.SetFever( true );
						MonoSingleton<GameInfoManager>.instance.SetUserInfo( UserInfoType.FEVERCOUNT, 1 );

						if ( !MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_06_5 )
						{

							// Same top-down ladder as the collector one, driven by total fever
							// activations.
							temp_FeverCnt = MonoSingleton<UserDataManager>.instance._UserInfo._TotalFeverCnt + MonoSingleton<GameInfoManager>.instance._TempUserInfo._FeverCnt;
						if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_06_5 && temp_FeverCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_06_5)
						{
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.RUNRUN_5);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_RUNRUN_5");
						}
						else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_06_4 && temp_FeverCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_06_4) {
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.RUNRUN_4);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_RUNRUN_4");
						}
						else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_06_3 && temp_FeverCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_06_3) {
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.RUNRUN_3);

							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_RUNRUN_3");
						}
						else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_06_2 && temp_FeverCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_06_2) {
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.RUNRUN_2);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_RUNRUN_2");
						}
						else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_06_1 && temp_FeverCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_06_1) {
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.RUNRUN_1);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_RUNRUN_1");
						}
						}
					}
					
					if ( temp_addscore )
					{
						temp_addscore = false;
						_gameManagerInstance.AddGearHud( HudUIType.SKILL, Trans, temp_Score.ToString() );
					}
					else
					{
						_gameManagerInstance.AddGearHud( HudUIType.NONSKILL, Trans, temp_Score.ToString() );
					}

					_gameManagerInstance.GetItemEffect( _item, Trans.position, _IsFeverVer );


					MonoSingleton<GameInfoManager>.instance.SetUserInfo( UserInfoType.SCORE, temp_Score );
					MonoSingleton<GameInfoManager>.instance.SetUserInfo( UserInfoType.COMBOCOUNT, 1 );
					// Keeps the run's best combo, and the combo achievements below are measured
					// against that best value rather than a stored total.
					if(_gameManagerInstance._ComboCnt >= _gameManagerInstance._maxcombocnt)
					{
						_gameManagerInstance._maxcombocnt = _gameManagerInstance._ComboCnt;
					}

					if ( !MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_07_5 )
					{
						temp_ComboCnt = _gameManagerInstance._maxcombocnt;
						if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_07_5 && temp_ComboCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_07_5)
						{
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COMBO_MASTER_5);

							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COMBO_MASTER_5");
						}
						else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_07_4 && temp_ComboCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_07_4) {
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COMBO_MASTER_4);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COMBO_MASTER_4");
						}
						else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_07_3 && temp_ComboCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_07_3) {
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COMBO_MASTER_3);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COMBO_MASTER_3");
						}
						else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_07_2 && temp_ComboCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_07_2) {
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COMBO_MASTER_2);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COMBO_MASTER_2");
						}
						else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_07_1 && temp_ComboCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_07_1) {
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.COMBO_MASTER_1);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_COMBO_MASTER_1");
						}
					}
				}

				break;

			case ItemType.OIL :
				MonoSingleton<SoundManager>.instance.PlayEFMForAndroid ( COMMONEFFCLIP.EFF_GETOIL );
				MonoSingleton<GameInfoManager>.instance.SetUserInfo( UserInfoType.GET_OILITEMCOUNT, 1 );

				// Adds 5 fuel, clamped to _MaxFuel, e.g. 98 + 5 with a max of 100 gives 100.
				_gameManagerInstance.CurFuel += 5;
				if ( _gameManagerInstance.CurFuel >= _gameManagerInstance._MaxFuel )
				{
					_gameManagerInstance.CurFuel = _gameManagerInstance._MaxFuel;
				}
				_gameManagerInstance.GetItemEffect( _item, Trans.position, _IsFeverVer );

				if ( !MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_04_6 )
				{

					// Oil ladder; like the others it unlocks at most one tier per pickup.
					temp_OilCnt = MonoSingleton<UserDataManager>.instance._UserInfo._GetOilCnt + MonoSingleton<GameInfoManager>.instance._TempUserInfo._GetOilCnt;
				if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_04_6 && temp_OilCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_04_6)
				{
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.THE_MORE_6);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_THE_MORE_6");
				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_04_5 && temp_OilCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_04_5) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.THE_MORE_5);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_THE_MORE_5");
				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_04_4 && temp_OilCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_04_4) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.THE_MORE_4);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_THE_MORE_4");
				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_04_3 && temp_OilCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_04_3) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.THE_MORE_3);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_THE_MORE_3");
				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_04_2 && temp_OilCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_04_2) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.THE_MORE_2);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_THE_MORE_2");
				}
				else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_04_1 && temp_OilCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_04_1) {
					MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.THE_MORE_1);
					MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_THE_MORE_1");
				}
				}


				break;
				
			case ItemType.TIME :

				// Without no-ads and with network access, the game is paused and an interstitial
				// ad is shown before the time bonus is applied.
				if ( !MonoSingleton<UserDataManager>.instance._UserInfo._IsNoADs )
				{
					if ( MonoSingleton<NetworkManager>.instance.CheckNetwork() )
					{
						_IsWatched = true;
						_gameManagerInstance._IsGamePlaying = false;
						_gameManagerInstance._IsGameStop = true;
						NoticePopup.instance.ADsPause = "Test";
						_gameManagerInstance.ResetADsPostEvent();
						MonoSingleton<ADsManager>.instance.ShowInterstitialAd(ADsManager.ADsTYPE.ADDTIME);						
					}
				}

				MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_TIMEITEM);
				_gameManagerInstance.AddGearHud( HudUIType.TIME, Trans, "10" );
				
				// Adds 10 seconds, capped at MaxStageTime; the HUD shows the same "10".
				_gameManagerInstance.StageTime += 10f;
				if ( _gameManagerInstance.StageTime >= _gameManagerInstance.MaxStageTime )
				{
					_gameManagerInstance.StageTime = _gameManagerInstance.MaxStageTime;
				}
				_gameManagerInstance.GetItemEffect(_item, Trans.position, _IsFeverVer);
				break;
				
			case ItemType.KEY :
				MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_GETKEY);
				_gameManagerInstance.AddGearHud( HudUIType.KEY, Trans, "5" );
				
				_gameManagerInstance.GetItemKeyCnt += 5;
				_gameManagerInstance.GetItemEffect(_item, Trans.position, _IsFeverVer);
				break;
			}
			// Runs for every item type, including NONE, so any player hit removes the item.
			TakeItem();
		}

		// Enemy cars also consume items, but without any reward.
		if ( col.gameObject.CompareTag("Enemy") )
		{			
			_gameManagerInstance.StartEffectPlay("eff4_enemyeat", Trans.position);
			TakeItem();
		}
		if ( col.gameObject.CompareTag("DangerCar") )
		{
			_gameManagerInstance.StartEffectPlay("eff4_enemyeat", Trans.position);
			TakeItem();
		}
	}
}
