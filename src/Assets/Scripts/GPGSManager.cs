using UnityEngine;

// The game's wrapper over Google Play Games, reached through Unity's Social API.
public class GPGSManager : MonoSingleton<GPGSManager>
{
    public SAVE_RESULT _SaveResult = SAVE_RESULT.NONE;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, (bool success) => { });
    }

    public void PostScoreLeaderboard(long score, string id)
    {
        Social.ReportScore(score, id, (bool success) => { });
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
