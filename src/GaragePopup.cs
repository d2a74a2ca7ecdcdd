/*
 * Shows a skill-upgrade popup for one SKILLTYPE and saves the upgrade through MainMenu when the
 * user confirms. Init reads the user's level for the chosen skill from UserDataManager and fills
 * the icon and labels from GameDataManager tables. It also prices the next level through
 * SetUpgradeBtn, which records in _IsUpgradeble whether the user's keys cover that price.
 * SkillUpgrade writes the price into GameInfoManager's temporary key info and hands off to
 * UpGradeSkillSaving, which saves only when WarnningPopup approves and then destroys the popup.
 * OnEnable sets AndroidEscape's CState to GARAGE_POPUP, and OnDisable sets it back to the state of
 * the current MainMenu page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// 스킬 업그레이드 팝업
/// </summary>
public class GaragePopup : MonoSingleton<GaragePopup>
{
    [SerializeField]
    public GameObject _Camera;
    /// <summary>
    /// Set true on enable and false in ClosePopup; ExitPopup destroys the object without clearing
    /// it.
    /// </summary>
    public bool _IsActiveGarageInfo;

    /* 정보 팝업 */
    // Label
    [SerializeField]
    public UILabel _PriceText;
    public UILabel _TitleText;
    public UILabel _ExplanText;
    public UILabel _FunctionText;
    public UILabel _InfoValueText;
    public UISprite _MainTex;
    /// <summary>
    /// Skill the popup currently shows; Init sets it, and SkillUpgrade, WarnningPopup and
    /// GarageSetInfo reuse it.
    /// </summary>
    public SKILLTYPE _SkillType;
    public UILabel _UpgradeTxt;
    public UISprite _UpgrageTex;
    public UILabel _MaxLevelTxt;

    public GameObject _MaxSpriteObj;
    public GameObject _BntObj;

    /// <summary>
    /// Scale captured at the start of each bounce, so the second phase returns the popup to it.
    /// </summary>
    private Vector3 _startScale;
    public Transform _PopupTrans;
    public GameObject _NoUpgradePopup;

    // 업그레이드 가능 유/무
    bool _IsUpgradeble;

    // 새로운 인벤토리에 쓰이는 정보 클래스
    List<PRODUCT_INFO> _productInfo = new List<PRODUCT_INFO>();

    /// <summary>
    /// 아이템 인벤토리에서 사용할 함수 1 (그리드 갯수 설정)
    /// </summary>
    public int OnGetActiveItemCount()
    {
        // Grid size equals the list size, so an empty list gives zero slots.
        return _productInfo.Count;
    }
    /// <summary>
    /// 아이템 인벤토리에서 사용할 함수 2 (설정한 갯수 만큼 아이템 생성)
    /// </summary>
    public void OnUpdateActiveItem(int index, GameObject item)
    {
        // index must fall within _productInfo, and item must carry a ProductItem component, or
        // this throws.
        ProductItem curItem = item.GetComponent<ProductItem>();
        curItem.Init(_productInfo[index]);
    }

    /// <summary>
    /// 활성화시
    /// </summary>
    private void OnEnable()
    {
        // Marks the popup as the current AndroidEscape state until OnDisable restores a page
        // state.
        MonoSingleton<AndroidEscape>.instance.CState = CurrentState.GARAGE_POPUP;
        _IsActiveGarageInfo = true;
        StartCoroutine(OnClickedScale());
    }

    public override void OnDisable()
    {
        // Picks the state from MainMenu's current page; any page not listed here leaves CState at
        // GARAGE_POPUP.
        switch (MonoSingleton<MainMenu>.instance._curPage)
        {
            case PAGE.P_LOBBY:
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.STAGE_PAGE;
                break;
            case PAGE.P_INFINITE:
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INFINITY_PAGE;
                break;
            case PAGE.P_VS:
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.MULTI_PAGE;
                break;
            case PAGE.P_GARAGE:
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.GARAGE;
                break;
        }
    }

    /// <summary>
    /// 클릭시 튕기는 효과
    /// </summary>
    private IEnumerator OnClickedScale()
    {
        // Each phase advances t by unscaled time times _speed, so it ends after about 1/7 second
        // and still runs when Time.timeScale is zero. The popup springs toward _smallScale (1.1)
        // and then back to the captured scale.
        _startScale = _PopupTrans.localScale;
        float t = 0.0f;
        while (t < 1.0f)
        {
            t += Time.unscaledDeltaTime * _speed;
            _PopupTrans.localScale = NGUIMath.SpringLerp(_startScale, _smallScale, 2.0f, t);
            yield return null;
        }

        t = 0.0f;
        while (t < 1.0f)
        {
            t += Time.unscaledDeltaTime * _speed;
            _PopupTrans.localScale = NGUIMath.SpringLerp(_smallScale, _startScale, 2.0f, t);
            yield return null;
        }
    }
    /// <summary>
    /// Fills every label for the given skill, with the same steps in each case. It returns early if
    /// the user's flag for that skill is set, then sets the icon and three text ids. It then either
    /// shows the level-10 value or computes the step to the next level and prices the upgrade.
    /// Level 10 is the top, so each skill table is read at indices 0 through 10 and the price table
    /// at 0 through 9.
    /// </summary>
    public void Init(SKILLTYPE type)
    {
        // The upgrade button caption is set even when a case later returns early.
        MonoSingleton<GameDataManager>.instance.SetTextLanguage(_UpgradeTxt, 130);

        _SkillType = type;

        bool isMaxLevel = false;

        switch (_SkillType)
        {
            // NONE changes no label and leaves isMaxLevel false, so only the max sprite is hidden.
            case SKILLTYPE.NONE:
                break;
            case SKILLTYPE.BOOSTER:
                // When this flag is set the method returns here, before the max-level block, so
                // every widget except the caption keeps its previous content.
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsBooster)
                    return;

                _MainTex.spriteName = "skill_icon_muffler2";

                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_TitleText, 100);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ExplanText, 101);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_FunctionText, 102);
                // At level 10 only the current value is shown with text 104; no price is set and
                // SetUpgradeBtn is not called.
                if (MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel == 10)
                {
                    isMaxLevel = true;
                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 104, MonoSingleton<GameDataManager>.instance._BoosterSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._fvalue);
                }
                else
                {
                    // Example: at level 3 with table values 1.2 and 1.5, the label shows 1.2 and a
                    // step of 0.3. The price is _SkillPriceData[3], compared against the user's
                    // _KeyMoney.
                    float curLv = MonoSingleton<GameDataManager>.instance._BoosterSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._fvalue;      // 현재 레벨 상승 값
                    float nextLv = MonoSingleton<GameDataManager>.instance._BoosterSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel + 1]._fvalue;  // 다음 레벨 상승 값
                    float value = nextLv - curLv;   // 현재 레벨 상승 값부터 다음 레벨 상승 값까지의 차
                    // Rounding to two decimals removes float noise from the subtraction, so
                    // 0.29999998 becomes 0.3.
                    value = (float)Math.Round(value, 2);

                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 103, curLv, value);
                    _PriceText.text = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._value.ToString();
                    SetUpgradeBtn(MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._value, MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney);
                }
                break;
            case SKILLTYPE.BUMPER:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsBumper)
                    return;

                _MainTex.spriteName = "skill_icon_bumper2";

                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_TitleText, 115);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ExplanText, 116);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_FunctionText, 117);
                if (MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel == 10)
                {
                    isMaxLevel = true;
                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 104, MonoSingleton<GameDataManager>.instance._BumperSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._ivalue);
                }
                else
                {
                    // Bumper and Lucky read the integer _ivalue of their tables into floats, so
                    // their step is a whole number.
                    float curLv = MonoSingleton<GameDataManager>.instance._BumperSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._ivalue;      // 현재 레벨 상승 값
                    float nextLv = MonoSingleton<GameDataManager>.instance._BumperSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel + 1]._ivalue;  // 다음 레벨 상승 값
                    float value = nextLv - curLv;   // 현재 레벨 상승 값부터 다음 레벨 상승 값까지의 차
                    value = (float)Math.Round(value, 2);

                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 118, curLv, value);
                    _PriceText.text = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._value.ToString();
                    SetUpgradeBtn(MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._value, MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney);
                }
                break;
            case SKILLTYPE.LUCKY:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsLucky)
                    return;
                
                _MainTex.spriteName = "skill_icon_antenna2";

                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_TitleText, 110);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ExplanText, 111);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_FunctionText, 112);
                if (MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel == 10)
                {
                    isMaxLevel = true;
                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 104, MonoSingleton<GameDataManager>.instance._LuckySkillData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._ivalue);
                }
                else
                {
                    float curLv = MonoSingleton<GameDataManager>.instance._LuckySkillData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._ivalue;      // 현재 레벨 상승 값
                    float nextLv = MonoSingleton<GameDataManager>.instance._LuckySkillData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel + 1]._ivalue;  // 다음 레벨 상승 값
                    float value = nextLv - curLv;   // 현재 레벨 상승 값부터 다음 레벨 상승 값까지의 차
                    value = (float)Math.Round(value, 2);

                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 113, curLv, value);
                    _PriceText.text = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._value.ToString();
                    SetUpgradeBtn(MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._value, MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney);
                }
                break;
            case SKILLTYPE.MAGNET:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet)
                    return;
                
                _MainTex.spriteName = "skill_icon_gauge2";

                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_TitleText, 125);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ExplanText, 126);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_FunctionText, 127);
                if (MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel == 10)
                {
                    isMaxLevel = true;
                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 104, MonoSingleton<GameDataManager>.instance._MagnetSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._fvalue);
                }
                else
                {
                    float curLv = MonoSingleton<GameDataManager>.instance._MagnetSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._fvalue;      // 현재 레벨 상승 값
                    float nextLv = MonoSingleton<GameDataManager>.instance._MagnetSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel + 1]._fvalue;  // 다음 레벨 상승 값
                    float value = nextLv - curLv;   // 현재 레벨 상승 값부터 다음 레벨 상승 값까지의 차
                    value = (float)Math.Round(value, 2);

                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 128, curLv, value);
                    _PriceText.text = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._value.ToString();
                    SetUpgradeBtn(MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._value, MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney);
                }
                break;
            case SKILLTYPE.SLOW:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsSlow)
                    return;
                
                _MainTex.spriteName = "skill_icon_wheel2";

                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_TitleText, 105);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ExplanText, 106);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_FunctionText, 107);
                if (MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel == 10)
                {
                    isMaxLevel = true;
                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 104, MonoSingleton<GameDataManager>.instance._SlowSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._fvalue);
                }
                else
                {
                    float curLv = MonoSingleton<GameDataManager>.instance._SlowSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._fvalue;      // 현재 레벨 상승 값
                    float nextLv = MonoSingleton<GameDataManager>.instance._SlowSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel + 1]._fvalue;  // 다음 레벨 상승 값
                    // Slow subtracts next from current, the reverse of the other skills, so a
                    // table that falls with level shows a positive step: 0.8 then 0.7 gives 0.1.
                    float value = curLv - nextLv;   // 현재 레벨 상승 값부터 다음 레벨 상승 값까지의 차
                    value = (float)Math.Round(value, 2);

                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 108, curLv, value);
                    _PriceText.text = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._value.ToString();
                    SetUpgradeBtn(MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._value, MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney);
                }
                break;
            case SKILLTYPE.TIME:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsTime)
                    return;
                
                _MainTex.spriteName = "skill_icon_spoiler2";

                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_TitleText, 120);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ExplanText, 121);
                MonoSingleton<GameDataManager>.instance.SetTextLanguage(_FunctionText, 122);
                if (MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel == 10)
                {
                    isMaxLevel = true;
                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 104, MonoSingleton<GameDataManager>.instance._TimeSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._fvalue);
                }
                else
                {
                    float curLv = MonoSingleton<GameDataManager>.instance._TimeSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._fvalue;      // 현재 레벨 상승 값
                    float nextLv = MonoSingleton<GameDataManager>.instance._TimeSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel + 1]._fvalue;  // 다음 레벨 상승 값
                    // Time also takes current minus next, but scales both values by ten before
                    // subtracting and back after. For example, 3.5 and 3.2 give (35 − 32) × 0.1,
                    // about 0.3, before rounding.
                    float value = (curLv * 10.0f - nextLv * 10.0f) * 0.1f;   // 현재 레벨 상승 값부터 다음 레벨 상승 값까지의 차
                    value = (float)Math.Round(value, 2);

                    MonoSingleton<GameDataManager>.instance.SetTextLanguage(_InfoValueText, 123, curLv, value);
                    _PriceText.text = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._value.ToString();
                    SetUpgradeBtn(MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._value, MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney);
                }
                break;
        }

        // At max level the MAX LEVEL sprite shows and the upgrade button is hidden. Otherwise only
        // the sprite is hidden, and _BntObj keeps whatever state it had.
        if (isMaxLevel)
        {
            _MaxLevelTxt.text = "MAX LEVEL";
            _MaxSpriteObj.SetActive(true);
            _BntObj.SetActive(false);
        }
        else
            _MaxSpriteObj.SetActive(false);
    }
    /// <summary>
    /// The button looks enabled when the price is at most the user's keys: 300 keys pay a price of
    /// 300. With 250 keys, the price and caption dim to 0.3 alpha, the unable sprite shows and
    /// _NoUpgradePopup is activated.
    /// </summary>
    private void SetUpgradeBtn(int price, int userkeycnt)
    {
        if (price <= userkeycnt)
        {
            _IsUpgradeble = true;
            _PriceText.alpha = 1.0f;
            _UpgradeTxt.alpha = 1.0f;
            _UpgrageTex.spriteName = "btn_upgrade_able";
            _NoUpgradePopup.SetActive(false);
        }
        else
        {
            _IsUpgradeble = false;
            _PriceText.alpha = 0.3f;
            _UpgradeTxt.alpha = 0.3f;
            _UpgrageTex.spriteName = "btn_upgrade_unable";
            _NoUpgradePopup.SetActive(true);
        }
    }
    
    /// <summary>
    /// 팝업 닫기
    /// </summary>
    public void ClosePopup()
    {
        // Turns off the popup camera and clears the flag before destroying. DestroyImmediate
        // removes the object at once, so nothing may use this component after the call.
        _Camera.SetActive(false);
        _IsActiveGarageInfo = false;
        DestroyImmediate(this.gameObject);
    }
    /// <summary>
    /// 업그레이드
    /// </summary>
    public void SkillUpgrade()
    {
        // Checks the current skill's flag and price again. If the user has enough keys, it stores
        // the price with _IsSaved true in GameInfoManager's temporary key info. The key field
        // receives the price itself, not the remaining balance. Whether or not the keys sufficed,
        // control then goes to UpGradeSkillSaving, whose gate is _IsUpgradeble; only a set skill
        // flag returns before it.
        int price = 0;

        switch (_SkillType)
        {
            // NONE leaves price at zero and stores nothing, but still reaches UpGradeSkillSaving.
            case SKILLTYPE.NONE:
                break;
            case SKILLTYPE.BOOSTER:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsBooster)
                    return;

                price = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._value;
                if (MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney >= price)
                {
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._IsSaved = true;
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney = price;
                }
                else
                {
                }
                
                break;
            case SKILLTYPE.BUMPER:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsBumper)
                    return;

                price = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._value;
                if (MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney >= price)
                {
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._IsSaved = true;
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney = price;
                }
                else
                {
                }
                
                break;
            case SKILLTYPE.LUCKY:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsLucky)
                    return;

                price = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._value;
                if (MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney >= price)
                {
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._IsSaved = true;
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney = price;
                }
                else
                {
                }
                
                break;
            case SKILLTYPE.MAGNET:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet)
                    return;

                price = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._value;
                if (MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney >= price)
                {
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._IsSaved = true;
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney = price;
                }
                else
                {
                }
                
                break;
            case SKILLTYPE.SLOW:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsSlow)
                    return;

                price = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._value;
                if (MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney >= price)
                {
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._IsSaved = true;
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney = price;
                }
                else
                {
                }
                
                break;
            case SKILLTYPE.TIME:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsTime)
                    return;

                price = MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._value;
                if (MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney >= price)
                {
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._IsSaved = true;
                    MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney = price;
                }
                else
                {
                }
                
                break;
        }

        UpGradeSkillSaving();
    }
    public void UpGradeSkillSaving()
    {
        // Saving happens only when WarnningPopup returns true. The save must come before
        // ExitPopup, because ExitPopup destroys this object.
        if (!WarnningPopup())
            return;

        MonoSingleton<MainMenu>.instance.SavingUserSkillData(_SkillType);

        ExitPopup();
    }
    private bool WarnningPopup()
    {
        // Looks the Garage object up by name on each call. If it is missing, the result is false
        // and nothing is saved, with no message shown. If it is found and the user could not
        // afford the upgrade when Init ran, its GaragePage is asked to show its warning for this
        // skill.
        GameObject temp_scene = GameObject.Find("Garage");

        if(temp_scene != null)
        {
            if (_IsUpgradeble)
                return true;
            else
            {
                temp_scene.GetComponent<GaragePage>().WarnningPopup(false, _SkillType);
                return false;
            }
        }
        else
            return false;
    }
    private void GarageSetInfo()
    {
        // Refreshes all labels from current user data using the stored skill type, for example
        // after the level or key count changes.
        Init(_SkillType);
    }
    public void ExitPopup()
    {
        // Turns the three MainMenu lights back on, then destroys the popup at once. Unlike
        // ClosePopup, it leaves _Camera and _IsActiveGarageInfo as they are.
        MonoSingleton<MainMenu>.instance._StageLight.SetActive(true);
        MonoSingleton<MainMenu>.instance._InfiLight.SetActive(true);
        MonoSingleton<MainMenu>.instance._VSLight.SetActive(true);
        DestroyImmediate(this.gameObject);
    }

    /// <summary>
    /// Rate of each bounce phase: t reaches 1 after about 1/7 second of unscaled time.
    /// </summary>
    private float _speed = 7.0f;
    /// <summary>
    /// Target of the first bounce phase, 10 percent larger than normal on every axis, shared by all
    /// instances.
    /// </summary>
    static Vector3 _smallScale = new Vector3(1.1f, 1.1f, 1.1f);
}
