/*
 * Runs the stage lifecycle of the in-game scene: the pre-stage mission panel, starting, resuming,
 * replaying and continuing a run, and the animated hand-off that loads the next stage scene. Play
 * is gated by the shared flags _IsGameStop, _IsGamePlaying and GameInfoManager's _IsPause. Most
 * entry points set these to stopped and not playing, then call StartStage, which launches
 * GameStartForVoice only while _IsGamePlaying is false. For Photon multiplayer,
 * SetupMultiplayerGame or SetupAIplayerGame places both cars and sets _multiplayerReady, which the
 * receive handlers check before acting. The StandingMultiPlay wait ends when the time-sync
 * exchange hides _MultiStandLoading, or it gives up after 7 seconds.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using Hashtable = ExitGames.Client.Photon.Hashtable;

using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Profiling;


public partial class GameManager : MonoSingleton<GameManager>
{
    /// <summary>
    /// Called before a stage begins and branches on game mode. AI play and infinity mode start at
    /// once. Multiplay shows the waiting overlay and begins time sync. Every other mode lays out
    /// the goal widgets for the stage type and shows the mission panel, leaving the game paused.
    /// </summary>
    public void OnMissionPanel()
    {
        // All three goal widgets and the backdrop are hidden first, so each stage-type case below
        // only has to turn on the ones it uses.
        _GearObj.SetActive(false);
        _OilObj.SetActive(false);
        _TimeObj.SetActive(false);
        _BackGround.SetActive(false);

        Transform gearobj = _GearObj.transform;
        Transform oilobj = _OilObj.transform;
        Transform timeobj = _TimeObj.transform;

        // Setting _IsGamePlaying to false before StartStage makes StartStage's check pass, so the
        // start coroutine runs.
        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
        {
            _MissionPanel.SetActive(false);

            MonoSingleton<GameInfoManager>.instance._IsPause = true;
            _IsGameStop = true;     //일시정지
            _IsGamePlaying = false; //시작 유도전 상태
            StartStage();
        }
        else if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY)
        {
            _MissionPanel.SetActive(false);

            MonoSingleton<GameInfoManager>.instance._IsPause = true;
            _IsGameStop = true;     //일시정지
            _IsGamePlaying = false; //시작 유도전 상태

            _MultiStandLoading.SetActive(true);

            // Only the non-master client sends its elapsed time since PhotonProtocol's startTime.
            // A time that comes back is handled by UpdataReceivedToStanding.
            if (PhotonNetwork.player.IsMasterClient == false)
            {
                SendTimeData();
            }

            // Starts the waiting watchdog. Stage start itself only happens once
            // ConfirmTimeCallForPhoton or ConfirmTimeCall accepts the times.
            ReadyForTheMultiPlay();
        }
        else if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.INFINITY)
        {
            // Infinity mode does not touch the pause flags here, so StartStage only runs the start
            // coroutine if _IsGamePlaying is already false.
            StartStage();
        }
        else
        {
            // S_ shows only the gear goal, centered. S_T and S_O pair gear with time or oil on the
            // left and right anchors. S_O_T spreads all three over the left, middle and right
            // anchors. NONE shows nothing.
            switch ((StageType)_Stagetype)
            {
                case StageType.NONE:
                    break;
                case StageType.S_:
                    {
                        _GearObj.SetActive(true);

                        gearobj.parent = _MPMiddlePos.transform;
                        gearobj.localPosition = Vector3.zero;

                        // sb is a shared StringBuilder, so its Length is cleared before each
                        // reuse. "#,###" groups thousands, so 12500 becomes "12,500", and a goal
                        // of 0 gives an empty label.
                        sb.Length = 0;
                        _GearVal.text = sb.AppendFormat("{0:#,###}", _GoalScore).ToString();
                    }
                    break;
                case StageType.S_T:
                    {
                        _GearObj.SetActive(true);
                        _TimeObj.SetActive(true);

                        gearobj.parent = _MPLPos.transform;
                        gearobj.localPosition = Vector3.zero;

                        timeobj.parent = _MPRPos.transform;
                        timeobj.localPosition = Vector3.zero;

                        sb.Length = 0;
                        _GearVal.text = sb.AppendFormat("{0:#,###}", _GoalScore).ToString();
                        sb.Length = 0;
                        // The cast truncates the play time, so 45.8 shows as "45s".
                        _TimeVal.text = sb.AppendFormat("{0}s", (int)_PlayTime).ToString();
                    }
                    break;
                case StageType.S_O:
                    {
                        _GearObj.SetActive(true);
                        _OilObj.SetActive(true);

                        gearobj.parent = _MPLPos.transform;
                        gearobj.localPosition = Vector3.zero;

                        oilobj.parent = _MPRPos.transform;
                        oilobj.localPosition = Vector3.zero;

                        sb.Length = 0;
                        _GearVal.text = sb.AppendFormat("{0:#,###}", _GoalScore).ToString();
                        sb.Length = 0;
                        _OilVal.text = sb.AppendFormat("{0}L", _OilAmount).ToString();
                    }
                    break;
                case StageType.S_O_T:
                    {
                        _GearObj.SetActive(true);
                        _OilObj.SetActive(true);
                        _TimeObj.SetActive(true);

                        gearobj.parent = _MPLeftPos.transform;
                        gearobj.localPosition = Vector3.zero;

                        oilobj.parent = _MPMiddlePos.transform;
                        oilobj.localPosition = Vector3.zero;

                        timeobj.parent = _MPRightPos.transform;
                        timeobj.localPosition = Vector3.zero;

                        sb.Length = 0;
                        _GearVal.text = sb.AppendFormat("{0:#,###}", _GoalScore).ToString();
                        sb.Length = 0;
                        _TimeVal.text = sb.AppendFormat("{0}s", (int)_PlayTime).ToString();
                        sb.Length = 0;
                        _OilVal.text = sb.AppendFormat("{0}L", _OilAmount).ToString();
                    }
                    break;
            }

            // The panel labels are refilled through GameDataManager's language lookup every time
            // the panel opens.
            MonoSingleton<GameDataManager>.instance.SetTextLanguage(_MissionTitleTxt, 717);
            MonoSingleton<GameDataManager>.instance.SetTextLanguage(_GearTxt, 718);
            MonoSingleton<GameDataManager>.instance.SetTextLanguage(_OilTxt, 719);
            MonoSingleton<GameDataManager>.instance.SetTextLanguage(_TimeTxt, 720);

            _MissionPanel.SetActive(true);

            // On the panel path both pause flags stay set, so nothing runs until StartStage is
            // called.
            MonoSingleton<GameInfoManager>.instance._IsPause = true;
            _BackGround.SetActive(true);
            _IsGameStop = true;    //일시정지
            _IsGamePlaying = false; //시작 유도전 상태
        }
    }

    /// <summary>
    /// Unpauses play, restarts the stored effect sound and marks the escape state as in-game. If
    /// the stage timer is low, it restarts the low-time warning: 5 or less picks FAST_SND, and
    /// above 5 up to 10 picks SLOW_SND (so 7 gives SLOW). _IsLeckSndOn keeps a second warning
    /// coroutine from starting.
    /// </summary>
    public void Resume()
    {
        MonoSingleton<SoundManager>.instance._EfmStorage.Play();
        MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INGAME;

        _IsGameStop = false;
        Time.timeScale = 1f;
        _IsGamePlaying = true; //시작 유도전 상태

        if (_StageTime <= 5)
        {
            _WarnSndType = TIMELECKSOUND.FAST_SND;

            if (!_IsLeckSndOn)
            {
                StartCoroutine(OnTimeLeckSound());
                _IsLeckSndOn = true;
            }
        }
        else if (_StageTime <= 10)
        {
            _WarnSndType = TIMELECKSOUND.SLOW_SND;

            if (!_IsLeckSndOn)
            {
                StartCoroutine(OnTimeLeckSound());
                _IsLeckSndOn = true;
            }
        }
    }

    /// <summary>
    /// Waiting for the other player is done in a coroutine so the overlay stays responsive.
    /// </summary>
    public void ReadyForTheMultiPlay()
    {
        StartCoroutine(StandingMultiPlay());
    }
    /// <summary>
    /// Polls once per frame using Time.deltaTime, so the timer only advances while Time.timeScale
    /// is above 0. It shows a toast once at 5 seconds, exits through ExitMultiError at 7 seconds,
    /// and stops quietly as soon as _MultiStandLoading has been hidden.
    /// </summary>
    IEnumerator StandingMultiPlay()
    {
        float temp_time = 0;

        bool _IsShowPopup = false;

        while (true)
        {
            temp_time += Time.deltaTime;

            // The toast check runs before the exit check. If one long frame jumps the timer from
            // under 5 to 7 or more, the toast and the exit both happen in that frame.
            if(temp_time >= 5 && _IsShowPopup == false)
            {
                ShowToastPopupForMulti();
                _IsShowPopup = true;
            }
            if (temp_time >= 7)
            {
                ExitMultiError();
                break;
            }

            if (_MultiStandLoading.activeSelf == false)
            {
                break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Does the same as the watchdog timeout, but immediately: it shows the toast and then exits.
    /// </summary>
    void SetMultiExit()
    {
        ShowToastPopupForMulti();
        ExitMultiError();
    }
    /// <summary>
    /// Clears the stop flag, hides the backdrop and restores normal time scale. The intro coroutine
    /// starts only when not already playing, so calling this mid-run does not restart the intro.
    /// _IsGamePlaying is not changed here.
    /// </summary>
    public void StartStage()
    {
        _IsGameStop = false;
        _BackGround.SetActive(false);
        Time.timeScale = 1f;
        if (!_IsGamePlaying)
            StartCoroutine(GameStartForVoice());
    }

    /// <summary>
    /// Replays the stage, possibly after an ad. When ShowADsCount says an ad is due, the network is
    /// up and no-ads is off, it shows a REPLAYGAME ad, zeroes the counter and saves, without
    /// calling ReplayGame here. If no ad is due, it increments and saves the counter, then replays.
    /// In the other cases it replays without touching the counter.
    /// </summary>
    public void ShowAdsReplayGame()
    {
        // The effect sound is stopped first on every branch.
        MonoSingleton<SoundManager>.instance._EfmStorage.Stop();
        if (MonoSingleton<GameInfoManager>.instance.ShowADsCount())
        {
            if(MonoSingleton<NetworkManager>.instance.CheckNetwork() == true)
            {
                if (!MonoSingleton<UserDataManager>.instance._UserInfo._IsNoADs)
                {
                    BtnReset();
                    MonoSingleton<ADsManager>.instance.ShowPlayCountAds(ADsManager.ADsTYPE.REPLAYGAME);
                    MonoSingleton<UserDataManager>.instance._UserInfo._ADsCount = 0;
                    MonoSingleton<LocalDatabase>.instance.SetUserData();
                }
                else
                {
                    ReplayGame();
                }
            }
            else
            {
                ReplayGame();
            }
        }
        else
        {
            MonoSingleton<UserDataManager>.instance._UserInfo._ADsCount++;
            MonoSingleton<LocalDatabase>.instance.SetUserData();
            ReplayGame();
        }
    }
    /// <summary>
    /// Resets the whole run and starts it again. It sets flags, skill UI, booster, BGM and player
    /// position, returns every tagged scene object to the pool, and zeroes score, combo and
    /// distance. It then restores time and fuel for the stage type, unpauses and calls StartStage.
    /// _IsGamePlaying is set false early so StartStage runs the intro.
    /// </summary>
    public void ReplayGame()
    {
        MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INGAME;
        BtnReset();

        MonoSingleton<GameInfoManager>.instance._IsPause = true;
        _IsGameStop = true;
        _IsGamePlaying = false;
        _GetItemKeyCnt = 0;
        _IsLackOil = false;
        _IsLackTime = false;
        _PlayerAI.SetShowLight(false);
        _IsActiveHornSkill = false;
        UISprite skillimg = _BlackObj.GetComponent<UISprite>();
        _SkillBtn.SetActive(true);
        _BlackObj.SetActive(false);
        _GrayObj.SetActive(false);
        skillimg.fillAmount = 0f;
        _PlayerAI.SetBooster(false, _Carspeed);

        // The integer Random.Range excludes its maximum, so the pick is 1 through Length-1 and
        // index 0 is never chosen. For example, a length of 5 gives 1 to 4.
        BGMCLIP mNextRandomBGM = (BGMCLIP) Random.Range(1, MonoSingleton<SoundManager>.instance._arrAudioClip.Length);

        MonoSingleton<SoundManager>.instance.PlayBGM(mNextRandomBGM);

        // This is the same fixed start position that ContinueGame uses.
        _PlayerTrans.position = new Vector3(0f, 0f, -2.32f);
        _PlayerAI.ResetPlayer();
        _Player.SetActive(true);

        // Each object goes back through MapPoolManager.Remove keyed by its name. For DangerCar and
        // ITEM tags the root object is removed, so the whole hierarchy above the tagged object is
        // returned.
        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        for (int run = 0; run < enemys.Length; run++)
        {
            MonoSingleton<MapPoolManager>.instance.Remove(enemys[run].gameObject, enemys[run].gameObject.name);
        }

        GameObject[] drivedenmys = GameObject.FindGameObjectsWithTag("DangerCar");
        for (int run = 0; run < drivedenmys.Length; run++)
        {
            MonoSingleton<MapPoolManager>.instance.Remove(drivedenmys[run].transform.root.gameObject, drivedenmys[run].transform.root.gameObject.name);
        }

        GameObject[] items = GameObject.FindGameObjectsWithTag("ITEM");
        for (int run = 0; run < items.Length; run++)
        {
            // Item_Clock roots are not removed to the pool. Instead they are taken through
            // AI_Item.TakeItem.
            if (items[run].transform.root.gameObject.name == "Item_Clock")
            {
                items[run].transform.root.gameObject.GetComponent<AI_Item>().TakeItem();
            }
            else
                MonoSingleton<MapPoolManager>.instance.Remove(items[run].transform.root.gameObject, items[run].transform.root.gameObject.name);
        }

        GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
        for (int run = 0; run < obstacles.Length; run++)
        {
            MonoSingleton<MapPoolManager>.instance.Remove(obstacles[run], obstacles[run].name);
        }

        GameObject[] Effect = GameObject.FindGameObjectsWithTag("Effect");
        for (int run = 0; run < Effect.Length; run++)
        {
            MonoSingleton<MapPoolManager>.instance.Remove(Effect[run].gameObject, Effect[run].gameObject.name);
        }

        GameObject[] Probs = GameObject.FindGameObjectsWithTag("Prob");
        for (int run = 0; run < Probs.Length; run++)
        {
            MonoSingleton<MapPoolManager>.instance.Remove(Probs[run].gameObject, Probs[run].gameObject.name);
        }

        FeverCombo = 0;
        ComboCnt = 0;
        CurGoalScore = 0;
        // With the score zeroed, the gauge fill comes out as 0 divided by the maximum, which is 0.
        _ScoreGauge.fillAmount = (float)_CurGoalScore / (float)_MaxGoalScore;
        _playtimes = 0.0f;
        // _MaxFuel is reset here because ContinueGame's refill is computed from it.
        _MaxFuel = _OilAmount;
        _FuelGauge.color = Color.white;
        _CurBreakVal = 0;
        _CurInvincibility = 0;
        _PlayerAI.ResetSkillInfo();
        _IsTerminateCar = false;

        _Distance = 0f;
        _InfinityUI.text = "0.00";

        // Infinity mode only hides the clear effect and resets GeneralIndex. Stage modes also
        // clear fever and speed, then restore the per-type resources below.
        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.INFINITY)
        {
            _ClearEffect.SetActive(false);
            GeneralIndex = 0;
        }
        else
        {
            _IsFever = false;

            _PlayerAI.SetFever(false);
            _PlayerAI.ResetPlayerSpeed();
            _PlayerAI.maxspeeed = _Carspeed;
            MonoSingleton<GameInfoManager>.instance._AccFeverScore = 0;
            _CurGoalScore = 0;

            // S_T restores the timer, S_O restores fuel, and S_O_T restores both. S_ and NONE only
            // had their score reset above.
            switch ((StageType)_Stagetype)
            {
                case StageType.NONE:
                    {
                    }
                    break;
                case StageType.S_:
                    {
                    }
                    break;
                case StageType.S_T:
                    {
                        _StageTime = _PlayTime;
                    }
                    break;
                case StageType.S_O:
                    {
                        _CurFuel = _OilAmount;
                    }
                    break;
                case StageType.S_O_T:
                    {
                        _StageTime = _PlayTime;
                        _CurFuel = _OilAmount;
                    }
                    break;
            }

            SetScoreGaugeFillAmount();
            SetScoreLabel();
            SetFuelGaugeFillAmount();
            SetFuelLabel();
            SetStageTimerLabel();
        }
        _playerskillUI.SetInvincibilityUI(CurInvincibility, MaxInvincibilityVal);

        // Unpausing happens after every reset, so no frame runs with partly reset state.
        MonoSingleton<GameInfoManager>.instance._IsPause = false;
        _IsGameStop = false;
        _IsGameOver = false;
        _FailOption.SetActive(false);

        _PlayerAI.SetIdentityRotation();
        StartStage();
    }
    /// <summary>
    /// Resumes a failed run without resetting score. Only hazards currently on screen are cleared,
    /// combo resets, and time and fuel are topped up to a floor based on progress. It then unpauses
    /// and starts the intro if not already playing.
    /// </summary>
    public void ContinueGame()
    {
        _CurBreakVal = 0;
        _CurInvincibility = 0;
        _PlayerAI.ResetSkillInfo();

        BtnReset();

        _PlayerTrans.position = new Vector3(0f, 0f, -2.32f);
        _Player.GetComponent<AI_Player>().ResetPlayer();
        _Player.SetActive(true);

        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        for (int run = 0; run < enemys.Length; run++)
        {
            // A viewport point with x and y strictly between 0 and 1 and z above 0 is visible and
            // in front of the camera. Objects outside that area stay in the scene.
            Vector3 pos1 = _MainCamera.WorldToViewportPoint(enemys[run].gameObject.transform.position);
            if (pos1.x > 0 && pos1.x < 1 && pos1.y > 0 && pos1.y < 1 && pos1.z > 0)
            {
                MonoSingleton<MapPoolManager>.instance.Remove(enemys[run].gameObject, enemys[run].gameObject.name);
            }
        }

        GameObject[] drivedenmys = GameObject.FindGameObjectsWithTag("DangerCar");
        for (int run = 0; run < drivedenmys.Length; run++)
        {
            Vector3 pos1 = _MainCamera.WorldToViewportPoint(drivedenmys[run].transform.root.gameObject.transform.position);
            if (pos1.x > 0 && pos1.x < 1 && pos1.y > 0 && pos1.y < 1 && pos1.z > 0)
            {

                MonoSingleton<MapPoolManager>.instance.Remove(drivedenmys[run].transform.root.gameObject, drivedenmys[run].transform.root.gameObject.name);
            }
        }
        GameObject[] items = GameObject.FindGameObjectsWithTag("ITEM");
        for (int run = 0; run < items.Length; run++)
        {
            Vector3 pos1 = _MainCamera.WorldToViewportPoint(items[run].transform.root.gameObject.transform.position);
            if (pos1.x > 0 && pos1.x < 1 && pos1.y > 0 && pos1.y < 1 && pos1.z > 0)
            {

                MonoSingleton<MapPoolManager>.instance.Remove(items[run].transform.root.gameObject, items[run].transform.root.gameObject.name);
            }
        }
        GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
        for (int run = 0; run < obstacles.Length; run++)
        {
            Vector3 pos1 = _MainCamera.WorldToViewportPoint(obstacles[run].transform.position);
            if (pos1.x > 0 && pos1.x < 1 && pos1.y > 0 && pos1.y < 1 && pos1.z > 0)
            {

                MonoSingleton<MapPoolManager>.instance.Remove(obstacles[run], obstacles[run].name);
            }
        }
        GameObject[] Effect = GameObject.FindGameObjectsWithTag("Effect");
        for (int run = 0; run < Effect.Length; run++)
        {
            Vector3 pos1 = _MainCamera.WorldToViewportPoint(Effect[run].transform.position);
            if (pos1.x > 0 && pos1.x < 1 && pos1.y > 0 && pos1.y < 1 && pos1.z > 0)
            {
                MonoSingleton<MapPoolManager>.instance.Remove(Effect[run].gameObject, Effect[run].gameObject.name);
            }
        }
        FeverCombo = 0;
        ComboCnt = 0;
        _playtimes = 0.0f;

        // restoreval is the percent of the goal still missing, clamped to at least 10. For
        // example, a score of 300 of 1000 gives 70. A score of 950 gives 5, which is raised to 10.
        float restoreval = 100f - ((float)_CurGoalScore * 100f / (float)_MaxGoalScore);

        if (restoreval <= 10)
            restoreval = 10;

        switch ((StageType)_Stagetype)
        {
            case StageType.NONE:
                {

                }
                break;
            case StageType.S_:
                {

                }
                break;
            case StageType.S_T:
                {
                    // The timer is only raised, never lowered. With _PlayTime 60 and restoreval 70
                    // the floor is 42: a timer of 12 becomes 42, and a timer of 50 stays 50.
                    float calc = (_PlayTime * (restoreval * 0.01f));
                    if (_StageTime <= calc)
                        _StageTime = calc;
                }
                break;
            case StageType.S_O:
                {
                    // The fuel floor is truncated to int. With _MaxFuel 55 and restoreval 70 it is
                    // 38.5, which becomes 38.
                    int calc = (int)(_MaxFuel * (restoreval * 0.01f));
                    if (_CurFuel <= calc)
                        _CurFuel = calc;
                }
                break;
            case StageType.S_O_T:
                {
                    float calc = (_PlayTime * (restoreval * 0.01f));
                    if (_StageTime <= calc)
                        _StageTime = calc;

                    int calc2 = (int)(_MaxFuel * (restoreval * 0.01f));
                    if (_CurFuel <= calc2)
                        _CurFuel = calc2;
                }
                break;
        }
        SetFuelGaugeFillAmount();
        SetFuelLabel();
        SetStageTimerLabel();

        MonoSingleton<GameInfoManager>.instance._IsPause = false;
        _IsGameStop = false;

        // _IsGamePlaying is not changed here, so a run still marked as playing does not replay the
        // intro.
        if (!_IsGamePlaying)
            StartCoroutine(GameStartForVoice());
    }
    /// <summary>
    /// Leaves for the Main scene. Time.timeScale is not changed here.
    /// </summary>
    public void PauseStageBtn()
    {
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Like Resume, but without the sound restart or the low-time warning check.
    /// </summary>
    public void PauseResumeBtn()
    {
        _IsGameStop = false;
        _IsGamePlaying = true; //시작 유도전 상태
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Updates the ad counter, then prepares the stage-number transition. The current number sits
    /// at temp_zero and the next at temp_right, both active. It picks a random loading tip, fades
    /// in the cover panel and starts OnAnimationLoding. The counter only changes when the network
    /// is up and no-ads is off.
    /// </summary>
    public void StartLoading(int curstage, int nextstage)
    {
        if(MonoSingleton<NetworkManager>.instance.CheckNetwork() == true)
        {
            if (MonoSingleton<UserDataManager>.instance._UserInfo._IsNoADs == false)
            {
                if (MonoSingleton<GameInfoManager>.instance.ShowADsCount())
                {
                    MonoSingleton<ADsManager>.instance.ShowPlayCountAds(ADsManager.ADsTYPE.PLAYCNT);
                    MonoSingleton<UserDataManager>.instance._UserInfo._ADsCount = 0;
                    MonoSingleton<LocalDatabase>.instance.SetUserData();
                }
                else
                {
                    MonoSingleton<UserDataManager>.instance._UserInfo._ADsCount++;
                    MonoSingleton<LocalDatabase>.instance.SetUserData();
                }
            }
        }

        temp_cur = curstage;
        temp_next = nextstage;
        // curstage and nextstage are used directly as indices into _NumbersObj.
        _curTrans = _NumbersObj[temp_cur].transform;
        _curTrans.localPosition = temp_zero;
        _NumbersObj[temp_cur].SetActive(true);
        _nextTrans = _NumbersObj[temp_next].transform;
        _nextTrans.localPosition = temp_right;
        _NumbersObj[temp_next].SetActive(true);

        // The integer Range excludes 629, so tip text ids run from 600 to 628.
        int randomTip = UnityEngine.Random.Range(600, 629);

        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_LoadingTipTxt, randomTip);
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_LoadTitleTxt, 12);

        _Coverpanel.gameObject.SetActive(true);
        _IsGamePlaying = false;
        // Time scale is set to 1 so the coroutine's WaitForSeconds and the smoothDeltaTime steps
        // actually advance.
        Time.timeScale = 1f;
        StartCoroutine(OnAnimationLoding());
    }

    /// <summary>
    /// First it fades the cover in by smoothDeltaTime times 8 per frame, which takes about 8 frames
    /// at 60 fps, then waits one second. Next it slides both stage numbers left, shrinking the
    /// current one toward 0.5 and growing the next toward 1. Once both reach their end positions it
    /// snaps the scales and calls StartNextGame.
    /// </summary>
    IEnumerator OnAnimationLoding()
    {
        float temp_al = 0;

        while (true)
        {
            temp_al += Time.smoothDeltaTime*8f;
            _Coverpanel.alpha = temp_al;
            if (temp_al >= 1) break;
            yield return null;
        }

        yield return new WaitForSeconds(1f);//대기시간

        float temp_spd = 1f;
        float temp_curscale = 1f;
        float temp_nextscale = 0.2f;


        temp_curobjscale = new Vector3(0.5f, 0.5f, 0.5f);
        temp_nextobscale = new Vector3(0.5f, 0.5f, 0.5f);

        _curTrans.localScale = temp_curobjscale;
        _nextTrans.localScale = temp_nextobscale;

        while (true)
        {
            // Speed grows by 5% each frame, so the slide accelerates. The step is smoothDeltaTime
            // times 1000 times speed, in local units.
            temp_spd *= 1.05f;
            temp_dTime = Time.smoothDeltaTime * 1000f * temp_spd;

            // Lerp with 0.05 closes 5% of the remaining gap each frame, so the scales approach
            // their targets but are only set exactly when the slide ends.
            temp_curscale = Mathf.Lerp(temp_curscale, 0.5f,0.05f);
            temp_nextscale = Mathf.Lerp(temp_nextscale, 1f,0.05f);

            temp_curobjpos = _curTrans.localPosition;
            temp_curobjpos.x -= temp_dTime;

            temp_nextobjpos = _nextTrans.localPosition;
            temp_nextobjpos.x -= temp_dTime;

            temp_curobjscale.x = temp_curscale;
            temp_curobjscale.y = temp_curscale;
            temp_curobjscale.z = temp_curscale;

            temp_nextobscale.x = temp_nextscale;
            temp_nextobscale.y = temp_nextscale;
            temp_nextobscale.z = temp_nextscale;

            _curTrans.localScale = temp_curobjscale;
            _nextTrans.localScale = temp_nextobscale;

            // Each clamped position is written back at once and reread next frame, so it stays
            // pinned. Assigning the literal -700 and 0 is what lets the exact equality test below
            // succeed.
            if (temp_curobjpos.x <= -700)
            {
                temp_curobjpos.x = -700;
                _curTrans.localPosition = temp_curobjpos;
            }
            if (temp_nextobjpos.x <= 0)
            {
                temp_nextobjpos.x = 0;
                _nextTrans.localPosition = temp_nextobjpos;
            }

            // The slide ends only when both numbers are pinned, even if one arrived earlier.
            if (temp_curobjpos.x == -700 && temp_nextobjpos.x == 0)
            {
                _curTrans.localScale = Vector3.zero;
                _nextTrans.localScale = Vector3.one;

                StartNextGame();
                break;
            }
            _curTrans.localPosition = temp_curobjpos;
            _nextTrans.localPosition = temp_nextobjpos;
            yield return null;
        }
    }

    /// <summary>
    /// Clears per-stage state, hides the clear option and backdrop, then runs StartGame.
    /// </summary>
    void StartNextGame()
    {
        _GetItemKeyCnt = 0;
        _IsGameOver = false;
        BtnReset();

        _ClearOption.SetActive(false);
        _BackGround.SetActive(false);
        
        StartCoroutine(StartGame());
    }
    /// <summary>
    /// For next stage numbers 1, 5 and 10, a tutorial flag equal to 1 is set to 2 and the tutorial
    /// scene is loaded additively, so each one shows once. Otherwise _IsTutorialShow is set
    /// directly. Then the coroutine waits for that flag, stores temp_next as the current stage and
    /// loads NewInGame.
    /// </summary>
    IEnumerator StartGame()
    {
        int nextStageNum = MonoSingleton<GameInfoManager>.instance._mCurStage + 1;
        if(nextStageNum == 1)
        {
            if(MonoSingleton<LocalDatabase>.instance._IsOnTutorialBasic == 1)
            {
                MonoSingleton<GameInfoManager>.instance._IsShowTutorial = true;
                MonoSingleton<LocalDatabase>.instance.IsOnTutorialBasic = 2;
                SceneManager.LoadScene("TutorialBasic", LoadSceneMode.Additive);
            }
            else
            {
                MonoSingleton<GameInfoManager>.instance._IsTutorialShow = true;
            }
        }
        else if(nextStageNum == 5)
        {
            if(MonoSingleton<LocalDatabase>.instance._IsOnTutorialSkill == 1)
            {
                MonoSingleton<GameInfoManager>.instance._IsShowTutorial = true;
                MonoSingleton<LocalDatabase>.instance.IsOnTutorialSkill = 2;
                SceneManager.LoadScene("TutorialSkill", LoadSceneMode.Additive);
            }
            else
            {
                MonoSingleton<GameInfoManager>.instance._IsTutorialShow = true;
            }
        }
        else if (nextStageNum == 10)
        {
            if (MonoSingleton<LocalDatabase>.instance._IsOnTutorialRestore == 1)
            {
                MonoSingleton<GameInfoManager>.instance._IsShowTutorial = true;
                MonoSingleton<LocalDatabase>.instance.IsOnTutorialRestore = 2;
                SceneManager.LoadScene("TutorialRestore", LoadSceneMode.Additive);
            }
            else
            {
                MonoSingleton<GameInfoManager>.instance._IsTutorialShow = true;
            }
        }
        else
        {
            MonoSingleton<GameInfoManager>.instance._IsTutorialShow = true;
        }

        // The flag is consumed as the loop exits, so the next load waits again. While a tutorial
        // scene is open, the loop keeps waiting until _IsTutorialShow becomes true.
        while (true)
        {
            if (MonoSingleton<GameInfoManager>.instance._IsTutorialShow)
            {
                MonoSingleton<GameInfoManager>.instance._IsTutorialShow = false;
                break;
            }
            yield return null;
        }

        MonoSingleton<GameInfoManager>.instance._mCurStage = temp_next;
        slider.fillAmount = 0f;
        yield return _wait;

        AsyncOperation async = SceneManager.LoadSceneAsync("NewInGame");
        // With activation held, Unity stops progress at 0.9 and isDone stays false. The loop
        // catches 0.9, fills the bar, waits _wait, and only then lets the scene activate.
        async.allowSceneActivation = false;
        
        while (!async.isDone)
        {
            float progress = async.progress;
            slider.fillAmount = progress;
            if (progress == 0.9f)
            {
                slider.fillAmount = 1f;
                yield return _wait;
                async.allowSceneActivation = true;
            }
            yield return true;
        }
        yield return _wait;
    }
    #region Func
    /// <summary>
    /// Counts display width: characters whose high byte is 0 (U+0000 to U+00FF) count 1, all others
    /// count 2. For example, "ab가" gives 1 + 1 + 2 = 4. A null argument throws on ToCharArray.
    /// </summary>
    public static int GetStrlen(string values)
    {
        char[] ch = values.ToCharArray();

        int cnt = 0;
        for (int run = 0; run < ch.Length; run++)
        {
            byte high = (byte)((ch[run] & 0xFF00) >> 8);

            if (high == 0)
            {
                cnt += 1;
            }
            else
            {
                cnt += 2;
            }
        }

        return cnt;
    }
    #endregion

    #region ' This code block is to check the texture memory size '
    /// <summary>
    /// Walks every loaded Texture and reads its runtime memory through the Profiler. It marks sizes
    /// above 10,485,760 bytes (10 MB) in bigtxt and adds each size to a uint total and a count.
    /// </summary>
    void TestTexture()
    {
        Texture[] allObjects = (Texture[])Resources.FindObjectsOfTypeAll(typeof(Texture));

        string bigtxt = "(Big)";

        int sizenum = 0;

        uint totalsize = 0;

        foreach (Texture obj in allObjects)
        {
            long size = Profiler.GetRuntimeMemorySizeLong(obj);

            if (size > (1024 * 1024 * 10))
            {
                bigtxt = "- (Big)";
            }
            else
            {
                bigtxt = string.Empty;
            }
            totalsize += (uint)size;
            sizenum++;
        }
    }
    /// <summary>
    /// Uses integer division by 1024 at each step and returns the largest unit whose whole value is
    /// nonzero, truncating the rest. For example, 1023 gives "1023B" and 5,000,000 gives "4MB".
    /// </summary>
    string sizeToString(uint size)
    {
        if (size == 0)
        {
            return size.ToString() + "B";
        }
        uint k = (uint)(size / 1024.0);

        if (k == 0)
        {
            return size.ToString() + "B";
        }

        uint m = (uint)(k / 1024.0);
        if (m == 0)
        {
            return k.ToString() + "KB";
        }

        uint g = (uint)(m / 1024.0);
        if (g == 0)
        {
            return m.ToString() + "MB";
        }

        uint t = (uint)(g / 1024.0);
        if (t == 0)
        {
            return g.ToString() + "GB";
        }
        return t.ToString() + "TB";
    }
    #endregion

    #region ' MultiPlay '
    /// <summary>
    /// The master takes the left lane at x -1.25 using its own map index, puts the opponent on the
    /// right at z -0.5, and publishes PhotonNetwork.time as the room's StartTime. The other client
    /// mirrors this layout with the other map index. _multiplayerReady is set last, so the handlers
    /// ignore data until setup is done.
    /// </summary>
    public void SetupMultiplayerGame()
    {
        Vector3 leftPos = new Vector3(-1.25f, 0f, 0f);
        Vector3 rightPos = new Vector3(1.25f, 0f, 0f);

        if (PhotonNetwork.player.IsMasterClient)
        {
            _MultiMapIndex = MonoSingleton<GameInfoManager>.instance._MultiMapIndexMine;

            _Player.transform.localPosition = leftPos;

            opponentPrefab.SetActive(true);
            _MultiCar = opponentPrefab.GetComponent<AI_MultiCar>();
            rightPos.z = -0.5f;
            _MultiCar.Init(rightPos);

            Hashtable setTime = new Hashtable();
            setTime.Add("StartTime", PhotonNetwork.time);
            PhotonNetwork.room.SetCustomProperties(setTime, null, false);
        }
        else
        {
            _MultiMapIndex = MonoSingleton<GameInfoManager>.instance._MultiMapIndex;

            _Player.transform.localPosition = rightPos;

            opponentPrefab.SetActive(true);
            _MultiCar = opponentPrefab.GetComponent<AI_MultiCar>();
            leftPos.z = -0.5f;
            _MultiCar.Init(leftPos);
        }
        // A null name is not equal to string.Empty, so it still shows the name label.
        if (MonoSingleton<GameInfoManager>.instance._MultiUserName != string.Empty)
        {
            _EnemyNameObj.SetActive(true);
            _EnemyCarNameTxt.text = MonoSingleton<GameInfoManager>.instance._MultiUserName;
        }
        else
        {
            _EnemyNameObj.SetActive(false);
        }

        _multiplayerReady = true; 
    }
    /// <summary>
    /// Uses the same layout as the master side against an AI opponent, but publishes no room
    /// property. _multiplayerReady is set before the name label is filled.
    /// </summary>
    public void SetupAIplayerGame()
    {
        Vector3 leftPos = new Vector3(-1.25f, 0f, 0f);
        Vector3 rightPos = new Vector3(1.25f, 0f, 0f);

        _MultiMapIndex = MonoSingleton<GameInfoManager>.instance._MultiMapIndexMine;

        _Player.transform.localPosition = leftPos;

        opponentPrefab.SetActive(true);
        _MultiCar = opponentPrefab.GetComponent<AI_MultiCar>();
        rightPos.z = -0.5f;
        _MultiCar.Init(rightPos);

        _multiplayerReady = true;

        if (MonoSingleton<GameInfoManager>.instance._MultiUserName != string.Empty)
        {
            _EnemyNameObj.SetActive(true);
            _EnemyCarNameTxt.text = MonoSingleton<GameInfoManager>.instance._MultiUserName;
        }
        else
        {
            _EnemyNameObj.SetActive(false);
        }
    }
    public void UpdateReceived(string senderId, float posX, float posY, float velX, float velY, float rotZ)
    {
        if (_multiplayerReady)
        {
            
        }
    }
    /// <summary>
    /// Marks updates as started and resets temp_LostingTime, then passes the opponent's lane and
    /// relative distance to the car. The offset is the opponent's distance minus ours. With ours at
    /// 120 and theirs at 150, the car gets +30 (ahead). With ours at 150 and theirs at 120, it gets
    /// -30. The enemy slider shows their share of _FullDistance.
    /// </summary>
    public void UpdataReceived(int messageNum, float posX, float dist)
    {
        if (_multiplayerReady)
        {
            _IsUpdateStart = true;
            temp_LostingTime = 0f;

            if (_MultiCar != null)
            {
                temp_dist = _Distance - dist;

                if (temp_dist < 0)
                {
                    temp_dist = Mathf.Abs(temp_dist);
                    _MultiCar.SetCarInformation(messageNum, posX, temp_dist);
                }
                else if (temp_dist == 0)
                {
                    _MultiCar.SetCarInformation(messageNum, posX, 0f);
                }
                else
                {
                    temp_dist = Mathf.Abs(temp_dist);
                    _MultiCar.SetCarInformation(messageNum, posX, -temp_dist);
                }
                _EnemySlider.value = dist / _FullDistance;

                if(_EnemySlider.value >= 1f)
                {
                    //=> 상대방이 골인지점 도달.
                }
            }
        }
    }
    /// <summary>
    /// This variant only flags that master data has downloaded. The array contents are not read.
    /// </summary>
    public void UpdataReceived(string participantId, int[] data) 
    {
        if (_multiplayerReady)
        {
            MonoSingleton<GameInfoManager>.instance._IsMasterDataDownLoad = true;
        }
    }
    /// <summary>
    /// Ignored while stopped or not playing. State 1 sets _IsPhotonWin, destroys the opponent car,
    /// leaves the room and ends with SUCCESS_GAME. Any other state leaves the room and ends with
    /// CAUSE_DESTORY.
    /// </summary>
    public void UpdataReceived(int state)
    {
        if (_IsGameStop)
        {
            return;
        }

        if(_IsGamePlaying == false)
        {
            return;
        }
        if (_multiplayerReady)
        {
            //0 : 종료, 1 : 도착 , 2: 파괴
            if(state == 1)
            {
                _IsPhotonWin = true;
                _MultiCar.OnCarDestroy();
                PhotonProtocol.instance.LeaveRoom();
                GameOver(GameOverType.SUCCESS_GAME);
            }
            else
            {
                PhotonProtocol.instance.LeaveRoom();
                GameOver(GameOverType.CAUSE_DESTORY);
            }
        }
    }

    /// <summary>
    /// Hands the byte list to SetMultiBlockInfoList before flagging the download, so the block data
    /// is in place when the flag is seen.
    /// </summary>
    public void UpdataReceived(byte[] list)
    {
        if (_multiplayerReady)
        {
            SetMultiBlockInfoList(list);
            MonoSingleton<GameInfoManager>.instance._IsMasterDataDownLoad = true;
        }
    }

    /// <summary>
    /// If more than 1000 seconds have passed since startTime, it sends its time again. Otherwise it
    /// sends start data, hides the waiting overlay (which also ends StandingMultiPlay's loop) and
    /// starts the stage.
    /// </summary>
    IEnumerator ConfirmTimeCall(int time)
    {
        double incTimer = (PhotonNetwork.time - PhotonProtocol.instance.startTime);

        if (incTimer > 1000d)
        {
            SendTimeData();
            yield return null;
        }
        else
        {
            PhotonProtocol.instance.SendStartGameDataForEach(1);
            _MultiStandLoading.SetActive(false);
            StartStage();
        }
    }
    /// <summary>
    /// Sends this client's seconds elapsed since PhotonProtocol's startTime, measured on Photon's
    /// shared clock.
    /// </summary>
    public void SendTimeData()
    {
        double incTimer = (PhotonNetwork.time - PhotonProtocol.instance.startTime);

        PhotonProtocol.instance.SendCurTimeDataForEach(incTimer);
    }


    /// <summary>
    /// Fetches temp_URL and parses an int from the response text after its first four characters.
    /// int.Parse throws if the rest is not numeric.
    /// </summary>
    IEnumerator OnSendTimeData()
    {
        temp_www = new WWW(temp_URL);
        yield return temp_www;

        temp_time = int.Parse(temp_www.text.Substring(4));

        PhotonProtocol.instance.SendCurTimeDataForEach(temp_time);
    }

    public void UpdataReceivedToStanding(double time)
    {
        if (_multiplayerReady)
        {
            ConfirmTimeCallForPhoton(time);
        }
    }
    /// <summary>
    /// Compares this client's elapsed time with the received one. With our 10.4 against 9.1, the
    /// gap of 1.3 starts the stage. Against 7.0, the gap of 3.4 sends our time again, so the
    /// exchange repeats until both sides agree within 2 seconds or the watchdog exits.
    /// </summary>
    public void ConfirmTimeCallForPhoton(double time)
    {
        double incTimer = (PhotonNetwork.time - PhotonProtocol.instance.startTime);

        float chkVal = Mathf.Abs((float)(incTimer - time));
        //결과값의 차이가 2 초과이면 다시 호출
        if(chkVal > 2f)
        {
            SendTimeData();
        }
        else
        {
            // Hiding the overlay is what lets StandingMultiPlay stop. StartStage runs the intro
            // because OnMissionPanel left _IsGamePlaying false.
            PhotonProtocol.instance.SendStartGameDataForEach(1);
            _MultiStandLoading.SetActive(false);
            StartStage();
        }
    }
    #endregion
}
