/*
 * Alternates a button sprite between two frames every half second while the object is enabled,
 * until the click flag is set. It also opens the tutorial scene over the current one and can hide
 * the button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class HowtoBtn : MonoBehaviour
{
    public UISprite _HowtoBntSprite;

    bool _IsBtnClick;

    /// <summary>
    /// Each enable starts a new coroutine with its timer reset, since Unity stops coroutines when
    /// the object is disabled.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(OnHowtoBtnAnimation());
    }

    private IEnumerator OnHowtoBtnAnimation()
    {
        float temp_time = 0.0f;
        bool temp_dir = true;

        while (true)
        {
            if (_IsBtnClick)
                break;

            temp_time += Time.smoothDeltaTime;
            
            // Any overshoot past 0.5 s is dropped on reset, so the frame period is slightly over
            // half a second.
            if(temp_time >= 0.5f)
            {
                temp_time = 0.0f;
                if (temp_dir)
                {
                    _HowtoBntSprite.spriteName = "howto_ani_01";
                    temp_dir = false;
                }
                else
                {
                    _HowtoBntSprite.spriteName = "howto_ani_02";
                    temp_dir = true;
                }
            }
            
            yield return null;
        }
    }

    public void ShowHowtoPopup()
    {
        // Additive loading keeps the current scene beneath the tutorial.
        SceneManager.LoadScene("Tutorial_Mode", LoadSceneMode.Additive);
        GameDataManager.SendProtocalMSG("ShowTutorialScene", new object[0]);
    }

    public void DelTutorialBtn()
    {
        MonoSingleton<LocalDatabase>.instance.IsTutorialButton = 2;
        gameObject.SetActive(false);
    }
}
