// The Tutorial_Mode scene as its scene file holds it: the how-to that HowtoBtn opens over the infinite and VS pages; its
// close button hands back to the page showing it, which unloads the scene.
using UnityEngine;

public static class TutorialModeScene
{
    public static void Build()
    {
        GameObject howto = new GameObject("TutorialModePopup");
        howto.AddComponent<TutorialModeClose>();
        Ui.Button(howto, "CloseBtn", howto, "CloseTutorial");
    }
}
