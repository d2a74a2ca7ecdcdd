/*
 * Checks the player data a first start creates and what survives a restart. A saved guest keeps
 * its key money, and a stage result given to GameInfoManager and written by NetworkManager's
 * EenewalUserData shows up in the reloaded player. The Player shortcut reads the singleton anew on
 * each access, so after Restart it returns the reloaded data.
 */
using UnityEngine;
using Xunit;

public class UserTests
{
    static UserInfo Player
    {
        get { return MonoSingleton<UserDataManager>.instance._UserInfo; }
    }

    [Fact]
    public void FirstStartMakesAGuestAndSavesIt()
    {
        using (GameRun game = new GameRun())
        {
            // A new guest has 100 stage entries, none cleared, every skill flag on, no last stage,
            // and the prologue flag set to 1.
            Assert.Equal(100, Player._LStageInfo.Count);
            Assert.DoesNotContain(Player._LStageInfo, s => s._IsClear);
            Assert.True(Player._IsBooster && Player._IsSlow && Player._IsTime && Player._IsBumper && Player._IsMagnet && Player._IsLucky);
            Assert.Equal(0, Player._LastStage);
            Assert.Equal(1, MonoSingleton<LocalDatabase>.instance._IsOnPrologue);

            Player._KeyMoney = 1234;
            // SetUserData saves the changed key money so the restart can load it back.
            MonoSingleton<LocalDatabase>.instance.SetUserData();
            game.Restart();
            Assert.Equal(1234, Player._KeyMoney);
            Assert.Equal(100, Player._LStageInfo.Count);
        }
    }

    [Fact]
    public void AStageResultIsInThePlayerOfTheNextStart()
    {
        using (GameRun game = new GameRun())
        {
            GameInfoManager info = MonoSingleton<GameInfoManager>.instance;
            info._GameMode = GameMode.STAGE;
            info.SetUserInfo(UserInfoType.STAGE, 1);
            // Scores for one stage add up: 150 and 110 give the 260 stored as both the stage's max
            // score and the total score.
            info.SetUserInfo(UserInfoType.SCORE, 150);
            info.SetUserInfo(UserInfoType.SCORE, 110);
            info.SetUserInfo(UserInfoType.GET_ITEMCOUNT, 7);
            // Max combo keeps the larger value, so 5 stays after 3 is set.
            info.SetUserInfo(UserInfoType.MAXCOMBOCOUNT, 5);
            info.SetUserInfo(UserInfoType.MAXCOMBOCOUNT, 3);
            info.SetUserInfo(UserInfoType.CRASHCOUNT, 2);
            info.SetUserInfo(UserInfoType.ISCLEAR, true);
            // Keys are added through the temporary key info rather than through SetUserInfo.
            info._TempUserKeyInfo._KeyMoney += 30;
            MonoSingleton<NetworkManager>.instance.EenewalUserData();

            game.Restart();
            Assert.Equal(1, Player._LastStage);
            Assert.True(Player._LStageInfo[0]._IsClear);
            Assert.False(Player._LStageInfo[1]._IsClear);
            Assert.Equal(260, Player._LStageInfo[0]._MaxScore);
            Assert.Equal(260, Player._TotalScore);
            Assert.Equal(30, Player._KeyMoney);
            Assert.Equal(7, Player._GetItemCnt);
            Assert.Equal(5, Player._MaxCombo);
            Assert.Equal(2, Player._TotalCrashCnt);
            Assert.Equal(1, Player._ClearStageCnt);

            info = MonoSingleton<GameInfoManager>.instance;
            info._GameMode = GameMode.STAGE;
            info.SetUserInfo(UserInfoType.STAGE, 1);
            // A failed run of the same stage with a lower score keeps the max of 260 and the last
            // stage of 1, and only raises the fail count; these checks read memory without a
            // restart.
            info.SetUserInfo(UserInfoType.SCORE, 100);
            info.SetUserInfo(UserInfoType.ISCLEAR, false);
            MonoSingleton<NetworkManager>.instance.EenewalUserData();
            Assert.Equal(260, Player._LStageInfo[0]._MaxScore);
            Assert.Equal(1, Player._FailStageCnt);
            Assert.Equal(1, Player._LastStage);
        }
    }
}
