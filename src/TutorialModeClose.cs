using UnityEngine;

// The close button's handler of the Tutorial_Mode scene (the how-to HowtoBtn opens over the infinite and VS pages):
// the page showing it frees its start button and unloads it.
public class TutorialModeClose : MonoBehaviour
{
    public void CloseTutorial()
    {
        GameDataManager.SendProtocalMSG("UnloadTutorialScene");
    }
}
