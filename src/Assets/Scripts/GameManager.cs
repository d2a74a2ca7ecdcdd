/*
 * Holds the shared state of one play session: references to the HUD and popups, fuel, stage time,
 * goal score, combo and skill gauges, stage and map settings, and the multiplayer bookkeeping, all
 * on one singleton. Several property setters do more than store a value: they clamp it, refresh
 * labels and gauges, pulse tweens, play warning sounds, or unlock play-time achievements. Start
 * reads the user's car and skill levels through SkillSet, then branches on the game mode. Each
 * mode branch sets its start UI, which also builds the map. It then starts a block-creation
 * coroutine and shows the mission panel, so these steps depend on each other in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public partial class GameManager : MonoSingleton<GameManager>
{
    #region//인스펙터 참조 변수
    #region//UI
    /// <summary>
    /// SetInfinityStartUI and SetMultiStartUI switch these three panels and the two "Unable"
    /// sprites off. The stage branch of Start does not touch them here.
    /// </summary>
    public GameObject _GearPanel;
    public GameObject _Oilpanel;
    public GameObject _TimerPanel;
    public GameObject _OilSpriteUnable;
    public GameObject _TimeSpriteUnable;
    public int touch;
    public int _touch
    {
        get{ return touch; }
        set{ touch = value; } 
    }

    public float playtimes;
    /// <summary>
    /// Starts at -1 and only holds a real value after the playtimes setter has run once. It is then
    /// the stored total play time plus the value just assigned.
    /// </summary>
    private float temp_Playtime = -1f;
    /// <summary>
    /// Every assignment stores the value, then checks the five play-time achievement tiers against
    /// total play time plus this value, unless tier 5 is already flagged. The checks run from the
    /// highest tier down as an else-if chain, so at most one tier is granted per assignment.
    /// Example: stored total 100 and value 30 give 130. If tiers 5 to 2 have thresholds above 130
    /// and tier 1's threshold is at most 130 and not yet flagged, only tier 1 is renewed and
    /// unlocked.
    /// </summary>
    public float _playtimes
    {
        get { return playtimes; }
        set
        {
            playtimes = value;

            if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_03_5)
            {
                temp_Playtime = MonoSingleton<UserDataManager>.instance._UserInfo._TotalPlayTime + value;
                if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_03_5 && temp_Playtime >= MonoSingleton<UserDataManager>.instance.achievement_achi_03_5)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OLD_FRIEND_5);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("<old-friend-5-achievement-id>");
                }
                else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_03_4 && temp_Playtime >= MonoSingleton<UserDataManager>.instance.achievement_achi_03_4)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OLD_FRIEND_4);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("<old-friend-4-achievement-id>");
                }
                else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_03_3 && temp_Playtime >= MonoSingleton<UserDataManager>.instance.achievement_achi_03_3)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OLD_FRIEND_3);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("<old-friend-3-achievement-id>");
                }
                else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_03_2 && temp_Playtime >= MonoSingleton<UserDataManager>.instance.achievement_achi_03_2)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OLD_FRIEND_2);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("<old-friend-2-achievement-id>");
                }
                else if (!MonoSingleton<UserDataManager>.instance._UserInfo.achievement_achi_03_1 && temp_Playtime >= MonoSingleton<UserDataManager>.instance.achievement_achi_03_1)
                {
                    MonoSingleton<UserDataManager>.instance.RenewalUserAchievement(ACHIEVEMENT.OLD_FRIEND_1);
                    MonoSingleton<GPGSManager>.instance.UnlockAchievement("<old-friend-1-achievement-id>");
                }
            }
        }
    }

    /// <summary>
    /// Max combo and passed-item counts are plain pass-through properties, with no clamping and no
    /// UI refresh.
    /// </summary>
    public int maxcombocnt;
    public int _maxcombocnt
    {
        get { return maxcombocnt; }
        set { maxcombocnt = value; }
    }

    public int passitemcnt;
    public int _passitemcnt
    {
        get { return passitemcnt; }
        set { passitemcnt = value; }
    }
    #region//인포게임
    public TweenScale _OilTweenScale;
    public UILabel _FuelLabel;
    public UISprite _FuelGauge;
    public PlayerSkillUI _playerskillUI;

    public TweenScale _TimeTweenScale;
    public UILabel _StageTimerLabel;
    public float MaxStageTime;
    public TweenScale _GoalTweenScale;
    public int _MaxGoalScore;
    public float _ClearGoalScore;
    public int _CurGoalScore;
    /// <summary>
    /// The setter caps the score at _MaxGoalScore. Equality counts as reaching the cap, so a value
    /// equal to the max is stored without the tween pulse. Example: max 100, assigning 120 stores
    /// 100 with no pulse; assigning 40 stores 40 and pulses. The score gauge is recalculated in
    /// both cases.
    /// </summary>
    public int CurGoalScore
    {
        get
        {
            return _CurGoalScore;
        }
        set
        {
            if (_MaxGoalScore <= value)
            {
                _CurGoalScore = _MaxGoalScore;
            }
            else
            {
                _CurGoalScore = value;
                _GoalTweenScale.enabled = true;
                // Restarting from the beginning re-plays the pulse on each score change, even if
                // the previous pulse has not finished.
                _GoalTweenScale.ResetToBeginning();
            }
            SetScoreGaugeFillAmount();
        }
    }

    public UILabel _ScoreLabel;
    public UISprite _ScoreGauge;
    #endregion//인포게임
    #region//팝업
    public GameObject _PauseOption;
    public UILabel _PauseStageNum;
    public GameObject _ClearOption;
    public GameObject _FailOption;
    public GameObject _BackGround;
    public GameObject _InfinityOption;
    public GameObject _MultiOption;
    public GameObject _MultiPauseOption;
    #endregion//팝업

    #region//미션패널
    public GameObject _MissionPanel;
    public UILabel _MissionTitleTxt;

    public UILabel _GearTxt;
    public UILabel _OilTxt;
    public UILabel _TimeTxt;

    public UILabel _GearVal;
    public UILabel _OilVal;
    public UILabel _TimeVal;

    public GameObject _GearObj;
    public GameObject _OilObj;
    public GameObject _TimeObj;

    #endregion//미션패널

    #region//멀티플레이 패널
    public GameObject _MPMiddlePos;
    public GameObject _MPLPos;
    public GameObject _MPLeftPos;
    public GameObject _MPRPos;
    public GameObject _MPRightPos;

    #endregion//멀티플레이 패널

    #endregion//UI

    #region//게이지값
    public bool _IsGamePlaying;
    public bool _IsGameStop;
    public bool _IsMoving;
    public float _PressTime;

    #region//블럭셋팅값
    public int _BlockNum;//블럭종류(좌우 구분)
    private int _BlockWeightTotal;
    public int _ObjectNum;//오브젝트를 뿌려주는 종류 1이면 Speed,Block,Object조합이 앞ㅜ뒤/  2면 Object앞뒤로 오기 때문에 / 종류가 2개가 된다.
    private int _ObjectCntWeightTotal;
    public int _ItemNum;//아이템을 오브젝트 종류에 따라 몇개 뿌릴지 정한다.
    private int _ItemCntWeightTotal;
    private int _OilCntWeightTotal;
    private int _TimeCntWeightTotal;
    private int _KeyCntWeightTotal;
    private int _ObstacleCntWeightTotal;
    public List<int> _BlockNumList = new List<int>();
    public List<int> _BlockWeightList = new List<int>();

    public List<int> _ObjectCntNumList = new List<int>();
    public List<int> _ObjectCntWeightList = new List<int>();

    public List<int> _ItemCntNumList = new List<int>();
    public List<int> _ItemCntWeightList = new List<int>();
    #endregion
    #region//장애물셋팅값
    #endregion
    public List<List<CreateBlankObjData>> _BlankMapInfoList = new List<List<CreateBlankObjData>>();
    public List<GeneralMapInfoData> _GeneralMapInfoList = new List<GeneralMapInfoData>();
    public List<InfinityMapInfoData> _InfinityMapInfoList = new List<InfinityMapInfoData>();


    #endregion//게이지값

    #region//HUD
    public GameObject _HudPanel;
    public Transform _PlayerHudpos;
    #endregion//HUD

    #region//참조스크립트및정보
    public Camera _UiCamera;
    public Camera _MainCamera;
    public Camera _UpUICamera;

    public GameObject _Player;
    [HideInInspector]
    public Transform _PlayerTrans;
    public AI_Player _PlayerAI;

    /// <summary>
    /// Both of these read straight from _PlayerAI, so they need the player AI assigned before
    /// anything queries them.
    /// </summary>
    public float PlayerCurspeed
    {
        get
        {
            return _PlayerAI.currentSpeed;
        }
    }

    public bool IsPlayerDie
    {
        get
        {
            return _PlayerAI._IsDie;
        }
    }

    #endregion//참조스크립트및정보

    #endregion


    #region//전역참조변수
    /// <summary>
    /// The fuel gauge shows _CurFuel divided by _MaxFuel, and both start at 60, so a fresh game
    /// shows a full gauge.
    /// </summary>
    public int _MaxFuel = 60;
    private int _CurFuel = 60;
    /// <summary>
    /// Values at or below zero store 0. Any other value is stored as given, with no cap at
    /// _MaxFuel. A decrease to a positive value pulses the oil tween. An increase, or a drop to
    /// zero, does not.
    /// </summary>
    public int CurFuel
    {
        get
        {
            return _CurFuel;
        }
        set
        {
            if (value <= 0)
            {
                _CurFuel = 0;
            }
            else
            {
                // Only a drop to a still-positive value gets here with a pulse. Example: 12 to 9
                // pulses, while 3 to 0 takes the clamp path above and does not.
                if (_CurFuel > value)
                {
                    _OilTweenScale.enabled = true;
                    _OilTweenScale.ResetToBeginning();
                }
                _CurFuel = value;
            }

            // At 10 or less, the low-fuel effects run only in stage mode when _IsNoOilFray is off.
            // They repeat on every assignment while fuel stays low. In other modes _IsLackOil and
            // the gauge colour are left as they were. Above 10, the flag clears and the gauge
            // turns white in every mode.
            if (_CurFuel <= 10)
            {
                if (!MonoSingleton<GameInfoManager>.instance._IsNoOilFray && MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.STAGE)
                {
                    AddOilLackHud(_PlayerTrans, _CurFuel.ToString());
                    // The leak sound plays only on stage types that carry an oil mission. Every
                    // other stage type still gets the red gauge and the warning sound.
                    switch ((StageType)_Stagetype)
                    {
                        case StageType.S_O:
                        case StageType.S_O_T:
                            MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_OIL_LEAK);
                            break;
                    }
                    _FuelGauge.color = Color.red;
                    PlayWarningSound(1);
                    _IsLackOil = true;
                }
            }
            else
            {
                _IsLackOil = false;
                _FuelGauge.color = Color.white;
            }
            SetFuelGaugeFillAmount();
            SetFuelLabel();
        }
    }

    #region//스테이지정보
    /// <summary>
    /// _Stagetype is cast to StageType in Start and in the fuel and time setters. While it still
    /// holds -1, none of the listed cases match, so no oil or time warnings fire.
    /// </summary>
    public int _StageIndex = -1;
    public int _StageNum = -1;
    public int _Stagetype = -1;
    public int _KeyMoney = -1;
    private int _MapGroupNum = -1;
    private int _ObjectCntIndex = -1;
    #region//미션
    private float _StageTime = 60f;
    public float _RemainTime = 120f;
    /// <summary>
    /// Values at or below zero store 0 and leave the lack flags untouched. Above 10, the lack flag,
    /// warning sound type and sound-on flag are cleared. From 10 down, the lack flag is set. The
    /// stage-mode checks below use the truncated integer. Example: 10.7 is above 10, so the flags
    /// clear, but (int)10.7 is 10, so the slow warning starts and _IsLackTime becomes true again in
    /// the same call.
    /// </summary>
    public float StageTime
    {
        get
        {
            return _StageTime;
        }
        set
        {
            if (value <= 0f)
            {
                _StageTime = 0f;
            }
            else
            {
                if (value > 10f)
                {
                    _IsLackTime = false;
                    _WarnSndType = TIMELECKSOUND.NONE;
                    _IsLeckSndOn = false;
                }
                else
                {
                    _IsLackTime = true;
                }
                _StageTime = value;
            }

            if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.STAGE)
            {
                if ((int)_StageTime <= 10)
                {
                    switch ((StageType)_Stagetype)
                    {
                        case StageType.S_T:
                        case StageType.S_O_T:
                            _WarnSndType = TIMELECKSOUND.SLOW_SND;
                            if (!_IsLeckSndOn)
                            {
                                // _IsLeckSndOn keeps this coroutine from starting twice. It is
                                // reset only when a later value rises above 10, so a second
                                // low-time period can start it again.
                                StartCoroutine(OnTimeLeckSound());
                                _IsLeckSndOn = true;
                                _IsLackTime = true;
                            }
                            break;
                    }
                }
                // This check is not an else-if. At 5 or below, both blocks run, and the slow sound
                // type set above is replaced by the fast one in the same call.
                if ((int)_StageTime <= 5)
                {
                    switch ((StageType)_Stagetype)
                    {
                        case StageType.S_T:
                        case StageType.S_O_T:
                            _WarnSndType = TIMELECKSOUND.FAST_SND;
                            break;
                    }
                }
            }
            SetStageTimerLabel();
        }
    }
    #endregion//미션
    private int _CartypeIndex = -1;
    private int _carpassive = -1;
    private int _itemprob = -1;
    private int _oilprob = -1;
    private int _timeprob = -1;
    private int _keyprob = -1;
    private int _obstacleindex = -1;
    private int _BlanktypeIndex = -1;

    #region//map패킷해제
    private int _OilAmount = -1;
    private float _PlayTime = -1f;
    private int _GoalScore = -1;
    private int _Ambulanceprob = -1;
    public int _Carspeed = -1;
    #endregion//map패킷해제
    #endregion//스테이지정보
    #endregion//전역참조변수

    #region//PlayerAI 변수
    public float currentSpeed = 10f;
    public float acceleration = 0.1f;
    /// <summary>
    /// maxspeeed also sets the trail offset at the end of Start. With the default 10, the offset is
    /// -0.1.
    /// </summary>
    public float maxspeeed = 10f;
    public float friction = 0.3f;
    #endregion
    #region//적AI 변수
    public float EnmeycurrentSpeed = 0.1f;
    public float Enmeyacceleration = 0.1f;
    public float Enmeymaxspeeed = 2f;
    public float Enmeyfriction = 0.3f;

    #endregion//적AI 변수

    #region//Item state AI 변수
    public float ItemcurrentSpeed = 10f;
    public float Itemacceleration = 0.1f;
    public float Itemmaxspeeed = 10f;
    public float Itemfriction = 0.3f;
    #endregion
    #region//ClearPopup
    public ClearPopup _ClearPopup;
    public GameObject _ClearEffect;
    public bool _IsClearDirection;
    #endregion//ClearPopup

    private readonly string[] General = new string[4] { "W1_General", "W3_General", "W8_General", "W9_General" };
    //싱글
    private readonly string[] NormalSlip = new string[2] { "Police_B_Slip", "Police_S_Slip" };
    private readonly string[] NormalDestroy = new string[2] { "DestroyCar_Off1", "DestroyCar_Off5" };
    //멀티

    private readonly string[] MultiSlip = new string[2] { "Taxi_Slip", "Taxi_Slip" };
    private readonly string[] MultiDestroy = new string[2] { "Army_Destroy", "Army_Destroy" };
    //ETC


    private readonly string ADsName = "AdsCar_Off3AD"; //광고차량

    private readonly string[] ItemName = new string[5] { "Item_Bolt", "Item_Muffler", "Item_Nut", "Item_Pipe", "Item_Wheel" };
    private readonly string OilName = "Item_Oilcan";
    private readonly string TimeName = "Item_Clock";
    private readonly string KeyName = "Item_Key";

    /// <summary>
    /// Defaults to 1, but Start sets it to 0 in stage mode only. The other modes begin from 1
    /// unless another part of the class changes it.
    /// </summary>
    private int ComboCnt = 1;
    public int _ComboCnt
    {
        get
        {
            return ComboCnt;
        }
        set
        {
            ComboCnt = value;
        }
    }
    public int FeverCombo;
    private bool _IsComboLeft;
    private Transform _BackMapTrans;
    private bool _IsNoOil;
    private bool _IsNoTime;
    private bool _IsNoKey;
    /// <summary>
    /// One builder is shared by every label written here. Each use first sets Length to 0, so text
    /// from the previous label is not carried over.
    /// </summary>
    private StringBuilder sb = new StringBuilder();
    private bool _IsEnablePause;

    public bool _IsGameOver;

    public float _ReduceTime;
    public int _AvoidProbability;
    public int _AdditionScore;
    public float _MagnetDistance;

    public bool _IsSlowly;
    /// <summary>
    /// Assigning through this property forwards the state and _Carspeed to the player AI. _Carspeed
    /// is -1 until stage data sets it. SkillSet writes the backing field directly, which skips this
    /// call.
    /// </summary>
    public bool IsSlowly
    {
        get
        {
            return _IsSlowly;
        }
        set
        {
            _IsSlowly = value;
            _PlayerAI.SetSlowly(_IsSlowly, _Carspeed);
        }
    }

    public bool IsInvincibility;
    /// <summary>
    /// Unlike IsSlowly, SkillSet's single-play path assigns through this property. Resetting
    /// invincibility there calls SetBooster on the player AI.
    /// </summary>
    public bool _IsInvincibility
    {
        get
        {
            return IsInvincibility;
        }
        set
        {
            IsInvincibility = value;
            _PlayerAI.SetBooster(IsInvincibility, _Carspeed);
        }
    }

    private int _GetItemKeyCnt;
    public int GetItemKeyCnt
    {
        get
        {
            return _GetItemKeyCnt;
        }
        set
        {
            _GetItemKeyCnt = value;
        }
    }

    #region//UI패널

    #endregion//UI패널

    #region//추가패널
    public GameObject _InfinityObj;
    public UILabel _InfinityUI;
    #endregion//추가패널

    #region//스킬관련
    private float BreakOffset;
    private float MaxBreakVal = 10f;
    public float CurBreakVal;
    /// <summary>
    /// The setter pushes the value and its maximum to the skill UI. SkillSet writes CurBreakVal
    /// directly, so that reset does not refresh the UI.
    /// </summary>
    public float _CurBreakVal
    {
        get
        {

            return CurBreakVal;
        }
        set
        {
            CurBreakVal = value;
            _playerskillUI.SetSlowUI(CurBreakVal, MaxBreakVal);
        }
    }

    private float InvincibilityOffset;
    private float MaxInvincibilityVal = 10f;
    public float CurInvincibility;
    /// <summary>
    /// Same pattern as the slow gauge: the setter refreshes the invincibility UI, while SkillSet's
    /// direct field writes do not.
    /// </summary>
    public float _CurInvincibility
    {
        get
        {
            return CurInvincibility;
        }
        set
        {
            CurInvincibility = value;
            _playerskillUI.SetInvincibilityUI(CurInvincibility, MaxInvincibilityVal);
        }
    }

    public GameObject _PauseBtnTrans;
    public GameObject _InfiPauseBtnTrans;

    #endregion//스킬관련

    public float timeOutThreshold = 15f; // after this many seconds, we assume a client disconnected
    public float _timeOutCheckInterval = 1f;  // we give up on a player after this much time with no message
    public float _nextTimeoutCheck;

    #region//멀티플레이 변수

    public GameObject _SliderObj;
    public UISlider _MySlider;
    public UISlider _EnemySlider;
    private float _FullDistance = 999f;
    private int _MultiMapIndex = -1;
    #endregion//멀티플레이 변수

    public SwipeMotions _SwipMotion;


    #region//Mutil 변수
    private Vector3 _VZero = Vector3.zero;
    private List<MultiBlockInfo> _MultiBlockInfoList;
    private List<MultiBlockInfo> _MasterBlockInfoList;
    public bool _IsOtherPlayerOut;

    #endregion

    #region//post/pre 스킬버튼
    public GameObject _CarUSkillBtn;


    #endregion

    #region StartMutli

    private float temp_Time;
    private float temp_deltaTime;
    #endregion

    public bool _IsTerminateCar;
    public bool _IsFever;
    private float _FeverTime;
    public int _ExistentMapCnt;
    public bool _IsMultiStart;
    public float _Distance;
    private float temp_fillAmount;
    private bool _IsLackTime;
    private bool _IsLackOil;
    private float _LackTimeDtime;
    private float _LackOilDtime;
    private float temp_NetworkConfirmTime;
    private float _AIDistance;
    private float AIPlayerSpeed;
    private int _AIMsgNum;
    private float temp_prespd;
    private float temp_postspd;
    private bool _IsLeft;
    private float AI_X;
    private bool _IsAIBooster;
    private bool _IsAISlip;
    private int MaxSlipNum;
    private float boosterval;
    private bool _Isbooster;
    private bool _Recovery;
    public bool _Inverse;
    public bool _Magnet;
    public UISprite _SkillGauge;
    public float _SkillGaugeVal;
    public bool _IsFeverSkill;
    private bool _IsScoreFillGauge;
    private int _BlankCarCntTotal;
    private int _EnemyCatTypeTotal;
    private bool _IsSlaveReady;
    private bool _IsCreateADs;
    private bool _IsGoalLine;
    public LeftBtn _leftBtn;
    public RightBtn _rightBtn;
    private int GeneralIndex;
    private int MultiMapIndex;
    private bool _IsLeckSndOn;
    private TIMELECKSOUND _WarnSndType;
    private bool _IsOilLackMode;
    public UILabel _MultiResultUI;
    public GameObject _PopupObject;
    private bool _IsMultiStand;
    public GameObject _MultiStandLoading;
    public UILabel _MultiStandingCount;
    public List<GameObject> _NumbersObj;
    private int temp_cur;
    private int temp_next;
    private float temp_dTime;
    private Transform _curTrans;
    private Transform _nextTrans;
    public UIPanel _Coverpanel;
    public UILabel _LoadingTipTxt;
    public UILabel _LoadTitleTxt;
    public UISprite slider;
    public GameObject opponentPrefab;
    private bool _multiplayerReady;
    private string _myParticipantId;
    private float _nextBroadcastTime;
    private AI_MultiCar _MultiCar;
    public bool _IsRoomMaster;
    public UILabel _EnemyCarNameTxt;
    public GameObject _EnemyNameObj;
    private float temp_dist;
    private float temp_LostingTime;
    private bool _IsUpdateStart;
    private bool _IsPhotonWin;
    private WWW temp_www;
    private bool _IsApplicationpause;
    private long _APuaseTime;
    public GameObject _ToastPopup;
    public UILabel _ToastTxt_1;
    public UILabel _ToastTxt_2;
    public bool _IsActiveHornSkill;
    public GameObject _SkillBtn;
    public GameObject _BlackObj;
    public GameObject _GrayObj;
    public UISprite _BlackObjUISprite;

    private int temp_MileCnt = -1;
    private float AImaxspeeed = 10f;
    private float AISidespd = 5f;
    private bool _IsStopX = true;
    private int MaxBoosterNum = 7;
    private bool _IsFirstLackTime = true;
    private bool _IsFirstLackOil = true;
    private List<byte> _updateMessage = new List<byte>(10);
    private List<MultiBlockInfo> temp_MultiBlockInfoListForSlave = new List<MultiBlockInfo>();
    private Vector3 temp_CEffpos = default(Vector3);
    private float temp_Win = -1f;
    private int temp_FailCnt = -1;
    private Vector3 temp_zero = new Vector3(0f, 0f, 0f);
    private Vector3 temp_right = new Vector3(700f, 0f, 0f);
    private Vector3 temp_curobjpos = new Vector3(0f, 0f, 0f);
    private Vector3 temp_nextobjpos = new Vector3(0f, 0f, 0f);
    private Vector3 temp_curobjscale = new Vector3(0f, 0f, 0f);
    private Vector3 temp_nextobscale = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// One cached one-second wait object that the class's coroutines can yield repeatedly.
    /// </summary>
    private WaitForSeconds _wait = new WaitForSeconds(1f);
    private string temp_URL = "https://time-service.example/gettime";
    private int temp_time = 4;

    // Use this for initialization
    void Start()
    {
        // On devices flagged _IsIPhoneX, the upper UI camera gets a fixed pixel rectangle. Other
        // devices keep the camera's own rect.
        if (MonoSingleton<GameInfoManager>.instance._IsIPhoneX)
        {
            _UpUICamera.pixelRect = new Rect(0, 0, 1125, 2356);
        }
        // Keys accumulated in the shared game info are cleared at the start of every session.
        MonoSingleton<GameInfoManager>.instance._AccumulateKeys = 0;
        MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INGAME;

        // Car parts, skills and the in-game car are set only when the player AI is assigned. The
        // trail offset step at the end of Start still reads _PlayerAI, so Start needs it to
        // finish.
        if (_PlayerAI != null)
        {
            _PlayerAI.SetCostomParts();
            SkillSet();
            _PlayerAI.SetInGameCar((CarNum)MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum);
            // The car-specific skill button is shown for every car except the basic one.
            if ((CarNum)MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum != CarNum.BASIC_CAR)
            {
                _CarUSkillBtn.SetActive(true);
            }
            else
            {
                _CarUSkillBtn.SetActive(false);
            }
        }

        _ClearEffect.SetActive(false);
        // Random.Range with integer bounds excludes the upper bound, so index 0 is never chosen.
        // Example: with 5 clips, the pick is 1 to 4.
        BGMCLIP random_clip = (BGMCLIP)UnityEngine.Random.Range(1, MonoSingleton<SoundManager>.instance._arrAudioClip.Length);
        MonoSingleton<SoundManager>.instance.PlayBGM(random_clip); // BGM재생


        _GetItemKeyCnt = 0;

        _EnemyNameObj.SetActive(false);
        
        // In the infinity and multiplay branches, the start-UI call also runs the map generator,
        // so it comes before the block-creation coroutine. NONE skips all mode setup and goes
        // straight to the trail offset.
        switch(MonoSingleton<GameInfoManager>.instance._GameMode)
        {
            case GameMode.NONE:
                break;

            #region//무한모드
            case GameMode.INFINITY:
                _SliderObj.SetActive(false);
                _InfinityObj.SetActive(true);
                SetInfinityStartUI();

                StartCoroutine(CreateInfinityBlock());
                OnMissionPanel();
                break;
            #endregion//무한모드
            #region//멀티모드
            case GameMode.MULTIPLAY:

                // Network setup runs before the UI and map generation. Only real multiplay also
                // starts the player confirmation coroutine; AI play otherwise follows the same
                // steps.
                SetupMultiplayerGame();
                _SliderObj.SetActive(true);
                _InfinityObj.SetActive(false);
                SetMultiStartUI();
                StartCoroutine(CreateMultiBlock());
                OnMissionPanel();
                StartCoroutine(ConfirmMultiPlayer());

                break;
            case GameMode.AIPLAY:
                SetupAIplayerGame();
                _SliderObj.SetActive(true);
                _InfinityObj.SetActive(false);
                SetMultiStartUI();
                StartCoroutine(CreateMultiBlock());
                OnMissionPanel();
                break;
            #endregion//멀티모드
            #region//일반모드
            case GameMode.STAGE:
                // Stage mode starts the combo at 0, unlike the field's default of 1. InitStageInfo
                // runs before SetStartUI so the UI can show the stage's values.
                ComboCnt = 0;
                _InfinityObj.SetActive(false);

                InitStageInfo();
                SetStartUI();
                // Only oil-mission stage types turn on the oil-lack mode. The flag is never turned
                // off in Start and starts as false.
                switch((StageType)_Stagetype)
                {
                    case StageType.S_O:
                    case StageType.S_O_T:
                        _IsOilLackMode = true;
                        break;
                }
                StartCoroutine(CreateBlock());
                OnMissionPanel();
                break;

                #endregion//일반모드
        }
        // Uses maxspeeed rather than the player AI's own speed. Example: 10 gives an offset of
        // -0.1.
        _PlayerAI._ManualTrail.offset = maxspeeed * -0.01f;
    }
    //폰에서 능력을 가져오는 함수
    public void SkillSet()
    {
        // Multiplay and AI play ignore the player's upgrade levels. They read every skill from
        // fixed index 7 of each table, so the tables need at least eight entries, and magnet is
        // always on.
        if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY || MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
        {
            InvincibilityOffset = MonoSingleton<GameDataManager>.instance._BoosterSkillData[7]._fvalue;
            MaxInvincibilityVal = 10f;
            CurInvincibility = 0f;

            BreakOffset = MonoSingleton<GameDataManager>.instance._SlowSkillData[7]._fvalue;
            MaxBreakVal = 10f;
            CurBreakVal = 0f;

            _ReduceTime = MonoSingleton<GameDataManager>.instance._TimeSkillData[7]._fvalue;
            _AvoidProbability = MonoSingleton<GameDataManager>.instance._BumperSkillData[7]._ivalue;
            _AdditionScore = MonoSingleton<GameDataManager>.instance._LuckySkillData[7]._ivalue;
            _MagnetDistance = MonoSingleton<GameDataManager>.instance._MagnetSkillData[7]._fvalue;
            _Magnet = true;

            _SwipMotion.Init();
        }
        else
        {
            // A booster level of 0 hides that HUD element and leaves InvincibilityOffset at its
            // previous value, 0 on a fresh object. Any other level indexes the booster table
            // directly, so the level must be within the table's range.
            if (MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel == 0)
            {
                _PlayerAI._HudUIObj.GetComponent<PlayerSkillUI>()._OriOil.SetActive(false);
            }
            else
            {
                InvincibilityOffset = MonoSingleton<GameDataManager>.instance._BoosterSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._fvalue;
            }

            MaxInvincibilityVal = 10f;
            CurInvincibility = 0f;
            _IsInvincibility = false;

            // Same rule for the slow skill: level 0 hides its HUD element and keeps the previous
            // BreakOffset.
            if (MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel == 0)
            {
                _PlayerAI._HudUIObj.GetComponent<PlayerSkillUI>()._BlkOil.SetActive(false);
            }
            else
            {
                BreakOffset = MonoSingleton<GameDataManager>.instance._SlowSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._fvalue;
            }
            
            MaxBreakVal = 10f;
            CurBreakVal = 0f;
            // Assigned to the field rather than the IsSlowly property, so SetSlowly is not called
            // here.
            _IsSlowly = false;

            // A time level of 0 falls back to 7 instead of reading the table.
            if (MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel != 0)
            {
                _ReduceTime = MonoSingleton<GameDataManager>.instance._TimeSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._fvalue;
            }
            else
            {
                _ReduceTime = 7f;
            }
            
            if (MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel != 0)
            {
                _AvoidProbability = MonoSingleton<GameDataManager>.instance._BumperSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._ivalue;
            }
            else
            {
                _AvoidProbability = 0;
            }
            
            if (MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel != 0)
            {
                _AdditionScore = MonoSingleton<GameDataManager>.instance._LuckySkillData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._ivalue;
            }
            else
            {
                _AdditionScore = 0;
            }
            
            // Level 0 sets the magnet distance to 0 but does not clear _Magnet, which keeps
            // whatever value it already had.
            if (MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel != 0)
            {
                _MagnetDistance = MonoSingleton<GameDataManager>.instance._MagnetSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._fvalue;
                _Magnet = true;
            }
            else
            {
                _MagnetDistance = 0f;

            }
            
            
            _SwipMotion.Init();
        }
    }

    /// <summary>
    /// Restarts the time tween from its first frame, so repeated calls re-pulse the timer UI.
    /// </summary>
    public void OnTimeUIScale()
    {
        _TimeTweenScale.enabled = true;
        _TimeTweenScale.ResetToBeginning();
    }

    IEnumerator OnMissionStartUI()
    {
        yield return new WaitForSeconds(0.5f);
        OnMissionPanel();
    }
    /// <summary>
    /// Waits 0.5 s, plays a random start vocal and the player HUD text, then waits another 0.5 s
    /// before GameStart, about one second in total. Unlike the BGM pick, this random range includes
    /// index 0.
    /// </summary>
    IEnumerator GameStartForVoice()
    {
        yield return new WaitForSeconds(0.5f);
        STARTVOCALCLIP temp_clip = (STARTVOCALCLIP)UnityEngine.Random.Range(0, MonoSingleton<SoundManager>.instance._StartVocalClip.Length);
        MonoSingleton<SoundManager>.instance.PlayEFM(temp_clip); // 사운드 생성
        AddBlahHud(_PlayerTrans);
        yield return new WaitForSeconds(0.5f);
        GameStart();
    }

    /// <summary>
    /// Writes the labels and fill amounts directly instead of through the CurFuel, StageTime and
    /// CurGoalScore setters. This shows the starting values without tweens, warnings or sounds.
    /// Example: 30 fuel of 60 fills the gauge to 0.5.
    /// </summary>
    private void SetInfinityStartUI()
    {
        /// stageinfo에 무한 모드 정보
        /// 
        sb.Length = 0;
        _StageTimerLabel.text = sb.AppendFormat("{0} s", (int)_StageTime).ToString();

        sb.Length = 0;
        _FuelLabel.text = sb.AppendFormat("{0}L", _CurFuel).ToString();
        _FuelGauge.fillAmount = (float)_CurFuel / (float)_MaxFuel;

        sb.Length = 0;
        _ScoreLabel.text = sb.AppendFormat("{0} / {1}", _CurGoalScore, _MaxGoalScore).ToString();
        // Float division: with _MaxGoalScore at 0, the fill amount is not a finite number.
        _ScoreGauge.fillAmount = (float)_CurGoalScore / (float)_MaxGoalScore;

        _GearPanel.SetActive(false);
        _Oilpanel.SetActive(false);
        _TimerPanel.SetActive(false);
        _OilSpriteUnable.SetActive(false);
        _TimeSpriteUnable.SetActive(false);
        _IsNoOil = true;
        _PauseBtnTrans.SetActive(false);
        _InfiPauseBtnTrans.SetActive(true);
        // Shows the infinity-style pause button and passes true to the pause popup. Map generation
        // comes last, after the UI is set.
        _PauseOption.GetComponent<PausePopup>().SetPausePopupInfo(_StageNum, true);
        InfiniteMapGenerator();
    }
    /// <summary>
    /// Identical to SetInfinityStartUI apart from the last step, which builds the multiplay map
    /// instead of the infinity map.
    /// </summary>
    private void SetMultiStartUI()
    {
        /// stageinfo에 멀티 모드 정보
        sb.Length = 0;
        _StageTimerLabel.text = sb.AppendFormat("{0} s", (int)_StageTime).ToString();

        sb.Length = 0;
        _FuelLabel.text = sb.AppendFormat("{0}L", _CurFuel).ToString();
        _FuelGauge.fillAmount = (float)_CurFuel / (float)_MaxFuel;

        sb.Length = 0;
        _ScoreLabel.text = sb.AppendFormat("{0} / {1}", _CurGoalScore, _MaxGoalScore).ToString();
        _ScoreGauge.fillAmount = (float)_CurGoalScore / (float)_MaxGoalScore;

        _GearPanel.SetActive(false);
        _Oilpanel.SetActive(false);
        _TimerPanel.SetActive(false);
        _OilSpriteUnable.SetActive(false);
        _TimeSpriteUnable.SetActive(false);
        _IsNoOil = true;
        _PauseBtnTrans.SetActive(false);
        _InfiPauseBtnTrans.SetActive(true);
        _PauseOption.GetComponent<PausePopup>().SetPausePopupInfo(_StageNum, true);
        MultiMapGenerator();

    }
    /// <summary>
    /// Polls once per frame until the master data flag is set, then builds the multiplay map once
    /// and ends. If the flag never turns true, the coroutine keeps polling until it is stopped or
    /// its object is destroyed.
    /// </summary>
    private IEnumerator ConfirmMasterData()
    {
        while(true)
        {
            if(MonoSingleton<GameInfoManager>.instance._IsMasterDataDownLoad) // 마스터 데이터를받아서 세팅한 다음에 패킷을 날린다.
            {
                MultiMapGenerator();
                yield break;
            }
            else
            {
                yield return null;
            }
        }
    }


    #region//자동차능력
    private float AIacceleration = 0.1f;

    #endregion//자동차능력
}
