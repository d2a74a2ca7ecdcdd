// Stand-in for Unity's Application: the data folders, the network setting, and OpenURL/Quit as printed lines.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The folder named by GAME_DATA_DIR, else ~/.carchase.
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_DATA_DIR")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".carchase");
            }
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static NetworkReachability internetReachability
        {
            get { return Host.Reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }

        public static void Quit() { Console.WriteLine("[Quit]"); }
    }
}
