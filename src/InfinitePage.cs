/*
 * Runs the infinite-mode lobby page. On enable it dresses the lobby car, unpauses the game, fades
 * the page in and fills the key, mileage and title labels from user data. StartInfinity sets the
 * game mode and stage, then StartGame loads the NewInGame scene asynchronously while a loading bar
 * tracks progress. The two EndPageEvent overloads fade the background back to opaque before
 * MainMenu.EndPage closes the page. The tutorial helpers toggle the start collider and the
 * tutorial button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class InfinitePage : CPage
{
    public UILabel _LTip;
    public GameObject _InfiMapObj;

    public GameObject _PrevBtn;
    public GameObject _OptionBtn;

    public GameObject _HowtoBtn;
    public GameObject _HowtoXBtn;
    public UIPanel _ShopBtn;
    public UIPanel _ShopBtnForX;

    public UIPanel _InfiInfo;

    public bool _IsStartInfinity;

    public UILabel _LoadingTipTxt;

    public UILabel _KeyText;
    public UILabel _KeyTextForX;

    public UILabel _BestMilesTxt;
    public UILabel _TotalMilesTxt;

    public Transform _ScoreMileObj;

    public UIPanel temp_panel;

    public GameObject _Camera;

    public UILabel _BestTitle;
    public UILabel _TotalTitle;
    public UILabel _StartTitle;

    public SplineWalkerForInfi _InfiCar;

    public GameObject _TutorialBtn;
    public BoxCollider _StartCollider;

    private void OnEnable()
    {
        _InfiCar.SetCostomParts();

        MonoSingleton<GameInfoManager>.instance._IsPause = false;

        StartCoroutine(StartPageEvent());
        Init();

        ShowTutorialBtn();

        // Exactly one shop panel is shown, the iPhone X one or the other, chosen by the iPhone X
        // flag.
        if (MonoSingleton<GameInfoManager>.instance._IsIPhoneX)
        {
            _ShopBtn.gameObject.SetActive(false);
            _ShopBtnForX.gameObject.SetActive(true);
        }
        else
        {
            _ShopBtn.gameObject.SetActive(true);
            _ShopBtnForX.gameObject.SetActive(false);
        }
    }
    private void OnDisable()
    {
        if(_InfiMapObj != null)
            _InfiMapObj.SetActive(false);
    }
    private void Init()
    {
        _KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();
        _KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();

        _BestMilesTxt.text = String.Format("{0:n1}", MonoSingleton<UserDataManager>.instance._UserInfo._InfiBestMiles);
        _TotalMilesTxt.text = String.Format("{0:n1}", MonoSingleton<UserDataManager>.instance._UserInfo._InfiTotalMiles);

        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_BestTitle, 9);
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_TotalTitle, 10);
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_StartTitle, 11);

        Vector3 temp_pos = _ScoreMileObj.localPosition;
        // Moves the mileage label right as the best distance gains digits. For example, 250.4 has
        // three integer digits and lands at x 70.3, while 1000 or more lands at 115.8.
        if (MonoSingleton<UserDataManager>.instance._UserInfo._InfiBestMiles >= 1000)
            temp_pos.x = 115.8f;
        else if(MonoSingleton<UserDataManager>.instance._UserInfo._InfiBestMiles >= 100)
            temp_pos.x = 70.3f;
        else if (MonoSingleton<UserDataManager>.instance._UserInfo._InfiBestMiles >= 10)
            temp_pos.x = 39.2f;
        else
            temp_pos.x = 15.1f;

        _ScoreMileObj.localPosition = temp_pos;

        _InfiCar.SetInfinityLobbyCar((CarNum)MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum);
    }
    protected override IEnumerator StartPageEvent()
    {
        // Fades the overlay from opaque at 1.5 per second, about 0.67 seconds. The camera comes on
        // once alpha drops to 0.95, and the loop ends at zero.
        _BackGround.alpha = 1.0f;
        _InfiMapObj.SetActive(true);
        _Camera.SetActive(false);
        while (true)
        {
            _BackGround.alpha -= Time.smoothDeltaTime * 1.5f;

            if(_BackGround.alpha <= 0.0f)
                break;

            if (_BackGround.alpha <= 0.95f)
                _Camera.SetActive(true);

            yield return null;
        }
    }
    protected override IEnumerator EndPageEvent()
    {
        _BackGround.alpha = 0.0f;
        while (true)
        {
            // Fades the overlay in at 2 per second, about half a second, then hands the page to
            // MainMenu.EndPage.
            _BackGround.alpha += Time.smoothDeltaTime * 2.0f;

            if (_BackGround.alpha >= 1.0f)
            {
                MonoSingleton<MainMenu>.instance.EndPage(this.gameObject);
                break;
            }

            yield return null;
        }
    }
    protected override IEnumerator EndPageEvent(GameObject obj)
    {
        _BackGround.alpha = 0.0f;
        while (true)
        {
            // Fades at 4 per second, about a quarter second. obj is activated from alpha 0.7, so
            // it appears under the fade, and again at full opacity in any case.
            _BackGround.alpha += Time.smoothDeltaTime * 4.0f;

            if (_BackGround.alpha >= 1.0f)
            {
                obj.SetActive(true);
                MonoSingleton<MainMenu>.instance.EndPage(this.gameObject);
                break;
            }

            if (_BackGround.alpha >= 0.7f)
            {
                if(obj.activeSelf == false)
                    obj.SetActive(true);
            }

            yield return null;
        }
    }

    /// <summary>
    /// 무한모드 시작버튼 이벤트 함수
    /// </summary>
    public void StartInfinity()
    {
        // Mode and stage are set before the load starts.
        MonoSingleton<GameInfoManager>.instance._GameMode = GameMode.INFINITY;
        MonoSingleton<GameInfoManager>.instance._mCurStage = 1;
        // Started by name, so StopCoroutine("StartGame") can stop it.
        StartCoroutine("StartGame");
    }

    IEnumerator StartGame()
    {
        slider.fillAmount = 0.0f;

        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_text, 12);

        AsyncOperation async = SceneManager.LoadSceneAsync("NewInGame");
        // With activation held, Unity reports progress up to 0.9 and then waits. At 0.9 the bar is
        // filled, the coroutine waits one second, and only then allows activation so that isDone
        // can become true.
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            float temp_progress = async.progress;

            slider.fillAmount = temp_progress;

            if (temp_progress == 0.9f)
            {
                slider.fillAmount = 1;
                yield return _wait;
                async.allowSceneActivation = true;
            }

            yield return true;
        }
        yield return _wait;
    }

    public UISprite slider;
    public UILabel _text;

    public bool _IsTutorialShow;

    /// <summary>
    /// One shared one-second wait that StartGame reuses.
    /// </summary>
    WaitForSeconds _wait = new WaitForSeconds(1.0f);

    public UILabel _test;

    public void Test()
    {
        _test.text = "@@@@@@@@@";
    }

    public void SetLoadingTipText()
    {
        // The integer Range excludes its maximum, so the tip id is one of 630 through 651.
        int temp_textNum = UnityEngine.Random.Range(630, 652);

        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_LoadingTipTxt, temp_textNum);
    }

    private void RefreshPage()
    {
        Init();
    }

    public void OnBackPage()
    {
        MonoSingleton<MainMenu>.instance.ChangeMainTitlePage();
    }

    private void ResetUserkeyInfo()
    {
        _KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();
        _KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();
    }

    private void UnloadTutorialScene()
    {
        // Re-enables the start collider that ShowTutorialScene disabled, then unloads the tutorial
        // scene.
        _StartCollider.enabled = true;

        SceneManager.UnloadSceneAsync("Tutorial_Mode");
    }

    private void ShowTutorialScene()
    {
        _StartCollider.enabled = false;
    }

    private void ShowTutorialBtn()
    {
        // Values 0 and 1 show the tutorial button; any other value hides it.
        if (MonoSingleton<LocalDatabase>.instance.IsTutorialButton == 1
            || MonoSingleton<LocalDatabase>.instance.IsTutorialButton == 0)
        {
            _TutorialBtn.SetActive(true);
        }
        else
        {
            _TutorialBtn.SetActive(false);
        }
    }
}
