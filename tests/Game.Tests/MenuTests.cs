/*
 * Exercises the main menu through GameRun: the title texts, the stage map and its prologue, the
 * infinite and VS pages, options and language, the how-to popups and the social buttons. Each test
 * starts a fresh game and drives it with tap, press, key and run commands. It then checks the
 * screen dump, the "[open]" line, the scenes listed in Host.Scenes and, after Restart, the saved
 * UserInfo. Find and Cleared read live Unity objects for state the dump does not show.
 * Host.Reachable and the console writer are shared globals, so the test that changes them puts
 * them back in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The Main menu from the start: title, stage map, infinite and VS pages, options and language, how-to, Google buttons.
public class MenuTests
{
    /// <summary>
    /// Re-reads the singleton on every access, so asserts made after a Restart see the reloaded
    /// data.
    /// </summary>
    static UserInfo User { get { return MonoSingleton<UserDataManager>.instance._UserInfo; } }

    static string Open(string screen)
    {
        return screen.Split('\n').First(l => l.StartsWith("[open]")).Trim();
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        // FindObjectOfType returns one active object of the type; when none exists the cast gives
        // null and the following member access fails the test.
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    static bool Cleared(StageBtn b)
    {
        // A stage button counts as cleared only when its first object's material colour is exactly
        // RGB 10/255, 23/255, 60/255; any other tint, however close, counts as not cleared.
        Color c = b._mObjTrans[0].GetComponent<MeshRenderer>().material.color;
        return c.r == 10f / 255f && c.g == 23f / 255f && c.b == 60f / 255f;
    }

    [Fact]
    public void TitleShowsItsTextsAndTheStageMapComesAndGoesWithThePrologueOnce()
    {
        using (GameRun game = new GameRun())
        {
            game.Do("run 3");
            string title = game.Screen();
            Assert.Contains("MainMenu/TitlePage/StartBtn/StageLabel: STAGE", title);
            Assert.Contains("MainMenu/TitlePage/MultiplayBtn/VSLabel: VS", title);
            Assert.Contains("MainMenu/TitlePage/InfinityBtn/InfinityLabel: INFINITY", title);
            Assert.Equal("[open] TitlePage", Open(title));

            // A button pressed and let go off it (no click) leaves the buttons working.
            game.Do("press InfinityBtn", "release InfinityBtn", "tap TitlePage StageStart", "run 1");
            string map = game.Screen();
            // On a new player's first visit the stage map loads the Prologue scene on top of Main,
            // and the popup opens with the lobby.
            Assert.Equal(new[] { "Main", "Prologue" }, Host.Scenes.ToArray());
            Assert.Equal("[open] LobbyPage, ProloguePopup", Open(map));
            Assert.Contains("MainMenu/LobbyPage/ShopBtn/KeyText: 0", map);
            StageMap stages = Find<LobbyPage>()._mStageMap;
            // The map has 100 stage buttons, and none is marked cleared for a new player.
            Assert.Equal(100, stages._LBtn.Count);
            Assert.DoesNotContain(stages._LBtn, Cleared);

            // Closing the prologue and backing out unloads the Prologue scene and returns to the
            // title.
            game.Do("tap ProloguePopup ClosePrologue", "tap LobbyPage OnBackPage", "run 1");
            Assert.Equal(new[] { "Main" }, Host.Scenes.ToArray());
            Assert.Equal("[open] TitlePage", Open(game.Screen()));

            // After a reload the prologue no longer appears, so having seen it must be saved.
            game.Restart();
            game.Do("run 3", "tap TitlePage StageStart", "run 1");
            Assert.Equal(new[] { "Main" }, Host.Scenes.ToArray());
            Assert.Equal("[open] LobbyPage", Open(game.Screen()));
        }
    }

    [Fact]
    public void StageMapMarksClearedStagesAndStandsTheCarAtTheLastOne()
    {
        using (GameRun game = new GameRun())
        {
            // The values are written to the local database and reloaded by Restart, so the map
            // reads saved data rather than live fields.
            User._LastStage = 100;
            User._KeyMoney = 321;
            MonoSingleton<LocalDatabase>.instance.SetUserData();
            game.Restart();
            game.Do("run 3", "tap TitlePage StageStart", "run 1");
            string map = game.Screen();
            Assert.Contains("MainMenu/LobbyPage/ShopBtn/KeyText: 321", map);
            // Reaching stage 100 also opens an extra popup over the lobby, matched here by name on
            // the open line.
            Assert.Contains("ReviewPopup", Open(map));
            LobbyPage lobby = Find<LobbyPage>();
            Assert.All(lobby._mStageMap._LBtn, b => Assert.True(Cleared(b)));
            // The car stands at the progress value stored for stage 100 in _StageMapPosData; the
            // comparison is exact.
            Assert.Equal(MonoSingleton<GameDataManager>.instance._StageMapPosData[100]._progressvalue, lobby._StageCar.progress);
        }
    }

    // YES in the review popup opens the store; the app coming back from it pays 100 keys once, kept over a restart.
    [Fact]
    public void ComingBackFromTheStoreAfterTheReviewPaysItsKeysOnce()
    {
        using (GameRun game = new GameRun())
        {
            // A last stage of 5 is enough for the lobby to open its extra popup once the prologue
            // is closed.
            game.SaveUser(u => u._LastStage = 5);
            game.Do("run 3", "tap TitlePage StageStart", "run 1", "tap ProloguePopup ClosePrologue");
            Assert.Equal("[open] LobbyPage, ReviewPopup", Open(game.Screen()));
            // Two background/foreground cycles: only the first return pays, so the balance must
            // read 100, not 200.
            game.Do("tap LobbyPage ClickReviewBtnToYes", "background", "foreground", "run 1", "background", "foreground");
            Assert.Contains("MainMenu/LobbyPage/ShopBtn/KeyText: 100", game.Screen());
            game.Restart();
            Assert.Equal(100, User._KeyMoney);
        }
    }

    // The back key does what the open page's back button or the stage's pause button does.
    [Fact]
    public void TheBackKeyLeavesTheGarageForTheStageMapAndPausesARunningStage()
    {
        using (GameRun game = new GameRun())
        {
            game.Do("run 3", "tap TitlePage StageStart", "run 1", "tap ProloguePopup ClosePrologue", "tap LobbyPage OnGarage", "run 1");
            Assert.Contains("MainMenu/Garage/ShopBtn/KeyText: 0", game.Screen());
            // The first Escape acts as the garage's back button and returns to the lobby; a second
            // Escape leaves the lobby for the title.
            game.Do("key Escape", "run 1");
            string map = game.Screen();
            Assert.DoesNotContain("MainMenu/Garage/", map);
            Assert.Equal("[open] LobbyPage", Open(map));
            game.Do("key Escape", "run 1");
            Assert.Equal("[open] TitlePage", Open(game.Screen()));
            game.Do("tap TitlePage StageStart", "run 1");

            // Stage 1 needs its basic tutorial closed and 3 s to settle before StartStage runs;
            // only then does Escape open the PausePopup.
            game.Do("tap Stage1 StartStage", "run 1", "tap TutorialBasicPopup CloseTutorial", "run 3", "tap GameManager StartStage", "run 1", "key Escape");
            Assert.Equal("[open] PausePopup", Open(game.Screen()));
        }
    }

    [Fact]
    public void InfinitePageShowsBestAndTotalMilesAndVSPageShowsThePlayer()
    {
        using (GameRun game = new GameRun())
        {
            // Two infinite results of 12.5 and 7.5 miles go through the network manager.
            foreach (float miles in new[] { 12.5f, 7.5f })
            {
                MonoSingleton<GameInfoManager>.instance._TempUserInfiInfo._Miles = miles;
                MonoSingleton<NetworkManager>.instance.RenewalUserDataForInfinity();
            }
            game.Do("run 3", "tap TitlePage InfinityStart", "run 1", "tap ProloguePopup ClosePrologue");
            string infinite = game.Screen();
            Assert.Equal("[open] InfinitePage", Open(infinite));
            Assert.Contains("MainMenu/InfinitePage/Info/BestMilesTxt: 12.5", infinite);
            // Best is the larger run, 12.5, and total is their sum, 20.0, printed with one
            // decimal.
            Assert.Contains("MainMenu/InfinitePage/Info/TotalMilesTxt: 20.0", infinite);
            Assert.Contains("MainMenu/InfinitePage/Info/BestTitle: BEST", infinite);

            game.Do("tap InfinitePage OnBackPage", "run 1", "tap TitlePage MultiStart", "run 1");
            string vs = game.Screen();
            Assert.Equal("[open] VSPage", Open(vs));
            // With no sign-in the VS page shows the player as GUEST and the balance as 0.
            Assert.Contains("MainMenu/VSPage/Player/ID: GUEST", vs);
            Assert.Contains("MainMenu/VSPage/SearchBtn/Searchtxt: Find Opponent", vs);
            Assert.Contains("MainMenu/VSPage/ShopBtn/KeyText: 0", vs);
        }
    }

    [Fact]
    public void ChosenLanguageTurnsTheTitleKoreanAndStaysAfterARestartWhileCancelKeepsIt()
    {
        using (GameRun game = new GameRun())
        {
            game.Do("run 3", "tap TitlePage OptionPage", "run 1", "tap MainMenu ShowLanguagePopup");
            Assert.Contains("MainMenu/OptionPage/LanguagePopup/List/Lang_KOR/Name: 한국어", game.Screen());
            // Picking Korean and then pressing Cancel leaves the title in English.
            game.Do("tap Lang_KOR ClickBtn", "tap LanguagePopup CancelBtn", "tap MainMenu CloseOptionPage", "run 0.5");
            Assert.Contains("MainMenu/TitlePage/StartBtn/StageLabel: STAGE", game.Screen());

            // ChangeBtn applies the choice, and the title labels switch to Korean.
            game.Do("tap TitlePage OptionPage", "run 1", "tap MainMenu ShowLanguagePopup", "tap Lang_KOR ClickBtn",
                "tap LanguagePopup ChangeBtn", "tap MainMenu CloseOptionPage", "run 0.5");
            string korean = game.Screen();
            Assert.Contains("MainMenu/TitlePage/StartBtn/StageLabel: 스테이지", korean);
            Assert.Contains("MainMenu/TitlePage/MultiplayBtn/VSLabel: 대전", korean);
            Assert.Contains("MainMenu/TitlePage/InfinityBtn/InfinityLabel: 무한 모드", korean);

            // The chosen language survives a reload of the game.
            game.Restart();
            game.Do("run 3");
            Assert.Contains("MainMenu/TitlePage/StartBtn/StageLabel: 스테이지", game.Screen());
        }
    }

    [Fact]
    public void HowtoOpensOverThePageAndClosesAndItsButtonCanBeHidden()
    {
        using (GameRun game = new GameRun())
        {
            game.Do("run 3", "tap TitlePage InfinityStart", "run 1", "tap ProloguePopup ClosePrologue", "tap HowtoBtn ShowHowtoPopup");
            // The how-to popup loads the Tutorial_Mode scene alongside Main and opens over the
            // infinite page.
            Assert.Equal(new[] { "Main", "Tutorial_Mode" }, Host.Scenes.ToArray());
            Assert.Equal("[open] InfinitePage, TutorialModePopup", Open(game.Screen()));
            // While the how-to is open, the page's start button cannot be tapped.
            Assert.Contains("no active button", game.Do("tap InfinitePage StartInfinity"));

            // The 0.1 s run lets the tutorial scene unload; after it the page's start collider is
            // enabled again.
            game.Do("tap TutorialModePopup CloseTutorial", "run 0.1");
            Assert.Equal(new[] { "Main" }, Host.Scenes.ToArray());
            Assert.True(Find<InfinitePage>()._StartCollider.enabled);

            // DelTutorialBtn hides the how-to button, and it stays hidden on the VS page too, so
            // the setting is shared across pages.
            game.Do("tap HowtoBtn DelTutorialBtn", "tap InfinitePage OnBackPage", "run 1", "tap TitlePage MultiStart", "run 1");
            Assert.Contains("no active button", game.Do("tap HowtoBtn ShowHowtoPopup"));

            game.Do("tap MultiLobby OnBackPage", "run 1", "tap TitlePage OptionPage", "run 1", "tap MainMenu ShowHowtoProlPopup");
            Assert.Contains("HowtoProlPopup", Open(game.Screen()));
            // The prologue popup instantiates a Prologue clone, and closing the popup destroys it
            // and returns to the OptionPage.
            Assert.NotNull(GameObject.Find("Prologue(Clone)"));
            game.Do("tap HowtoProlPopup ExitPopup");
            Assert.Null(GameObject.Find("Prologue(Clone)"));
            Assert.Equal("[open] OptionPage", Open(game.Screen()));
        }
    }

    [Fact]
    public void GoogleButtonsSignInAndShowOnlineAndToastOffline()
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        try
        {
            using (GameRun game = new GameRun())
            {
                game.Do("run 3");
                // Capture begins only after the title has loaded, so startup output cannot match
                // the asserts.
                Console.SetOut(printed);
                game.Do("tap TitlePage OnGoogleAchievement", "tap TitlePage OnGoogleRanking");
                // Tapping either social button signs the player in, and both UIs are reported with
                // no toast.
                Assert.True(Social.localUser.authenticated);
                Assert.Contains("[Social] achievements UI", printed.ToString());
                Assert.Contains("[Social] leaderboard UI", printed.ToString());
                Assert.DoesNotContain("ToastPopup", Open(game.Screen()));
            }
            // Clears the captured text so the offline run starts from an empty log.
            printed.GetStringBuilder().Clear();
            using (GameRun game = new GameRun())
            {
                game.Do("run 3");
                // Offline, each button only shows the network toast: nobody signs in and nothing
                // is printed.
                Host.Reachable = false;
                foreach (string button in new[] { "OnGoogleAchievement", "OnGoogleRanking" })
                {
                    game.Do("tap TitlePage " + button);
                    Assert.Contains("MainMenu/TitlePage/ToastPopup/ToastTxt_1: Please check your network connection.", game.Screen());
                }
                Assert.False(Social.localUser.authenticated);
                Assert.Equal("", printed.ToString());
            }
        }
        finally
        {
            // Restores reachability and the console writer even when an assertion throws, so other
            // tests see the defaults.
            Host.Reachable = true;
            Console.SetOut(console);
        }
    }
}
