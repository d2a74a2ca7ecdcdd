/*
 * Runs the play phase of GameManager: it sets up the stage UI, spawns map blocks with coroutines,
 * and drives the per-frame game loop in Update. Update drains and refills the brake and
 * invincibility gauges, advances distance or stage time and fuel for the current game mode, and
 * checks the win and loss conditions. Every end condition goes through GameOver, and its
 * _IsGameOver guard lets only the first call take effect. A failure stops play at once. A win runs
 * ClearDirection, which runs alongside SetTimeScale and ends in GameSuccess. In AIPLAY mode, three
 * coroutines share fields such as AIPlayerSpeed, AI_X, _IsLeft and _IsStopX to simulate an
 * opponent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class GameManager : MonoSingleton<GameManager> {

	/// <summary>
	/// Writes the starting timer, fuel and score into their labels and gauges, then shows or hides
	/// the panels for the stage type, where O adds oil and T adds the timer. It also sets the
	/// _IsNoOil and _IsNoTime flags to match, and finally calls GeneralMapGenerator.
	/// </summary>
	void SetStartUI()
	{
		// The shared StringBuilder sb must be emptied before each AppendFormat, or each label
		// would also contain the text of the previous one.
		sb.Length = 0;
		_StageTimerLabel.text = sb.AppendFormat("{0} s", (int)_StageTime).ToString();
		sb.Length= 0;
		_FuelLabel.text = sb.AppendFormat("{0}L", _CurFuel).ToString();
		// The float casts make this a fractional division, so 30 of 100 gives 0.3 rather than
		// integer 0.
		_FuelGauge.fillAmount = (float)_CurFuel / (float)_MaxFuel;
		sb.Length = 0;
		_ScoreLabel.text = sb.AppendFormat("{0} / {1}", _CurGoalScore, _MaxGoalScore).ToString();
		_ScoreGauge.fillAmount = (float)_CurGoalScore / (float)_MaxGoalScore;

		// Each visible panel pairs with a hidden "Unable" sprite and the reverse. The NONE case
		// hides everything and leaves _IsNoOil and _IsNoTime unchanged.
		switch((StageType)_Stagetype) {
		case StageType.NONE:
			_GearPanel.SetActive (false);
			_Oilpanel.SetActive (false);
			_TimerPanel.SetActive(false);
			_OilSpriteUnable.SetActive(false);
			_TimeSpriteUnable.SetActive(false);
			break;
		case StageType.S_:
			_GearPanel.SetActive (true);
			_Oilpanel.SetActive (false);
			_TimerPanel.SetActive(false);
			_OilSpriteUnable.SetActive(true);
			_TimeSpriteUnable.SetActive(true);
			_IsNoOil = true;
			_IsNoTime = true;
			break;
		case StageType.S_O:
			_GearPanel.SetActive (true);
			_Oilpanel.SetActive (true);
			_TimerPanel.SetActive(false);
			_OilSpriteUnable.SetActive(false);
			_TimeSpriteUnable.SetActive(true);
			_IsNoOil = false;
			_IsNoTime = true;
			break;
		case StageType.S_O_T:
			_GearPanel.SetActive (true);
			_Oilpanel.SetActive (true);
			_TimerPanel.SetActive(true);
			_OilSpriteUnable.SetActive(false);
			_TimeSpriteUnable.SetActive(false);
			_IsNoOil = false;
			_IsNoTime = false;
			break;
		case StageType.S_T:
			_GearPanel.SetActive (true);
			_Oilpanel.SetActive (false);
			_TimerPanel.SetActive(true);
			_OilSpriteUnable.SetActive(true);
			_TimeSpriteUnable.SetActive(false);
			_IsNoOil = true;
			_IsNoTime = false;
			break;
		}

		_PauseBtnTrans.SetActive (true);
		_InfiPauseBtnTrans.SetActive(false);
		
		GeneralMapGenerator (30);
	}



	/// <summary>
	/// Creates one block at once, then checks every frame. temp_BlockNum stays 1, so a new block is
	/// added whenever _ExistentMapCnt is 1 or less. The first MultiMapCreate does not increment the
	/// count.
	/// </summary>
	IEnumerator CreateMultiBlock()
	{
		// With an empty _InfinityMapInfoList this index becomes -1.
		MultiMapIndex = _InfinityMapInfoList.Count-1;
		MultiMapCreate ();
		int temp_BlockNum = 1;

		while (true) {
			if(temp_BlockNum >= _ExistentMapCnt) {
				MultiMapCreate ();
				_ExistentMapCnt++;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Same spawning pattern as CreateMultiBlock, using InfinityMapCreate. The first block is not
	/// counted, and later blocks are added whenever the count drops to 1 or less.
	/// </summary>
	IEnumerator CreateInfinityBlock()
	{
		InfinityMapCreate ();

		while(true)
		{
			if(_ExistentMapCnt <= 1) {
				InfinityMapCreate ();
				_ExistentMapCnt++;
			}
			yield return null;
		}
	}

	/// <summary>
	/// StartMapCreate builds the opening block. After that, GeneralMapCreate adds a block each time
	/// _ExistentMapCnt is 1 or less.
	/// </summary>
	IEnumerator CreateBlock()
	{
		StartMapCreate ();

		while (true) {
			if (_ExistentMapCnt <= 1) {
				GeneralMapCreate ();
				_ExistentMapCnt++;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Clearing the flag through this setter re-arms _IsFirstLackTime. The next time shortage
	/// begins, AddLackTimeObj then spawns a sign at once instead of waiting 2 s. GameOver writes
	/// _IsLackTime directly and so does not re-arm it.
	/// </summary>
	bool IsLackTime
	{
		get { return _IsLackTime; }
		set {
			_IsLackTime = value;
			if(!_IsLackTime) {
				_IsFirstLackTime = true;
			}
		}
	}
	/// <summary>
	/// Same as IsLackTime: setting false re-arms _IsFirstLackOil so the first oil sign appears
	/// immediately on the next shortage.
	/// </summary>
	bool IsLackOil
	{
		get { return _IsLackOil; }
		set {
			_IsLackOil = value;
			if(!_IsLackOil) {
				_IsFirstLackOil = true;
			}
		}
	}


	/// <summary>
	/// Polls each frame. When the other player leaves, it hides the waiting UI, restores normal
	/// time scale and reports a win. GameOver sets _IsGameOver, so the loop breaks on its next
	/// pass.
	/// </summary>
	IEnumerator ConfirmMultiPlayer()
	{
		while (true) 
		{
			if(_IsGameOver) break;

			if (_IsOtherPlayerOut) 
			{
				_MultiStandLoading.SetActive(false);
				_BackGround.SetActive (false);
				Time.timeScale = 1f;
				GameOver (GameOverType.SUCCESS_GAME);
			}
			yield return null;
		}
	}

	void Update()

	{

		// This key check runs before the _IsGamePlaying test, so it works even when play is
		// stopped.
		if (Input.GetKeyDown (KeyCode.PageUp)) {
			SetFever(true);
		}

		
		if(!_IsGamePlaying) return;

		// Time.smoothDeltaTime is cached once so every timer in this frame advances by the same
		// amount.
		temp_deltaTime = Time.smoothDeltaTime;
		
		// While the clear sequence runs, _IsClearDirection freezes the gauges, mode timers and end
		// checks, but the fever timer below still advances.
		if (_IsGamePlaying && !_IsClearDirection)
		{
			temp_Time += temp_deltaTime;
			
			// 속도에 따른 게이지 소모
			if(IsSlowly)
			{
				// The brake gauge drains 5 units per second while slowing, and forces IsSlowly off
				// when it reaches 0. Otherwise it refills at MaxBreakVal / BreakOffset per second,
				// so a full refill takes BreakOffset seconds; for example, max 10 and offset 5
				// give 2 per second.
				if(CurBreakVal <= 0)
				{
					_CurBreakVal = 0;
					IsSlowly = false;
				}
				else
				{
					_CurBreakVal -= Time.smoothDeltaTime * 5f;
					temp_fillAmount = CurBreakVal / MaxBreakVal;
				}

			}
			else
			{
				if(CurBreakVal < MaxBreakVal)
				{
					_CurBreakVal += Time.smoothDeltaTime * (MaxBreakVal / BreakOffset);
					temp_fillAmount = CurBreakVal / MaxBreakVal;
				}
				else 
				{
					_CurBreakVal = MaxBreakVal;
				}
			}
			
			// Invincibility drains at MaxInvincibilityVal / InvincibilityOffset per second, so it
			// lasts InvincibilityOffset seconds from full, and it refills at 1 unit per second. It
			// writes temp_fillAmount after the brake block, so its value overrides the brake ratio
			// in the same frame.
			if(_IsInvincibility)
			{
				if(CurInvincibility <= 0)
				{
					_CurInvincibility = 0;
					_IsInvincibility = false;
				}
				else
				{
					_CurInvincibility -= Time.smoothDeltaTime * (MaxInvincibilityVal / InvincibilityOffset);
					temp_fillAmount = CurInvincibility / MaxInvincibilityVal;
				}
			}
			else
			{
				if(CurInvincibility < MaxInvincibilityVal)
				{
					_CurInvincibility += Time.smoothDeltaTime;
					temp_fillAmount = CurInvincibility / MaxInvincibilityVal;
				}
				else _CurInvincibility = MaxInvincibilityVal;
			}

			if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.INFINITY)
			{	
				if(!_PlayerAI._IsDie)
				{	
					
					// Distance integrates speed over time; at speed 12 and 0.02 s per frame it
					// grows by 0.24 each frame. The "N1" format shows one decimal.
					_playtimes = temp_Time;
					_Distance += _PlayerAI.currentSpeed *(temp_deltaTime);
					_InfinityUI.text = _Distance.ToString("N1");


					// temp_MileCnt adds the stored best miles to this run, both truncated to int;
					// for example, 1200 + 350.7 gives 1550. The else-if chain tests the highest
					// tier first, so at most one tier unlocks per frame, and lower tiers follow on
					// later frames. The checks stop once tier 5 is held.
					if(!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_14_5)
					{
						temp_MileCnt = (int)MonoSingleton<UserDataManager>.instance._UserInfo._InfiBestMiles + (int)_Distance;
						
						if(!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_14_5 && temp_MileCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_14_5)
						{
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.GALLOP_5);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_GALLOP_5");
							
						}else if(!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_14_4 && temp_MileCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_14_4)
						{
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.GALLOP_4);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_GALLOP_4");
						}else if(!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_14_3 && temp_MileCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_14_3)
						{
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.GALLOP_3);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_GALLOP_3");
						}else if(!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_14_2 && temp_MileCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_14_2)
						{
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.GALLOP_2);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_GALLOP_2");
						}
						else if(!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_14_1 && temp_MileCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_14_1)
						{
							MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.GALLOP_1);
							MonoSingleton<GPGSManager>.instance.UnlockAchievement("ACHIEVEMENT_ID_GALLOP_1");
						}
					}


				}
			}
			else if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
			{
				// The opponent is simulated locally: its distance integrates AIPlayerSpeed, and
				// UpdataReceived is fed numbered messages with AI_X and that distance.
				if(_IsMultiStart)
				{
					if(_IsUpdateStart)
					{
						temp_LostingTime += temp_deltaTime;
					}
					
					temp_NetworkConfirmTime += temp_deltaTime;
					_Distance += _PlayerAI.currentSpeed * temp_deltaTime;
					_MySlider.value = _Distance / _FullDistance;
					
					_AIDistance += AIPlayerSpeed * temp_deltaTime;

					// Throttles updates to about three per second regardless of frame rate.
					if(Time.time > _nextBroadcastTime)
					{
						UpdataReceived(_AIMsgNum++,AI_X,_AIDistance);
						_nextBroadcastTime = Time.time + 0.33f;
					}
					
					
					// The player's slider is checked first. If both sliders reach 1 in the same
					// frame, the win is kept, because GameOver ignores the second call.
					if (_MySlider.value >= 1)
					{
						GameOver (GameOverType.SUCCESS_GAME);
					}

					if (_EnemySlider.value >= 1)
					{
						GameOver (GameOverType.CAUSE_TIME);
					}
				}
			}
			else if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY)
			{
				// An opponent leaving counts as a win, and it is checked before any other
				// multiplayer logic.
				if (_IsOtherPlayerOut && !_IsGameOver) 
				{
					_MultiStandLoading.SetActive(false);
					_BackGround.SetActive (false);
					Time.timeScale = 1f;
					GameOver (GameOverType.SUCCESS_GAME);
				}
				else if (_IsMultiStart) 
				{
					if(_IsUpdateStart)
					{
						temp_LostingTime += temp_deltaTime;
					}

					temp_NetworkConfirmTime += temp_deltaTime;
					// Resetting the counter to 0 makes the network check run once every 5 s rather
					// than every frame after the first 5 s.
					if(temp_NetworkConfirmTime >= 5f)
					{
						temp_NetworkConfirmTime = 0f;
						if(!MonoSingleton<NetworkManager>.instance.CheckNetwork())
						{
							GameOver(GameOverType.CAUSE_DESTORY);
						}
					}
					_Distance += _PlayerAI.currentSpeed * temp_deltaTime;
					_MySlider.value = _Distance / _FullDistance;

					//상대방에게 전송
					if(Time.time > _nextBroadcastTime)
					{
						// Sends this player's lateral position and distance about three times per
						// second.
						PhotonProtocol.instance.SendMyUpdateForEach(_PlayerAI.Trans.position.x, _Distance);
						_nextBroadcastTime = Time.time + 0.33f;
					}
					
					// 5초 동안 응답이 없을 때 연결이 끊어짐
					if(temp_LostingTime >= 5f)
					{
						GameOver (GameOverType.SUCCESS_GAME);
					}
				}
			}
			else if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.STAGE)
			{
				switch((StageType)_Stagetype)
				{
				case StageType.NONE:
					break;
				case StageType.S_:
					
					// temp_Time is moved into _playtimes only once at least 1 s has gathered, so
					// time is counted in steps of about a second, for example 1.02.
					if(temp_Time >= 1f) 
					{
						_playtimes += temp_Time;
						temp_Time = 0f;
					}
					
					
					if (_ClearGoalScore >= _MaxGoalScore)
					{
						
						GameOver(GameOverType.SUCCESS_GAME);
					}

					break;
					
				case StageType.S_T:
					AddLackTimeObj();
					if(temp_Time >= 1f) 
					{
						_playtimes += temp_Time;

						// The stage clock does not run during fever or while _IsNoOilFray is set,
						// though play time still counts.
						if(!_IsFever && !MonoSingleton<GameInfoManager>.instance._IsNoOilFray) {
							StageTime -= temp_Time;
						}
						temp_Time = 0f;
					}
					
					
					// The timeout is checked before the goal. If both happen in the same frame,
					// the loss wins because GameOver ignores the later call.
					if(StageTime <= 0)
					{
						GameOver(GameOverType.CAUSE_TIME);
					}
					if (_ClearGoalScore >= _MaxGoalScore)
					{
						
						GameOver(GameOverType.SUCCESS_GAME);
					}

					break;
				case StageType.S_O:
					
					AddLackOilObj();
					if(temp_Time >= 1f) 
					{
						_playtimes += temp_Time;
						
						temp_Time = 0f;
					}
					// Holding movement costs 1 fuel per full 0.5 s, which is 2 per second.
					// Releasing resets _PressTime, so taps shorter than 0.5 s cost nothing.
					if(_IsMoving)
					{
						_PressTime += temp_deltaTime;
						if(_PressTime >= 0.5f)
						{
							if(!MonoSingleton<GameInfoManager>.instance._IsNoOilFray && !_PlayerAI._IsDie) CurFuel = CurFuel - 1;
							
							_PressTime = 0;
						}
					}
					else 
					{
						_PressTime = 0;
					}
					
					
					
					// Running out of fuel is tested before the goal, so an empty tank in the same
					// frame as reaching the goal counts as a loss.
					if(_CurFuel <= 0)
					{
						GameOver(GameOverType.CAUSE_OIL);
					}
					
					if (_ClearGoalScore >= _MaxGoalScore)
					{
						GameOver(GameOverType.SUCCESS_GAME);
					}
					break;
				case StageType.S_O_T:
					AddLackOilObj();
					AddLackTimeObj();
					if(temp_Time >= 1f) 
					{
						_playtimes += temp_Time;

						if(!_IsFever  && !MonoSingleton<GameInfoManager>.instance._IsNoOilFray) {
							StageTime -= temp_Time;
						}

						temp_Time = 0f;
					}
					
					if(_IsMoving)
					{
						_PressTime += temp_deltaTime;
						if(_PressTime >= 0.5f)
						{
							if(!MonoSingleton<GameInfoManager>.instance._IsNoOilFray && !_PlayerAI._IsDie) CurFuel = CurFuel - 1;
							
							
							_PressTime = 0;
						}
					}
					else 
					{
						_PressTime = 0;
					}
					// Here time is checked before oil, and oil before the goal, so that order
					// decides which outcome a shared frame reports.
					if(StageTime <= 0)
					{
						GameOver(GameOverType.CAUSE_TIME);
					}
					if(_CurFuel <= 0)
					{
						GameOver(GameOverType.CAUSE_OIL);
					}
					
					if (_ClearGoalScore >= _MaxGoalScore)
					{
						GameOver(GameOverType.SUCCESS_GAME);
					}
					break;
				}
			}
			
			// Animates the displayed score: _ClearGoalScore climbs 500 per second toward
			// _CurGoalScore, so a 400-point gain takes 0.8 s. Once it catches up, both values are
			// capped at _MaxGoalScore and the flag clears. Stage wins test _ClearGoalScore, so
			// success waits for this animation to reach the maximum.
			if(_IsScoreFillGauge)
			{
				if(_CurGoalScore > _ClearGoalScore)
				{
					_ClearGoalScore += temp_deltaTime * 500f;
					_ScoreGauge.fillAmount = _ClearGoalScore / _MaxGoalScore;
					sb.Length = 0;
					if (_ClearGoalScore >= _MaxGoalScore) _ClearGoalScore = _MaxGoalScore;
					_ScoreLabel.text = sb.AppendFormat("{0} / {1}", (int)_ClearGoalScore, _MaxGoalScore).ToString();
				}
				else 
				{
					if (_CurGoalScore >= _MaxGoalScore) {
						_CurGoalScore = _MaxGoalScore;
						_ClearGoalScore = _CurGoalScore;
					}
					else {
						_ClearGoalScore = _CurGoalScore;
					}

					_ScoreGauge.fillAmount = (float)_CurGoalScore / (float)_MaxGoalScore;
					
					_IsScoreFillGauge = false;
				}
			}
		}
		
		// 파워업 시간 소모
		if(_IsFever) 
		{
			if(!_IsGamePlaying) return;
			// Fever ends after 3 s of accumulated smoothed time, and SetFever(false) then reverts
			// its effects.
			_FeverTime += temp_deltaTime;
			
			if(_FeverTime >= 3)
			{
				_FeverTime = 0;
				_IsFever = false;
				SetFever(_IsFever);
			}
		}
	}

	/// <summary>
	/// Subtracts 1.5 from both gauges and can push them below zero. Update clamps to 0 only while
	/// the matching mode is active; otherwise the gauge refills from the negative value.
	/// </summary>
	public void CrushCarSkillGague()
	{
		_CurInvincibility -= 1.5f;
		_CurBreakVal -= 1.5f;
		
		_playerskillUI.CrushCar ();
	}



	void OnAIPlayer()
	{
		// Random.Range with int arguments excludes the upper bound, so ran is 1 to 5. Each profile
		// trades slips for boosters, from 15 slips and 1 booster to none and 5.
		int ran = Random.Range (1, 6);
		switch(ran)
		{
		case 1:
			MaxSlipNum = 15;
			MaxBoosterNum = 1;
			break;
		case 2:
			MaxSlipNum = 10;
			MaxBoosterNum = 2;
			break;
		case 3:
			MaxSlipNum = 5;
			MaxBoosterNum = 3;
			break;
		case 4:
			MaxSlipNum = 2;
			MaxBoosterNum = 4;
			break;
		case 5:
			MaxSlipNum = 0;
			MaxBoosterNum = 5;
			break;


		}

		// These three coroutines run together and talk only through shared fields. RaceInfo
		// applies the speed and position, while the other two change the targets at random.
		StartCoroutine (AIPlayerRaceInfo ());
		StartCoroutine (AILeftRightMotion ());
		StartCoroutine (AIUpDownMotion ());
	}
	
	/// <summary>
	/// Each frame, speed moves toward the cap of 10 + boosterval by AIacceleration * 200 per
	/// second; with acceleration 0.1, speed rises at 20 per second. Speed is capped on the way up
	/// but not clamped on the way down, so a drop below the cap can overshoot.
	/// </summary>
	IEnumerator AIPlayerRaceInfo()
	{
		float delta = 0f;
		float tempAI_x = 1.25f;
		float temp_deltaboosterTime = 0f;
		while (true) {
			delta = Time.smoothDeltaTime;

			AImaxspeeed = 10f + boosterval;
			temp_prespd = AIPlayerSpeed;


			if(temp_prespd > AImaxspeeed)
			{
				temp_postspd = AIPlayerSpeed - (AIacceleration*(delta*200));
				
			}else
			{
				temp_postspd = AIPlayerSpeed + (AIacceleration*(delta*200));
				temp_postspd =  Mathf.Min (temp_postspd, AImaxspeeed);
			}
				
			if(temp_prespd != temp_postspd) {
				
				AIPlayerSpeed = temp_postspd;
			}


			// J and L set the opponent's direction by hand, which overrides the random choice
			// until the next one.
			if (Input.GetKeyDown (KeyCode.J)) 
			{
				_IsLeft = true; 
			}
			if (Input.GetKeyDown (KeyCode.L)) 
			{
				_IsLeft = false; 
			}


			// Lateral travel is limited to ±2.2056. On crossing a limit, _IsStopX is set and AI_X
			// keeps its last in-range value, while tempAI_x stays just past the limit. Moving
			// toward that limit again stops it at once, while moving the other way brings it back.
			if(_IsStopX)
			{
				AI_X = tempAI_x;
			}
			else
			{
				if(_IsLeft)
				{
					tempAI_x -= AISidespd*delta;
					if(tempAI_x <= -2.2056f)
					{
						_IsStopX = true;
					}else
					{
						AI_X = tempAI_x;
					}
				}else
				{
					tempAI_x += AISidespd*delta;
					if(tempAI_x >= 2.2056f)
					{
						_IsStopX = true;
					}else
					{
						AI_X = tempAI_x;
					}
				}
			}




			// After a boost, _Isbooster holds for 10 s, and during that time AIUpDownMotion can
			// only choose between normal running and a slip.
			if (_Isbooster) 
			{
				temp_deltaboosterTime += Time.smoothDeltaTime;
				if(temp_deltaboosterTime >= 10f)
				{
					temp_deltaboosterTime = 0f;
					_Isbooster = false;
				}
			}

			yield return null;


		}
	}
	
	
	
	/// <summary>
	/// After a 3 s delay, it picks a behaviour at random: normal for 3 s, a slip that stops the car
	/// for 1 s, or a 3.5 s boost to a cap of 14. Slips and boosts use up the budgets set in
	/// OnAIPlayer. A pick that cannot act does not yield, so it redraws in the same frame until a
	/// case that waits is chosen. _IsAISlip stays set until case 1 or 3 clears it, so two slips in
	/// a row are not possible.
	/// </summary>
	IEnumerator AIUpDownMotion()
	{ 

		int ran = 0;
		yield return new WaitForSeconds (3f);
		
		while (true) {

			if(_Isbooster)
			{
				ran = Random.Range (1, 3);

			}else
			{
				ran = Random.Range (1, 4);
			}

			
			switch (ran) {
			case 1:
				_IsAISlip = false;
				_IsAIBooster = false;
				AIacceleration = 0.1f;
				AImaxspeeed = 10;
				yield return new WaitForSeconds(3f);
				break;
			case 2:
				if (!_IsAISlip)
				{

					if(MaxSlipNum>0)
					{
						MaxSlipNum-=1;
						_IsAISlip = true;
						
						
						_IsAIBooster = false;
						AIPlayerSpeed = 0;
						
						yield return new WaitForSeconds(1f);
					}

				}
				break;
			case 3:

				if(!_IsAIBooster)
				{
					if(MaxBoosterNum > 0)
					{
						MaxBoosterNum -= 1;
						_IsAIBooster = true;
						_IsAISlip = false;
						AIacceleration = 1f;
						boosterval = 4f;
						yield return new WaitForSeconds(3.5f);
						_Isbooster = true;
						boosterval = 0f;
						AIacceleration = 0.1f;
						AImaxspeeed = 10f;

					}
				}
				
				break;
				
			}
			
			
			
		}
	}
	
	
	/// <summary>
	/// Every 0.1–1 s it stops the opponent or flips its direction. Cases 2 and 3 both flip _IsLeft,
	/// so a flip happens with about 2/3 chance and a stop with about 1/3.
	/// </summary>
	IEnumerator AILeftRightMotion()
	{

		float tempSec = Random.Range (0.1f, 1f);
		int ran =0;
		bool firstSit = false;
		
		while (true) {
			if(firstSit)
			{
				
				yield return new WaitForSeconds(1f);
				firstSit = false;
				
			}else
			{
				
				tempSec = Random.Range (0.1f, 1f);
				ran = Random.Range (1, 4);
				switch(ran)
				{
				case 1:
					_IsStopX = true;
					break;
				case 2:
					if(!_IsLeft)
					{
						_IsLeft = true;
						_IsStopX = false;
						
					}else
					{
						_IsLeft = false;
						_IsStopX = false;
					}
					
					break;
				case 3:
					if(_IsLeft)
					{
						_IsLeft = false;
						_IsStopX = false;
						
					}else
					{
						_IsLeft = true;
						_IsStopX = false;
					}
					break;
				}
				
				yield return new WaitForSeconds(tempSec);
				
			}
			
		}
	}



	/// <summary>
	/// While time is short, it spawns a pooled warning sign on the right side. The first sign
	/// appears at once when re-armed, then a new one appears whenever more than 2 s have gathered.
	/// The accumulator starts at 0 because it resets whenever the shortage ends, so both spawns
	/// cannot happen in the same frame.
	/// </summary>
	void AddLackTimeObj()
	{
		if(_IsLackTime)
		{
			Vector3 rot = new Vector3(25f, 0, 15f);
			if(_IsFirstLackTime)
			{
				GameObject pooobj = MonoSingleton<MapPoolManager>.instance.Instantiate("lack_sign_time");
				pooobj.transform.position = new Vector3(3.2f, -0.5f, 16f);
				pooobj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				pooobj.transform.localRotation = Quaternion.Euler (rot);
				pooobj.SetActive(true);

				
				_IsFirstLackTime = false;
			}
				



			_LackTimeDtime += temp_deltaTime;
			if(_LackTimeDtime > 2)
			{
				GameObject pooobj = MonoSingleton<MapPoolManager>.instance.Instantiate("lack_sign_time");
				pooobj.transform.position = new Vector3(3.2f, -0.5f, 16f);
				pooobj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				pooobj.transform.localRotation = Quaternion.Euler (rot);
				pooobj.SetActive(true);
				_LackTimeDtime = 0;
			}
		}
		else {
			_LackTimeDtime = 0;
		}
	}

	/// <summary>
	/// The oil version of AddLackTimeObj: it mirrors the sign to the left side with the rotation
	/// flipped by 180 degrees.
	/// </summary>
	void AddLackOilObj()
	{
		if(_IsLackOil)
		{
			Vector3 rot = new Vector3(-25f, 180, 15f);
			if(_IsFirstLackOil)
			{
				GameObject pooobj = MonoSingleton<MapPoolManager>.instance.Instantiate("lack_sign_oil");
				pooobj.transform.position = new Vector3(-3.06f, -0.5f, 16f);
				pooobj.transform.localRotation = Quaternion.Euler (rot);
				pooobj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				pooobj.SetActive(true);
				_IsFirstLackOil = false;
			}

			_LackOilDtime += temp_deltaTime;
			if(_LackOilDtime > 2)
			{
				GameObject pooobj = MonoSingleton<MapPoolManager>.instance.Instantiate("lack_sign_oil");
				pooobj.transform.position = new Vector3(-3.06f, -0.5f, 16f);
				pooobj.transform.localRotation = Quaternion.Euler (rot);
				pooobj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				pooobj.SetActive(true);
				_LackOilDtime = 0;
			}
		}
		else {
			_LackOilDtime = 0;
		}
	}

	public void GameOver(GameOverType causetype)
	{
		// This guard makes GameOver run once per game. The mode checks in Update may call it
		// several times in one frame or on later frames.
		if(_IsGameOver) return;
		
		_IsGameOver = true;

		_WarnSndType = TIMELECKSOUND.NONE;

		MonoSingleton<SoundManager>.instance.StopEFMForVolme ();

		// These write the fields directly, which bypasses the IsLackOil and IsLackTime setters.
		_IsLackOil = false;
		_IsLackTime = false;
		_IsEnablePause = false;

		BtnReset ();
		
		// During fever, the outcome is handed to OnGameOverProgress, which ends fever and delays
		// the result by 2 s.
		if(_IsFever) {
			StartCoroutine (OnGameOverProgress (causetype));
		}
		else {
			switch(causetype)
			{
			case GameManager.GameOverType.CAUSE_DESTORY:
				_IsGamePlaying = false;
				_IsGameStop = true;
				MonoSingleton<GameInfoManager>.instance._IsPause = true;
				GameFail(UserInfoType.ISDESTROY);
				break;
			case GameManager.GameOverType.CAUSE_OIL:
				_IsGamePlaying = false;
				_IsGameStop = true;
				MonoSingleton<GameInfoManager>.instance._IsPause = true;
				GameFail(UserInfoType.ISOIL);
				break;
			case GameManager.GameOverType.CAUSE_TIME:
				_IsGamePlaying = false;
				_IsGameStop = true;
				MonoSingleton<GameInfoManager>.instance._IsPause = true;
				GameFail(UserInfoType.ISTIME);
				break;
			case GameManager.GameOverType.SUCCESS_GAME:
				// When _IsPhotonWin is set, it is only cleared. Otherwise, multiplayer sends a
				// game-over message before the clear sequence starts.
				if(_IsPhotonWin)
				{
					_IsPhotonWin = false;
				}
				else if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY)
				{
					PhotonProtocol.instance.SendGameOverForEach(0);
				}
				
				StartCoroutine (ClearDirection ());
				
				break;	
			}
		}
		
		
	}

	/// <summary>
	/// Plays the clear or fail effect, then its voice 0.5 s later. WaitForSeconds uses scaled time,
	/// so it waits longer if the time scale is below 1.
	/// </summary>
	IEnumerator PlayGameOverSound(bool IsClear)
	{
		if(IsClear) {
			MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_CLEAR);
			
			yield return new WaitForSeconds(0.5f);
			
			MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_CLEAR_VOICE);
		}
		else {
			MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_FAIL);
			
			yield return new WaitForSeconds(0.5f);
			
			MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_FAIL_VOICE);
		}
	}

	/// <summary>
	/// Ends fever, waits 2 s, then stops play and reports the same outcomes as GameOver's non-fever
	/// path.
	/// </summary>
	IEnumerator OnGameOverProgress(GameOverType causetype)
	{
		_FeverTime = 0;
		_IsFever = false;
		SetFever (false);
		yield return new WaitForSeconds (2f);
		_IsGamePlaying = false;
		_IsGameStop = true;
		MonoSingleton<GameInfoManager>.instance._IsPause = true;
		switch(causetype)
		{
		case GameManager.GameOverType.CAUSE_DESTORY:
			GameFail(UserInfoType.ISDESTROY);
			break;
		case GameManager.GameOverType.CAUSE_OIL:
			GameFail(UserInfoType.ISOIL);
			break;
		case GameManager.GameOverType.CAUSE_TIME:
			GameFail(UserInfoType.ISTIME);
			break;
		case GameManager.GameOverType.SUCCESS_GAME:
			if(_IsPhotonWin)
			{
				_IsPhotonWin = false;
			}
			else if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY)
			{
				PhotonProtocol.instance.SendGameOverForEach(0);
			}
			StartCoroutine(ClearDirection());
			break;	
		}
	}
	
	/// <summary>
	/// Returns enemies, obstacles, items and effects to the pool by tag. DangerCar and ITEM objects
	/// are removed through their transform root, and any Item_Clock is taken with TakeItem instead
	/// of removed. It then moves the player forward for 3 s of smoothed time at 4 units/s, or 10
	/// units/s once SetTimeScale sets _Recovery at 1 s, which is about 24 units in total, before
	/// calling GameSuccess.
	/// </summary>
	IEnumerator ClearDirection()
	{
		// Enemy 태그 제거
		GameObject[] EnemyCars = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i = 0; i < EnemyCars.Length; i++)
		{
			MonoSingleton<MapPoolManager>.instance.Remove(EnemyCars[i].gameObject, EnemyCars[i].gameObject.name);
		}
		
		// 위험 차 제거
		GameObject[] DangerCars = GameObject.FindGameObjectsWithTag("DangerCar");
		for(int i = 0; i < DangerCars.Length; i++)
		{
			MonoSingleton<MapPoolManager>.instance.Remove(DangerCars[i].transform.root.gameObject, DangerCars[i].transform.root.gameObject.name);
		}
		
		// 아이템 제거
		GameObject[] Items = GameObject.FindGameObjectsWithTag("ITEM");
		for(int i = 0; i < Items.Length; i++)		
		{
			if(Items[i].transform.root.gameObject.name == "Item_Clock")
			{
				Items[i].transform.root.gameObject.GetComponent<AI_Item>().TakeItem();
			}
			else MonoSingleton<MapPoolManager>.instance.Remove(Items[i].transform.root.gameObject , Items[i].transform.root.gameObject.name);
		}
		
		// 오브젝트 제거
		GameObject[] Obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
		for(int i = 0; i < Obstacles.Length; i++)
		{
			MonoSingleton<MapPoolManager>.instance.Remove(Obstacles[i].gameObject, Obstacles[i].gameObject.name);
		}
		
		// 이펙트 제거
		GameObject[] Effects = GameObject.FindGameObjectsWithTag("Effect");
		for(int i = 0; i < Effects.Length; i++)
		{
			MonoSingleton<MapPoolManager>.instance.Remove(Effects[i].gameObject, Effects[i].gameObject.name);
		}
		
		float dTime = 0;
		
		// 무한, 멀티에서만 있는 제거 대상들
		if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY 
		   || MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
		{
			// Only these modes have the other player's car, so it is destroyed only here.
			_MultiCar.OnCarDestroy();
		}
		
		_PlayerAI._playerskillUI.gameObject.SetActive(false);
		_PlayerAI.SetIdentityRotation();
		
		// Setting this freezes Update's gameplay block while the player car drives forward.
		_IsClearDirection = true;
		
		StartCoroutine(SetTimeScale());
		
		while(true)
		{
			dTime += Time.smoothDeltaTime;
			
			if(dTime >= 3.0f)
			{
				_IsClearDirection = false;
				GameSuccess();
				break;
			}

			if(_Recovery)
			{
				_PlayerTrans.Translate(Vector3.forward * 10f * Time.smoothDeltaTime);
			}else
			{
				_PlayerTrans.Translate(Vector3.forward * 4f * Time.smoothDeltaTime);
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// After 1 s it stops play, sets _Recovery, which speeds the drive in ClearDirection, restores
	/// normal time scale, and starts the firework sound and the clear effect.
	/// </summary>
	IEnumerator SetTimeScale()
	{
		yield return new WaitForSeconds(1.0f);

		_IsGamePlaying = false;
		_IsGameStop = true;
		_Recovery = true;
		MonoSingleton<GameInfoManager>.instance._IsPause = true;
		Time.timeScale = 1.0f;
		MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_CLEAR_FIRWORK);
		ShowClearEffect();
		yield break;
	}
	
	/// <summary>
	/// Takes a pooled clear effect, places it at the player's current position, scales it by 1.5
	/// and activates it.
	/// </summary>
	public void ShowClearEffect()
	{
		GameObject clearEffect = MonoSingleton<MapPoolManager>.instance.Instantiate("ClearEffect");
		clearEffect.transform.position = _PlayerTrans.position;
		clearEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		clearEffect.SetActive(true);
		
	}
	
	
} /******** CLASS END ********/
