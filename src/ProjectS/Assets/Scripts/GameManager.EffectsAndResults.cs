/*
 * Spawns pooled effects and HUD objects for the in-game scene, and settles how a run ends:
 * success, failure, pause and resume. Nearly every visual comes from MapPoolManager.Instantiate by
 * prefab name, is placed relative to a given transform or to the player's position, and is then
 * activated. GameSuccess and GameFail branch on GameInfoManager's game mode. Multiplayer and AI
 * play share one path, GameFail gives infinity mode its own path, and every other mode is handled
 * as stage play. Each path computes a score and key reward, writes it into GameInfoManager's
 * temporary user info and accumulated keys, sends it through NetworkManager, starts the result
 * sound and shows a popup over _BackGround. Pause state is held by three flags together:
 * _IsGamePlaying, _IsGameStop and GameInfoManager._IsPause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoSingleton<GameManager>
{
    /// <summary>
    /// Spawns a pooled "BlahHudUI" object under _HudPanel and binds it to trans. The target is
    /// assigned before the object is activated and before StaticHudUI is called, so both already
    /// see the bound transform.
    /// </summary>
    public void AddBlahHud(Transform trans)
    {
        GameObject obj = MonoSingleton<MapPoolManager>.instance.Instantiate("BlahHudUI");
        Transform Objtrans = obj.transform;
        BlahHud Hud = obj.GetComponent<BlahHud>();
        // Assigning Transform.parent keeps the object's world scale and rotation, so both are
        // reset next to match the panel's local space.
        Objtrans.parent = _HudPanel.transform;

        Objtrans.localScale = Vector3.one;
        Objtrans.localRotation = Quaternion.identity;

        Hud._target = trans;

        obj.SetActive(true);
        Hud.StaticHudUI();
    }
    
	/// <summary>
	/// Spawns the pooled "SkillPanel" under _PlayerHudpos and links it both ways. The panel gets
	/// obj's AI_Player and transform, while _PlayerAI gets the panel object and the same
	/// PlayerSkillUI, which is also cached in _playerskillUI.
	/// </summary>
	public void AddPlayerHud(GameObject obj)
	{
        GameObject panel = MonoSingleton<MapPoolManager>.instance.Instantiate("SkillPanel");
        Transform Objtrans = panel.transform;

        PlayerSkillUI Hud = panel.GetComponent<PlayerSkillUI>();

        Objtrans.parent = _PlayerHudpos;

        Objtrans.localScale = Vector3.one;
        Objtrans.localRotation = Quaternion.identity;

        Hud._player = obj.GetComponent<AI_Player>();
        Hud._target = obj.transform;

        // _PlayerAI is the field already held by this class, not a component looked up on obj.
        _PlayerAI._HudUIObj = panel;

        panel.SetActive(true);
        _playerskillUI = Hud;
        _PlayerAI._playerskillUI = Hud;
       
	}

    /// <summary>
    /// Maps a collected item to an effect prefab name and plays it at pos through StartEffectPlay.
    /// When IsFeverver is true the "eff_f_" variants are used and CLOCK and KEY play nothing;
    /// otherwise each listed item has an "eff4_" effect. An Item value not listed in a switch plays
    /// nothing.
    /// </summary>
    public void GetItemEffect(Item item, Vector3 pos,bool IsFeverver)
    {
        if (IsFeverver)
        {
            switch (item)
            {
                case Item.BOLT:
                    StartEffectPlay("eff_f_bolt",pos);
                    break;
                case Item.MUFFLER:
                    StartEffectPlay("eff_f_muffler",pos);
                    break;
                case Item.NUT:
                    StartEffectPlay("eff_f_nut",pos);
                    break;
                case Item.OILCAN:
                    StartEffectPlay("eff_f_oil",pos);
                    break;
                case Item.PIPIE:
                    StartEffectPlay("eff_f_pipe",pos);
                    break;
                case Item.WHEEL:
                    StartEffectPlay("eff_f_wheel",pos);
                    break;
                // In the fever branch these two cases are listed only so that they do nothing.
                case Item.CLOCK:
                    break;
                case Item.KEY:
                    break;
            }
        }
        else
        {
            switch (item)
            {
                case Item.BOLT:
                    StartEffectPlay("eff4_bolt", pos);
                    break;
                case Item.MUFFLER:
                    StartEffectPlay("eff4_muffler", pos);
                    break;
                case Item.NUT:
                    StartEffectPlay("eff4_nut", pos);
                    break;
                case Item.OILCAN:
                    StartEffectPlay("eff4_oilcan", pos);
                    break;
                case Item.PIPIE:
                    StartEffectPlay("eff4_pipe", pos);
                    break;
                case Item.WHEEL:
                    StartEffectPlay("eff4_wheel", pos);
                    break;
                case Item.CLOCK:
                    StartEffectPlay("eff4_time", pos);
                    break;
                case Item.KEY:
                    StartEffectPlay("eff4_key", pos);
                    break;
            }
        }   
    }
    /// <summary>
    /// Spawns a pooled "ComboUI" nine units ahead of the player and alternates sides. _IsComboLeft
    /// picks x = -1.3 and flips to false, so the next call uses x = 1.3 and flips it back. For
    /// example, with the player at z = 40, two calls give (-1.3, 0.05, 49) and then (1.3, 0.05,
    /// 49).
    /// </summary>
    public void GetItemCombo(Transform trans ,int score)
    {
        GameObject obj = MonoSingleton<MapPoolManager>.instance.Instantiate("ComboUI");
        Transform Objtrans = obj.transform;
        Objtrans.localScale = Vector3.one;

        Vector3 pos;

        if (_IsComboLeft)
        {
            pos = new Vector3(-1.3f, 0.05f, _PlayerTrans.position.z + 9.0f);
            _IsComboLeft = false;
        }
        else
        {
            pos = new Vector3(1.3f, 0.05f, _PlayerTrans.position.z + 9.0f);
            _IsComboLeft = true;
        }

        // The vector is written to localPosition, so it equals the world position only when the
        // object has no parent or a parent at the origin.
        Objtrans.localPosition = pos;

        // Init gets the score before the object is activated.
        obj.GetComponent<ComboUI>().Init(score);

        obj.SetActive(true);
    }
   
    /// <summary>
    /// Places a pooled "Ambulance" at x = 0, y = 0, five units behind the player; a player at z =
    /// 120 puts it at z = 115.
    /// </summary>
    public void CreateAmbulanceCar()
    {
        GameObject Ambulance = MonoSingleton<MapPoolManager>.instance.Instantiate("Ambulance");
        Transform trans = Ambulance.transform;
        Vector3 vec = new Vector3(0, 0, _PlayerTrans.position.z - 5);
        trans.position = vec;
    }
    /// <summary>
    /// Uses the same placement as CreateAmbulanceCar with the "TerminateCar_Off5" prefab.
    /// </summary>
    public void CreateTerminateCar()
    {
        GameObject terminate = MonoSingleton<MapPoolManager>.instance.Instantiate("TerminateCar_Off5");
        Transform trans = terminate.transform;
        Vector3 vec = new Vector3(0, 0, _PlayerTrans.position.z - 5);
        trans.position = vec;
    }

    /// <summary>
    /// Spawns the named pooled effect 0.4 units above pos; GetItemEffect routes every item pickup
    /// effect through here. For example, pos (1, 0, 30) gives (1, 0.4, 30). Both position and
    /// localPosition get the same vector, and the later localPosition write sets the final
    /// placement relative to any parent.
    /// </summary>
    public void StartEffectPlay(string name,Vector3 pos)
    {
        GameObject Effect = null;
        
        Effect = MonoSingleton<MapPoolManager>.instance.Instantiate(name);
        Vector3 vec = pos;
        vec.y += 0.4f;
        Effect.transform.position = vec;
        Effect.transform.localPosition = vec;
    }

	/// <summary>
	/// Hides the player object, plays "car_eff_bumb" at trans and schedules the end of the game.
	/// The coroutine is started by its string name, so StopCoroutine("DestroyEndGame") can cancel
	/// it.
	/// </summary>
	public void ShowDestroyPlayerEffect(Transform trans, GameObject obj)
	{
        obj.SetActive(false);
        GameObject Effect = MonoSingleton<MapPoolManager>.instance.Instantiate("car_eff_bumb");
		Effect.transform.position = trans.position;
		Effect.SetActive(true);
        StartCoroutine("DestroyEndGame");

	}
    /// <summary>
    /// Shows the same explosion as ShowDestroyPlayerEffect but starts no DestroyEndGame, so no game
    /// over is scheduled from here.
    /// </summary>
    public void ShowDestroyPlayerEffect_Multi(Transform trans, GameObject obj)
    {
        obj.SetActive(false);
        GameObject Effect = MonoSingleton<MapPoolManager>.instance.Instantiate("car_eff_bumb");
        Effect.transform.position = trans.position;
        Effect.SetActive(true);
    }

    /// <summary>
    /// Plays "enemy_eff_bumb" at trans, scaled evenly by size (size 2 gives scale (2, 2, 2)), then
    /// returns obj through its AI_Enemy.ReturnToPool. obj must carry an AI_Enemy component, or
    /// GetComponent returns null and the call throws.
    /// </summary>
    public void ShowDestroyEnemyEffect(Transform trans , GameObject obj ,float size )
	{
        GameObject Effect = MonoSingleton<MapPoolManager>.instance.Instantiate("enemy_eff_bumb");
		Effect.transform.position = trans.position;
		Effect.transform.localScale = new Vector3(size , size , size);
        Effect.SetActive(true);

        obj.GetComponent<AI_Enemy>().ReturnToPool();
    }

    /// <summary>
    /// Uses the same effect as the enemy case, but obj goes back through MapPoolManager.Remove with
    /// obj.name passed as the key.
    /// </summary>
    public void ShowDestroyObstacleEffect(Transform trans, GameObject obj, float size)
    {
        GameObject Effect = MonoSingleton<MapPoolManager>.instance.Instantiate("enemy_eff_bumb");
        Effect.transform.position = trans.position;
        Effect.transform.localScale = new Vector3(size, size, size);
        Effect.SetActive(true);

        MonoSingleton<MapPoolManager>.instance.Remove(obj, obj.name);
    }

    /// <summary>
    /// Plays "CrushEffect" half a unit further along z than trans. temp_CEffpos is a field used as
    /// scratch, so after a call it holds the last crush position.
    /// </summary>
    public void ShowCrushEffedct(Transform trans)
    {
        GameObject Effect = MonoSingleton<MapPoolManager>.instance.Instantiate("CrushEffect");
        temp_CEffpos = trans.position;
        temp_CEffpos.z += 0.5f;
        Effect.transform.position = temp_CEffpos;
        Effect.SetActive(true);
    }
	
	
	/// <summary>
	/// Waits three seconds after the player's car explodes, then calls GameOver with CAUSE_DESTORY.
	/// If _IsGameOver is already set on entry, it ends after one frame. If _IsGameOver becomes set
	/// during the wait, the loop exits without calling GameOver, so this coroutine never reaches
	/// GameOver a second time.
	/// </summary>
	IEnumerator DestroyEndGame()
	{
        if (_IsGameOver)
        {
            yield return null;
            yield break;
        }
        
        float temp_time = 0.0f;
        bool _isaction = false;

        while(true)
        {
            // Time.deltaTime is scaled by Time.timeScale, so a timeScale of 0 freezes this
            // countdown.
            temp_time += Time.deltaTime;

            // The elapsed time is checked before _IsGameOver each frame, so if both hold in the
            // same frame GameOver is still called.
            if(temp_time >= 3.0f)
            {
                _isaction = true;
                break;
            }

            if(_IsGameOver)
            {
                break;
            }

            yield return null;
        }

        if (_isaction)
            GameOver(GameOverType.CAUSE_DESTORY);
	}
    /// <summary>
    /// Flags multiplayer and AI play with _IsMultiStart and turns on the AI opponent only for AI
    /// play. It then clears the global pause, hides the backdrop and sets _IsGamePlaying last.
    /// </summary>
    public void GameStart()
    {
        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY || MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
        {
            _IsMultiStart = true;
        }

        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
        {
            OnAIPlayer();
        }

        MonoSingleton<GameInfoManager>.instance._IsPause = false;
       
        _BackGround.SetActive(false);
        
        _IsGamePlaying = true;
        
    }

    /// <summary>
    /// GameSuccess and OnPause call this to reset both steering buttons before showing their
    /// popups.
    /// </summary>
    public void BtnReset()
    {
        _leftBtn.ResetInfo();
        _rightBtn.ResetInfo();
    }

    /// <summary>
    /// Pauses the game, clears the warning sound and asks ConfirmToastForNotNetwork whether keys
    /// may be rewarded, then settles a win by game mode.
    /// </summary>
    public void GameSuccess()
    {
        MonoSingleton<GameInfoManager>.instance._IsPause = true;
        
        _WarnSndType = TIMELECKSOUND.NONE;
        
        // When IsKeyReward is false, the win keys and picked-up keys below become 0. The stage 50,
        // 60 and 70 bonuses are not gated by it.
        bool IsKeyReward = ConfirmToastForNotNetwork();
        BtnReset();
            
        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY || MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
        {
            if (_MultiPauseOption.activeSelf)
                _MultiPauseOption.SetActive(false);

            // The room is left before any result is stored or shown.
            PhotonProtocol.instance.LeaveRoom();

            int score = -1;
            int keys = -1;

            // Both branches use the same formula, score = 100 + (int)(500 + 50 × streak). For
            // example, _WinningStreak 3 gives 100 + 650 = 750, and keys = (int)(7.5) = 7 plus the
            // keys picked up during the run.
            if (_IsOtherPlayerOut)
            {
                score = 100 + (int)((500 + 500 * (MonoSingleton<UserDataManager>.instance._UserInfo._WinningStreak * 0.1f)));
                if (IsKeyReward)
                {
                    keys = (int)(score * 0.01f);
                    keys += _GetItemKeyCnt;
                }
                else
                {
                    keys = 0;
                }
            }
            else
            {            
                score = 100 + (int)((500 + 500 * (MonoSingleton<UserDataManager>.instance._UserInfo._WinningStreak * 0.1f)));
                if (IsKeyReward)
                {
                    keys = (int)(score * 0.01f);
                    keys += _GetItemKeyCnt;
                }
                else
                {
                    keys = 0;
                }
            }
            
            MonoSingleton<GameInfoManager>.instance._TempMultiUserInfo._Score = score;
            // The same key count goes into _AccumulateKeys, into _TempMultiUserInfo._KeyMoney and
            // into the MultiPopup as both _Keyvalue and _AddKey.
            MonoSingleton<GameInfoManager>.instance._AccumulateKeys += keys;
            
            MonoSingleton<GameInfoManager>.instance._TempMultiUserInfo._KeyMoney += keys;
            
            _MultiOption.GetComponent<MultiPopup>()._Keyvalue = keys;
            MonoSingleton<GameInfoManager>.instance.SetUserInfo(UserInfoType.PLAYTIME, _playtimes);
            MonoSingleton<UserDataManager>.instance._PlayTime = _playtimes;
            _MultiOption.GetComponent<MultiPopup>()._AddKey = keys;
            // true marks a win; GameFail passes false to the same call.
            MonoSingleton<NetworkManager>.instance.RenewalUserDataForMulti(true);
            StartCoroutine(PlayGameOverSound(true));
            _ClearEffect.SetActive(true);
            _MultiOption.GetComponent<MultiPopup>().SetMultiPopupInfo(true);
            _MultiOption.SetActive(true);

            _BackGround.SetActive(true);

            // The win count includes this win (_WinCnt + 1). The else-if chain runs from tier 5
            // down, so each call unlocks at most one tier: the highest tier not yet held whose
            // threshold is reached. The whole block is skipped once tier 5 is held.
            if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_13_5)
            {
                temp_Win = MonoSingleton<UserDataManager>.instance._UserInfo._WinCnt + 1;
                if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_13_5) && temp_Win >= MonoSingleton<UserDataManager>.instance.achievement_achi_13_5)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.MARGIN_5);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_MARGIN_5");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_13_4) && temp_Win >= MonoSingleton<UserDataManager>.instance.achievement_achi_13_4)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.MARGIN_4);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_MARGIN_4");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_13_3) && temp_Win >= MonoSingleton<UserDataManager>.instance.achievement_achi_13_3)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.MARGIN_3);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_MARGIN_3");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_13_2) && temp_Win >= MonoSingleton<UserDataManager>.instance.achievement_achi_13_2)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.MARGIN_2);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_MARGIN_2");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_13_1) && temp_Win >= MonoSingleton<UserDataManager>.instance.achievement_achi_13_1)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.MARGIN_1);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_MARGIN_1");
                }
            }
        }
        else
        {         
            // Stage mode: _KeyMoney, as it stands before this call, is doubled on a stage's first
            // clear, then picked-up keys are added. For example, 30 on a first clear with 5 picked
            // up gives 65. _StageNum is 1-based, hence the index _StageNum - 1.
            if (IsKeyReward)
            {
                if (!MonoSingleton<UserDataManager>.instance._UserInfo._LStageInfo[_StageNum - 1]._IsClear)
                {
                    _KeyMoney *= 2;
                }
                _KeyMoney += _GetItemKeyCnt;
                MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney += _KeyMoney;
            }
            else
            {
                // With no reward, _KeyMoney is zeroed, so the _AccumulateKeys update and the
                // popup's _AddKey below also get 0.
                _KeyMoney = 0;
                MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney += 0;
            }
            MonoSingleton<GameInfoManager>.instance.SetUserInfo(UserInfoType.PLAYTIME, _playtimes);
            MonoSingleton<GameInfoManager>.instance.SetUserInfo(UserInfoType.ISCLEAR, true);
            
            // Next, the stage score rewards combos and fever and takes points off for oil, time
            // and crashes. For example, goal 1000, max combo 10 (+60), combos 5 (+20), fevers 2
            // (+92), oil 10 (-20), play time 30.7 truncated to 30 before multiplying (-270) and
            // crashes 2 (-10) give 872. The result is not clamped below zero.
            MonoSingleton<GameInfoManager>.instance._TempUserInfo._IsClear = true;          
            //점수 계산
            int score =_MaxGoalScore
                    + MonoSingleton<GameInfoManager>.instance._TempUserInfo._MaxCombo * 6
                    + MonoSingleton<GameInfoManager>.instance._TempUserInfo._ComboCnt * 4
                    + MonoSingleton<GameInfoManager>.instance._TempUserInfo._FeverCnt * 46
                    - MonoSingleton<GameInfoManager>.instance._TempUserInfo._ConsumeOilCnt * 2
                    - (int)MonoSingleton<GameInfoManager>.instance._TempUserInfo._PlayTime * 9
                    - MonoSingleton<GameInfoManager>.instance._TempUserInfo._CrashCnt * 5;
            
            // Skill unlocks for this stage are applied before the bonus keys and furniture
            // unlocks.
            _ClearPopup.SkillUnLockToStage(_StageNum);
            
            // Stages 50, 60 and 70 grant 500, 600 and 700 bonus keys while the matching _IsKey
            // flag is false. These go straight to the temporary key money and accumulated keys, so
            // they are not part of _KeyMoney or the popup's _AddKey. The flags are not changed
            // here.
            switch(_StageNum)
            {
                case 50:
                    if (!(MonoSingleton<UserDataManager>.instance._UserInfo._IsKey1))
                    {
                        MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney += 500;
                        MonoSingleton<GameInfoManager>.instance._AccumulateKeys += 500;
                    }
                    break;
                case 60:
                    if (!(MonoSingleton<UserDataManager>.instance._UserInfo._IsKey2))
                    {
                        MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney += 600;
                        MonoSingleton<GameInfoManager>.instance._AccumulateKeys += 600;
                    }
                    break;
                case 70:
                    if (!(MonoSingleton<UserDataManager>.instance._UserInfo._IsKey3))
                    {
                        MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney += 700;
                        MonoSingleton<GameInfoManager>.instance._AccumulateKeys += 700;
                    }
                    break;
            }
            
            _ClearPopup.FurnitureUnLockToStage(_StageNum);
            // The locally computed score is stored through SetUserInfo before the data is sent
            // over the network.
            MonoSingleton<GameInfoManager>.instance.SetUserInfo(UserInfoType.SCORE, score);
            MonoSingleton<GameInfoManager>.instance._AccumulateKeys += _KeyMoney;
            _ClearOption.GetComponent<ClearPopup>()._AddKey = _KeyMoney;
            
            //Network통신
            MonoSingleton<NetworkManager>.instance.EenewalUserData();
            
            //GameClearSound Playing..
            StartCoroutine(PlayGameOverSound(true));
            _ClearEffect.SetActive(true);

            #region AchievementDataSave
            // The stage-milestone achievements are independent ifs keyed to exact stages 20, 40,
            // 60, 80 and 100, so at most the one matching _StageNum can fire. The block is skipped
            // once tier 5 is held.
            if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_05_5)
            {
                if (!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_05_1) && _StageNum == 20)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OUTSTANDING_CHASER_1);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_OUTSTANDING_CHASER_1");
                }
                if (!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_05_2) && _StageNum == 40)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OUTSTANDING_CHASER_2);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_OUTSTANDING_CHASER_2");
                }
                if (!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_05_3) && _StageNum == 60)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OUTSTANDING_CHASER_3);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_OUTSTANDING_CHASER_3");
                }
                if (!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_05_4) && _StageNum == 80)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OUTSTANDING_CHASER_4);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_OUTSTANDING_CHASER_4");
                }
                if (!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_05_5) && _StageNum == 100)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OUTSTANDING_CHASER_5);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_OUTSTANDING_CHASER_5");
                }
            }

           
            // Runs only when this run's _TempUserInfo._Score beats the stored best for
            // _TempUserInfo._Stage, and it overwrites that best. TempSum is the improvement plus
            // _TotalScore. For example, a best of 800 raised to 900 with a total of 5000 gives
            // 5100. The tier chain below follows the same top-down, one-tier rule as the win
            // achievements.
            if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_02_5 && MonoSingleton<UserDataManager>.instance._UserInfo._LStageInfo[MonoSingleton<GameInfoManager>.instance._TempUserInfo._Stage - 1]._MaxScore < MonoSingleton<GameInfoManager>.instance._TempUserInfo._Score)
            {                
                int TempSum = MonoSingleton<GameInfoManager>.instance._TempUserInfo._Score - MonoSingleton<UserDataManager>.instance._UserInfo._LStageInfo[MonoSingleton<GameInfoManager>.instance._TempUserInfo._Stage - 1]._MaxScore;
                MonoSingleton<UserDataManager>.instance._UserInfo._LStageInfo[MonoSingleton<GameInfoManager>.instance._TempUserInfo._Stage - 1]._MaxScore = MonoSingleton<GameInfoManager>.instance._TempUserInfo._Score;
                TempSum += (MonoSingleton<UserDataManager>.instance._UserInfo._TotalScore);

                if (!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_02_5) && TempSum >= MonoSingleton<UserDataManager>.instance.achievement_achi_02_5)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.DRIVER_MASTER_5);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_DRIVER_MASTER_5");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_02_4) && TempSum >= MonoSingleton<UserDataManager>.instance.achievement_achi_02_4)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.DRIVER_MASTER_4);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_DRIVER_MASTER_4");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_02_3) && TempSum >= MonoSingleton<UserDataManager>.instance.achievement_achi_02_3)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.DRIVER_MASTER_3);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_DRIVER_MASTER_3");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_02_2) && TempSum >= MonoSingleton<UserDataManager>.instance.achievement_achi_02_2)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.DRIVER_MASTER_2);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_DRIVER_MASTER_2");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_02_1) && TempSum >= MonoSingleton<UserDataManager>.instance.achievement_achi_02_1)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.DRIVER_MASTER_1);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_DRIVER_MASTER_1");
                }
            }
            #endregion
            // The clear popup and backdrop are shown only after all rewards and achievements have
            // been recorded.
            _ClearOption.SetActive(true);

            _BackGround.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the infinity popup with the distance and the key value. "N1" formats the distance with
    /// one decimal place and group separators (1234.56 becomes "1,234.6" in an English culture),
    /// and string.Format("{0}", s) returns s unchanged. The key text reads
    /// _TempUserInfiInfo._KeyValue, so GameFail sets that value before calling this.
    /// </summary>
    public void SetInfinityInfo()
    {
        _InfinityOption.GetComponent<InfinityPopup>().SetMileTxt_PosSetting(string.Format("{0}", _Distance.ToString("N1")), _Distance);
        _InfinityOption.GetComponent<InfinityPopup>().SetKeyTxt(string.Format("{0}", MonoSingleton<GameInfoManager>.instance._TempUserInfiInfo._KeyValue));
    }

    /// <summary>
    /// Pauses the game, asks whether keys may be rewarded and clears the warning sound, then
    /// settles a loss by game mode. The infinity-mode branch shows the clear effect and passes true
    /// to PlayGameOverSound.
    /// </summary>
    public void GameFail(UserInfoType type)
    {
        MonoSingleton<GameInfoManager>.instance._IsPause = true;
        
        bool IsKeyReward = ConfirmToastForNotNetwork();
        
        _WarnSndType = TIMELECKSOUND.NONE;
        
        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY || MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
        {
            if (_MultiPauseOption.activeSelf)
                _MultiPauseOption.SetActive(false);

            PhotonProtocol.instance.LeaveRoom();

            // (int)(streak × 0.1f) truncates before multiplying by 50, so streaks 0 to 9 add
            // nothing and 10 to 19 add 50. For example, streak 12 gives 100 + 50 + 50 = 200. The
            // clamp to 50 takes effect only when that truncated term is -2 or lower.
            int score = 100 + (50 + 50 * ((int)(MonoSingleton<UserDataManager>.instance._UserInfo._LosingStreak * 0.1f)));

            if (score <= 50)
                score = 50;

            MonoSingleton<GameInfoManager>.instance._TempMultiUserInfo._Score = score;
            _MultiOption.GetComponent<MultiPopup>().SetMultiPopupInfo(false);
            MonoSingleton<GameInfoManager>.instance.SetUserInfo(UserInfoType.PLAYTIME, _playtimes);
            MonoSingleton<UserDataManager>.instance._PlayTime = _playtimes;

            // A multiplayer loss grants only picked-up keys, and IsKeyReward is not consulted.
            int keys = _GetItemKeyCnt;
                 
            MonoSingleton<GameInfoManager>.instance._AccumulateKeys += keys;
            
            MonoSingleton<GameInfoManager>.instance._TempMultiUserInfo._KeyMoney += keys;
            
            _MultiOption.GetComponent<MultiPopup>()._Keyvalue = keys;
            _MultiOption.GetComponent<MultiPopup>()._AddKey = keys;
            MonoSingleton<NetworkManager>.instance.RenewalUserDataForMulti(false);
            StartCoroutine(PlayGameOverSound(false));
            _MultiOption.SetActive(true);
            
            MonoSingleton<GameInfoManager>.instance._IsPause = true;
            _BackGround.SetActive(true);
        }
        else if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.INFINITY)
        {
            // Infinity keys are (int)(distance × 0.015) plus picked-up keys, or 0 without a
            // reward. For example, 1000 miles and 3 picked-up keys give 15 + 3 = 18.
            int keys = -1;
            
            if (IsKeyReward)
            {
                keys = (int)(_Distance * 0.015f);
                keys += _GetItemKeyCnt;
            }
            else
                keys = 0;
            
            MonoSingleton<GameInfoManager>.instance._AccumulateKeys += keys;
            // This is an assignment, not +=, so _KeyValue holds only this run's keys when
            // SetInfinityInfo reads it.
            MonoSingleton<GameInfoManager>.instance._TempUserInfiInfo._KeyValue = keys;
            _InfinityOption.GetComponent<InfinityPopup>()._KeyValue = keys;
            _InfinityOption.GetComponent<InfinityPopup>()._AddKey = keys;
            SetInfinityInfo();
            MonoSingleton<UserDataManager>.instance._PlayTime = _playtimes;
            MonoSingleton<GameInfoManager>.instance.SetUserInfo(UserInfoType.PLAYTIME, _playtimes);
            MonoSingleton<GameInfoManager>.instance._TempUserInfiInfo._IsSaved = true;
            // The distance and the saved flag are written before RenewalUserDataForInfinity sends
            // the data.
            MonoSingleton<GameInfoManager>.instance._TempUserInfiInfo._Miles = _Distance;
            MonoSingleton<NetworkManager>.instance.RenewalUserDataForInfinity();
            InfiniteMapGenerator();
            StartCoroutine(PlayGameOverSound(true));
            _ClearEffect.SetActive(true);
            _InfinityOption.SetActive(true);
            _BackGround.SetActive(true);
        }
        else
        {
            // Stage failure clears ISCLEAR and sets the flag of the UserInfoType passed in, so the
            // caller chooses which failure cause is recorded.
            MonoSingleton<GameInfoManager>.instance.SetUserInfo(UserInfoType.PLAYTIME, _playtimes);
            MonoSingleton<GameInfoManager>.instance.SetUserInfo(UserInfoType.ISCLEAR, false);
            MonoSingleton<GameInfoManager>.instance.SetUserInfo(type, true);
            
            // Only GetItemKeyCnt is granted here, and IsKeyReward does not gate it.
            int keys = GetItemKeyCnt;
            
            MonoSingleton<GameInfoManager>.instance._AccumulateKeys += keys;
            _FailOption.GetComponent<FailPopup>()._AddKey = keys;
            MonoSingleton<NetworkManager>.instance.EenewalUserData();
            StartCoroutine(PlayGameOverSound(false));
            
            // The fail count includes this failure (_FailStageCnt + 1), and the tiers unlock with
            // the same top-down, one-tier chain as above.
            if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_10_5)
            {
                temp_FailCnt = MonoSingleton<UserDataManager>.instance._UserInfo._FailStageCnt + 1;
                if (!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_10_5) && temp_FailCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_10_5)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.CHALLENGER_5);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_CHALLENGER_5");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_10_4) && temp_FailCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_10_4)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.CHALLENGER_4);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_CHALLENGER_4");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_10_3) && temp_FailCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_10_3)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.CHALLENGER_3);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_CHALLENGER_3");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_10_2) && temp_FailCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_10_2)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.CHALLENGER_2);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_CHALLENGER_2");
                }
                else if(!(MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_10_1) && temp_FailCnt >= MonoSingleton<UserDataManager>.instance.achievement_achi_10_1)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.CHALLENGER_1);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("GPGS_ACHIEVEMENT_CHALLENGER_1");
                }
            }
            _FailOption.SetActive(true);
            _BackGround.SetActive(true);
        }
    }

	/// <summary>
	/// Sets the same three pause flags that TempGameResume clears, and leaves Time.timeScale
	/// unchanged.
	/// </summary>
	public void GameStop()
	{
		_IsGamePlaying = false;
        MonoSingleton<GameInfoManager>.instance._IsPause = true;
		_IsGameStop = true;
	}

	public void TempGameResume()
	{
		_IsGamePlaying = true;
		// Resuming forces timeScale back to 1 whatever value it had.
		Time.timeScale = 1.0f;
		_IsGameStop = false;
        MonoSingleton<GameInfoManager>.instance._IsPause = false;
    }
		
	public void MainMenu()
	{   
		// SceneManager.LoadScene by name needs "Main" to be in the build settings.
		SceneManager.LoadScene("Main");	
	}

	public void Exit()
	{
		// Application.Quit has no effect when running in the Editor.
		Application.Quit();
	}

	/// <summary>
	/// The effect sound storage is paused and the warning sound cleared before any check, so they
	/// stay that way even when a guard below refuses the pause.
	/// </summary>
	public void OnPause()
	{
        MonoSingleton<SoundManager>.instance._EfmStorage.Pause();
        _WarnSndType = TIMELECKSOUND.NONE;
        
        // Multiplayer and AI play show their pause popup without the guards and without setting
        // _IsGamePlaying, _IsGameStop or _IsPause.
        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY || MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
        {
            _PopupObject = _MultiPauseOption;
            MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INGAME_POPUP;
            MonoSingleton<GameDataManager>.instance.SetTextLanguage(_MultiPauseOption.GetComponent<PausePopup>()._MultiPauseTxt, 709);
            _MultiPauseOption.SetActive(true);
            _BackGround.SetActive(true);
        }
        else
        {
            // _PopupObject is set before the guards, so it changes even when the pause is refused.
            _PopupObject = _PauseOption;

            if (_IsClearDirection)
            {
                return;
            }

            // The pause is refused only when both _IsEnablePause and _IsGamePlaying are false;
            // either one being true lets it through.
            if (_IsEnablePause == false && _IsGamePlaying == false)
            {
                return;
            }

            if (_PlayerAI._IsDie)
            {
                return;
            }

            // The pause is also refused while the player is dead or in the SLIP state.
            if (_PlayerAI.GetCurState() == AI_Base.AISTATE.SLIP)
            {
                return;
            }

            MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INGAME_POPUP;


            BtnReset();

            _IsGamePlaying = false;
            MonoSingleton<GameInfoManager>.instance._IsPause = true;
            _IsGameStop = true;
            _PauseOption.SetActive(true);
            _BackGround.SetActive(true);
        }
	}

}
