/*
 * Sets stage mode, then runs one coroutine. It shows the loading text and, for stages 1, 5 or 10,
 * adds a tutorial scene the player has not seen yet. It waits until _IsTutorialShow is true, then
 * loads NewInGame asynchronously with activation held back. The bar follows load progress; at 0.9
 * it fills, waits one second and lets the scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

// The Loading scene: StageBtn.StartStage set the stage; this starts it in stage mode, showing the stage's
// tutorial first when it has one not seen yet (as GameManager.StartGame does between stages).
public class StageLoading : MonoBehaviour
{
    public UISprite slider;
    public UILabel _text;

    WaitForSeconds _wait = new WaitForSeconds(1.0f);

    void Start()
    {
        MonoSingleton<GameInfoManager>.instance._GameMode = GameMode.STAGE;
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        slider.fillAmount = 0.0f;
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_text, 12);

        int stageNum = MonoSingleton<GameInfoManager>.instance._mCurStage;
        // The tutorial is marked seen before it loads, so it will not show again even if the
        // player leaves during it.
        if (stageNum == 1 && MonoSingleton<LocalDatabase>.instance._IsOnTutorialBasic == 1)
        {
            MonoSingleton<GameInfoManager>.instance._IsShowTutorial = true;
            MonoSingleton<LocalDatabase>.instance.IsOnTutorialBasic = 2;
            SceneManager.LoadScene("TutorialBasic", LoadSceneMode.Additive);
        }
        else if (stageNum == 5 && MonoSingleton<LocalDatabase>.instance._IsOnTutorialSkill == 1)
        {
            MonoSingleton<GameInfoManager>.instance._IsShowTutorial = true;
            MonoSingleton<LocalDatabase>.instance.IsOnTutorialSkill = 2;
            SceneManager.LoadScene("TutorialSkill", LoadSceneMode.Additive);
        }
        else if (stageNum == 10 && MonoSingleton<LocalDatabase>.instance._IsOnTutorialRestore == 1)
        {
            MonoSingleton<GameInfoManager>.instance._IsShowTutorial = true;
            MonoSingleton<LocalDatabase>.instance.IsOnTutorialRestore = 2;
            SceneManager.LoadScene("TutorialRestore", LoadSceneMode.Additive);
        }
        else
        {
            // With no tutorial to show, the wait below ends at once.
            MonoSingleton<GameInfoManager>.instance._IsTutorialShow = true;
        }

        while (!MonoSingleton<GameInfoManager>.instance._IsTutorialShow)
        {
            yield return null;
        }
        // Resetting the flag makes the next load wait again.
        MonoSingleton<GameInfoManager>.instance._IsTutorialShow = false;

        AsyncOperation async = SceneManager.LoadSceneAsync("NewInGame");
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            float temp_progress = async.progress;

            slider.fillAmount = temp_progress;

            // With activation turned off, Unity's progress stops at 0.9 until allowSceneActivation
            // is set, so 0.9 means loading is done.
            if (temp_progress == 0.9f)
            {
                slider.fillAmount = 1;
                yield return _wait;
                async.allowSceneActivation = true;
            }

            // Any value yielded here waits one frame, the same as null.
            yield return true;
        }
    }
}
