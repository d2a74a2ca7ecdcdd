/*
 * Keeps the player's persistent record in _UserInfo and folds each finished session into it.
 * InitUserInfo builds a default record with 100 stage slots, and every method here that takes a
 * 1-based stage number reads slot stage minus one. The Renewal methods read a temporary result
 * that GameInfoManager holds for stage, multiplayer, infinity, shop or skill play and add it to
 * the running totals. Where relevant they also post a leaderboard score. For stage, shop and skill
 * upgrades they replace GameInfoManager's temporary key-money object so the same amount is not
 * applied again. Most of them end with LocalDatabase.SetUserData so the updated record is stored.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The MonoSingleton base gives one shared instance; this class reaches GameInfoManager,
/// LocalDatabase and GPGSManager the same way, through MonoSingleton&lt;T&gt;.instance.
/// </summary>
public class UserDataManager : MonoSingleton<UserDataManager>
{
    /// <summary>
    /// The record every method here reads and writes. InitUserInfo assigns a new object to this
    /// field, so anything holding the previous object does not see the reset.
    /// </summary>
    public UserInfo _UserInfo = new UserInfo();

    /// <summary>
    /// Play time gathered outside this class. The multiplayer and infinity renewals add it to
    /// _TotalPlayTime and set it back to 0. The stage renewal instead adds the result object's own
    /// _PlayTime and leaves this field alone.
    /// </summary>
    public float _PlayTime;

    //업적확인
    public int achievement_achi_01 = 0;
    /// <summary>
    /// Ascending threshold tiers per achievement group, for example 5000 rising to 200000 in this
    /// group and 3600 rising to 86400 in the next.
    /// </summary>
    public int achievement_achi_02_1 = 5000;
    public int achievement_achi_02_2 = 15000;
    public int achievement_achi_02_3 = 30000;
    public int achievement_achi_02_4 = 100000;
    public int achievement_achi_02_5 = 200000;
    public int achievement_achi_03_1 = 3600;
    public int achievement_achi_03_2 = 18000;
    public int achievement_achi_03_3 = 36000;
    public int achievement_achi_03_4 = 72000;
    public int achievement_achi_03_5 = 86400;
    public int achievement_achi_04_1 = 20;
    public int achievement_achi_04_2 = 100;
    public int achievement_achi_04_3 = 500;
    public int achievement_achi_04_4 = 1000;
    public int achievement_achi_04_5 = 2000;
    public int achievement_achi_04_6 = 4000;
    public int achievement_achi_05_1 = 20;
    public int achievement_achi_05_2 = 40;
    public int achievement_achi_05_3 = 60;
    public int achievement_achi_05_4 = 80;
    public int achievement_achi_05_5 = 100;
    public int achievement_achi_06_1 = 10;
    public int achievement_achi_06_2 = 50;
    public int achievement_achi_06_3 = 150;
    public int achievement_achi_06_4 = 300;
    public int achievement_achi_06_5 = 500;
    public int achievement_achi_07_1 = 10;
    public int achievement_achi_07_2 = 15;
    public int achievement_achi_07_3 = 20;
    public int achievement_achi_07_4 = 23;
    public int achievement_achi_07_5 = 26;
    public int achievement_achi_08_1 = 1000;
    public int achievement_achi_08_2 = 5000;
    public int achievement_achi_08_3 = 10000;
    public int achievement_achi_08_4 = 15000;
    public int achievement_achi_08_5 = 30000;
    public int achievement_achi_08_6 = 50000;
    public int achievement_achi_09_1 = 100;
    public int achievement_achi_09_2 = 1000;
    public int achievement_achi_09_3 = 5000;
    public int achievement_achi_09_4 = 10000;
    public int achievement_achi_09_5 = 20000;
    public int achievement_achi_09_6 = 40000;
    public int achievement_achi_10_1 = 10;
    public int achievement_achi_10_2 = 50;
    public int achievement_achi_10_3 = 150;
    public int achievement_achi_10_4 = 300;
    public int achievement_achi_10_5 = 500;
    /// <summary>
    /// Like achi_01, this is a single 0 entry rather than a tier ladder, and matches the single
    /// achi_11 flag that RenewalUserAchievement sets.
    /// </summary>
    public int achievement_achi_11 = 0;
    public int achievement_achi_13_1 = 10;
    public int achievement_achi_13_2 = 50;
    public int achievement_achi_13_3 = 150;
    public int achievement_achi_13_4 = 300;
    public int achievement_achi_13_5 = 500;
    public int achievement_achi_14_1 = 1000;
    public int achievement_achi_14_2 = 2000;
    public int achievement_achi_14_3 = 3000;
    public int achievement_achi_14_4 = 4000;
    public int achievement_achi_14_5 = 5000;

    /// <summary>
    /// Scratch value for the infinity leaderboard post. The initial -1 is always overwritten before
    /// it is read.
    /// </summary>
    float temp_miles = -1;

    /// <summary>
    /// Builds a fresh default record: guest ID, zeroed counters, 100 uncleared stages, skill flags
    /// set, all achievement and furniture flags cleared, and the basic car selected. It does not
    /// save; the record reaches storage on a later SetUserData call from one of the Renewal
    /// methods.
    /// </summary>
    public void InitUserInfo()
    {
        this._UserInfo = new UserInfo();
        this._UserInfo._ID = "GUEST";
        this._UserInfo._TotalScore = 0;
        this._UserInfo._LastStage = 0;
        this._UserInfo._LStageInfo = new List<StageInfo>();

        // Slot i holds stage ID i+1, so stage 1 is at index 0. This is why the stage methods
        // subtract 1, and why a stage number of 0 or above 100 makes the List indexer throw
        // ArgumentOutOfRangeException.
        for (int i = 0; i < 100; i++)
        {
            StageInfo temp = new StageInfo();
            temp._StageID = i + 1;
            temp._MaxScore = 0;
            temp._IsClear = false;
            temp._Star = 0;

            this._UserInfo._LStageInfo.Add(temp);
        }

        this._UserInfo._KeyMoney = 0;
        this._UserInfo._DestroyCnt = 0;
        this._UserInfo._ClearStageCnt = 0;
        this._UserInfo._GetItemCnt = 0;
        this._UserInfo._GetOilCnt = 0;
        this._UserInfo._ConsumeOilCnt = 0;
        this._UserInfo._ComboCnt = 0;
        this._UserInfo._MaxCombo = 0;

        // Both stay floats. RenewalUserDataForInfinity keeps the best run here and a running sum
        // in the total.
        this._UserInfo._InfiBestMiles = 0f;
        this._UserInfo._InfiTotalMiles = 0f;

        this._UserInfo._MultiID = string.Empty;
        this._UserInfo._Score = 0;
        this._UserInfo._Odds = 0f;
        this._UserInfo._TotalPlayCnt = 0;
        this._UserInfo._WinCnt = 0;
        this._UserInfo._LoseCnt = 0;
        this._UserInfo._WinningStreak = 0;
        this._UserInfo._LosingStreak = 0;

        this._UserInfo._BoosterLevel = 0;
        this._UserInfo._SlowLevel = 0;
        this._UserInfo._TimeLevel = 0;
        this._UserInfo._BumperLevel = 0;
        this._UserInfo._LuckyLevel = 0;
        this._UserInfo._MagnetLevel = 0;

        // Every skill starts with its flag true and level 0. The IsLock branch of
        // RenewalUserInfoForSkill is what flips a flag to false and sets that level to 1.
        this._UserInfo._IsBooster = true;
        this._UserInfo._IsSlow = true;
        this._UserInfo._IsTime = true;
        this._UserInfo._IsBumper = true;
        this._UserInfo._IsLucky = true;
        this._UserInfo._IsMagnet = true;

        this._UserInfo._DataVersion = 0;
        this._UserInfo._IsNoADs = false;

        this._UserInfo._ADsCount = 0;

        // Achievement flags only ever go from false to true in this class, through
        // RenewalUserAchievement, so this reset is the only place that clears them.
        this._UserInfo.achievement_achi_01 = false;
        this._UserInfo.achievement_achi_02_1 = false;
        this._UserInfo.achievement_achi_02_2 = false;
        this._UserInfo.achievement_achi_02_3 = false;
        this._UserInfo.achievement_achi_02_4 = false;
        this._UserInfo.achievement_achi_02_5 = false;
        this._UserInfo.achievement_achi_03_1 = false;
        this._UserInfo.achievement_achi_03_2 = false;
        this._UserInfo.achievement_achi_03_3 = false;
        this._UserInfo.achievement_achi_03_4 = false;
        this._UserInfo.achievement_achi_03_5 = false;
        this._UserInfo.achievement_achi_04_1 = false;
        this._UserInfo.achievement_achi_04_2 = false;
        this._UserInfo.achievement_achi_04_3 = false;
        this._UserInfo.achievement_achi_04_4 = false;
        this._UserInfo.achievement_achi_04_5 = false;
        this._UserInfo.achievement_achi_04_6 = false;
        this._UserInfo.achievement_achi_05_1 = false;
        this._UserInfo.achievement_achi_05_2 = false;
        this._UserInfo.achievement_achi_05_3 = false;
        this._UserInfo.achievement_achi_05_4 = false;
        this._UserInfo.achievement_achi_05_5 = false;
        this._UserInfo.achievement_achi_06_1 = false;
        this._UserInfo.achievement_achi_06_2 = false;
        this._UserInfo.achievement_achi_06_3 = false;
        this._UserInfo.achievement_achi_06_4 = false;
        this._UserInfo.achievement_achi_06_5 = false;
        this._UserInfo.achievement_achi_07_1 = false;
        this._UserInfo.achievement_achi_07_2 = false;
        this._UserInfo.achievement_achi_07_3 = false;
        this._UserInfo.achievement_achi_07_4 = false;
        this._UserInfo.achievement_achi_07_5 = false;
        this._UserInfo.achievement_achi_08_1 = false;
        this._UserInfo.achievement_achi_08_2 = false;
        this._UserInfo.achievement_achi_08_3 = false;
        this._UserInfo.achievement_achi_08_4 = false;
        this._UserInfo.achievement_achi_08_5 = false;
        this._UserInfo.achievement_achi_08_6 = false;
        this._UserInfo.achievement_achi_09_1 = false;
        this._UserInfo.achievement_achi_09_2 = false;
        this._UserInfo.achievement_achi_09_3 = false;
        this._UserInfo.achievement_achi_09_4 = false;
        this._UserInfo.achievement_achi_09_5 = false;
        this._UserInfo.achievement_achi_09_6 = false;
        this._UserInfo.achievement_achi_10_1 = false;
        this._UserInfo.achievement_achi_10_2 = false;
        this._UserInfo.achievement_achi_10_3 = false;
        this._UserInfo.achievement_achi_10_4 = false;
        this._UserInfo.achievement_achi_10_5 = false;
        this._UserInfo.achievement_achi_11 = false;
        this._UserInfo.achievement_achi_13_1 = false;
        this._UserInfo.achievement_achi_13_2 = false;
        this._UserInfo.achievement_achi_13_3 = false;
        this._UserInfo.achievement_achi_13_4 = false;
        this._UserInfo.achievement_achi_13_5 = false;
        this._UserInfo.achievement_achi_14_1 = false;
        this._UserInfo.achievement_achi_14_2 = false;
        this._UserInfo.achievement_achi_14_3 = false;
        this._UserInfo.achievement_achi_14_4 = false;
        this._UserInfo.achievement_achi_14_5 = false;

        // Ownership flags set by RenewalUserInfoForFurniture. The _IsShow flags below are a
        // separate set that no method in this class changes after this reset.
        this._UserInfo._IsDoor = false;
        this._UserInfo._IsChar = false;
        this._UserInfo._IsArcade = false;
        this._UserInfo._IsFlower = false;
        this._UserInfo._IsRcone = false;
        this._UserInfo._IsLadder = false;
        this._UserInfo._IsScooter = false;
        this._UserInfo._IsClock = false;
        this._UserInfo._IsChair = false;
        this._UserInfo._IsPoster = false;
        this._UserInfo._IsTools = false;
        this._UserInfo._IsKey1 = false;
        this._UserInfo._IsKey2 = false;
        this._UserInfo._IsKey3 = false;

        this._UserInfo._IsShowDoor = false;
        this._UserInfo._IsShowChar = false;
        this._UserInfo._IsShowArcade = false;
        this._UserInfo._IsShowFlower = false;
        this._UserInfo._IsShowRcone = false;
        this._UserInfo._IsShowLadder = false;
        this._UserInfo._IsShowScooter = false;
        this._UserInfo._IsShowClock = false;
        this._UserInfo._IsShowChair = false;
        this._UserInfo._IsShowPoster = false;
        this._UserInfo._IsShowTools = false;

        // Stored as the int value of the enum member, not the enum itself.
        this._UserInfo._CurCarNum = (int)CarNum.BASIC_CAR;
        this._UserInfo._IsBuyToyCar = false;

        // Runs only after the whole default record exists, so anything reacting to the
        // LOAD_INITSUCCESS state sees a complete record.
        MonoSingleton<GameInfoManager>.instance._GNS = GoogleNetworkState.LOAD_INITSUCCESS;
    }

    /// <summary>
    /// Called through the MonoSingleton base. It keeps this object alive across scene loads, so the
    /// record survives moving between menus and play scenes.
    /// </summary>
    public override void Init()
    {
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Returns true when score is at least the stored best for the 1-based stageid. A tie counts:
    /// with a best of 120, a score of 120 returns true.
    /// </summary>
    public bool CompareStageMaxscore(int stageid, int score)
    {
        if (this._UserInfo._LStageInfo[stageid - 1]._MaxScore <= score)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes one stage's result. The best score only ever rises; each time it is stored, the total
    /// is rebuilt from every stage.
    /// </summary>
    public void SetUserStageInfo(int stageid, int star, int maxscore, bool isclear)
    {
        // The check returns true on ties, so an equal score rewrites the same value and still
        // triggers the full total recount.
        if (CompareStageMaxscore(stageid, maxscore))
        {
            this._UserInfo._LStageInfo[stageid - 1]._MaxScore = maxscore;
            SetUserTotalScore();
        }

        // Star and clear flag are written whatever the score comparison returned, so a later call
        // with fewer stars or isclear false replaces the earlier values.
        this._UserInfo._LStageInfo[stageid - 1]._Star = star;
        this._UserInfo._LStageInfo[stageid - 1]._IsClear = isclear;
    }

    /// <summary>
    /// Rebuilds _TotalScore as the sum of every stage's best score. Example: bests of 300, 450 and
    /// zeros elsewhere give 750. The sum is an int, so it wraps past int.MaxValue.
    /// </summary>
    public void SetUserTotalScore()
    {
        int totalsum = 0;

        // Walks the whole list each time, unlike RenewalUserInfo, which adjusts the total by a
        // single difference.
        for (int i = 0; i < _UserInfo._LStageInfo.Count; i++)
        {
            totalsum += _UserInfo._LStageInfo[i]._MaxScore;
        }

        this._UserInfo._TotalScore = totalsum;
    }

    /// <summary>
    /// Sets _LastStage to the zero-based index of the first uncleared stage. With stages 1 and 2
    /// cleared and stage 3 not, that is index 2, the same number RenewalUserInfo stores after
    /// clearing stage 2. If every stage is cleared, nothing matches and the old value stays.
    /// </summary>
    public void SetUserLastStage()
    {
        for (int i = 0; i < this._UserInfo._LStageInfo.Count; i++)
        {
            // Stops at the first gap, so stages cleared after an uncleared one do not raise the
            // result.
            if (this._UserInfo._LStageInfo[i]._IsClear == false)
            {
                this._UserInfo._LastStage = i;
                break;
            }
        }
    }

    /// <summary>
    /// Returns the stored value without recomputing it; call SetUserLastStage first if the clear
    /// flags may have changed.
    /// </summary>
    public int GetUserLastStage()
    {
        return this._UserInfo._LastStage;
    }

    /// <summary>
    /// Marks the one achievement that matches the enum value as earned and then saves. A flag only
    /// goes to true; calling again for an earned achievement changes nothing but still saves.
    /// </summary>
    public void RenewalUserAchievement(ACHIEVEMENT achievement)
    {
        switch (achievement)
        {
            // NONE and any unlisted value fall through without touching a flag, yet still reach
            // the save below.
            case ACHIEVEMENT.NONE:
                break;
            case ACHIEVEMENT.START_GAME:
                this._UserInfo.achievement_achi_01 = true;
                break;
            case ACHIEVEMENT.DRIVER_MASTER_1:
                this._UserInfo.achievement_achi_02_1 = true;
                break;
            case ACHIEVEMENT.DRIVER_MASTER_2:
                this._UserInfo.achievement_achi_02_2 = true;
                break;
            case ACHIEVEMENT.DRIVER_MASTER_3:
                this._UserInfo.achievement_achi_02_3 = true;
                break;
            case ACHIEVEMENT.DRIVER_MASTER_4:
                this._UserInfo.achievement_achi_02_4 = true;
                break;
            case ACHIEVEMENT.DRIVER_MASTER_5:
                this._UserInfo.achievement_achi_02_5 = true;
                break;
            case ACHIEVEMENT.OLD_FRIEND_1:
                this._UserInfo.achievement_achi_03_1 = true;
                break;
            case ACHIEVEMENT.OLD_FRIEND_2:
                this._UserInfo.achievement_achi_03_2 = true;
                break;
            case ACHIEVEMENT.OLD_FRIEND_3:
                this._UserInfo.achievement_achi_03_3 = true;
                break;
            case ACHIEVEMENT.OLD_FRIEND_4:
                this._UserInfo.achievement_achi_03_4 = true;
                break;
            case ACHIEVEMENT.OLD_FRIEND_5:
                this._UserInfo.achievement_achi_03_5 = true;
                break;
            case ACHIEVEMENT.THE_MORE_1:
                this._UserInfo.achievement_achi_04_1 = true;
                break;
            case ACHIEVEMENT.THE_MORE_2:
                this._UserInfo.achievement_achi_04_2 = true;
                break;
            case ACHIEVEMENT.THE_MORE_3:
                this._UserInfo.achievement_achi_04_3 = true;
                break;
            case ACHIEVEMENT.THE_MORE_4:
                this._UserInfo.achievement_achi_04_4 = true;
                break;
            case ACHIEVEMENT.THE_MORE_5:
                this._UserInfo.achievement_achi_04_5 = true;
                break;
            case ACHIEVEMENT.THE_MORE_6:
                this._UserInfo.achievement_achi_04_6 = true;
                break;
            case ACHIEVEMENT.OUTSTANDING_CHASER_1:
                this._UserInfo.achievement_achi_05_1 = true;
                break;
            case ACHIEVEMENT.OUTSTANDING_CHASER_2:
                this._UserInfo.achievement_achi_05_2 = true;
                break;
            case ACHIEVEMENT.OUTSTANDING_CHASER_3:
                this._UserInfo.achievement_achi_05_3 = true;
                break;
            case ACHIEVEMENT.OUTSTANDING_CHASER_4:
                this._UserInfo.achievement_achi_05_4 = true;
                break;
            case ACHIEVEMENT.OUTSTANDING_CHASER_5:
                this._UserInfo.achievement_achi_05_5 = true;
                break;
            case ACHIEVEMENT.RUNRUN_1:
                this._UserInfo.achievement_achi_06_1 = true;
                break;
            case ACHIEVEMENT.RUNRUN_2:
                this._UserInfo.achievement_achi_06_2 = true;
                break;
            case ACHIEVEMENT.RUNRUN_3:
                this._UserInfo.achievement_achi_06_3 = true;
                break;
            case ACHIEVEMENT.RUNRUN_4:
                this._UserInfo.achievement_achi_06_4 = true;
                break;
            case ACHIEVEMENT.RUNRUN_5:
                this._UserInfo.achievement_achi_06_5 = true;
                break;
            case ACHIEVEMENT.COMBO_MASTER_1:
                this._UserInfo.achievement_achi_07_1 = true;
                break;
            case ACHIEVEMENT.COMBO_MASTER_2:
                this._UserInfo.achievement_achi_07_2 = true;
                break;
            case ACHIEVEMENT.COMBO_MASTER_3:
                this._UserInfo.achievement_achi_07_3 = true;
                break;
            case ACHIEVEMENT.COMBO_MASTER_4:
                this._UserInfo.achievement_achi_07_4 = true;
                break;
            case ACHIEVEMENT.COMBO_MASTER_5:
                this._UserInfo.achievement_achi_07_5 = true;
                break;
            case ACHIEVEMENT.COLLECTOR_1:
                this._UserInfo.achievement_achi_08_1 = true;
                break;
            case ACHIEVEMENT.COLLECTOR_2:
                this._UserInfo.achievement_achi_08_2 = true;
                break;
            case ACHIEVEMENT.COLLECTOR_3:
                this._UserInfo.achievement_achi_08_3 = true;
                break;
            case ACHIEVEMENT.COLLECTOR_4:
                this._UserInfo.achievement_achi_08_4 = true;
                break;
            case ACHIEVEMENT.COLLECTOR_5:
                this._UserInfo.achievement_achi_08_5 = true;
                break;
            case ACHIEVEMENT.COLLECTOR_6:
                this._UserInfo.achievement_achi_08_6 = true;
                break;
            case ACHIEVEMENT.BECAREFUL_1:
                this._UserInfo.achievement_achi_09_1 = true;
                break;
            case ACHIEVEMENT.BECAREFUL_2:
                this._UserInfo.achievement_achi_09_2 = true;
                break;
            case ACHIEVEMENT.BECAREFUL_3:
                this._UserInfo.achievement_achi_09_3 = true;
                break;
            case ACHIEVEMENT.BECAREFUL_4:
                this._UserInfo.achievement_achi_09_4 = true;
                break;
            case ACHIEVEMENT.BECAREFUL_5:
                this._UserInfo.achievement_achi_09_5 = true;
                break;
            case ACHIEVEMENT.BECAREFUL_6:
                this._UserInfo.achievement_achi_09_6 = true;
                break;
            case ACHIEVEMENT.CHALLENGER_1:
                this._UserInfo.achievement_achi_10_1 = true;
                break;
            case ACHIEVEMENT.CHALLENGER_2:
                this._UserInfo.achievement_achi_10_2 = true;
                break;
            case ACHIEVEMENT.CHALLENGER_3:
                this._UserInfo.achievement_achi_10_3 = true;
                break;
            case ACHIEVEMENT.CHALLENGER_4:
                this._UserInfo.achievement_achi_10_4 = true;
                break;
            case ACHIEVEMENT.CHALLENGER_5:
                this._UserInfo.achievement_achi_10_5 = true;
                break;
            case ACHIEVEMENT.NICE_GUEST:
                this._UserInfo.achievement_achi_11 = true;
                break;
            case ACHIEVEMENT.MARGIN_1:
                this._UserInfo.achievement_achi_13_1 = true;
                break;
            case ACHIEVEMENT.MARGIN_2:
                this._UserInfo.achievement_achi_13_2 = true;
                break;
            case ACHIEVEMENT.MARGIN_3:
                this._UserInfo.achievement_achi_13_3 = true;
                break;
            case ACHIEVEMENT.MARGIN_4:
                this._UserInfo.achievement_achi_13_4 = true;
                break;
            case ACHIEVEMENT.MARGIN_5:
                this._UserInfo.achievement_achi_13_5 = true;
                break;
            case ACHIEVEMENT.GALLOP_1:
                this._UserInfo.achievement_achi_14_1 = true;
                break;
            case ACHIEVEMENT.GALLOP_2:
                this._UserInfo.achievement_achi_14_2 = true;
                break;
            case ACHIEVEMENT.GALLOP_3:
                this._UserInfo.achievement_achi_14_3 = true;
                break;
            case ACHIEVEMENT.GALLOP_4:
                this._UserInfo.achievement_achi_14_4 = true;
                break;
            case ACHIEVEMENT.GALLOP_5:
                this._UserInfo.achievement_achi_14_5 = true;
                break;
            default:
                break;
        }
        // Runs for every input, including NONE, so each call writes the record.
        MonoSingleton<LocalDatabase>.instance.SetUserData();
    }

    /// <summary>
    /// Merges the stage result held in GameInfoManager._TempUserInfo and _TempUserKeyInfo into the
    /// record. It adds key money and counters, records a clear, raises the best score in stage
    /// mode, posts the new total, then saves.
    /// </summary>
    public void RenewalUserInfo()
    {
        var userinfo = MonoSingleton<GameInfoManager>.instance._TempUserInfo;
        var userkeyinfo = MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo;

        // Key money is added before anything else and regardless of clear or fail.
        this._UserInfo._KeyMoney += userkeyinfo._KeyMoney;

        // A clear adds to _ClearStageCnt and a failure to _FailStageCnt, so each call counts
        // exactly one of the two.
        if (userinfo._IsClear)
        {
            this._UserInfo._ClearStageCnt++;
            // _Stage is 1-based. This runs in every game mode, so a result must always carry a
            // valid stage number from 1 to 100.
            this._UserInfo._LStageInfo[userinfo._Stage - 1]._IsClear = true;

            // _LastStage only rises. Clearing stage 3 after stage 7 leaves it at 7.
            if (userinfo._Stage > this._UserInfo._LastStage)
                this._UserInfo._LastStage = userinfo._Stage;
        }
        else
        {
            this._UserInfo._FailStageCnt++;
        }

        // Lifetime counters grow by this session's amounts. The result field spelled _DestoryCnt
        // feeds _DestroyCnt.
        this._UserInfo._TotalCrashCnt += userinfo._CrashCnt;
        this._UserInfo._ComboCnt += userinfo._ComboCnt;
        this._UserInfo._ConsumeOilCnt += userinfo._ConsumeOilCnt;
        this._UserInfo._DestroyCnt += userinfo._DestoryCnt;
        this._UserInfo._GetItemCnt += userinfo._GetItemCnt;
        this._UserInfo._GetOilCnt += userinfo._GetOilCnt;
        this._UserInfo._TotalFeverCnt += userinfo._FeverCnt;
        this._UserInfo._TotalPlayTime += userinfo._PlayTime;

        // Keeps the higher of the stored and session max combo. A session combo of 12 against a
        // stored 15 leaves 15.
        if (userinfo._MaxCombo > this._UserInfo._MaxCombo)
            this._UserInfo._MaxCombo = userinfo._MaxCombo;

        // Best-score and total-score updates happen only in STAGE mode. Other modes still get the
        // counters and clear flags above.
        if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.STAGE)
        {
            // A strict greater-than, unlike CompareStageMaxscore, so an equal score changes
            // nothing and posts nothing.
            if (this._UserInfo._LStageInfo[userinfo._Stage - 1]._MaxScore < userinfo._Score)
            {
                // Adjusts the total by the improvement alone instead of re-summing. A best of 300
                // raised to 450 adds 150, giving the same result SetUserTotalScore would compute.
                int temp = userinfo._Score - this._UserInfo._LStageInfo[userinfo._Stage - 1]._MaxScore;
                this._UserInfo._LStageInfo[userinfo._Stage - 1]._MaxScore = userinfo._Score;

                this._UserInfo._TotalScore += temp;

                // Posts the whole running total, not this stage's score, and only when the best
                // score improved.
                MonoSingleton<GPGSManager>.instance.PostScoreLeaderboard(this._UserInfo._TotalScore, "LEADERBOARD_ID_STAGE_SCORE");
            }
        }

        userinfo._IsSaved = false;
        userinfo = new StageClearedUserInfo();

        // Replacing the shared key info keeps this session's key money from being added again on a
        // later call.
        MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo = new UserKeyInfo();
        userkeyinfo._IsSaved = false;
        userkeyinfo = new UserKeyInfo();

        // Saves once after all fields have been merged.
        MonoSingleton<LocalDatabase>.instance.SetUserData();
    }

    /// <summary>
    /// Records one multiplayer match from GameInfoManager._TempMultiUserInfo. It updates the win
    /// and loss counts and streaks, play time, match count, score, win percentage and key money,
    /// posts the cumulative score, then saves.
    /// </summary>
    public void RenewalUserInfoForMulti(bool win)
    {
        MultiUserInfo userinfo = MonoSingleton<GameInfoManager>.instance._TempMultiUserInfo;

        // A win adds to the win streak and zeroes the losing streak; a loss does the reverse, so
        // at most one streak is non-zero.
        if (win)
        {
            this._UserInfo._WinCnt++;
            this._UserInfo._WinningStreak++;
            this._UserInfo._LosingStreak = 0;
        }
        else
        {
            this._UserInfo._LoseCnt++;
            this._UserInfo._WinningStreak = 0;
            this._UserInfo._LosingStreak++;
        }

        // Moves the play time gathered in _PlayTime into the lifetime total and clears it, so the
        // next match starts from 0.
        this._UserInfo._TotalPlayTime += this._PlayTime;
        this._PlayTime = 0;

        this._UserInfo._TotalPlayCnt++;
        this._UserInfo._Score += userinfo._Score;
        // Win percentage. The match count is raised just before this, so it is at least 1 and
        // never divides by zero. The float cast comes before multiplying, so 2 wins in 3 matches
        // gives 66.666 rather than an integer 66.
        this._UserInfo._Odds = (float)this._UserInfo._WinCnt * 100 / this._UserInfo._TotalPlayCnt;
        this._UserInfo._KeyMoney += userinfo._KeyMoney;

        // Posts the cumulative multiplayer score, not this match's score.
        MonoSingleton<GPGSManager>.instance.PostScoreLeaderboard(this._UserInfo._Score, "LEADERBOARD_ID_MULTI_SCORE");

        userinfo._IsSaved = false;
        userinfo = new MultiUserInfo();

        // Saves after the leaderboard post.
        MonoSingleton<LocalDatabase>.instance.SetUserData();
    }

    /// <summary>
    /// Applies a shop purchase: it turns on no-ads if bought, credits the key money in
    /// GameInfoManager._TempUserKeyInfo, resets that holder, mirrors the no-ads state to
    /// GameInfoManager and saves.
    /// </summary>
    public void RenewalUserInfoForShop(bool IsNoADs)
    {
        var userkeyinfo = MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo;

        // No-ads can only be switched on here; a false argument leaves an earlier purchase in
        // place.
        if (IsNoADs)
        {
            this._UserInfo._IsNoADs = true;
        }

        // Key money is credited whether or not no-ads was bought.
        this._UserInfo._KeyMoney += userkeyinfo._KeyMoney;

        // Replacing the holder before the message below keeps the purchased amount from being
        // credited twice.
        MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo = new UserKeyInfo();
        userkeyinfo._IsSaved = false;
        userkeyinfo = new UserKeyInfo();

        // Sent after the holder is reset, so whatever handles this message sees the new empty key
        // info.
        GameDataManager.SendProtocalMSG("ResetUserkeyInfo");

        // Copies the stored flag rather than the argument, so GameInfoManager also stays true when
        // an earlier purchase set it.
        MonoSingleton<GameInfoManager>.instance._IsNoADs = this._UserInfo._IsNoADs;

        MonoSingleton<LocalDatabase>.instance.SetUserData();
    }

    /// <summary>
    /// When IsLock is true, it unlocks a skill: it clears its flag and sets level 1, with no cost
    /// and no save. Otherwise it raises the skill's level by one, subtracts the key money held in
    /// _TempUserKeyInfo, resets that holder and saves. Both paths then send
    /// GarageSetInfoForUpgrade.
    /// </summary>
    public void RenewalUserInfoForSkill(SKILLTYPE type, bool IsLock)
    {
        // The unlock branch assigns level 1 rather than incrementing, so unlocking an already
        // unlocked skill resets its level to 1.
        if (IsLock)
        {
            switch (type)
            {
                case SKILLTYPE.BOOSTER:
                    this._UserInfo._IsBooster = false;
                    this._UserInfo._BoosterLevel = 1;
                    break;
                case SKILLTYPE.SLOW:
                    this._UserInfo._IsSlow = false;
                    this._UserInfo._SlowLevel = 1;
                    break;
                case SKILLTYPE.TIME:
                    this._UserInfo._IsTime = false;
                    this._UserInfo._TimeLevel = 1;
                    break;
                case SKILLTYPE.MAGNET:
                    this._UserInfo._IsMagnet = false;
                    this._UserInfo._MagnetLevel = 1;
                    break;
                case SKILLTYPE.LUCKY:
                    this._UserInfo._IsLucky = false;
                    this._UserInfo._LuckyLevel = 1;
                    break;
                case SKILLTYPE.BUMPER:
                    this._UserInfo._IsBumper = false;
                    this._UserInfo._BumperLevel = 1;
                    break;
                // The combined type unlocks both booster and slow at once.
                case SKILLTYPE.BOOSTER_SLOW:
                    this._UserInfo._IsBooster = false;
                    this._UserInfo._IsSlow = false;
                    this._UserInfo._BoosterLevel = 1;
                    this._UserInfo._SlowLevel = 1;
                    break;
            }
        }
        else
        {
            // Read only in the upgrade branch; the key money here is the price to deduct.
            var userkeyinfo = MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo;

            // BOOSTER_SLOW has no case in this switch, so that type raises no level here but still
            // pays the price below.
            switch (type)
            {
                case SKILLTYPE.BOOSTER:
                    this._UserInfo._BoosterLevel++;
                    break;
                case SKILLTYPE.SLOW:
                    this._UserInfo._SlowLevel++;
                    break;
                case SKILLTYPE.TIME:
                    this._UserInfo._TimeLevel++;
                    break;
                case SKILLTYPE.MAGNET:
                    this._UserInfo._MagnetLevel++;
                    break;
                case SKILLTYPE.LUCKY:
                    this._UserInfo._LuckyLevel++;
                    break;
                case SKILLTYPE.BUMPER:
                    this._UserInfo._BumperLevel++;
                    break;
            }

            // Subtracts the price without a floor check, so the balance can go negative if the
            // price exceeds it.
            this._UserInfo._KeyMoney -= userkeyinfo._KeyMoney;

            // Clears the holder so the same price is not deducted again by a later upgrade.
            MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo = new UserKeyInfo();
            userkeyinfo._IsSaved = false;
            userkeyinfo = new UserKeyInfo();

            MonoSingleton<LocalDatabase>.instance.SetUserData();
        }

        // Sent on both paths, after the record has been updated.
        GameDataManager.SendProtocalMSG("GarageSetInfoForUpgrade");
    }

    /// <summary>
    /// Marks one garage furniture item or key as owned and saves. Unlisted values set nothing but
    /// still save.
    /// </summary>
    public void RenewalUserInfoForFurniture(GARAGE_FURNITURE type)
    {
        // Only the ownership flags change; the matching _IsShow flags are left as they were.
        switch (type)
        {
            case GARAGE_FURNITURE.DOOR:
                this._UserInfo._IsDoor = true;
                break;
            case GARAGE_FURNITURE.CHAR:
                this._UserInfo._IsChar = true;
                break;
            case GARAGE_FURNITURE.ARCADE:
                this._UserInfo._IsArcade = true;
                break;
            case GARAGE_FURNITURE.FLOWER:
                this._UserInfo._IsFlower = true;
                break;
            case GARAGE_FURNITURE.RCONE:
                this._UserInfo._IsRcone = true;
                break;
            case GARAGE_FURNITURE.LADDER:
                this._UserInfo._IsLadder = true;
                break;
            case GARAGE_FURNITURE.SCOOTER:
                this._UserInfo._IsScooter = true;
                break;
            case GARAGE_FURNITURE.CLOCK:
                this._UserInfo._IsClock = true;
                break;
            case GARAGE_FURNITURE.CHAIR:
                this._UserInfo._IsChair = true;
                break;
            case GARAGE_FURNITURE.POSTER:
                this._UserInfo._IsPoster = true;
                break;
            case GARAGE_FURNITURE.TOOLS:
                this._UserInfo._IsTools = true;
                break;
            case GARAGE_FURNITURE.KEY1:
                this._UserInfo._IsKey1 = true;
                break;
            case GARAGE_FURNITURE.KEY2:
                this._UserInfo._IsKey2 = true;
                break;
            case GARAGE_FURNITURE.KEY3:
                this._UserInfo._IsKey3 = true;
                break;
        }

        // Saves on every call, including when no case matched.
        MonoSingleton<LocalDatabase>.instance.SetUserData();
    }

    /// <summary>
    /// Records one infinity run from GameInfoManager._TempUserInfiInfo. It keeps the best distance,
    /// adds to total miles, key money and play time, posts the best distance, then saves.
    /// </summary>
    public void RenewalUserDataForInfinity()
    {
        UserInfiInfo temp = MonoSingleton<GameInfoManager>.instance._TempUserInfiInfo;

        // Strictly greater, so a run equal to the best changes nothing.
        if (this._UserInfo._InfiBestMiles < temp._Miles)
        {
            this._UserInfo._InfiBestMiles = temp._Miles;
        }

        // Same play-time handoff as the multiplayer path: add _PlayTime to the lifetime total,
        // then clear it.
        this._UserInfo._TotalPlayTime += this._PlayTime;
        this._PlayTime = 0;

        // Every run adds to the total distance, whether or not it set a new best.
        this._UserInfo._InfiTotalMiles += temp._Miles;
        this._UserInfo._KeyMoney += temp._KeyValue;

        // Scales the float distance by 1000 for the integer leaderboard. A best of 12.3456 becomes
        // 12345.6, which the long cast below truncates to 12345.
        temp_miles = this._UserInfo._InfiBestMiles * 1000;
        // Always posts the best distance, not this run's, so a shorter run posts the same value
        // again.
        MonoSingleton<GPGSManager>.instance.PostScoreLeaderboard((long)temp_miles, "LEADERBOARD_ID_INFINITY_MILES");

        temp._IsSaved = false;
        temp = new UserInfiInfo();

        // Saves after the leaderboard post.
        MonoSingleton<LocalDatabase>.instance.SetUserData();
    }
}
