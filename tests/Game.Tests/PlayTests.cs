/*
 * Drives the game through scripts of GameRun steps and checks the screen text, the singletons and
 * what Host records (scenes, achievements, scores) after each step. Every test opens its GameRun
 * in a using block, so each run is disposed at the end. Tests call Restart to check what a run
 * saved. The GM and User shortcuts read the singletons afresh on each access, so after a restart
 * or a scene change they refer to whatever the singletons hold then.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Playing a stage from the stage map: clear, fail and replay, pause, the next stage, and the rules the result rests on.
public class PlayTests
{
    static GameManager GM { get { return MonoSingleton<GameManager>.instance; } }

    static UserInfo User { get { return MonoSingleton<UserDataManager>.instance._UserInfo; } }

    // A new player's way from the title to stage 1's mission panel: the prologue and the tutorial are closed.
    static void ToFirstMission(GameRun game)
    {
        // Each string is one step for GameRun: "run" passes the given time and "tap" calls a named
        // handler on a named object. The steps follow the screens in the order they open and end
        // on stage 1's mission panel, before GameManager StartStage.
        game.Do("run 4", "tap TitlePage StageStart", "run 2", "tap ProloguePopup ClosePrologue", "tap Stage1 StartStage", "run 1",
            "tap TutorialBasicPopup CloseTutorial", "run 3");
    }

    [Fact]
    public void StageOneFromTheMapIsClearedWithItsKeysAndStageTwoOpens()
    {
        using (GameRun game = new GameRun(68))
        {
            // Sets the saved item count before the first step runs; the collector achievement
            // checks further down are made with this saved state.
            game.SaveUser(u => u._GetItemCnt = 999);
            // These are the same steps as ToFirstMission, stopped before the tutorial closes so
            // the open tutorial popup can be checked.
            game.Do("run 4", "tap TitlePage StageStart", "run 2", "tap ProloguePopup ClosePrologue", "tap Stage1 StartStage", "run 1");
            Assert.Contains("[open] TutorialBasicPopup", game.Screen());
            game.Do("tap TutorialBasicPopup CloseTutorial", "run 3");
            string mission = game.Screen();
            // Stage 1's mission is 200 gears within 60 s; the score label checks below use the
            // same 200.
            Assert.Contains("MissionPanel/LPos/Gear/GearVal: 200", mission);
            Assert.Contains("MissionPanel/RPos/Time/TimeVal: 60s", mission);

            game.Do("tap GameManager StartStage", "run 1");
            Assert.DoesNotContain("MissionPanel", game.Screen());
            // Four parts score something but stay under the 200 goal, so the gauge and the label
            // move while the stage goes on.
            game.CollectParts(4);
            Assert.InRange(GM._CurGoalScore, 10, 190);
            Assert.True(GM._ScoreGauge.fillAmount > 0);
            Assert.DoesNotContain("GearPanel/ScoreLabel: 0 / 200", game.Screen());
            // Thirty more parts pass the goal; the following run of 8 gives the clear popup time
            // to open.
            game.CollectParts(30);
            game.Do("run 8");

            // Holds the finished run's figures, read before leaving the stage.
            StageClearedUserInfo run = MonoSingleton<GameInfoManager>.instance._TempUserInfo;
            Assert.Equal(1, run._CrashCnt);
            // Precision 0 compares the two values after rounding to whole numbers: the time left
            // plus the time played must come to 53, that is 60 less 7.
            Assert.Equal(60 - 7, GM.StageTime + run._PlayTime, 0);
            Assert.Equal(5, GM.GetItemKeyCnt);
            string clear = game.Screen();
            Assert.Contains("[open] ClearPopup", clear);
            // With 5 keys picked the popup shows 25, and 25 is also what the saved key money holds
            // after the restart below.
            Assert.Contains("ClearPopup/_KeyText: 25", clear);
            Assert.Equal(100.0, Host.Achievements["ACHIEVEMENT_ID_COLLECTOR_1"]);
            Assert.False(Host.Achievements.ContainsKey("ACHIEVEMENT_ID_COLLECTOR_2"));
            // The leaderboard is sent the player's total score.
            Assert.Equal(User._TotalScore, Host.Scores["LEADERBOARD_ID_STAGE_SCORE"]);

            game.Do("tap ClearPopup OnStageBtn", "run 2");
            Assert.Equal(new[] { "Main" }, Host.Scenes.ToArray());
            // Restart reloads the game from saved data, so these checks read what the clear
            // stored.
            game.Restart();
            Assert.Equal(1, User._LastStage);
            Assert.True(User._LStageInfo[0]._IsClear);
            Assert.False(User._LStageInfo[1]._IsClear);
            Assert.Equal(25, User._KeyMoney);

            // A stage cleared again pays its keys once, not twice over.
            game.Do("run 4", "tap TitlePage StageStart", "run 2", "tap Stage1 StartStage", "run 4", "tap GameManager StartStage", "run 1");
            game.CollectParts(30);
            game.Do("run 8");
            // GM is this run's manager, so GetItemKeyCnt counts only the replay's keys; with 5
            // keys the popup shows 15 and the total becomes 40.
            Assert.Contains("ClearPopup/_KeyText: " + (10 + GM.GetItemKeyCnt), game.Screen());
            Assert.Equal(25 + 10 + GM.GetItemKeyCnt, User._KeyMoney);
        }
    }

    [Fact]
    public void RunningOutOfTimeOrOilFailsTheStageAndReplayRestartsIt()
    {
        using (GameRun game = new GameRun(1))
        {
            ToFirstMission(game);
            // The button stays held through a run of 62, past the 60 s limit, so the clock reaches
            // 0.
            game.Do("tap GameManager StartStage", "press RightBtn", "run 62", "release RightBtn");
            string fail = game.Screen();
            Assert.Contains("TimerPanel/StageTimerLabel: 0 s", fail);
            Assert.Contains("[open] FailPopup", fail);
            // A failed stage stores no clear and no last stage, only a higher fail count.
            Assert.False(User._LStageInfo[0]._IsClear);
            Assert.Equal(0, User._LastStage);
            Assert.Equal(1, User._FailStageCnt);

            // Replay restarts the same stage, with the score back at 0 / 200 and the clock
            // counting again.
            game.Do("tap FailPopup OnReplayBtn", "run 2");
            string replay = game.Screen();
            Assert.DoesNotContain("FailPopup", replay);
            Assert.Contains("GearPanel/ScoreLabel: 0 / 200", replay);
            Assert.Contains("TimerPanel/StageTimerLabel: 59 s", replay);
            Assert.True(GM._IsGamePlaying);

            // Pause, leave the stage and return through the title to stage 10, whose first visit
            // opens the restore tutorial instead of the basic one.
            game.Do("tap GameManager OnPause", "tap GameManager PauseStageBtn", "run 4", "tap TitlePage StageStart", "run 2",
                "tap Stage10 StartStage", "run 1",
                "tap TutorialRestorePopup CloseTutorial", "run 3");
            Assert.Contains("MissionPanel/RPos/Oil/OilVal: 60L", game.Screen());
            // This time the fail comes from the oil: the fuel label reaches 0L after a run of 33.
            game.Do("tap GameManager StartStage", "press RightBtn", "run 33", "release RightBtn");
            fail = game.Screen();
            Assert.Contains("OilPanel/FuelLabel: 0L", fail);
            Assert.Contains("[open] FailPopup", fail);
            Assert.Equal(2, User._FailStageCnt);

            // The replay after the play count shows the ad first, then replays; the count starts again.
            Assert.Equal(1, User._ADsCount);
            // Setting the count to 3 reaches the ad without the fails that would otherwise be
            // needed.
            User._ADsCount = 3;
            game.Do("tap FailPopup OnReplayBtn", "run 2");
            Assert.DoesNotContain("FailPopup", game.Screen());
            Assert.True(GM._IsGamePlaying);
            Assert.Equal(0, User._ADsCount);
        }
    }

    [Fact]
    public void PauseStopsTheRunUntilResumed()
    {
        using (GameRun game = new GameRun(1))
        {
            ToFirstMission(game);
            // Half a run after the pause lets the popup open before the frozen values are taken.
            game.Do("tap GameManager StartStage", "run 2", "tap GameManager OnPause", "run 0.5");
            Assert.Contains("[open] PausePopup", game.Screen());
            float time = GM.StageTime;
            Vector3 map = GameObject.FindWithTag("MAP").transform.position;
            game.Do("run 3");
            // During the pause neither the clock nor the map, found by its MAP tag, moves.
            Assert.Equal(time, GM.StageTime);
            Assert.Equal(map, GameObject.FindWithTag("MAP").transform.position);

            game.Do("tap PausePopup OnResumeBtn", "run 2");
            Assert.DoesNotContain("PausePopup", game.Screen());
            // The stage clock counts down, so after resuming it must be below the paused value.
            Assert.True(GM.StageTime < time);
        }
    }

    // A swipe up uses the booster and a swipe down the slow skill, each once its gauge is charged, after a pause too.
    [Fact]
    public void SwipesUseTheChargedBoosterAndSlowSkills()
    {
        using (GameRun game = new GameRun(1))
        {
            // Sets both skill levels to 1 and clears both flags in the saved user before the game
            // starts, so the run uses these values.
            game.SaveUser(u => { u._IsBooster = u._IsSlow = false; u._BoosterLevel = u._SlowLevel = 1; });
            ToFirstMission(game);
            // One run after the start the booster gauge is not yet charged, so this swipe up does
            // nothing.
            game.Do("tap GameManager StartStage", "run 1", "swipe up");
            Assert.False(GM._IsInvincibility);
            // The gauge keeps charging across a pause and resume, and the swipe up now makes the
            // car invincible.
            game.Do("run 5", "tap GameManager OnPause", "run 1", "tap PausePopup OnResumeBtn", "run 0.5", "swipe up");
            Assert.True(GM._IsInvincibility);
            // A run of 6 outlasts the booster.
            game.Do("run 6");
            Assert.False(GM._IsInvincibility);
            game.Do("swipe down");
            Assert.True(GM.IsSlowly);
        }
    }

    [Fact]
    public void TheClearPopupsNextStageButtonStartsStageTwo()
    {
        using (GameRun game = new GameRun(1))
        {
            ToFirstMission(game);
            game.Do("tap GameManager StartStage", "run 1");
            game.CollectParts(30);
            // The run of 8 opens the clear popup; its next stage button loads the play scene for
            // stage 2 directly, without the map.
            game.Do("run 8", "tap ClearPopup OnNextStageBtn", "run 6");
            string mission = game.Screen();
            Assert.Equal(new[] { "NewInGame" }, Host.Scenes.ToArray());
            // Stage 2's mission asks for 230 gears, 30 more than stage 1.
            Assert.Contains("MissionPanel/LPos/Gear/GearVal: 230", mission);
            Assert.Equal(2, GM._StageNum);
        }
    }

    /// <summary>
    /// The first check makes sure speed bumps exist, so the second one cannot pass on a list that
    /// has none.
    /// </summary>
    internal static void NoSpeedBumpOnASide(IEnumerable<CreateObstacleObjData> obstacles)
    {
        Assert.Contains(obstacles, o => o._type == ObstacleType.SPEEDBUMP);
        Assert.DoesNotContain(obstacles, o => o._type == ObstacleType.SPEEDBUMP && o._trans.GetComponent<BlockObject>()._IsSide);
    }

    // A part placed on the waiting car (nothing else moves before the start) is picked up at once; the next frame
    // ends the touch, so the pool may hand the same part out again.
    static void PickPart()
    {
        Vector3 car = GM._PlayerTrans.position;
        GM.CreateComponentItem(new Vector3(car.x, 0f, car.z), false);
        Host.Run(2 * Host.Step);
    }

    // Parts score 10 times their place in an unbroken row; a part passed by breaks the row; ten in a row start fever,
    // after which the clock runs again.
    [Fact]
    public void PartsInARowScoreMoreAndTenStartFever()
    {
        using (GameRun game = new GameRun(1))
        {
            // Opens stage 49 from the map with its mission panel still up; its goal of 1,640
            // leaves room for every score below.
            game.Do("run 4", "tap TitlePage StageStart", "run 2", "tap ProloguePopup ClosePrologue", "tap Stage49 StartStage", "run 4");
            Assert.Contains("Gear/GearVal: 1,640", game.Screen());
            // Four parts in a row score 10, 20, 30 and 40.
            for (int i = 0; i < 4; i++) PickPart();
            Assert.Equal(10 + 20 + 30 + 40, GM._CurGoalScore);

            Vector3 car = GM._PlayerTrans.position;
            // This part is placed 1.5 to the side so the car does not touch it.
            GM.CreateComponentItem(new Vector3(car.x + 1.5f, 0f, car.z), false);
            Host.Frame();
            // The side part is found by its z, which it shares exactly with the car position it
            // was made from.
            GameObject passed = GameObject.FindGameObjectsWithTag("ITEM").First(i => i.transform.position.z == car.z);
            // Moving the part 5 behind the car makes it a passed part on the next frame, which
            // breaks the row without adding score.
            passed.transform.position += new Vector3(0f, 0f, -5f);
            Host.Frame();
            Assert.Equal(0, GM._ComboCnt);
            Assert.Equal(100, GM._CurGoalScore);

            // A new row starts again at 10: nine parts give 10 + 20 + ... + 90 = 450, one short of
            // fever.
            for (int i = 0; i < 9; i++) PickPart();
            Assert.Equal(100 + 450, GM._CurGoalScore);
            Assert.False(GM._IsFever);
            // The tenth part in the row adds 100 and starts fever.
            PickPart();
            Assert.Equal(100 + 550, GM._CurGoalScore);
            Assert.True(GM._IsFever);

            // After the start and a run of 8 the fever is over; the clock is read then and must
            // fall by about 2 over the next run of 2.
            game.Do("tap GameManager StartStage", "press RightBtn", "run 8");
            Assert.False(GM._IsFever);
            float time = GM.StageTime;
            game.Do("run 2", "release RightBtn");
            Assert.InRange(time - GM.StageTime, 1f, 3f);
        }
    }

    // Stage 6's 30 road blocks come from block group 1 (weight 70) and 2 (weight 30), never from the groups of weight 0;
    // a block's parts (1..5), clocks (0..2) and keys (0..1) follow its stage's weight rows; a gears-and-time stage has no oil;
    // no speed bump stands on a side spot.
    [Fact]
    public void StageBlocksAndTheirItemsArePickedByWeight()
    {
        using (GameRun game = new GameRun(1))
        {
            game.Do("run 4", "tap TitlePage StageStart", "run 2", "tap ProloguePopup ClosePrologue", "tap Stage6 StartStage", "run 4");
            // These are the block numbers of stage 6's groups of weight 70 and 30.
            int[] group1 = { 1, 2, 3, 10 }, group2 = { 4, 5, 11 };
            var blocks = GM._GeneralMapInfoList;
            Assert.Equal(30, blocks.Count);
            Assert.Equal(1, blocks[0]._mapnum);
            Assert.All(blocks, b => Assert.Contains(b._mapnum, group1.Concat(group2)));
            // With weight 30 of 100, about 9 of the 30 blocks come from group 2; the range 4 to 16
            // allows for the random draw.
            Assert.InRange(blocks.Count(b => group2.Contains(b._mapnum)), 4, 16);
            Assert.All(blocks, b =>
            {
                Assert.Equal(0, b._oilcnt);
                Assert.InRange(b._timecnt, 0, 2);
                Assert.InRange(b._keycnt, 0, 1);
                // _itemcnt counts all of a block's items, so the parts are what is left after
                // clocks and keys: 6 items with 2 clocks and 1 key hold 3 parts.
                Assert.InRange(b._itemcnt - b._timecnt - b._keycnt, 1, 5);
            });
            NoSpeedBumpOnASide(blocks.SelectMany(b => b._createobstacleobjdatalist));
        }
    }
}
