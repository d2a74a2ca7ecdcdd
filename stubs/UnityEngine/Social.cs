// Stand-in for Unity's Social (the Google Play Games sign-in service is not rebuilt): sign-in always succeeds as a
// local player named Host.PlayerName; reports are kept in Host.Achievements/Host.Scores and answered true; the
// service's screens print what was reported.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public string userName { get { return authenticated ? Host.PlayerName : ""; } }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        private static readonly LocalUser _LocalUser = new LocalUser();

        public static ILocalUser localUser { get { return _LocalUser; } }

        internal static void SignOut() { _LocalUser.authenticated = false; }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Host.Achievements[achievementID] = progress;
            callback?.Invoke(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Host.Scores[board] = score;
            callback?.Invoke(true);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[Social] achievements UI");
            foreach (var a in Host.Achievements)
                Console.WriteLine("  " + a.Key + ": " + a.Value + "%");
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[Social] leaderboard UI");
            foreach (var s in Host.Scores)
                Console.WriteLine("  " + s.Key + ": " + s.Value);
        }
    }
}
