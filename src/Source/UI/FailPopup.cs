/*
 * Drives the stage fail popup. SetFailPopupInfo fills the stage labels. OnEnable sets the ad icon,
 * always shows the extra-key button disabled, and after 0.5 seconds counts the key label up to
 * _AddKey. The count coroutines start OnKeyEffect and OnKeyAnimSound, which are stopped in turn
 * through the _IsKeyAnim and _IsAnimSnd flags. OnReplayBtn hands over to GameManager's ad replay
 * and hides this popup.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FailPopup : MonoBehaviour
{
    public UILabel _MileText;
    public GameObject _OLine;
    public GameObject _TLine;
    public GameObject _HLine;
    public Transform _MainKeyObj;
    // 클리어 하는 스테이지 마일리지를 보여 줍니다.

    public UILabel _KeyText;
    public UILabel _AdsBtnTxt; //ADS를 이용한 키 획득량 증가.
    public PopupUI _parentPopupUI;
    /// <summary>
    /// -1 marks that no amount is pending, and OnEffectAddkey skips the doubling while it holds.
    /// OnEnable also uses this value as the count target, so the label counts to whatever it holds
    /// at activation.
    /// </summary>
    public int _AddKey = -1;
    private bool _IsKeyAnim = false;// 연출 실행 판별.
    private bool _IsAnimSnd = false;// 코인 연출 사운드 판별.
    public GameObject _AdditionKeyBtn;
    public UILabel _AddKeyText;
    public UISprite _AdsUI;
    /// <summary>
    /// Emptied with Length = 0 before each format and reused for every label update.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    string temp_CName = string.Empty;

    private static Color Sel_Color = new Color(0.13f, 0.15f, 0.18f, 1);// 선택된 색상 coloe code.

    /// <summary>
    /// The key label is always +0 and no stage data is read, so num needs no range. It only picks
    /// one line object: 100 and up gives _HLine, 10 to 99 gives _TLine, and anything else gives
    /// _OLine.
    /// </summary>
    public void SetFailPopupInfo(int num)
    {
        GameDataManager.instance.SetTextLanguage(_AdsBtnTxt, 700);
        _KeyText.text = string.Format("+{0}", 0);
        _MileText.text = string.Format("{0}", num);

        _OLine.SetActive(false);
        _TLine.SetActive(false);
        _HLine.SetActive(false);

        if (num >= 100)
        {
            _HLine.SetActive(true);
        }

        else if (num >= 10)
        {
            _TLine.SetActive(true);
        }
        else
        {
            _OLine.SetActive(true);
        }
    }

    public void OnStageBtn()
    {
        GameManager.instance._ClearEffect.SetActive(false);
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Shows the leaderboard only when online; otherwise it shows GameManager's toast.
    /// </summary>
    public void OnRankBtn()
    {
        if (NetworkManager.instance.CheckNetwork())
        {
            GPGSManager.instance.ShowLeaderboard();
        }
        else
        {
            GameManager.instance.ShowToastPopup();
        }
    }

    /// <summary>
    /// Starts GameManager's ad replay, then deactivates this popup, which also stops its
    /// coroutines, and the parent's background.
    /// </summary>
    public void OnReplayBtn()
    {
        GameManager.instance.ShowAdsReplayGame();
        gameObject.SetActive(false);
        _parentPopupUI._BackGround.SetActive(false);
    }


    public void ShowAdsForKey()
    {
    }

    //추가 획득 버튼 설정 (true: 비활성화 버튼, false: 활성화버튼)
    private void SetAdditionKeyBtn(bool isfail)
    {
        // true gives the disabled look; false enables the button only when an ad is ready.
        if (isfail)
        {
            _AdditionKeyBtn.GetComponent<UISprite>().spriteName = "btn_popup_goads_unable";
            _AdditionKeyBtn.GetComponent<BoxCollider>().enabled = false;
            _AddKeyText.color = Sel_Color;
        }
        else
        {
            //비디오 준비가 됬는지 체크 (안됬을시 비디오 비활성화)
            if (ADsManager.instance.IsReadyForUnityADs() == true)
            {
                _AdditionKeyBtn.GetComponent<UISprite>().spriteName = "btn_popup_goads";
                _AdditionKeyBtn.GetComponent<BoxCollider>().enabled = true;
                _AddKeyText.color = Color.white;
            }
            else
            {
                _AdditionKeyBtn.GetComponent<UISprite>().spriteName = "btn_popup_goads_unable";
                _AdditionKeyBtn.GetComponent<BoxCollider>().enabled = false;
                _AddKeyText.color = Sel_Color;
            }
        }
    }

    //키 추가 획득 성공
    private void OnEffectAddkey(bool completed)
    {
        //버튼 비활성화
        _AdditionKeyBtn.GetComponent<UISprite>().spriteName = "btn_popup_goads_unable";
        _AdditionKeyBtn.GetComponent<BoxCollider>().enabled = false;

        // The button is disabled either way. The doubling count runs only for a completed ad while
        // _AddKey is not -1.
        if (completed && _AddKey != -1)
        {
            StartCoroutine(OnAddKeyCountAnimation());
        }
    }

    //키 추가 획득 실패
    private void OnEffectAddkeyForFalse()
    {
        _AdditionKeyBtn.GetComponent<UISprite>().spriteName = "btn_popup_goads_unable";
        _AdditionKeyBtn.GetComponent<BoxCollider>().enabled = false;
    }

    //키 ADS 대기 후 연출. (Success)
    private IEnumerator OnAddKeyCountAnimation()
    {
        // Counts from _AddKey up to twice that, adding _AddKey * 0.017 each frame, about 59
        // frames. The total and _KeyMoney, set here to twice _AddKey, are written only when the
        // count finishes, so a count stopped by deactivation saves nothing.
        float temp_keycnt = _AddKey;
        float temp_Maxkey = temp_keycnt * 2;
        float temp_keystep = _AddKey * 0.017f;

        StartCoroutine(OnKeyEffect());

        while (true)
        {
            if (temp_keycnt >= temp_Maxkey)
            {
                _IsKeyAnim = false;
                temp_keycnt = temp_Maxkey;
                sb.Length = 0;
                temp_CName = sb.AppendFormat("{0}", (int)temp_keycnt).ToString();
                _KeyText.text = temp_CName;
                GameInfoManager.instance._AccumulateKeys += _AddKey;
                GameInfoManager.instance._TempUserKeyInfo._IsSaved = true;
                GameInfoManager.instance._TempUserKeyInfo._KeyMoney = _AddKey * 2;
                NetworkManager.instance.EenewalUserData();
                _AddKey = -1;
                break;
            }
            temp_keycnt += temp_keystep; //Key
            sb.Length = 0;
            temp_CName = sb.AppendFormat("{0}", (int)temp_keycnt).ToString();
            _KeyText.text = temp_CName;
            yield return null;
        }
        // Doubles _TempMultiUserInfo's _KeyMoney, not the _TempUserKeyInfo value set above, and
        // runs after EenewalUserData.
        GameInfoManager.instance._TempMultiUserInfo._KeyMoney *= 2;
    }



    /// <summary>
    /// Network state only chooses the icon; the extra-key button is disabled on every activation.
    /// With _AddKey at -1 the count ends on its first check.
    /// </summary>
    void OnEnable()
    {
        AndroidEscape.instance.CState = CurrentState.INGAME_RESULT; //back key state
        if (NetworkManager.instance.CheckNetwork() == true)
        {
            _AdsUI.spriteName = "icon_ads";
        }
        else
        {
            _AdsUI.spriteName = "icon_netw";
        }
        SetAdditionKeyBtn(true);
        ShowAddingKeyReward(0.5f, _AddKey);
    }

    //키 획득 연출.
    public void ShowAddingKeyReward(float Delay, int keycnt)
    {
        StartCoroutine(DelayForKeyEffect(Delay, keycnt));
    }

    //키 연출 사운드.
    IEnumerator OnKeyAnimSound()
    {
        _IsAnimSnd = true;
        while (true)
        {
            if (_IsAnimSnd == false)
                break;
            SoundManager.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_GETKEY);
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator OnKeyEffect()
    {
        // Spawns one KeyEffect every 0.05 seconds until a finished count clears _IsKeyAnim. It
        // then clears _IsAnimSnd to stop the sound.
        _IsKeyAnim = true;

        StartCoroutine(OnKeyAnimSound());
        while (true)
        {
            if (_IsKeyAnim == false)
            {
                _IsAnimSnd = false;
                break;
            }
            GameObject temp_keyEff = MapPoolManager.instance.Instantiate("KeyEffect");
            temp_keyEff.transform.parent = _MainKeyObj;
            temp_keyEff.transform.localPosition = new Vector3(-204.0f, -50.2f, 0.0f);
            temp_keyEff.transform.localScale = Vector3.one;
            temp_keyEff.SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }
    }

    //대기 후 키 연출.
    IEnumerator DelayForKeyEffect(float Delay, int keycnt)
    {
        yield return new WaitForSeconds(Delay);

        StartCoroutine(OnKeyCountAnimation(keycnt));
    }

    IEnumerator OnKeyCountAnimation(int keycnt)
    {
        // Steps of keycnt * 0.017 per frame from 0. A keycnt of zero or below ends on the first
        // check and shows keycnt unchanged.
        float temp_keycnt = 0;
        float temp_keystep = keycnt * 0.017f;

        StartCoroutine(OnKeyEffect());

        while (true)
        {
            if (temp_keycnt >= keycnt)
            {
                _IsKeyAnim = false;
                temp_keycnt = keycnt;
                sb.Length = 0;
                temp_CName = sb.AppendFormat("{0}", (int)temp_keycnt).ToString();
                _KeyText.text = temp_CName;
                break;
            }
            temp_keycnt += temp_keystep; //Key
            sb.Length = 0;
            temp_CName = sb.AppendFormat("{0}", (int)temp_keycnt).ToString();
            _KeyText.text = temp_CName;

            yield return null;
        }

    }
}
