/*
 * Drives the main title page. It plays tween-based intro, return and exit animations for the
 * start, infinity and multiplay buttons, the title logo and the earth model, while fading the
 * inherited _BackGround widget. It also routes button presses to other pages through the MainMenu
 * singleton. OnEnable picks the long intro coroutine on the first enable and the short return
 * coroutine afterwards, keyed on _IsFirstMain. Each animation coroutine rewrites from, to, delay
 * and sometimes duration on the shared TweenPosition fields, then calls ResetToBeginning before
 * PlayForward, so durations it does not set carry over from earlier runs. The exit coroutines fade
 * the background to opaque, switch off the 3D scene objects and then hand control to MainMenu.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class MainTitle : CPage 
{
    public GameObject _MainPropObj;
    public GameObject _CarObj;
    public GameObject _MainLight;
    public GameObject _MainMenuCamera;
    public GameObject _StartBtn;
    public TweenPosition _StartTweenPosition;
    public GameObject _InfinityBtn;
    public TweenPosition _InfinityTweenPosition;
    public GameObject _MultiplayBtn;
    public TweenPosition _MultiplayTweenPosition;
    public GameObject _TitleLogo;
    public TweenPosition _TitleLogoTweenPosition;
    public GameObject _EarthObj;
    public TweenPosition _EarthObjTweenPosition;
    public GameObject _GoogleAchiBtn;
    public GameObject _GoogleLeaderBtn;
    public GameObject _OptionBtn;
    public GameObject _OptionBtnForX;
    public GameObject _AppleGameCenterBtn;
    public GameObject _AppleGameCenterBtnForX;

    public UILabel _StageLabel;
    public UILabel _VSLabel;
    public UILabel _InfinityLabel;

    public GameObject _ToastPopup;
    public UILabel _ToastTxt_1;
    public UILabel _ToastTxt_2;

    /// <summary>
    /// Stays true only until the first OnEnable, and the component keeps it across later
    /// disable/enable cycles, so the full intro plays once and every later entry uses
    /// ReturnPageEvent.
    /// </summary>
    bool _IsFirstMain = true;
    /// <summary>
    /// World-space y that the earth model rises to when the page enters and starts from when it
    /// leaves; every earth tween shares it so both ends meet.
    /// </summary>
    float _EarthHeight = 22.83877f;

    /// <summary>
    /// Resets the platform buttons to the Google layout each time the page is enabled, starts the
    /// entry coroutine, then fills the three mode labels through GameDataManager with indices 0, 1
    /// and 2.
    /// </summary>
    void OnEnable()
    {
        _GoogleAchiBtn.SetActive(true);
        _GoogleLeaderBtn.SetActive(true);
        _OptionBtn.SetActive(true);
        _OptionBtnForX.SetActive(false);
        _AppleGameCenterBtn.SetActive(false);
        _AppleGameCenterBtnForX.SetActive(false);

        if (_IsFirstMain)
        {
            StartCoroutine(StartPageEvent());
            _IsFirstMain = false;
        }
        else
        {
            StartCoroutine(ReturnPageEvent());
        }

        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_StageLabel, 0);
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_VSLabel, 1);
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfinityLabel, 2);
    }

    void OnDisable()
    {
    
    }

    /// <summary>
    /// Forces the start button sprite to full opacity regardless of where its TweenAlpha stopped.
    /// </summary>
    public void PositionFinished()
    {
        _StartBtn.GetComponent<UISprite>().alpha = 1.0f;
    }

    //Page가 처음 Load될때
    protected override IEnumerator StartPageEvent () 
    {
        // ResetToBeginning puts each tween at its from point, so the first entry starts
        // off-screen: the start button drops from y 680 to 72, infinity slides in from x -530,
        // multiplay from x 530, and the logo drops from 807 to 330, each after a 0.5 s delay.
        _StartTweenPosition.from = new Vector3(0, 680, 0);
        _StartTweenPosition.to = new Vector3(0, 72, 0);
        _StartTweenPosition.delay = 0.5f;
        _StartTweenPosition.ResetToBeginning();

        _InfinityTweenPosition.from = new Vector3(-530, -110.5f, 0);
        _InfinityTweenPosition.to = new Vector3(0, -110.5f, 0);
        _InfinityTweenPosition.delay = 0.5f;
        _InfinityTweenPosition.ResetToBeginning();

        _MultiplayTweenPosition.from = new Vector3(530, -18.91f, 0);
        _MultiplayTweenPosition.to = new Vector3(0, -18.91f, 0);
        _MultiplayTweenPosition.delay = 0.5f;
        _MultiplayTweenPosition.ResetToBeginning();

        _TitleLogoTweenPosition.from = new Vector3(8.5f, 807, 0);
        _TitleLogoTweenPosition.to = new Vector3(8.5f, 330, 0);
        _TitleLogoTweenPosition.delay = 0.5f;
        _TitleLogoTweenPosition.ResetToBeginning();

        // The earth rises from y -8 to _EarthHeight; no duration is set here, so it uses whatever
        // value the TweenPosition already holds.
        _EarthObjTweenPosition.from = new Vector3(-11.52448f, -8.0f, 17.06f);
        _EarthObjTweenPosition.to = new Vector3(-11.52448f, _EarthHeight, 17.06f);
        _EarthObjTweenPosition.delay = 0.5f;
        _EarthObjTweenPosition.ResetToBeginning();

        // Hidden until the fade passes 0.7, so the tweened objects appear only once the overlay
        // has partly cleared.
        _StartBtn.gameObject.SetActive(false);
        _InfinityBtn.gameObject.SetActive(false);
        _MultiplayBtn.gameObject.SetActive(false);
        _TitleLogo.gameObject.SetActive(false);
        _EarthObj.gameObject.SetActive(false);

        // Fades the overlay out at one alpha unit per second of smoothDeltaTime: at 60 fps that is
        // about 0.017 per frame, so alpha reaches 0.7 after roughly 18 frames and 0 after roughly
        // 60.
        _BackGround.alpha = 1;
        while(true)
        {
            _BackGround.alpha -= Time.smoothDeltaTime;
            if(_BackGround.alpha <= 0)
                break;

            // This block runs on every frame while alpha is between 0.7 and 0, not just once, so
            // the activations and PlayForward calls repeat until the loop ends.
            if(_BackGround.alpha <= 0.7f)
            {
                _MainPropObj.SetActive(true);
                _CarObj.SetActive(true);
                _MainLight.SetActive(true);
                _MainMenuCamera.SetActive(true);
                _StartBtn.gameObject.SetActive(true);
                _InfinityBtn.gameObject.SetActive(true);
                _MultiplayBtn.gameObject.SetActive(true);
                _TitleLogo.gameObject.SetActive(true);
                _EarthObj.gameObject.SetActive(true);
                _StartBtn.GetComponent<TweenAlpha>().PlayForward();
                _StartTweenPosition.PlayForward();
                _InfinityBtn.GetComponent<TweenAlpha>().PlayForward();
                _InfinityTweenPosition.PlayForward();
                _MultiplayBtn.GetComponent<TweenAlpha>().PlayForward();
                _MultiplayTweenPosition.PlayForward();
                _TitleLogo.GetComponent<TweenAlpha>().PlayForward();
                _TitleLogoTweenPosition.PlayForward();
                _EarthObjTweenPosition.PlayForward();
            }
           
            // Yields one frame so each decrement uses that frame's smoothDeltaTime.
            yield return null;
        }
    }

    //Page 다시 들어왔을때
    protected override IEnumerator ReturnPageEvent ()
    {
        // The return entry uses the same end positions as the first entry but shorter travel for
        // the start button (from 250), the logo (from 580) and the earth (from -2), with no delay
        // and 0.1 s durations, so the menu snaps back quickly.
        _StartTweenPosition.from = new Vector3(0, 250, 0);
        _StartTweenPosition.to = new Vector3(0, 72, 0);
        _StartTweenPosition.delay = 0;
        _StartTweenPosition.duration = 0.1f;
        _StartTweenPosition.ResetToBeginning();

        _InfinityTweenPosition.from = new Vector3(-530, -110.5f, 0);
        _InfinityTweenPosition.to = new Vector3(0, -110.5f, 0);
        _InfinityTweenPosition.delay = 0;
        _InfinityTweenPosition.duration = 0.1f;
        _InfinityTweenPosition.ResetToBeginning();

        _MultiplayTweenPosition.from = new Vector3(530, -18.91f, 0);
        _MultiplayTweenPosition.to = new Vector3(0, -18.91f, 0);
        _MultiplayTweenPosition.delay = 0;
        _MultiplayTweenPosition.duration = 0.1f;
        _MultiplayTweenPosition.ResetToBeginning();

        _TitleLogoTweenPosition.from = new Vector3(8.5f, 580, 0);
        _TitleLogoTweenPosition.to = new Vector3(8.5f, 330, 0);
        _TitleLogoTweenPosition.delay = 0;
        _TitleLogoTweenPosition.duration = 0.1f;
        _TitleLogoTweenPosition.ResetToBeginning();

        _EarthObjTweenPosition.from = new Vector3(-11.52448f, -2.0f, 17.06f);
        _EarthObjTweenPosition.to = new Vector3(-11.52448f, _EarthHeight, 17.06f);
        _EarthObjTweenPosition.delay = 0;
        _EarthObjTweenPosition.duration = 0.1f;
        _EarthObjTweenPosition.ResetToBeginning();

        // Everything is activated before the fade starts, unlike StartPageEvent, because the
        // overlay clears within a few frames.
        _MainPropObj.SetActive(true);
        _CarObj.SetActive(true);
        _MainLight.SetActive(true);
        _MainMenuCamera.SetActive(true);
        _StartBtn.gameObject.SetActive(true);
        _InfinityBtn.gameObject.SetActive(true);
        _MultiplayBtn.gameObject.SetActive(true);
        _TitleLogo.gameObject.SetActive(true);
        _EarthObj.gameObject.SetActive(true);

        _StartTweenPosition.PlayForward();
        _InfinityTweenPosition.PlayForward();
        _MultiplayTweenPosition.PlayForward();
        _TitleLogoTweenPosition.PlayForward();
        _EarthObjTweenPosition.PlayForward();
        _BackGround.alpha = 1;

        while(true)
        {
            // Fifteen times faster than the first entry: at 60 fps alpha drops about 0.25 per
            // frame and reaches 0 after four frames, close to the 0.1 s tween durations.
            _BackGround.alpha -= Time.smoothDeltaTime * 15;
            if(_BackGround.alpha <= 0)
                break;

            if(_BackGround.alpha <= 0.7f)
            {
            }
            yield return null;
        }
    }

    //Page가 꺼질떄
    protected override IEnumerator EndPageEvent ()
    {
        // Exit reverses the entry paths: buttons and logo leave over 0.4 s toward the same
        // off-screen points they came from, and the earth sinks from _EarthHeight back to -8 over
        // 0.2 s.
        _StartTweenPosition.from = new Vector3(0, 72, 0);
        _StartTweenPosition.to = new Vector3(0, 680, 0);
        _StartTweenPosition.delay = 0;
        _StartTweenPosition.duration = 0.4f;
        _StartTweenPosition.ResetToBeginning();

        _InfinityTweenPosition.from = new Vector3(0, -110.5f, 0);
        _InfinityTweenPosition.to = new Vector3(-530, -110.5f, 0);
        _InfinityTweenPosition.delay = 0;
        _InfinityTweenPosition.duration = 0.4f;
        _InfinityTweenPosition.ResetToBeginning();

        _MultiplayTweenPosition.from = new Vector3(0, -18.91f, 0);
        _MultiplayTweenPosition.to = new Vector3(530, -18.91f, 0);
        _MultiplayTweenPosition.delay = 0;
        _MultiplayTweenPosition.duration = 0.4f;
        _MultiplayTweenPosition.ResetToBeginning();

        _TitleLogoTweenPosition.from = new Vector3(8.5f, 330, 0);
        _TitleLogoTweenPosition.to = new Vector3(8.5f, 807, 0);
        _TitleLogoTweenPosition.delay = 0;
        _TitleLogoTweenPosition.duration = 0.4f;
        _TitleLogoTweenPosition.ResetToBeginning();

        _EarthObjTweenPosition.to = new Vector3(-11.52448f, -8.0f, 17.06f);
        _EarthObjTweenPosition.from = new Vector3(-11.52448f, _EarthHeight, 17.06f);
        _EarthObjTweenPosition.delay = 0;
        _EarthObjTweenPosition.duration = 0.2f;
        _EarthObjTweenPosition.ResetToBeginning();

        _StartTweenPosition.PlayForward();
        _InfinityTweenPosition.PlayForward();
        _MultiplayTweenPosition.PlayForward();
        _TitleLogoTweenPosition.PlayForward();
        _EarthObjTweenPosition.PlayForward();
        // Fade-in starts from transparent; at 7.5 alpha per second and 60 fps it gains 0.125 per
        // frame and reaches 1 after eight frames, about 0.13 s, before the 0.4 s tweens finish.
        _BackGround.alpha = 0;

        while(true)
        {
            _BackGround.alpha += Time.smoothDeltaTime * 7.5f;
            if(_BackGround.alpha >= 1)
            {
                // The 3D scene objects are switched off only once the overlay is fully opaque, so
                // the swap is hidden, and the lobby page is requested before this page is ended.
                _MainPropObj.SetActive(false);
                _CarObj.SetActive(false);
                _MainLight.SetActive(false);
                _MainMenuCamera.SetActive(false);
                MonoSingleton<MainMenu>.instance.ChangeLobbyPage();
                break;
            }
            yield return null;
        }

        // Runs after the loop, so MainMenu ends this page only once the fade is complete.
        MonoSingleton<MainMenu>.instance.EndPage(this.gameObject);
    }

	/// <summary>
	/// Variant that reveals a given object instead of the lobby page; the earth sinks over 0.7 s
	/// here instead of 0.2 s.
	/// </summary>
	protected override IEnumerator EndPageEvent (GameObject obj)
    {
        _StartTweenPosition.from = new Vector3(0, 72, 0);
        _StartTweenPosition.to = new Vector3(0, 680, 0);
        _StartTweenPosition.delay = 0;
        _StartTweenPosition.duration = 0.4f;
        _StartTweenPosition.ResetToBeginning();

        _InfinityTweenPosition.from = new Vector3(0, -110.5f, 0);
        _InfinityTweenPosition.to = new Vector3(-530, -110.5f, 0);
        _InfinityTweenPosition.delay = 0;
        _InfinityTweenPosition.duration = 0.4f;
        _InfinityTweenPosition.ResetToBeginning();

        _MultiplayTweenPosition.from = new Vector3(0, -18.91f, 0);
        _MultiplayTweenPosition.to = new Vector3(530, -18.91f, 0);
        _MultiplayTweenPosition.delay = 0;
        _MultiplayTweenPosition.duration = 0.4f;
        _MultiplayTweenPosition.ResetToBeginning();

        _TitleLogoTweenPosition.from = new Vector3(8.5f, 330, 0);
        _TitleLogoTweenPosition.to = new Vector3(8.5f, 807, 0);
        _TitleLogoTweenPosition.delay = 0;
        _TitleLogoTweenPosition.duration = 0.4f;
        _TitleLogoTweenPosition.ResetToBeginning();

        _EarthObjTweenPosition.to = new Vector3(-11.52448f, -8.0f, 17.06f);
        _EarthObjTweenPosition.from = new Vector3(-11.52448f, _EarthHeight, 17.06f);
        _EarthObjTweenPosition.delay = 0;
        _EarthObjTweenPosition.duration = 0.7f;
        _EarthObjTweenPosition.ResetToBeginning();

        _StartTweenPosition.PlayForward();
        _InfinityTweenPosition.PlayForward();
        _MultiplayTweenPosition.PlayForward();
        _TitleLogoTweenPosition.PlayForward();
        _EarthObjTweenPosition.PlayForward();
        _BackGround.alpha = 0;

        while(true)
        {
            _BackGround.alpha += Time.smoothDeltaTime * 7.5f;
            if(_BackGround.alpha >= 1)
            {
                // Activated again here in case a long frame takes alpha from below 0.7 straight
                // past 1, which would skip the branch below.
                obj.SetActive(true);
                _MainPropObj.SetActive(false);
                _CarObj.SetActive(false);
                _MainLight.SetActive(false);
                _MainMenuCamera.SetActive(false);
                break;
            }
            // At 0.125 per frame the overlay passes 0.7 on the sixth frame, so the target is
            // enabled a couple of frames before this page's scene objects are turned off.
            if(_BackGround.alpha >= 0.7f)
            {
                //ActiveGameObject Enable
                if(obj.activeSelf == false)
                   obj.SetActive(true);
            }
            yield return null;
        }

        MonoSingleton<MainMenu>.instance.EndPage(this.gameObject);
    }

    /// <summary>
    /// Goes straight to the lobby page without running any exit animation.
    /// </summary>
    public void ChangeStageMenu()
    {      
        MonoSingleton<MainMenu>.instance.ChangeLobbyPage();
    }

    //스테이지를 시작할 떄 사용하는 트위닝 연출입니다.
    IEnumerator ChangeStageAnimation()
    {
        // The start button rises off-screen in 0.2 s; the logo and earth tweens get new endpoints
        // but keep the duration last assigned to them, since none is set here.
        _StartTweenPosition.from = new Vector3(0, 72, 0);
        _StartTweenPosition.to = new Vector3(0, 680, 0);
        _StartTweenPosition.delay = 0;
        _StartTweenPosition.duration = 0.2f;
        _StartTweenPosition.ResetToBeginning();

        _InfinityTweenPosition.to = new Vector3(0, -110.5f, 0);
        _InfinityTweenPosition.from = new Vector3(-530, -110.5f, 0);
        _InfinityTweenPosition.delay = 0;
        _InfinityTweenPosition.duration = 0.2f;
        _InfinityTweenPosition.ResetToBeginning();

        _MultiplayTweenPosition.to = new Vector3(0, -18.91f, 0);
        _MultiplayTweenPosition.from = new Vector3(530, -18.91f, 0);
        _MultiplayTweenPosition.delay = 0;
        _MultiplayTweenPosition.duration = 0.2f;
        _MultiplayTweenPosition.ResetToBeginning();

        _TitleLogoTweenPosition.from = new Vector3(8.5f, 330, 0);
        _TitleLogoTweenPosition.to = new Vector3(8.5f, 807, 0);
        _TitleLogoTweenPosition.delay = 0;
        _TitleLogoTweenPosition.ResetToBeginning();

        _EarthObjTweenPosition.to = new Vector3(-11.52448f, -8.0f, 17.06f);
        _EarthObjTweenPosition.from = new Vector3(-11.52448f, _EarthHeight, 17.06f);
        _EarthObjTweenPosition.delay = 0;
        _EarthObjTweenPosition.ResetToBeginning();

        // The start and infinity buttons are started through GetComponent<TweenPosition>() on
        // their GameObjects rather than the serialized tween fields; the overlay then fills at 15
        // per second, about four frames at 60 fps, before the scene objects are hidden and the
        // lobby page is requested.
        _StartBtn.GetComponent<TweenPosition>().PlayForward();
        _InfinityBtn.GetComponent<TweenPosition>().PlayForward();
        _MultiplayTweenPosition.PlayForward();
        _TitleLogoTweenPosition.PlayForward();
        _EarthObjTweenPosition.PlayForward();
        _BackGround.alpha = 0;

        while(true)
        {
            _BackGround.alpha += Time.smoothDeltaTime * 15;
            if(_BackGround.alpha >= 1)
            {
                _MainPropObj.SetActive(false);
                _CarObj.SetActive(false);
                _MainLight.SetActive(false);
                _MainMenuCamera.SetActive(false);
                MonoSingleton<MainMenu>.instance.ChangeLobbyPage();
                break;
            }
            yield return null;
        }
    }

    //ResetTween 원상복구
    public void ResetTween()
    {
        // Restores the first-entry endpoints and 0.5 s delays and replays them at once, then
        // clears the overlay instantly instead of fading; durations are not restored, so the
        // tweens run with whatever durations the last coroutine left.
        _StartTweenPosition.from = new Vector3(0, 680, 0);
        _StartTweenPosition.to = new Vector3(0, 72, 0);
        _StartTweenPosition.delay = 0.5f;
        _StartTweenPosition.ResetToBeginning();

        _InfinityTweenPosition.from = new Vector3(-530, -110.5f, 0);
        _InfinityTweenPosition.to = new Vector3(0, -110.5f, 0);
        _InfinityTweenPosition.delay = 0.5f;
        _InfinityTweenPosition.ResetToBeginning();

        _MultiplayTweenPosition.from = new Vector3(530, -18.91f, 0);
        _MultiplayTweenPosition.to = new Vector3(0, -18.91f, 0);
        _MultiplayTweenPosition.delay = 0.5f;
        _MultiplayTweenPosition.ResetToBeginning();

        _TitleLogoTweenPosition.from = new Vector3(8.5f, 807, 0);
        _TitleLogoTweenPosition.to = new Vector3(8.5f, 330, 0);
        _TitleLogoTweenPosition.delay = 0.5f;
        _TitleLogoTweenPosition.ResetToBeginning();

        _EarthObjTweenPosition.from = new Vector3(-11.52448f, -8.0f, 17.06f);
        _EarthObjTweenPosition.to = new Vector3(-11.52448f, _EarthHeight, 17.06f);
        _EarthObjTweenPosition.delay = 0.5f;
        _EarthObjTweenPosition.ResetToBeginning();

        _StartTweenPosition.PlayForward();
        _InfinityTweenPosition.PlayForward();
        _MultiplayTweenPosition.PlayForward();
        _TitleLogoTweenPosition.PlayForward();
        _EarthObjTweenPosition.PlayForward();

        _BackGround.alpha = 0;
    }

    public void ResetPrologue()
    {
        // Sets the prologue flag through LocalDatabase.SetPrologue with true.
        MonoSingleton<LocalDatabase>.instance.SetPrologue(true);
    }

    public void RankReset()
    {
        // Delegates to GameInfoManager.AllDataReset.
        MonoSingleton<GameInfoManager>.instance.AllDataReset();
    }

    public void SetRankAdd()
    {
        // Adds 10 through UIRanking.AddRanking.
        MonoSingleton<UIRanking>.instance.AddRanking(10);
    }

    public void OnGoogleAchievement()
    {
        // Checks connectivity first, then Social.localUser.authenticated: a signed-in user sees
        // the achievement list, otherwise MainMenu starts login tagged LOGIN_ACHIEVEMENT; with no
        // network only the toast appears.
        if (MonoSingleton<NetworkManager>.instance.CheckNetwork())
        {
            if (Social.localUser.authenticated == true)
            {
                MonoSingleton<MainMenu>.instance.GPGShowAchivement();
            }
            else
            {
                MonoSingleton<MainMenu>.instance.OnLoginProcessing(LOGINTYPE.LOGIN_ACHIEVEMENT);
            }
        }
        else
        {
            ShowToastPopup();
        }
        
    }

    public void OnGoogleRanking()
    {
        // Same flow as OnGoogleAchievement, but the signed-in path opens the leaderboard and login
        // is tagged LOGIN_LANK.
        if (MonoSingleton<NetworkManager>.instance.CheckNetwork())
        {
            if (Social.localUser.authenticated == true)
            {
                MonoSingleton<MainMenu>.instance.GPGShowLank();
            }
            else
            {
                MonoSingleton<MainMenu>.instance.OnLoginProcessing(LOGINTYPE.LOGIN_LANK);
            }
        }
        else
        {
            ShowToastPopup();
        }
    }

    public void OptionPage()
    {
        MonoSingleton<MainMenu>.instance.ChangeOptionPage();
    }

    public void StageStart()
    {
        // When the prologue value is 1 it is set to 2 and the Prologue scene is loaded additively
        // on top of the current scene; the lobby page change runs either way.
        if (MonoSingleton<LocalDatabase>.instance._IsOnPrologue == 1)
        {
            MonoSingleton<LocalDatabase>.instance.IsOnPrologue = 2;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Prologue", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }
        
        MonoSingleton<MainMenu>.instance.ChangeLobbyPage();
    }

    public void InfinityStart()
    {
        // Same prologue check as StageStart before opening the infinite page.
        if (MonoSingleton<LocalDatabase>.instance._IsOnPrologue == 1)
        {
            MonoSingleton<LocalDatabase>.instance.IsOnPrologue = 2;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Prologue", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }
        
         MonoSingleton<MainMenu>.instance.ChangeInfinitePage();
    }

    public void MultiStart()
    {
        // Same prologue check as StageStart before opening the VS page.
        if (MonoSingleton<LocalDatabase>.instance._IsOnPrologue == 1)
        {
            MonoSingleton<LocalDatabase>.instance.IsOnPrologue = 2;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Prologue", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }
        
        MonoSingleton<MainMenu>.instance.ChangeVSPage();
    }

    public void ShowToastPopup()
    {
        // Both toast labels get text index 723, and the popup's _Delay is set before activation so
        // it is in place when the popup enables.
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_1, 723);
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_2, 723);

        _ToastPopup.GetComponent<ToastPopup>()._Delay = 0.85f;

        // Turning an already active popup off and on fires its OnDisable and OnEnable again, which
        // SetActive(true) alone would not do on an active object.
        if (_ToastPopup.activeSelf == true)
        {
            _ToastPopup.SetActive(false);
            _ToastPopup.SetActive(true);
        }
        else
        {
            _ToastPopup.SetActive(true);
        }
    }
}
