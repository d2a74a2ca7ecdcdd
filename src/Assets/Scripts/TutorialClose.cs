using UnityEngine;
using UnityEngine.SceneManagement;

// The close button's handler of the TutorialBasic/Skill/Restore scenes: the loader marked the tutorial
// seen in LocalDatabase and waits for _IsTutorialShow.
public class TutorialClose : MonoBehaviour
{
    public string _SceneName;

    public void CloseTutorial()
    {
        MonoSingleton<GameInfoManager>.instance._IsTutorialShow = true;
        SceneManager.UnloadSceneAsync(_SceneName);
    }
}
