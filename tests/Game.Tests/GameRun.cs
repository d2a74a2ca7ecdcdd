using System;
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
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "carchase-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Restart();
    }

    // A new start of the program over the same saved data.
    public void Restart()
    {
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

    public string Screen()
    {
        return Commands.Screen();
    }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
