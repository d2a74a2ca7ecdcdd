/*
 * Drives the multiplayer lobby: it shows the local player's record, then during matchmaking rolls
 * random placeholder text over the opponent panel until opponent data arrives. That data comes
 * from EnemyUserDataReceived or, after five seconds without a match, from a randomly generated AI
 * profile passed to AIUserDataReceived; both start ReadyToStartVS, which slides in the enemy car
 * and reveals each stat in turn. Shared done flags tie the coroutines together, since each reveal
 * stops the roll for that label. OnStartMulti and StartVS then set the game mode and load the
 * in-game scene asynchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Assertions;

public class MultiLobby : MonoSingleton<MultiLobby>
{
    public MultiLobbyMyCar _PlayerCar;
    public Transform _EnemyCar;
    public MultiLobbyEnemyCar _MLEC;
    public bool _IsMatchMaking;

    //UI
    public GameObject _PrevBtn;
    public GameObject _OptionBtn;
    
    public GameObject _HowtoBtn;
    public GameObject _HowtoXBtn;

    public UIPanel _ShopBtn;
    public UIPanel _ShopBtnForX;
    
    //Player Info
    public UIPanel _player1info;
    public UIPanel _player2info;
    public GameObject _PlayerInfoObj;
    public UILabel _ID;
    public UILabel _Odds;
    public UILabel _TotalPlayCnt;
    public UILabel _Win;
    public UILabel _Twinningrate;
    public UILabel _Twins;
    public UILabel _Twinningstreak;
    public UISprite _StrakTex;

    //Enemy Player Info
    public GameObject _EPlayerInfoObj;
    public UILabel _EID;
    public UILabel _EOdds;
    public UILabel _ETotalPlayCnt;
    public UILabel _EWin;
    public UILabel _ETwinningrate;
    public UILabel _ETwins;
    public UILabel _ETwinningstreak;
    public UISprite _EStrakTex;

    //Bottom
    public UILabel _LoadingTipTxt;
    public UILabel _MultiTipTxt;

    //Component
    LobbyCamera _LobbyCamera;
    public TitleObj _TitleObj;    
    public UILabel _Searchtxt;

    //3D Button 
    public GameObject _3DBtnObj;
    
    /// <summary>
    /// _IsAIPlay picks AIPLAY over MULTIPLAY in StartVS; _IsMultiMatching ends the five-second AI
    /// fallback when set by a real match or a cancel.
    /// </summary>
    bool _IsAIPlay;
    public bool _IsMultiMatching;
    /// <summary>
    /// Each done flag marks one revealed enemy field; EnemyPlayerInfoRoll stops changing that label
    /// and ResetEnemyPlayerInfo leaves it alone.
    /// </summary>
    bool _IsCarDone;
    bool _IsNameDone;
    bool _IsOddsDone;
    bool _IsWinsDone;
    bool _IsPlaysDone;
    /// <summary>
    /// _IsEnemyInfoSend releases ReadyToStartVS; _IsDrrSnd keeps the search sound loop running.
    /// </summary>
    bool _IsEnemyInfoSend;
    bool _IsDrrSnd;

    public UISprite slider;
    public UILabel _text;
    public UILabel _LTip;

    int _Enemytotal;
    int _Enemywincnt;
    int _Enemywinstreak;
    int _Enemylosestreak;
    
    public List<BoxCollider> _BtnColliders;

    /// <summary>
    /// Pool of display names drawn at random for a generated AI opponent.
    /// </summary>
    readonly string[] UserName = { "solpy", "DoosF", "Sophia", "iGray58", "Tors540", "FXXX17", "JellyZoo", "Vivaaaa5", "MaxUK_04", "Pink_Paul",
                                    "dpdldkdl7913", "NinjaJP", "kamoddEnt20", "JARVIS_1", "FRWF0000", "jkbmGg16", "StbsbRj82", "HellWings897456", "BettCLoseT", "goldenNR" };

    /// <summary>
    /// Cached one-second wait reused by StartGameVS.
    /// </summary>
    readonly WaitForSeconds _wait = new WaitForSeconds(1.0f);

    private string _EnemyID = "GUEST";

    /// <summary>
    /// Init runs on every enable as well as in Start, so the player panel reflects saved data each
    /// time the lobby is shown.
    /// </summary>
    void OnEnable()
    {
        Init();
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public override void Init()
    {
        //Player Info
        if (UnityEngine.Social.localUser.authenticated)
        {            
            _ID.text = string.Format("{0}", UnityEngine.Social.localUser.userName);
        }
        else
        {
            _ID.text = "GUEST";
        }

        // The streak label shows the losing streak whenever the winning streak is zero, with the
        // matching icon.
        if (MonoSingleton<UserDataManager>.instance._UserInfo._WinningStreak == 0)
        {
            _StrakTex.spriteName = "icon_lose";
            _TotalPlayCnt.text = string.Format("{0}", MonoSingleton<UserDataManager>.instance._UserInfo._LosingStreak.ToString());
        }
        else
        {
            _StrakTex.spriteName = "icon_win";
            _TotalPlayCnt.text = string.Format("{0}", MonoSingleton<UserDataManager>.instance._UserInfo._WinningStreak.ToString());
        }

        float temp_odd = 0;
        // Guards the zero-game case; otherwise win rate is wins * 100 / total, so 7 wins of 20
        // gives 35.
        if (0 == MonoSingleton<UserDataManager>.instance._UserInfo._WinCnt && 0 == MonoSingleton<UserDataManager>.instance._UserInfo._TotalPlayCnt)
        {
            temp_odd = 0f;
        }
        else
        {
            temp_odd = (float)(MonoSingleton<UserDataManager>.instance._UserInfo._WinCnt) * 100f / (float)(MonoSingleton<UserDataManager>.instance._UserInfo._TotalPlayCnt);
        }

        string temp_sodd = string.Empty;
        // Whole numbers print without decimals and others round to one place, so 7 of 30 gives
        // 23.333 shown as "23.3".
        if (temp_odd == (int)temp_odd)
        {
            temp_sodd = temp_odd.ToString();
        }
        else
        {
            temp_sodd = temp_odd.ToString("N1");
        }

        // The f2 specifier has no effect on a string argument, so the label shows temp_sodd
        // unchanged.
        _Odds.text = string.Format("{0:f2}", temp_sodd);
        _Win.text = string.Format("{0}", MonoSingleton<UserDataManager>.instance._UserInfo._WinCnt.ToString());

        //Get Component
        _LobbyCamera = GetComponent<LobbyCamera>();

        //Set TEXT
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_Twinningrate, 4);//Accurecy
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_Twins, 5);     //Wins     

        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ETwinningrate, 4);//Accurecy
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ETwins, 5);     //Wins
        _EStrakTex.spriteName = "icon_lose";

        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_Searchtxt, 8);
        

        //Set default Lobby Car
        _PlayerCar.SetMultiLobbyCar((CarNum)MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum);       

        // Exactly one of the two shop buttons is active, chosen by the iPhone X flag.
        if(MonoSingleton<GameInfoManager>.instance._IsIPhoneX)
        {
            _ShopBtn.gameObject.SetActive(false);
            _ShopBtnForX.gameObject.SetActive(true);
        }
        else
        {
            _ShopBtn.gameObject.SetActive(true);
            _ShopBtnForX.gameObject.SetActive(false);
        }
    }

    public void MatchMakingInit()
    {
        // Both map indices start at -1 until an opponent or the AI path assigns them.
        MonoSingleton<GameInfoManager>.instance._MultiMapIndex = -1;
        MonoSingleton<GameInfoManager>.instance._MultiMapIndexMine = -1;
        _IsMultiMatching = false;

        // Coroutines are started by name so StopMatching can stop them with the same strings.
        StartCoroutine("EnemyPlayerInfoRoll");
        StartCoroutine("OnSoundDrrrr");

        StartCoroutine("ReadyToAIMatchMaking");
        PhotonProtocol.instance.Connect();
    }

    /// <summary>
    /// Polls each frame; a set _IsMultiMatching is consumed and ends the wait, otherwise
    /// accumulated frame time reaching 5 seconds switches to an AI opponent.
    /// </summary>
    IEnumerator ReadyToAIMatchMaking()
    {
        float temp_Time = 0f;
        while(true)
        {
            if(_IsMultiMatching)
            {
                _IsMultiMatching = false;
                break;
            }
            else
            {
                temp_Time += Time.deltaTime;

                if (temp_Time >= 5f)
                {
                    // Disables every listed button collider, as EnemyUserDataReceived does for a
                    // real match.
                    for (int i = 0; i < _BtnColliders.Count; i++)
                    {
                        _BtnColliders[i].enabled = false;
                    }

                    PhotonProtocol.instance.LeaveRoom();
                    _IsAIPlay = true;                   
                    int _Index = 0;
                    MonoSingleton<GameInfoManager>.instance._MultiMapIndexMine = _Index;
                    
                    // Integer Random.Range excludes the maximum: total is 20 to 199, wins 0 to
                    // total-1, streaks 0 to 14 and each part level 1 to 10.
                    int _MTotal = UnityEngine.Random.Range(20, 200);
                    int _MWin = UnityEngine.Random.Range(0, _MTotal);
                    int _MWinStreak = UnityEngine.Random.Range(0, 15);
                    int _MLoseStreak = UnityEngine.Random.Range(0, 15);
                    int _MBooster = UnityEngine.Random.Range(1, 11);
                    int _MSlow = UnityEngine.Random.Range(1, 11);
                    int _MLuck = UnityEngine.Random.Range(1, 11);
                    int _MMagnet = UnityEngine.Random.Range(1, 11);
                    int _MBumper = UnityEngine.Random.Range(1, 11);
                    int _MTime = UnityEngine.Random.Range(1, 11);
                    string _Name = UserName[UnityEngine.Random.Range(0, UserName.Length)];
                    // Only one streak is passed as nonzero: with 30 wins and a losing streak of 5
                    // the winning streak is used and the losing streak becomes 0.
                    if (_MWin > _MLoseStreak)
                    {
                        AIUserDataReceived(_Name, _MTotal, _MWin, _MWinStreak, 0, _MBooster, _MSlow, _MLuck, _MMagnet, _MBumper, _MTime, _Index);
                    }
                    else
                    {
                        AIUserDataReceived(_Name, _MTotal, _MWin, 0, _MLoseStreak, _MBooster, _MSlow, _MLuck, _MMagnet, _MBumper, _MTime, _Index);
                    }

                    break;                   
                }
            }            
            yield return null; 
        }        
    }

    public void StopMatching()
    {
        // Setting this makes ReadyToAIMatchMaking exit on its next frame instead of falling back
        // to an AI opponent; clearing _IsDrrSnd ends OnSoundDrrrr.
        _IsMultiMatching = true;
        _IsDrrSnd = false;

        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_Searchtxt, 8);

        PhotonProtocol.instance.LeaveRoom();

        // Flags are cleared before ResetEnemyPlayerInfo so every enemy label returns to "-".
        _IsCarDone = _IsNameDone = _IsOddsDone = _IsWinsDone = _IsPlaysDone = false;
        ResetEnemyPlayerInfo();

        StopCoroutine("ConfirmToJoinedEnemy");
        StopCoroutine("EnemyPlayerInfoRoll");
        StopCoroutine("ReadyToStartVS");
    }

    public void JoinToEnemyCar()
    {
        StartCoroutine("EnemyCarAnimation");
    }

    /// <summary>
    /// Slides the enemy car left at 10 units per second of smoothed frame time, clamping at x = 1.8
    /// and then setting _IsCarDone, which ReadyToStartVS waits on.
    /// </summary>
    IEnumerator EnemyCarAnimation()
    {
        Vector3 temp_pos = _EnemyCar.localPosition;
        while (true)
        {
            temp_pos.x -= (Time.smoothDeltaTime * 10.0f);
            if (temp_pos.x <= 1.8f)
            {
                temp_pos.x = 1.8f;
                _EnemyCar.localPosition = temp_pos;
                _IsCarDone = true;                
                break;
            }
            _EnemyCar.localPosition = temp_pos;
            yield return null;
        }
            
    }

    /// <summary>
    /// Ends the search sound and leaves the room, then runs the full StopMatching reset.
    /// </summary>
    public void OnSearchCancel()
    {
        _IsDrrSnd = false;
        PhotonProtocol.instance.LeaveRoom();
        StopMatching();
    }

    /// <summary>
    /// Waits for opponent data, starts the car slide and, once it stops, reveals name, win rate,
    /// wins and streak at 0.5-second steps, each setting its done flag and playing a sound, then
    /// starts the match about 2.5 seconds after the car stops.
    /// </summary>
    IEnumerator ReadyToStartVS()
    {
        bool _IsStarted = false;
        while (true)
        {
            if(_IsStarted)
            {
                break;
            }

            if (_IsEnemyInfoSend)
            {
                _3DBtnObj.GetComponent<BoxCollider>().enabled = false;
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.NONE;
                JoinToEnemyCar();

                while (true)
                {
                    if (_IsCarDone)
                    {
                        yield return new WaitForSeconds(0.5f);
                        _EID.text = string.Format("{0}", _EnemyID);
                        MonoSingleton<GameInfoManager>.instance._MultiUserName = _EnemyID;
                        _IsNameDone = true;
                        MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_MULTIFINDDONE);

                        yield return new WaitForSeconds(0.5f);
                        // Same win-rate formatting as Init, applied to the opponent's totals.
                        float temp_odd = 0f;
                        if (0 == _Enemywincnt && 0 == _Enemytotal)
                        {
                            temp_odd = 0f;
                        }
                        else
                        {
                            temp_odd = (float)(_Enemywincnt) * 100f / (float)(_Enemytotal);
                        }

                        string temp_sodd = string.Empty;
                        if (temp_odd == (int)temp_odd)
                        {
                            temp_sodd = temp_odd.ToString();
                        }
                        else
                        {
                            temp_sodd = temp_odd.ToString("N1");
                        }

                        _EOdds.text = string.Format("{0:f2}", temp_sodd);
                        _IsOddsDone = true;
                        MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_MULTIFINDDONE);

                        yield return new WaitForSeconds(0.5f);
                        _EWin.text = string.Format("{0}", _Enemywincnt.ToString());
                        _IsWinsDone = true;
                        MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_MULTIFINDDONE);

                        yield return new WaitForSeconds(0.5f);
                        // As in Init, a zero winning streak shows the losing streak with the lose
                        // icon.
                        if (_Enemywinstreak == 0)
                        {
                            _EStrakTex.spriteName = "icon_lose";
                            _ETotalPlayCnt.text = string.Format("{0}", _Enemylosestreak.ToString());
                        }
                        else
                        {
                            _EStrakTex.spriteName = "icon_win";
                            _ETotalPlayCnt.text = string.Format("{0}", _Enemywinstreak.ToString());
                        }
                        _IsPlaysDone = true;
                        MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_MULTIFINDDONE);

                        
                        // Stops the search sound loop before the start sound plays.
                        _IsDrrSnd = false;
                        yield return new WaitForSeconds(0.5f);
                        MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_STARTCAR);
                        OnStartMulti();
                        _IsStarted = true;
                        break;
                    }
                    yield return null;
                }                                
            }
            yield return null;
        }
    }

    /// <summary>
    /// Waits until _IsMatchMaking is set, then clears it and ends.
    /// </summary>
    IEnumerator ConfirmToJoinedEnemy()
    {

        while (true)
        {
            if (_IsMatchMaking)
            {
                _IsMatchMaking = false;
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Only unrevealed labels are reset, so a partly revealed opponent keeps its shown values.
    /// </summary>
    public void ResetEnemyPlayerInfo()
    {
        if (!_IsPlaysDone)
            _ETotalPlayCnt.text = string.Format("-");
        if (!_IsWinsDone)
            _EWin.text = string.Format("-");
        if (!_IsOddsDone)
            _EOdds.text = string.Format("-");
        if (!_IsNameDone)
            _EID.text = string.Format("-");
    }

    /// <summary>
    /// Replays the search effect every 0.05 seconds until _IsDrrSnd is cleared by a cancel,
    /// StopMatching or the end of the reveal.
    /// </summary>
    IEnumerator OnSoundDrrrr()
    {
        _IsDrrSnd = true;
        while (true)
        {
            if(!_IsDrrSnd)
            {
                break;
            }
            MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_MULTIDRRR);
            yield return new WaitForSeconds(0.05f);
        }
    }



    /// <summary>
    /// Every 0.05 seconds writes random digits and letters into each unrevealed opponent label,
    /// ending once all four are revealed; with digits 1,2,3,4,5 the play count shows "123", wins
    /// "543" and win rate "53.1".
    /// </summary>
    IEnumerator EnemyPlayerInfoRoll()
    {
        int[] temp_num = new int[5];
        int[] temp_char = new int[26];
        char[] temp_ch = new char[6];
        for (int i = 0; i < 26; i++)
        {
            temp_char[i] = 97 + i;  // 'a'의 문자 코드값에 i를 더해서 알파벳을 표현
        }

        while (true)
        {
            if (_IsPlaysDone && _IsWinsDone && _IsOddsDone && _IsNameDone)
            {
                break;
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    temp_num[i] = UnityEngine.Random.Range(0, 10);
                }

                // Six random lowercase letters form the placeholder name.
                for (int i = 0; i < 6; i++)
                {
                    temp_ch[i] = System.Convert.ToChar(temp_char[UnityEngine.Random.Range(0, 26)]);
                }

                if (!_IsPlaysDone)
                    _ETotalPlayCnt.text = string.Format("{0}{1}{2}", temp_num[0], temp_num[1], temp_num[2]);
                if (!_IsWinsDone)
                    _EWin.text = string.Format("{0}{1}{2}", temp_num[4], temp_num[3], temp_num[2]);
                if (!_IsOddsDone)
                    _EOdds.text = string.Format("{0}{1}.{2}", temp_num[4], temp_num[2], temp_num[0]);
                if (!_IsNameDone )
                    _EID.text = new string(temp_ch);

                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    public void OnStartMulti()
    {
        // Counts the match toward _ADsCount and saves user data before the camera starts the VS
        // transition.
        MonoSingleton<UserDataManager>.instance._UserInfo._ADsCount++;
        MonoSingleton<LocalDatabase>.instance.SetUserData();
        _LobbyCamera.VSGameStart();
    }

    public void StartVS()
    {
        // A fresh MultiUserInfo replaces any previous one before the mode is chosen from
        // _IsAIPlay.
        MonoSingleton<GameInfoManager>.instance._TempMultiUserInfo = new MultiUserInfo();
        MonoSingleton<GameInfoManager>.instance._TempMultiUserInfo._IsSaved = true;
        MonoSingleton<GameInfoManager>.instance._IsMasterDataDownLoad = false;
        if (_IsAIPlay)
        {
            MonoSingleton<GameInfoManager>.instance._GameMode = GameMode.AIPLAY;
        }
        else
        {
            MonoSingleton<GameInfoManager>.instance._GameMode = GameMode.MULTIPLAY;
        }
        MonoSingleton<GameInfoManager>.instance._mCurStage = 1;
        StartCoroutine("StartGameVS");
    }

    IEnumerator StartGameVS()
    {
        slider.fillAmount = 0;
        _text.text = string.Format("0%");
        // Scene activation is held back, so Unity reports progress up to 0.9 and waits there; at
        // exactly 0.9 the bar shows 100%, waits one second, then allows activation. A progress of
        // 0.45 shows "45%".
        AsyncOperation async = SceneManager.LoadSceneAsync("NewInGame");
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            float progress = async.progress;

            slider.fillAmount = progress;

            int persent_int = (int)(progress * 100);

            _text.text = string.Format("{0}%", persent_int.ToString());

            if (progress == 0.9f)
            {
                slider.fillAmount = 1f;
                _text.text = "100%";
                yield return _wait;
                async.allowSceneActivation = true;
            }
            // Yielding an ordinary value waits one frame before the next progress check.
            yield return true;
        }
        yield return _wait;
    }

    //Enemy User Data
    public void AIUserDataReceived(string id, int total, int wincnt, int winstreak, int losestreak, int boosterlv, int slowlv, int lucklv, int magnetlv, int bumperlv, int timelv, int Mindex)
    {

        // Stores the generated profile; unlike EnemyUserDataReceived it leaves _IsMultiMatching
        // and the buttons alone, since the AI timer has already ended and disabled them.
        _EnemyID = id;
        _Enemytotal = total;
        _Enemywincnt = wincnt;
        _Enemywinstreak = winstreak;
        _Enemylosestreak = losestreak;
        _IsEnemyInfoSend = true;

        MonoSingleton<GameInfoManager>.instance._MultiMapIndex = Mindex;
        _MLEC.SetCostomParts(boosterlv, slowlv, lucklv, magnetlv, bumperlv, timelv);

        StartCoroutine("ReadyToStartVS");
    }

    public void EnemyUserDataReceived(string id, int total, int wincnt, int winstreak, int losestreak, int boosterlv, int slowlv, int lucklv, int magnetlv, int bumperlv, int timelv, int Mindex)
    {
        // Setting _IsMultiMatching stops the AI fallback timer, so a real opponent arriving within
        // five seconds takes precedence.
        _IsMultiMatching = true;
        _EnemyID = id;
        _Enemytotal = total;
        _Enemywincnt = wincnt;
        _Enemywinstreak = winstreak;
        _Enemylosestreak = losestreak;
        _IsEnemyInfoSend = true;
        
        MonoSingleton<GameInfoManager>.instance._MultiMapIndex = Mindex; //Enemy Map Index
        _MLEC.SetCostomParts(boosterlv, slowlv, lucklv, magnetlv, bumperlv, timelv);

        // Disables all listed button colliders before the reveal starts.
        for (int i = 0; i < _BtnColliders.Count; i++)
        {
            _BtnColliders[i].enabled = false;
        }


        StartCoroutine("ReadyToStartVS");
    }

    public void SetLoadingTipText()
    {
        // Integer Random.Range excludes 679, so one of 19 ids from 660 through 678 is picked.
        int temp_Random = UnityEngine.Random.Range(660, 679);
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_LoadingTipTxt, temp_Random);
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_MultiTipTxt, 725);
    }


    void RefreshPage()
    {
        Init();
    }

    public void SetMultiInit()
    {
        // _LobbyCamera is set in Init; when it is null, nothing is cancelled or reset.
        if (_LobbyCamera != null)
        {
            _LobbyCamera.CancelSeach();
            ResetEnemyPlayerInfo();
        }
    }

    public void OnBackPage()
    {
        // The room is left only when online; the search is cancelled in either case before
        // returning to the title page.
        if(MonoSingleton<GameInfoManager>.instance._IsOnline)
        {
            PhotonProtocol.instance.LeaveRoom();
        }
        GetComponent<LobbyCamera>().CancelSeach();
        MonoSingleton<MainMenu>.instance.ChangeMainTitlePage();
    }
}
