/*
 * Holds one player's saved state as plain public fields: progress and per-stage results, play
 * counters, infinite and VS results, item levels and locks, ad settings, achievement flags, garage
 * items and the current car. It has no methods, so other code reads and writes the fields
 * directly, and any rule between fields is kept there.
 */
using System.Collections.Generic;

/// <summary>
/// Unity's serializer handles public fields like these. The list's elements are serialized only if
/// StageInfo is serializable as well.
/// </summary>
[System.Serializable]
public class UserInfo
{
    public string _ID;
    public int _TotalScore;
    public int _LastStage;
    /// <summary>
    /// A UserInfo made with new leaves this list null until code assigns one, so it must be set
    /// before stage results are added.
    /// </summary>
    public List<StageInfo> _LStageInfo;

    public int _KeyMoney;
    public int _DestroyCnt;
    public int _ClearStageCnt;
    public int _FailStageCnt;
    public int _GetItemCnt;
    public int _GetOilCnt;
    public int _ConsumeOilCnt;
    public int _ComboCnt;
    public int _MaxCombo;
    public int _TotalCrashCnt;
    public int _TotalFeverCnt;
    public float _TotalPlayTime;

    /// <summary>
    /// Infinite-mode distances are floats, like the miles in each UserInfiInfo run result.
    /// </summary>
    public float _InfiBestMiles;
    public float _InfiTotalMiles;

    public string _MultiID;
    public int _Score;
    public float _Odds;
    public int _TotalPlayCnt;
    public int _WinCnt;
    public int _LoseCnt;
    public int _WinningStreak;
    public int _LosingStreak;

    /// <summary>
    /// The six upgrade levels match, by name, the six lock flags that follow.
    /// </summary>
    public int _BoosterLevel;
    public int _SlowLevel;
    public int _TimeLevel;
    public int _BumperLevel;
    public int _LuckyLevel;
    public int _MagnetLevel;

    // true = locked
    public bool _IsBooster;
    public bool _IsSlow;
    public bool _IsTime;
    public bool _IsBumper;
    public bool _IsLucky;
    public bool _IsMagnet;

    public int _DataVersion;
    public bool _IsNoADs;
    public int _ADsCount;

    /// <summary>
    /// Each achievement step is its own bool, so adding a step means adding a field here. The
    /// number after the second underscore counts the steps of one achievement (02_1 to 02_5).
    /// </summary>
    public bool achievement_achi_01;
    public bool achievement_achi_02_1;
    public bool achievement_achi_02_2;
    public bool achievement_achi_02_3;
    public bool achievement_achi_02_4;
    public bool achievement_achi_02_5;
    public bool achievement_achi_03_1;
    public bool achievement_achi_03_2;
    public bool achievement_achi_03_3;
    public bool achievement_achi_03_4;
    public bool achievement_achi_03_5;
    public bool achievement_achi_04_1;
    public bool achievement_achi_04_2;
    public bool achievement_achi_04_3;
    public bool achievement_achi_04_4;
    public bool achievement_achi_04_5;
    public bool achievement_achi_04_6;
    public bool achievement_achi_05_1;
    public bool achievement_achi_05_2;
    public bool achievement_achi_05_3;
    public bool achievement_achi_05_4;
    public bool achievement_achi_05_5;
    public bool achievement_achi_06_1;
    public bool achievement_achi_06_2;
    public bool achievement_achi_06_3;
    public bool achievement_achi_06_4;
    public bool achievement_achi_06_5;
    public bool achievement_achi_07_1;
    public bool achievement_achi_07_2;
    public bool achievement_achi_07_3;
    public bool achievement_achi_07_4;
    public bool achievement_achi_07_5;
    public bool achievement_achi_08_1;
    public bool achievement_achi_08_2;
    public bool achievement_achi_08_3;
    public bool achievement_achi_08_4;
    public bool achievement_achi_08_5;
    public bool achievement_achi_08_6;
    public bool achievement_achi_09_1;
    public bool achievement_achi_09_2;
    public bool achievement_achi_09_3;
    public bool achievement_achi_09_4;
    public bool achievement_achi_09_5;
    public bool achievement_achi_09_6;
    public bool achievement_achi_10_1;
    public bool achievement_achi_10_2;
    public bool achievement_achi_10_3;
    public bool achievement_achi_10_4;
    public bool achievement_achi_10_5;
    public bool achievement_achi_11;
    public bool achievement_achi_13_1;
    public bool achievement_achi_13_2;
    public bool achievement_achi_13_3;
    public bool achievement_achi_13_4;
    public bool achievement_achi_13_5;
    public bool achievement_achi_14_1;
    public bool achievement_achi_14_2;
    public bool achievement_achi_14_3;
    public bool achievement_achi_14_4;
    public bool achievement_achi_14_5;

    // garage furniture: true = owned
    public bool _IsDoor;
    public bool _IsChar;
    public bool _IsArcade;
    public bool _IsFlower;
    public bool _IsRcone;
    public bool _IsLadder;
    public bool _IsScooter;
    public bool _IsClock;
    public bool _IsChair;
    public bool _IsPoster;
    public bool _IsTools;
    public bool _IsKey1;
    public bool _IsKey2;
    public bool _IsKey3;

    /// <summary>
    /// There is one show flag for each furniture flag from Door to Tools. The three key flags above
    /// have no show flag.
    /// </summary>
    public bool _IsShowDoor;
    public bool _IsShowChar;
    public bool _IsShowArcade;
    public bool _IsShowFlower;
    public bool _IsShowRcone;
    public bool _IsShowLadder;
    public bool _IsShowScooter;
    public bool _IsShowClock;
    public bool _IsShowChair;
    public bool _IsShowPoster;
    public bool _IsShowTools;

    public int _CurCarNum;
    public bool _IsBuyToyCar;
}
