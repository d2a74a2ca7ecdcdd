// Unity's part at launch: builds each scene's objects when it loads, registers the prefabs, loads "Logo".
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game and builds each scene as it loads. Launch seeds Unity's random generator only
/// for a seed of zero or more, hooks OnSceneLoaded once, registers the prefabs and loads "Logo". On
/// each load, a scene listed in Builders runs its builder, and the objects added since a snapshot
/// of Host.Objects get their unset references filled.
/// </summary>
public static class Launcher
{
    static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>
    {
        { "Logo", LogoScene.Build },
        { "Main", MainScene.Build },
        { "Prologue", PrologueScene.Build },
        { "Tutorial_Mode", TutorialModeScene.Build },
        { "Loading", LoadingScene.Build },
        { "NewInGame", NewInGameScene.Build },
        { "TutorialBasic", TutorialScenes.BuildBasic },
        { "TutorialSkill", TutorialScenes.BuildSkill },
        { "TutorialRestore", TutorialScenes.BuildRestore },
    };
    /// <summary>
    /// Keeps repeated Launch calls from subscribing twice, which would run each builder twice per
    /// load.
    /// </summary>
    static bool _hooked;

    public static void Launch(int seed)
    {
        if (seed >= 0) UnityEngine.Random.InitState(seed);
        if (!_hooked)
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
            _hooked = true;
        }
        Prefabs.Register();
        SceneManager.LoadScene("Logo");
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Action build;
        if (Builders.TryGetValue(scene.name, out build))
        {
            HashSet<GameObject> before = new HashSet<GameObject>(Host.Objects);
            build();
            Placeholders.FillScene(before);
        }
    }
}
