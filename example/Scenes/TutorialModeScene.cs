// The Tutorial_Mode scene as its scene file holds it.
using UnityEngine;

public static class TutorialModeScene
{
    public static void Build()
    {
    }
}
