// The start: plays Unity's part for the game in src/ (see README.md for the command language).
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        if (Environment.GetEnvironmentVariable("GAME_DATA_DIR") == null)
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".carchase"));
        int seed = -1;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        Launcher.Launch(seed);
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (!Commands.Execute(line, Console.Out)) break;
        }
    }
}
