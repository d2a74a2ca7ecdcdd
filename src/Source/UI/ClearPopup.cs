/*
 * Drives the stage clear popup. SetClearPopupInfo and the two UnLockToStage methods fill the
 * labels and emblems and record unlocks through the manager singletons. OnEnable sets up the ad
 * button and, after 0.5 seconds, counts the key label up to GameManager's _KeyMoney. Each count
 * coroutine starts OnKeyEffect, which spawns KeyEffect objects and starts OnKeyAnimSound. The
 * _IsKeyAnim and _IsAnimSnd flags chain their shutdown, so a finished count stops the effects and
 * the effects then stop the sound. OnEffectAddkey runs a second count from _AddKey to twice that
 * and saves the extra keys.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClearPopup : MonoBehaviour
{
    public UILabel _MileText;
    public Transform _MainKeyObj;
    public UILabel _KeyText;
    public UILabel _AdsBtnTxt; //ADS를 이용한 키 획득량 증가.
    public GameObject _OLine;
    public GameObject _TLine;
    public GameObject _HLine;
    // 클리어 하는 스테이지 마일리지를 보여 줍니다.

    public PopupUI _parentPopupUI;
    /// <summary>
    /// -1 marks that no extra amount is pending. OnEffectAddkey animates only when the value
    /// differs from -1, and OnAddKeyCountAnimation resets it to -1 after saving, so one amount
    /// cannot start a second doubling.
    /// </summary>
    public int _AddKey = -1;
    /// <summary>
    /// Set by OnKeyEffect and cleared when a count finishes. OnKeyEffect checks it every 0.05
    /// seconds and stops spawning once it is false.
    /// </summary>
    private bool _IsKeyAnim = false;// 연출 실행 판별.
    /// <summary>
    /// Cleared only by OnKeyEffect as it stops, which ends the OnKeyAnimSound loop on its next
    /// tick.
    /// </summary>
    private bool _IsAnimSnd = false;// 코인 연출 사운드 판별.
    public GameObject _AdditionKeyBtn;
    public UILabel _AddKeyText;
    public UISprite _AdsUI;
 // ----------------스킬 언락-------------------

    public List<GameObject> _ListSkillLock; //스킬 엠블람
    // 스킬 번호 - 0 : Booster, 1 : Magnet, 2 : +Time, 3 : Luckybox, 4 : Bumper.

    public List<GameObject> _ListFurnitureLock; //가구 엠블람
    // 가구 번호 - 0 : Door, 1 : Char, 2 : Arcade, 3 : Flower

    public UILabel _KeyCntTxt;
  // ------------------------------------------
    public List<BoxCollider> _LBtnList;//버튼 모음.
    /// <summary>
    /// Reused for every label update and emptied with Length = 0 before each format, so the
    /// per-frame counting builds no new StringBuilder.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    string temp_CName = string.Empty;

    /// <summary>
    /// Text color of the extra-key button whenever it is shown disabled; white is used when it is
    /// enabled.
    /// </summary>
    private static Color Sel_Color = new Color(0.13f, 0.15f, 0.18f, 1);// 선택된 색상 coloe code.

    /// <summary>
    /// num is a 1-based stage number, since the key reward is read from _Stagedata[num - 1], so it
    /// must be at least 1 and no more than the stage count. Exactly one line object stays active:
    /// 100 and up picks _HLine, 10 to 99 picks _TLine, and below 10 picks _OLine. For example, num
    /// 42 shows only _TLine.
    /// </summary>
    public void SetClearPopupInfo(int num)
    {
        //GameDataManager에서 스테이지 정보(Key)관련 값 불러와 출력.
        GameDataManager.instance.SetTextLanguage(_AdsBtnTxt, 700);
        _KeyText.text = string.Format("+{0}", GameDataManager.instance._Stagedata[num - 1]._KeyMoney);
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

    /// <summary>
    /// Hides every skill emblem first. On stages 4, 10, 15, 20 and 25 it shows the matching emblem
    /// only if the user's flag is already set, and it calls SkillUnLock for that skill either way.
    /// Every other stage leaves all emblems hidden. _ListSkillLock needs at least five entries.
    /// </summary>
    public void SkillUnLockToStage(int num)
    {
        for (int i = 0; i < _ListSkillLock.Count; i++)
        {
            _ListSkillLock[i].SetActive(false); 
        }

        if (num == 4 || num == 10 || num == 15 || num == 20 || num == 25)
        {
            switch (num)
            {
                case 4:
                    if(UserDataManager.instance._UserInfo._IsBooster)
                        _ListSkillLock[0].SetActive(true);
                    SkillUnLock(SKILLTYPE.BOOSTER_SLOW);
                    break;
                case 10:
                    if (UserDataManager.instance._UserInfo._IsMagnet)
                        _ListSkillLock[1].SetActive(true);
                    SkillUnLock(SKILLTYPE.MAGNET);
                    break;
                case 15:
                    if (UserDataManager.instance._UserInfo._IsTime)
                        _ListSkillLock[2].SetActive(true);
                    SkillUnLock(SKILLTYPE.TIME);
                    break;
                case 20:
                    if (UserDataManager.instance._UserInfo._IsLucky)
                        _ListSkillLock[3].SetActive(true);
                    SkillUnLock(SKILLTYPE.LUCKY);
                    break;
                case 25:
                    if (UserDataManager.instance._UserInfo._IsBumper)
                        _ListSkillLock[4].SetActive(true);
                    SkillUnLock(SKILLTYPE.BUMPER);
                    break;
            }
        }
    }

    /// <summary>
    /// Stages 30 to 95, in steps of five, map to _ListFurnitureLock indexes 0 to 13, so the list
    /// needs fourteen entries. Unlike skills, the emblem is shown and FurnitureUnLock is called
    /// only while the user's flag is still false. Clearing the same stage again therefore shows and
    /// unlocks nothing.
    /// </summary>
    public void FurnitureUnLockToStage(int num)
    {
        for (int i = 0; i < _ListFurnitureLock.Count; i++)
        {
            _ListFurnitureLock[i].SetActive(false);
        }

        if (num == 30 || num == 35 || num == 40 || num == 45 || num == 50 ||
            num == 55 || num == 60 || num == 65 || num == 70 || num == 75 ||
            num == 80 || num == 85 || num == 90 || num == 95)
        {
            switch (num)
            {
                case 30:
                    if (!UserDataManager.instance._UserInfo._IsDoor)
                    {
                        _ListFurnitureLock[0].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.DOOR);
                    }
                    break;
                case 35:
                    if (!UserDataManager.instance._UserInfo._IsChar)
                    {
                        _ListFurnitureLock[1].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.CHAR);
                    }
                    break;
                case 40:
                    if (!UserDataManager.instance._UserInfo._IsArcade)
                    {
                        _ListFurnitureLock[2].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.ARCADE);
                    }
                    break;
                case 45:
                    if (!UserDataManager.instance._UserInfo._IsFlower)
                    {
                        _ListFurnitureLock[3].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.FLOWER);
                    }
                    break;
                case 50:
                    if (!UserDataManager.instance._UserInfo._IsKey1)
                    {
                        _ListFurnitureLock[4].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.KEY1);
                        // Only stages 50, 60 and 70 write a fixed count into _KeyCntTxt; other
                        // stages leave its text as it was.
                        _KeyCntTxt.text = "500 key";
                    }
                    break;
                case 55:
                    if (!UserDataManager.instance._UserInfo._IsRcone)
                    {
                        _ListFurnitureLock[5].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.RCONE);
                    }
                    break;
                case 60:
                    if (!UserDataManager.instance._UserInfo._IsKey2)
                    {
                        _ListFurnitureLock[6].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.KEY2);
                        _KeyCntTxt.text = "600 key";
                    }
                    break;
                case 65:
                    if (!UserDataManager.instance._UserInfo._IsLadder)
                    {
                        _ListFurnitureLock[7].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.LADDER);
                    }
                    break;
                case 70:
                    if (!UserDataManager.instance._UserInfo._IsKey3)
                    {
                        _ListFurnitureLock[8].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.KEY3);
                        _KeyCntTxt.text = "700 key";
                    }
                    break;
                case 75:
                    if (!UserDataManager.instance._UserInfo._IsScooter)
                    {
                        _ListFurnitureLock[9].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.SCOOTER);
                    }
                    break;
                case 80:
                    if (!UserDataManager.instance._UserInfo._IsClock)
                    {
                        _ListFurnitureLock[10].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.CLOCK);
                    }
                    break;
                case 85:
                    if (!UserDataManager.instance._UserInfo._IsChair)
                    {
                        _ListFurnitureLock[11].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.CHAIR);
                    }
                    break;
                case 90:
                    if (!UserDataManager.instance._UserInfo._IsPoster)
                    {
                        _ListFurnitureLock[12].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.POSTER);
                    }
                    break;
                case 95:
                    if (!UserDataManager.instance._UserInfo._IsTools)
                    {
                        _ListFurnitureLock[13].SetActive(true);
                        FurnitureUnLock(GARAGE_FURNITURE.TOOLS);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Sets the saved flag on the temporary key info before asking NetworkManager to renew the
    /// skill with true.
    /// </summary>
    public void SkillUnLock(SKILLTYPE type)
    {
        GameInfoManager.instance._TempUserKeyInfo._IsSaved = true;

        NetworkManager.instance.RenewalUserDataForSkill(type, true);
    }

    public void FurnitureUnLock(GARAGE_FURNITURE type)
    {
        UserDataManager.instance.RenewalUserInfoForFurniture(type);
    }

    public void OnStageBtn()
    {
        GameManager.instance._ClearEffect.SetActive(false);
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Opens the leaderboard only when CheckNetwork reports a connection; otherwise it shows
    /// GameManager's toast.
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
    /// Disables every collider in _LBtnList first, so no popup button can be clicked again during
    /// loading. It then stops play, pauses, and loads from the current stage to the next one, for
    /// example 7 to 8.
    /// </summary>
    public void OnNextStageBtn()
    {
        for(int i=0; i<_LBtnList.Count; i++)
        {
            _LBtnList[i].enabled = false;
        }

        GameManager.instance._ClearEffect.SetActive(false);
        GameManager.instance._IsGamePlaying = false;
        GameInfoManager.instance._IsPause = true;
        GameManager.instance.StartLoading(GameManager.instance._StageNum, GameManager.instance._StageNum + 1);
    }


    public void ShowAdsForKey()
    {
        // 상황에 맞게 Ads 보여주고 출력 UI 갱신.
        ADsManager.instance.ShowPlayCountAds(ADsManager.ADsTYPE.ADDKEY);
    }

    //추가 획득 버튼 설정 (true: 비활성화 버튼, false: 활성화버튼)
    private void SetAdditionKeyBtn(bool isfail)
    {
        // true always gives the disabled look: the unable sprite, the collider off and Sel_Color
        // text. With false, the button is enabled only if an ad is ready; otherwise it gets the
        // same disabled look.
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

        // The button is disabled in every case. The doubling count starts only for a completed ad
        // while an amount is pending.
        if (completed && _AddKey != -1)
        {
            StartCoroutine(OnAddKeyCountAnimation());
        }
    }

    //키 추가 획득 실패
    private void OnEffectAddkeyForFalse()
    {
        // Same disabled sprite and collider as OnEffectAddkey, but the text color is left
        // unchanged.
        _AdditionKeyBtn.GetComponent<UISprite>().spriteName = "btn_popup_goads_unable";
        _AdditionKeyBtn.GetComponent<BoxCollider>().enabled = false;
    }

    //키 ADS 대기 후 연출. (Success)
    private IEnumerator OnAddKeyCountAnimation()
    {
        // Counts from _AddKey up to twice that, adding _AddKey * 0.017 each frame, so it takes
        // about 59 frames for any amount. For _AddKey 100 the step is 1.7, the label reads 100,
        // 101, 103 and so on, and it ends on exactly 200.
        float temp_keycnt = _AddKey;
        float temp_Maxkey = temp_keycnt * 2;
        float temp_keystep = _AddKey * 0.017f;

        StartCoroutine(OnKeyEffect());

        // Added to the running total before any frame passes, so _AccumulateKeys grows even if the
        // coroutine never finishes.
        GameInfoManager.instance._AccumulateKeys += _AddKey;

        while (true)
        {
            if (temp_keycnt >= temp_Maxkey)
            {
                _IsKeyAnim = false;
                temp_keycnt = temp_Maxkey;
                sb.Length = 0;
                temp_CName = sb.AppendFormat("{0}", (int)temp_keycnt).ToString();
                _KeyText.text = temp_CName;
                // On finishing, it stores _AddKey as the key amount, calls EenewalUserData, and
                // resets _AddKey to -1.
                GameInfoManager.instance._TempUserKeyInfo._IsSaved = true;
                GameInfoManager.instance._TempUserKeyInfo._KeyMoney = _AddKey;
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
        // Runs after EenewalUserData has been called, leaving _KeyMoney at twice the old _AddKey.
        GameInfoManager.instance._TempUserKeyInfo._KeyMoney *= 2;
    }


    /// <summary>
    /// Runs on every activation. Online, it shows the ads icon and lets SetAdditionKeyBtn check
    /// whether an ad is ready; offline, it shows the network icon and a disabled button. It then
    /// counts to GameManager's _KeyMoney after 0.5 seconds.
    /// </summary>
    void OnEnable()
    {
        AndroidEscape.instance.CState = CurrentState.INGAME_RESULT; //back key state
        if (NetworkManager.instance.CheckNetwork() == true) 
        {
            _AdsUI.spriteName = "icon_ads";
            SetAdditionKeyBtn(false);
        }
        else
        {
            _AdsUI.spriteName = "icon_netw";
            SetAdditionKeyBtn(true);
        }
        ShowAddingKeyReward(0.5f, GameManager.instance._KeyMoney);
    }

    //키 획득 연출.
    public void ShowAddingKeyReward(float Delay, int keycnt)
    {
        StartCoroutine(DelayForKeyEffect(Delay, keycnt));
    }

    //키 연출 사운드.
    IEnumerator OnKeyAnimSound()
    {
        // The flag is checked before each sound, so the loop ends on the first tick after
        // OnKeyEffect clears it.
        _IsAnimSnd = true;
        while (true)
        {
            if (_IsAnimSnd == false)
                break;
            SoundManager.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_GETKEY);
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Every 0.05 seconds it places one KeyEffect from MapPoolManager under _MainKeyObj, at a fixed
    /// local position and unit scale. Both count coroutines share the two flags, so if they
    /// overlap, the first one to finish stops the effects and the sound for both.
    /// </summary>
    IEnumerator OnKeyEffect()
    {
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
        // Counts from 0 to keycnt, adding keycnt * 0.017 each frame, which takes about 59 frames
        // for any positive amount. For 50 the step is 0.85, the truncated label reads 0, 1, 2, 3
        // and so on, and it ends on exactly 50. A keycnt of zero or less ends on the first check
        // and shows keycnt as it is.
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
