/*
 * Manages the multiplayer page. On enable it clears the game pause flag, fades in the inherited
 * _BackGround over the map and camera, shows the player's key count and decides whether the
 * tutorial button appears. The two EndPageEvent coroutines fade to opaque and then hand the page
 * back to MainMenu, one of them first activating a given target object.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MultiPage : CPage 
{
    public UILabel _KeyText;
    public UILabel _KeyTextForX;
    public GameObject _MapObject;

    public UIPanel temp_panel;

    public GameObject _Camera;

    public GameObject _TutorialBtn;
    public BoxCollider _StartCollider;

    void OnEnable()
    {
        // Clears GameInfoManager's pause flag first, then starts the fade, fills the key labels
        // and sets the tutorial button.
        MonoSingleton<GameInfoManager>.instance._IsPause = false;
        StartCoroutine(StartPageEvent());
		
		Init();
        
        ShowTutorialBtn();
    }

    void Init()
    {
        // Both key labels receive the same _KeyMoney value.
        _KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();
        _KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();
    }

    protected override IEnumerator StartPageEvent () 
    {
        // The camera stays off until alpha drops to 0.95; at 1.5 per second and 60 fps that takes
        // two frames, and the full fade takes about 0.67 s.
        _BackGround.alpha = 1;
        _MapObject.SetActive(true);
        _Camera.SetActive(false);

        while(true)
        {
            _BackGround.alpha -= Time.smoothDeltaTime * 1.5f;
            if(_BackGround.alpha <= 0)
                break;

            if (_BackGround.alpha <= 0.95f)
            {
                _Camera.SetActive(true);
            }
            yield return null;
        }
    }

    protected override IEnumerator EndPageEvent ()
    {
        _BackGround.alpha = 0;
        while(true)
        {
            // At 2 per second the fade takes about 0.5 s; EndPage is called inside the loop once
            // alpha reaches 1.
            _BackGround.alpha += Time.smoothDeltaTime * 2f;
            if(_BackGround.alpha >= 1)
            {
                MonoSingleton<MainMenu>.instance.EndPage(this.gameObject);
                break;
            }
            if(_BackGround.alpha >= 0.7f)
            {
                
            }
            yield return null;
        }
    }

    protected override IEnumerator EndPageEvent(GameObject obj)
    {
        _BackGround.alpha = 0;
        while (true)
        {
            // Twice as fast as the other exit; the target object is activated from alpha 0.7 on,
            // and again at 1 in case a frame skips past that range.
            _BackGround.alpha += Time.smoothDeltaTime * 4f;
            if (_BackGround.alpha >= 1)
            {
                obj.SetActive(true);
                MonoSingleton<MainMenu>.instance.EndPage(this.gameObject);
                break;
            }
            if (_BackGround.alpha >= 0.7f)
            {
                //ActiveGameObject Enable
                if (obj.activeSelf == false)
                    obj.SetActive(true);
            }
            yield return null;
        }
    }

    private void UnloadTutorialScene()
    {
        // Re-enables the start collider that ShowTutorialScene disabled, so NGUI touches reach the
        // start control again, and begins unloading Tutorial_Mode asynchronously.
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
        if (MonoSingleton<LocalDatabase>.instance.IsTutorialButton == 1 ||
            MonoSingleton<LocalDatabase>.instance.IsTutorialButton == 0)
        {
            _TutorialBtn.SetActive(true);
        }
        else
        {
            _TutorialBtn.SetActive(false);
        }
    }
}
