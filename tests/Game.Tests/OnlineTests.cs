/*
 * Covers the modes that run in the NewInGame scene and report outward: the infinite run, VS races
 * against the AI fallback or a Photon opponent, leaderboard scores and the ad shown for a time
 * item. Photon messages are injected with PhotonNetwork.Receive, and scores are read back from
 * Host.Scores. Tests move time with "run" seconds, read on-screen numbers with Label, and check
 * the saved UserInfo after Restart. GM and User re-read their singletons on every access. Logged
 * captures what the game writes to Console.Error during a single action.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The infinite run, the VS race (the AI fallback and a Photon opponent), Google Play Games' reports and the ads.
public class OnlineTests
{
    static GameManager GM { get { return MonoSingleton<GameManager>.instance; } }

    static UserInfo User { get { return MonoSingleton<UserDataManager>.instance._UserInfo; } }

    // The opponent's data as its game sends it: id, plays, wins, win streak, lose streak, six skill levels, map.
    static readonly object[] Rival = { "Rival", 40, 30, 3, 0, 5, 5, 5, 5, 5, 5, 2 };

    static string Label(string screen, string path)
    {
        // Finds the line for an exact path. For example, "…/Miles: 12.3" yields "12.3", the +2
        // skipping the colon and space; null means the label is absent.
        string line = screen.Split('\n').FirstOrDefault(l => l.StartsWith(path + ": "));
        return line == null ? null : line.Substring(path.Length + 2).Trim();
    }

    // Steers into the traffic until a crash destroys the car; the run ends 3 s later.
    static void CrashIntoTraffic(GameRun game)
    {
        // Steers toward the Enemy-tagged traffic at most 30 times and stops early once the player
        // dies; the extra 3.5 s covers the 3 s before the result popup.
        for (int i = 0; i < 30 && !GM.IsPlayerDie; i++) game.SteerAt(1, () => GameObject.FindGameObjectsWithTag("Enemy"));
        game.Do("run 3.5");
    }

    // What the game printed to its log (MonoBehaviour.print) while the action ran.
    static string Logged(Action action)
    {
        // Console.Error is restored in the finally block, so a throwing action cannot leave the
        // log redirected.
        TextWriter log = Console.Error;
        StringWriter logged = new StringWriter();
        Console.SetError(logged);
        try { action(); }
        finally { Console.SetError(log); }
        return logged.ToString();
    }

    [Fact]
    public void TheInfiniteRunCountsMilesAndKeysAndItsEndShowsAndSavesThem()
    {
        using (GameRun game = new GameRun(6))
        {
            game.Do("run 4", "tap TitlePage InfinityStart", "run 2", "tap ProloguePopup ClosePrologue", "tap InfinitePage StartInfinity", "run 4");
            Assert.Equal(new[] { "NewInGame" }, Host.Scenes.ToArray());
            // Checks every obstacle in the infinite map blocks with the shared PlayTests rule.
            PlayTests.NoSpeedBumpOnASide(GM._InfinityMapInfoList.SelectMany(b => b._createobstacleobjdatalist));
            float early = float.Parse(Label(game.Screen(), "UI Root/InfoPanel/InfinityObj/Miles"));
            // Five parts collected count as five keys, and the miles label has grown since the
            // earlier reading.
            game.CollectParts(5);
            Assert.Equal(5, GM.GetItemKeyCnt);
            Assert.True(float.Parse(Label(game.Screen(), "UI Root/InfoPanel/InfinityObj/Miles")) > early);

            CrashIntoTraffic(game);
            string result = game.Screen();
            Assert.Contains("[open] InfinityPopup", result);
            string miles = Label(result, "UI Root/PopupRoot/InfinityPopup/_MileText");
            // Expected keys are the miles-based keys plus the five collected. For example, 400.0
            // miles gives (int)(400 × 0.015) + 5 = 11.
            int keys = (int)(float.Parse(miles) * 0.015f) + 5;
            Assert.Equal(miles, Label(result, "UI Root/InfoPanel/InfinityObj/Miles"));
            Assert.Equal(keys.ToString(), Label(result, "UI Root/PopupRoot/InfinityPopup/_KeyText"));
            // The leaderboard receives miles × 1000, within 50 either way.
            Assert.InRange(Host.Scores["LEADERBOARD_ID_INFINITY_MILES"], float.Parse(miles) * 1000 - 50, float.Parse(miles) * 1000 + 50);

            // The result screen's button takes the game back to the Main scene after 4 s.
            game.Do("tap GameManager PauseStageBtn", "run 4");
            Assert.Equal(new[] { "Main" }, Host.Scenes.ToArray());
            game.Restart();
            // Best miles is compared to one decimal place, and the balance must equal the computed
            // reward.
            Assert.Equal(float.Parse(miles), User._InfiBestMiles, 1);
            Assert.Equal(keys, User._KeyMoney);
        }
    }

    // A search backed out of leaves its room; a cancelled search finds nobody; a search left running brings in an AI opponent after 5 s, whom the race is
    // lost to when the car leaves the road.
    [Fact]
    public void TheVSSearchFindsNobodyAndRacesAnAIThatWinsWhenTheCarIsDestroyed()
    {
        using (GameRun game = new GameRun(3))
        {
            game.Do("run 4", "tap TitlePage MultiStart", "run 1", "tap ProloguePopup ClosePrologue", "tap MultiLobby OnSeachBtn", "run 2");
            // The first search joins a room, and backing out of the page leaves it.
            Assert.True(PhotonNetwork.inRoom);
            game.Do("tap MultiLobby OnBackPage");
            Assert.False(PhotonNetwork.inRoom);
            // A second tap on search cancels it; after 6 s there is still no opponent ("-") and no
            // loading text.
            game.Do("run 1", "tap TitlePage MultiStart", "run 1", "tap MultiLobby OnSeachBtn", "run 2", "tap MultiLobby OnSeachBtn", "run 6");
            string cancelled = game.Screen();
            Assert.Contains("MainMenu/VSPage/Enemy/EID: -", cancelled);
            Assert.DoesNotContain("Loading/", cancelled);

            // A search left running is still in its room at 4.9 s but has left it by 5.1 s, when
            // the AI opponent is brought in.
            game.Do("tap MultiLobby OnSeachBtn", "run 4.9");
            Assert.True(PhotonNetwork.inRoom);
            game.Do("run 0.2");
            Assert.False(PhotonNetwork.inRoom);
            game.Do("run 3.1");
            string found = game.Screen();
            string rival = Label(found, "MainMenu/VSPage/Enemy/EID");
            // The ?? turns a missing label into "-", so an absent name fails the check just as "-"
            // would.
            Assert.NotEqual("-", rival ?? "-");
            Assert.Contains("MainMenu/VSPage/Loading/text: 100%", found);

            // 2.5 s later the race loads in NewInGame in AIPLAY mode, with the AI's name shown as
            // the opponent.
            game.Do("run 2.5");
            Assert.Equal(new[] { "NewInGame" }, Host.Scenes.ToArray());
            Assert.Equal(GameMode.AIPLAY, MonoSingleton<GameInfoManager>.instance._GameMode);
            PlayTests.NoSpeedBumpOnASide(GM._InfinityMapInfoList.SelectMany(b => b._createobstacleobjdatalist));
            Assert.Equal(rival, Label(game.Screen(), "UI Root/InfoPanel/EnemyName/EnemyCarName"));
            game.CollectParts(6);
            Assert.True(GM._MySlider.value > 0 && GM._EnemySlider.value > 0);
            int keys = GM.GetItemKeyCnt;

            // Holding left for 1 s drives the car off the road; 3.5 s later the result popup shows
            // a loss.
            game.Do("press LeftBtn", "run 1", "release LeftBtn", "run 3.5");
            string result = game.Screen();
            Assert.Contains("[open] MultiPopup", result);
            Assert.Contains("UI Root/PopupRoot/MultiPopup/Lose: LOSE", result);
            // A lost race still scores 150, reported to the multiplayer leaderboard, and pays the
            // keys collected during it.
            Assert.Contains("UI Root/PopupRoot/MultiPopup/_ScoreText: 150", result);
            Assert.Contains("UI Root/PopupRoot/MultiPopup/_KeyText: +" + keys, result);
            Assert.Equal(150, Host.Scores["LEADERBOARD_ID_MULTI_SCORE"]);

            game.Do("tap GameManager PauseStageBtn", "run 4");
            game.Restart();
            // After the reload: one play, one loss, no wins, a losing streak of 1, score 150 and
            // the collected keys.
            Assert.Equal(new[] { 1, 1, 0, 1, 150, keys }, new[] { User._TotalPlayCnt, User._LoseCnt, User._WinCnt, User._LosingStreak, User._Score, User._KeyMoney });
        }
    }

    // An opponent's data during the search makes the race a Photon one; it starts when the opponent's clock agrees
    // with this one within 2 s, shows where the opponent is (and keeps it there while no newer message comes), and is won
    // when the opponent reports its car destroyed.
    [Fact]
    public void APhotonOpponentsMessagesStartMoveAndEndTheRace()
    {
        using (GameRun game = new GameRun(1))
        {
            game.Do("run 4", "tap TitlePage MultiStart", "run 1", "tap ProloguePopup ClosePrologue", "tap MultiLobby OnSeachBtn", "run 1");
            // Opponent data arriving during the search turns the race into a Photon one.
            PhotonNetwork.Receive(PhotonProtocol.UserDataEvent, Rival);
            game.Do("run 3");
            string lobby = game.Screen();
            Assert.Contains("MainMenu/VSPage/Enemy/EID: Rival", lobby);
            // Odds are the opponent's wins over plays: 30 of 40 gives 75.
            Assert.Contains("MainMenu/VSPage/Enemy/EOdds: 75", lobby);
            Assert.Contains("MainMenu/VSPage/Enemy/EWin: 30", lobby);
            Assert.Contains("MainMenu/VSPage/Enemy/ETotalPlayCnt: 3", lobby);

            game.Do("run 3");
            Assert.Equal(new[] { "NewInGame" }, Host.Scenes.ToArray());
            Assert.Equal(GameMode.MULTIPLAY, MonoSingleton<GameInfoManager>.instance._GameMode);
            Assert.True(GM._MultiStandLoading.activeSelf);
            game.Do("run 1");
            // The opponent waits on the loading overlay, and the race has not started without the
            // opponent's clock.
            Assert.False(GM._IsGamePlaying);

            // An opponent clock 3 s off keeps the overlay up; one 1 s off is within the 2 s
            // window, so it closes.
            PhotonNetwork.Receive(PhotonProtocol.CurTimeEvent, PhotonNetwork.time - PhotonProtocol.instance.startTime + 3);
            Assert.True(GM._MultiStandLoading.activeSelf);
            PhotonNetwork.Receive(PhotonProtocol.CurTimeEvent, PhotonNetwork.time - PhotonProtocol.instance.startTime + 1);
            Assert.False(GM._MultiStandLoading.activeSelf);
            game.Do("run 4");
            Assert.True(GM._IsGamePlaying);
            // Position update { 1, 1.25, 333 }: the slider reads 333/999 ≈ 0.333 and, a second
            // later with no newer message, the opponent stands at x 1.25.
            PhotonNetwork.Receive(PhotonProtocol.MyUpdateEvent, new object[] { 1, 1.25f, 333f });
            Assert.Equal(333f / 999f, GM._EnemySlider.value, 3);
            game.Do("run 1");
            Assert.Equal(1.25f, GM.opponentPrefab.transform.position.x, 2);

            // The opponent reporting its car destroyed wins the race: score 600, six keys, and
            // matching stats after the reload.
            PhotonNetwork.Receive(PhotonProtocol.GameOverEvent, 1);
            game.Do("run 4");
            string result = game.Screen();
            Assert.Contains("UI Root/PopupRoot/MultiPopup/Win: WIN", result);
            Assert.Contains("UI Root/PopupRoot/MultiPopup/_ScoreText: 600", result);
            Assert.Contains("UI Root/PopupRoot/MultiPopup/_KeyText: +6", result);
            Assert.Equal(600, Host.Scores["LEADERBOARD_ID_MULTI_SCORE"]);
            game.Restart();
            Assert.Equal(new[] { 1, 1, 1, 0, 600, 6 }, new[] { User._TotalPlayCnt, User._WinCnt, User._WinningStreak, User._LoseCnt, User._Score, User._KeyMoney });
        }
    }

    // A race won while fever is on (the fever key twice, the opponent silent for 5 s) still tells the opponent, after the
    // fever's 2 s.
    [Fact]
    public void APhotonRaceWonDuringFeverSendsTheGameOverToTheOpponent()
    {
        using (GameRun game = new GameRun(1))
        {
            game.Do("run 4", "tap TitlePage MultiStart", "run 1", "tap ProloguePopup ClosePrologue", "tap MultiLobby OnSeachBtn", "run 1");
            PhotonNetwork.Receive(PhotonProtocol.UserDataEvent, Rival);
            game.Do("run 7");
            PhotonNetwork.Receive(PhotonProtocol.CurTimeEvent, PhotonNetwork.time - PhotonProtocol.instance.startTime + 1);
            game.Do("run 4");
            // The room is kept before the race ends so its Raised events can still be read
            // afterwards.
            Room room = PhotonNetwork.room;
            PhotonNetwork.Receive(PhotonProtocol.MyUpdateEvent, new object[] { 1, 1.25f, 333f });
            // Two PageUp presses 3.5 s apart, with no message from the opponent, turn fever on.
            game.Do("key PageUp", "run 3.5", "key PageUp");
            Assert.True(GM._IsFever);
            game.Do("run 2");
            // Game over is already set 2 s later, but GameOverEvent has not been sent yet.
            Assert.True(GM._IsGameOver);
            Assert.DoesNotContain(room.Raised, e => e.Key == PhotonProtocol.GameOverEvent);
            game.Do("run 2");
            // After the fever's remaining 2 s, GameOverEvent goes out with value 0.
            Assert.Contains(room.Raised, e => e.Key == PhotonProtocol.GameOverEvent && (int)e.Value == 0);
        }
    }

    // Without the opponent's clock the race does not start: a notice after 5 s, back to the menu after 7 s.
    [Fact]
    public void APhotonRaceWhoseOpponentNeverAnswersGoesBackToTheMenu()
    {
        using (GameRun game = new GameRun(1))
        {
            game.Do("run 4", "tap TitlePage MultiStart", "run 1", "tap ProloguePopup ClosePrologue", "tap MultiLobby OnSeachBtn", "run 1");
            PhotonNetwork.Receive(PhotonProtocol.UserDataEvent, Rival);
            // Without a clock message the race scene loads but stays on the loading overlay.
            game.Do("run 4.5");
            Assert.Equal(new[] { "NewInGame" }, Host.Scenes.ToArray());
            Assert.True(GM._MultiStandLoading.activeSelf);
            // After 5 more s the lost-connection toast shows and the race never starts.
            game.Do("run 5");
            Assert.Contains("UI Root/PopupRoot/ToastPopup/ToastTxt1: Lost connection to the opponent.", game.Screen());
            Assert.False(GM._IsGamePlaying);
            // 2 s later the game is back in Main and out of the room.
            game.Do("run 2");
            Assert.Equal(new[] { "Main" }, Host.Scenes.ToArray());
            Assert.False(PhotonNetwork.inRoom);
        }
    }

    // A clock taken gives 10 s more; with ads on, the ad shows first and the game resumes after it; offline, no ad.
    [Fact]
    public void ATimeItemWithAdsOnShowsTheAdAndTheGameResumesWithTenSecondsMore()
    {
        using (GameRun game = new GameRun(1))
        {
            game.Do("run 4", "tap TitlePage StageStart", "run 2", "tap ProloguePopup ClosePrologue", "tap Stage1 StartStage", "run 1",
                "tap TutorialBasicPopup CloseTutorial", "run 3", "tap GameManager StartStage");
            try
            {
                foreach (bool online in new[] { true, false })
                {
                    // Holds right for 11 s and then sets reachability for this pass: first online,
                    // then offline.
                    game.Do("press RightBtn", "run 11", "release RightBtn");
                    Host.Reachable = online;
                    float time = GM.StageTime;
                    string logged = Logged(() =>
                    {
                        // A clock item is spawned on the player, and two host steps let it be
                        // picked up while the log is captured.
                        GameObject clock = MonoSingleton<MapPoolManager>.instance.Instantiate("Item_Clock");
                        clock.transform.position = GM._PlayerTrans.position;
                        Host.Run(2 * Host.Step);
                    });
                    Assert.Equal(online, logged.Contains("HandleAdOpened event received"));
                    Assert.True(GM._IsGamePlaying);
                    Assert.False(NoticePopup.instance._PopupObj.activeSelf);
                    // The item adds 10 s at once; a second later 9 s remain over the earlier
                    // value, so the timer runs again after the ad.
                    Assert.Equal(time + 10f, GM.StageTime, 0);
                    game.Do("run 1");
                    Assert.Equal(time + 9f, GM.StageTime, 0);
                }
            }
            finally
            {
                // Reachability is restored even when an assertion fails inside the loop.
                Host.Reachable = true;
            }
        }
    }
}
