using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as the example does, in a fresh data folder, and drives it with the example's commands.
public sealed class GameRun : IDisposable
{
    public readonly string DataDir;
    readonly int _seed;

    public GameRun(int seed = 1, string dataDir = null)
    {
        _seed = seed;
        // A new folder per run, so no saved player carries over from another test.
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "carchase-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Restart();
    }

    // A new start of the program over the same saved data.
    public void Restart()
    {
        // Set before the launch, so the folder is in place when the program starts.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Host.Reset();
        Launcher.Launch(_seed);
    }

    // Runs the commands and returns what they printed.
    public string Do(params string[] lines)
    {
        StringWriter w = new StringWriter();
        foreach (string line in lines) Commands.Execute(line, w);
        return w.ToString();
    }

    // Changes the saved player as the game would, then starts again over it.
    public void SaveUser(Action<UserInfo> change)
    {
        change(MonoSingleton<UserDataManager>.instance._UserInfo);
        MonoSingleton<LocalDatabase>.instance.SetUserData();
        Restart();
    }

    public string Screen()
    {
        return Commands.Screen();
    }

    // Steers with the buttons toward the nearest part, key or clock ahead, as a player collecting them would, for that
    // many seconds or until the run is over.
    public void CollectParts(float seconds)
    {
        SteerAt(seconds, () => GameObject.FindGameObjectsWithTag("ITEM"));
    }

    // Steers with the buttons toward the nearest of the targets ahead, for that many seconds or until the run is over.
    public void SteerAt(float seconds, Func<IEnumerable<GameObject>> targets)
    {
        GameManager gm = MonoSingleton<GameManager>.instance;
        bool left = false, right = false;
        // Each step runs 0.1 s, so for example 3 seconds gives 30 steps. The loop stops early once
        // the run is over.
        for (int step = 0; step < seconds * 10 && !gm._IsGameOver; step++)
        {
            float x = gm._PlayerTrans.position.x, z = gm._PlayerTrans.position.z, nearest = float.MaxValue, target = x;
            foreach (GameObject item in targets())
            {
                // Only targets strictly ahead in z count, and the nearest is picked by z distance,
                // not by x.
                float ahead = item.transform.position.z - z;
                if (ahead > 0 && ahead < nearest)
                {
                    nearest = ahead;
                    target = item.transform.position.x;
                }
            }
            // A 0.2 dead zone: inside it neither button is held. With no target ahead, target
            // stays at x, so both buttons are let go.
            left = Steer("LeftBtn", left, target < x - 0.2f);
            right = Steer("RightBtn", right, target > x + 0.2f);
            Do("run 0.1");
        }
        // Let go of any held button so the next commands start with none pressed.
        Steer("LeftBtn", left, false);
        Steer("RightBtn", right, false);
    }

    bool Steer(string button, bool held, bool hold)
    {
        // A press or release is sent only when the wanted state changes.
        if (hold != held) Do((hold ? "press " : "release ") + button);
        return hold;
    }

    public void Dispose()
    {
        Host.Reset();
        // A folder passed in by the caller is deleted too. An IOException during the delete does
        // not fail the test.
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
