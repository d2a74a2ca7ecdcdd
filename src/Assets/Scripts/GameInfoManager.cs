/*
 * A persistent singleton for shared play state: the mode, stage, language, pause and tutorial
 * flags, plus four result records that the current play writes into. SetUserInfo is how the stage
 * record gets filled. STAGE replaces the record, the counter cases add to it, and the max-combo
 * case keeps the larger value. AllDataReset swaps all four records for fresh ones and clears the
 * rank names. CalculateFeverScore moves the held fever score into the goal score, the HUD and the
 * record, then zeroes it.
 */
using System.Collections.Generic;
using UnityEngine;

// What the running game shares between scenes: mode, stage, language, state flags and the records of the current play.
public class GameInfoManager : MonoSingleton<GameInfoManager>
{
    // a play-count ad is due once this many plays have gone by without one
    const int ADS_PLAY_COUNT = 3;

    public GameMode _GameMode = GameMode.NONE;
    public int _mCurStage;
    public LANGUAGE _Language;
    public GoogleNetworkState _GNS;

    public int _MultiMapIndex = -1;
    /// <summary>
    /// PhotonProtocol sets this to its random pick, which runs from 1 to the _MultiModeData count;
    /// it is -1 before any pick.
    /// </summary>
    public int _MultiMapIndexMine = -1;
    public string _MultiUserName = string.Empty;

    public bool _IsPause;
    public bool _IsBtnClick;
    public bool _IsActive;
    public bool _IsAdsSound;
    public bool _IsNoOilFray;
    public bool _IsNoADs;
    public bool _IsOnline;
    public bool _IsIPhoneX;
    public bool _IsMasterDataDownLoad;
    public bool _IsShowTutorial;
    public bool _IsTutorialShow;

    /// <summary>
    /// Fever score held back until CalculateFeverScore adds it in and resets it to zero.
    /// </summary>
    public int _AccFeverScore;
    public int _AccumulateKeys;

    public StageClearedUserInfo _TempUserInfo = new StageClearedUserInfo();
    public UserKeyInfo _TempUserKeyInfo = new UserKeyInfo();
    public MultiUserInfo _TempMultiUserInfo = new MultiUserInfo();
    public UserInfiInfo _TempUserInfiInfo = new UserInfiInfo();

    // names listed by UIRanking
    public List<string> _RankData = new List<string>();

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The value is cast to the type each case expects (int, float or bool), so a value boxed as a
    /// different type throws InvalidCastException.
    /// </summary>
    public void SetUserInfo(UserInfoType type, object value)
    {
        switch (type)
        {
            case UserInfoType.STAGE: // a stage starts a new record
                _TempUserInfo = new StageClearedUserInfo();
                // A new record drops every earlier count, so STAGE has to come before the other
                // calls in a play.
                _TempUserInfo._Stage = (int)value;
                break;
            case UserInfoType.SCORE:
                _TempUserInfo._Score += (int)value;
                break;
            case UserInfoType.PLAYTIME:
                // Play time overwrites the earlier value instead of adding to it.
                _TempUserInfo._PlayTime = (float)value;
                break;
            case UserInfoType.ISCLEAR:
                _TempUserInfo._IsClear = (bool)value;
                break;
            case UserInfoType.COMBOCOUNT:
                _TempUserInfo._ComboCnt += (int)value;
                break;
            case UserInfoType.MAXCOMBOCOUNT:
                // For example, calls with 4 and then 2 leave _MaxCombo at 4.
                if ((int)value > _TempUserInfo._MaxCombo)
                    _TempUserInfo._MaxCombo = (int)value;
                break;
            case UserInfoType.CRASHCOUNT:
                _TempUserInfo._CrashCnt += (int)value;
                break;
            case UserInfoType.DESTORY:
                _TempUserInfo._DestoryCnt += (int)value;
                break;
            case UserInfoType.FEVERCOUNT:
                _TempUserInfo._FeverCnt += (int)value;
                break;
            case UserInfoType.GET_ITEMCOUNT:
                _TempUserInfo._GetItemCnt += (int)value;
                break;
            case UserInfoType.GET_OILITEMCOUNT:
                _TempUserInfo._GetOilCnt += (int)value;
                break;
            // ISDESTROY, ISOIL, ISTIME say why a stage failed; no record keeps that.
        }
    }

    public bool ShowADsCount()
    {
        // This turns true once the saved count reaches 3, and stays true above that.
        return MonoSingleton<UserDataManager>.instance._UserInfo._ADsCount >= ADS_PLAY_COUNT;
    }

    public void AllDataReset()
    {
        _TempUserInfo = new StageClearedUserInfo();
        _TempUserKeyInfo = new UserKeyInfo();
        _TempMultiUserInfo = new MultiUserInfo();
        _TempUserInfiInfo = new UserInfiInfo();
        _RankData.Clear();
    }

    // The items picked up during a fever count once it ends; time and oil run down again.
    public void CalculateFeverScore(Transform t)
    {
        // The oil flag is cleared even when there is no fever score to add.
        _IsNoOilFray = false;
        if (_AccFeverScore <= 0)
            return;

        GameManager gm = MonoSingleton<GameManager>.instance;
        gm.CurGoalScore += _AccFeverScore;
        gm.AddGearHud(HudUIType.NONSKILL, t, _AccFeverScore.ToString());
        SetUserInfo(UserInfoType.SCORE, _AccFeverScore);
        // Zeroing the score last means a second call adds nothing and it is not counted twice.
        _AccFeverScore = 0;
    }

    public void DelRankData(string name)
    {
        _RankData.Remove(name);
    }
}
