// The TutorialBasic, TutorialSkill and TutorialRestore scenes as their scene files hold them: the tutorial popup
// (named after its scene) with TutorialClose and its close button.
using UnityEngine;

public static class TutorialScenes
{
    public static void BuildBasic()
    {
        Build("TutorialBasic");
    }

    public static void BuildSkill()
    {
        Build("TutorialSkill");
    }

    public static void BuildRestore()
    {
        Build("TutorialRestore");
    }

    static void Build(string scene)
    {
        TutorialClose popup = new GameObject(scene + "Popup").AddComponent<TutorialClose>();
        popup._SceneName = scene;
        Ui.Button(popup.gameObject, "CloseBtn", popup.gameObject, "CloseTutorial");
    }
}
