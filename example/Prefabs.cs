// The prefabs that the pools and Resources.Load ask for, registered by path as the game's Resources folder holds them.
using UnityEngine;

public static partial class Prefabs
{
    public static void Register()
    {
        RegisterMenu();
        RegisterGame();
        RegisterOnline();
    }

    static partial void RegisterMenu();
    static partial void RegisterGame();
    static partial void RegisterOnline();

    // A prefab: an asset object with the components its code needs, registered under path.
    public static GameObject Make(string path, params System.Type[] components)
    {
        GameObject go = Host.Prefab(path.Substring(path.LastIndexOf('/') + 1));
        foreach (System.Type t in components) go.AddComponent(t);
        Host.Register(path, go);
        return go;
    }
}
