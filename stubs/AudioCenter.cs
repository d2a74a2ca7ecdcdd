// Stand-in for AudioCenter, the Android sound plugin SoundManager uses: hands out an id per sound name, plays nothing.
using System.Collections.Generic;

public static class AudioCenter
{
    static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

    public static int loadSound(string name)
    {
        int id;
        if (!ids.TryGetValue(name, out id))
        {
            id = ids.Count + 1;
            ids.Add(name, id);
        }
        return id;
    }

    public static void playSound(int id)
    {
    }

    public static void stopSound(int id)
    {
    }
}
