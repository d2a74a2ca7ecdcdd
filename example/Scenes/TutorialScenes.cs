// The TutorialBasic, TutorialSkill and TutorialRestore scenes as their scene files hold them.
using UnityEngine;

public static class TutorialScenes
{
    public static void BuildBasic()
    {
    }

    public static void BuildSkill()
    {
    }

    public static void BuildRestore()
    {
    }
}
