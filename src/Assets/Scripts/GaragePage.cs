/*
 * Runs the garage screen. When it is enabled, it fades in the page and the garage front, fills six
 * skill buttons from the user's lock flags and levels, and resets a sideways car carousel to the
 * first car. It also shows either the iPhone X layout or the normal layout of labels and buttons.
 * A skill click goes through SkillUpgrade, which shows a locked toast or opens an upgrade popup
 * and records the skill and its level. GarageSetInfoForUpgrade later redraws the buttons and
 * applies that recorded pair to the car as parts. The CarIndex property drives the carousel, and
 * car selection and the toy car purchase write to the shared user info and save it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GaragePage : CPage
{
    public UILabel _KeyText;
    public UILabel _KeyTextForX;
    /// <summary>
    /// Buttons whose colliders are switched as a group; SetBtnColliderActiveForSoon touches only
    /// the first six entries, so this list needs at least six.
    /// </summary>
    public List<BoxCollider> _BtnColliderList;
    public GameObject _GarageObj;
    public Renderer _GarageFrontRenderer;
    public GameObject _GarageCamera;
    public UILabel _NewSkillInfoTxt;
   
    /// <summary>
    /// Car name labels and their shadows come in a normal and a ForX copy; OnEnable indexes the
    /// ForX list with the normal list's loop counter, so each ForX list must be at least as long as
    /// its partner.
    /// </summary>
    public List<UILabel> _ListCarNames;
    public List<UILabel> _ListCarNamesShadow;
    public List<UILabel> _ListCarNamesForX;
    public List<UILabel> _ListCarNamesShadowForX;
    public List<GameObject> _ListInfoObj;
    public List<GameObject> _ListinfoObjForX;
    /// <summary>
    /// Car objects indexed by the user's current car number when recorded skill parts are applied
    /// after an upgrade.
    /// </summary>
    public List<GameObject> _ListTestrotationInCar;
    public GameObject _ShopBtn;
    public GameObject _ShopBtnForX;

    /// <summary>
    /// Index 0 is Booster and 1 is Slow; GarageSetInfo addresses these slots directly, so the list
    /// must hold two items.
    /// </summary>
    public List<SkillItem> _ActiveSkillObj = new List<SkillItem>();
    /// <summary>
    /// Index 0 is Time, 1 Bumper, 2 Magnet and 3 Lucky; GarageSetInfo addresses all four slots
    /// directly.
    /// </summary>
    public List<SkillItem> _PassiceSkillObj = new List<SkillItem>();

    /// <summary>
    /// Skill recorded by SkillUpgrade and consumed, then reset to NONE, by
    /// SetPosUpgradePartsForCarIndex_.
    /// </summary>
    public SKILLTYPE _ClickedType;
    /// <summary>
    /// Garage front material colour captured when the fade starts; only its RGB is reused, and
    /// alpha is driven by the fade loop.
    /// </summary>
    private Color _OriColor;
    public GameObject _ToastPopup;
    public UILabel _ToastTxt_1;
    public UILabel _ToastTxt_2;

    //----------------------꾸미기
    public int _CurLevel = -1;
    /// <summary>
    /// Cars handed to the car controller and given parts; indexed both by carousel position and by
    /// the user's current car number.
    /// </summary>
    public List<GameObject> _CarObjList;
    public List<UISprite> _CarSelectList;
    public GCarController _gCarController;
    /// <summary>
    /// Carousel position; change it only through CarIndex so the clamp, tweens and controller
    /// handoff run.
    /// </summary>
    private int _CarIndex = 0;
    /// <summary>
    /// Highest valid carousel index, not a count; SetCarnameInit overwrites it with the name list
    /// count minus one.
    /// </summary>
    public int _MaxCarNum = 1;
    public GameObject _NextCarBtn;
    public GameObject _PrevCarBtn;

    /// <summary>
    /// Name objects and car models slide in step during carousel moves; both lists are indexed by
    /// the same carousel position.
    /// </summary>
    public List<GameObject> _NameObjs;
    public List<GameObject> _CarObjs;

    public GameObject _ShowInfoObj;

    public GameObject _EffForToyCarBuy;
    public GameObject _ToyCarBtnObj;

    /// <summary>
    /// Fills the skill buttons once at load; OnEnable fills them again on every opening.
    /// </summary>
    void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        // Tells the back-key handler that the garage is the active screen.
        MonoSingleton<AndroidEscape>.instance.CState = CurrentState.GARAGE;
        if(MonoSingleton<GameInfoManager>.instance._IsIPhoneX)
        {
            // On iPhone X the camera moves to a fixed local position; on other devices it keeps
            // its scene position.
            _GarageCamera.transform.localPosition = new Vector3(0.0f, 1003.282f, -9.582f);
        }
        else
        {

        }
        _GarageCamera.SetActive(true);
        // The page fade and the garage-front fade run at the same time as separate coroutines.
        StartCoroutine(StartPageEvent());
        StartCoroutine(GarageSetactive());

        // Set here and again inside GarageSetInfo just below.
        _KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";
        _KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";

        GarageSetInfo();

        //--------정비소 -> 꾸미기
       
        SetCarnameInit();
        InitSelectCarBtn();

        MonoSingleton<GameDataManager>.instance.SetTextLanguageForNoTranslate(_NewSkillInfoTxt, 735);
        
        // Car name texts use consecutive text ids starting at 736, so label i shows text 736 + i,
        // for example label 1 shows 737.
        for(int i = 0; i < _ListCarNames.Count; i++)
        {
            int id = 736 + i;
            MonoSingleton<GameDataManager>.instance.SetTextLanguageForNoTranslate(_ListCarNames[i], id);
            MonoSingleton<GameDataManager>.instance.SetTextLanguageForNoTranslate(_ListCarNamesForX[i], id);
        }

        for(int i = 0; i < _ListCarNamesShadow.Count; i++)
        {
            int id = 736 + i;
            MonoSingleton<GameDataManager>.instance.SetTextLanguageForNoTranslate(_ListCarNamesShadow[i], id);
            MonoSingleton<GameDataManager>.instance.SetTextLanguageForNoTranslate(_ListCarNamesShadowForX[i], id);
        }

        // Exactly one of the two shop buttons is shown, chosen by the iPhone X flag.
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

        // The info object sets follow the same rule: the ForX set is shown only on iPhone X and
        // the normal set everywhere else.
        if (MonoSingleton<GameInfoManager>.instance._IsIPhoneX)
        {
            for (int i = 0; i < _ListInfoObj.Count; i++)
            {
                _ListInfoObj[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < _ListinfoObjForX.Count; i++)
            {
                _ListinfoObjForX[i].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < _ListInfoObj.Count; i++)
            {
                _ListInfoObj[i].gameObject.SetActive(true);
            }

            for (int i = 0; i < _ListinfoObjForX.Count; i++)
            {
                _ListinfoObjForX[i].gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        // The camera is null-checked here, which keeps disable from failing during scene teardown
        // if the camera object is already gone.
        if (_GarageCamera != null)
        {
            _GarageCamera.SetActive(false);
        }

        // Clears the main menu's flag that the garage is open.
        MonoSingleton<MainMenu>.instance._IsOnGarage = false;
    }

    void Init()
    {
        GarageSetInfo();
    }

    public void SetBtnColliderActive(bool isval)
    {
        for (int i = 0; i < _BtnColliderList.Count; i++)
        {
            _BtnColliderList[i].enabled = isval;
        }
    }

    //--------------정비소 -> 꾸미기
    public void SetBtnColliderActiveForSoon(bool isval)
    {
        for(int i = 0; i < 6; i++)
        {
            _BtnColliderList[i].enabled = isval;
        }
    }

    IEnumerator GarageSetactive()
    {
        // The garage front starts fully opaque and then fades out, revealing the garage behind it.
        _GarageObj.SetActive(true);

        // Reading the material property gives the renderer's own material instance, so the fade
        // changes only this renderer.
        _OriColor = new Color(_GarageFrontRenderer.material.color.r, _GarageFrontRenderer.material.color.g, _GarageFrontRenderer.material.color.b, _GarageFrontRenderer.material.color.a);

        _GarageFrontRenderer.material.color = new Color(_OriColor.r, _OriColor.g, _OriColor.b, 1.0f);

        // Holds full opacity for 0.05 s before the fade begins.
        yield return new WaitForSeconds(0.05f);

        Vector4 _temp_v4 = new Vector4(_OriColor.r, _OriColor.g, _OriColor.b, 1.0f);

        while (true)
        {
            // Alpha falls about 1.7 per second, so the front is transparent after roughly 0.6 s (1
            // / 1.7); the loop ends on the first frame alpha reaches zero or below.
            _temp_v4.w -= Time.smoothDeltaTime * 1.7f;
            // The Vector4 converts implicitly to a Color, with w becoming alpha.
            _GarageFrontRenderer.material.color = _temp_v4;
            if (_temp_v4.w <= 0.0f)
            {
                break;
            }
            else if (_temp_v4.w <= 0.95f)
            {
                
            }
            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Fades the page background from opaque to clear at 1.5 per second, about 0.67 s.
    /// </summary>
    protected override IEnumerator StartPageEvent()
    {
        _BackGround.alpha = 1.0f;

        while (true)
        {
            _BackGround.alpha -= Time.smoothDeltaTime * 1.5f;
            if (_BackGround.alpha <= 0.0f)
            {
                break;
            }
            else if (_BackGround.alpha <= 0.95f)
            {
                
            }
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Fades the background in at 2.0 per second (about 0.5 s), then hides the garage and tells the
    /// main menu this page has ended.
    /// </summary>
    protected override IEnumerator EndPageEvent()
    {
        _BackGround.alpha = 0.0f;

        while (true)
        {
            _BackGround.alpha += Time.smoothDeltaTime * 2.0f;
            if (_BackGround.alpha >= 1.0f)
            {
                // The garage object is hidden only once the background is fully opaque, so the
                // switch is not visible.
                _GarageObj.SetActive(false);
                MonoSingleton<MainMenu>.instance.EndPage(gameObject);
                break;
            }
            else if (_BackGround.alpha >= 0.7f)
            {

            }
            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Same as the overload above but twice as fast (4.0 per second, about 0.25 s), and it then
    /// activates the given object as the next screen.
    /// </summary>
    protected override IEnumerator EndPageEvent(GameObject obj)
    {
        _BackGround.alpha = 0.0f;

        while (true)
        {
            _BackGround.alpha += Time.smoothDeltaTime * 4.0f;
            if (_BackGround.alpha >= 1.0f)
            {
                _GarageObj.SetActive(false);
                MonoSingleton<MainMenu>.instance.EndPage(gameObject);
                // Runs after EndPage, so the next object is turned on after the main menu has
                // processed the end of this page.
                obj.SetActive(true);
                break;
            }
            else if (_BackGround.alpha >= 0.7f)
            {

            }
            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Redraws all six skill buttons from the user data: a true lock flag shows the cover and hides
    /// the unlocked marker, and a false flag does the reverse.
    /// </summary>
    void GarageSetInfo()
    {
        _ActiveSkillObj[0]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsBooster);
        _ActiveSkillObj[1]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsSlow);
        _PassiceSkillObj[0]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsTime);
        _PassiceSkillObj[1]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsBumper);
        _PassiceSkillObj[2]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet);
        _PassiceSkillObj[3]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsLucky);

        _ActiveSkillObj[0]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsBooster);
        _ActiveSkillObj[1]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsSlow);
        _PassiceSkillObj[0]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsTime);
        _PassiceSkillObj[1]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsBumper);
        _PassiceSkillObj[2]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet);
        _PassiceSkillObj[3]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsLucky);
        //              레벨,            이름,                                                    가격,                                          아이콘,                                                                                                  최대레벨
        _ActiveSkillObj[0].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(100), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._value, "Active_1", MonoSingleton<GameDataManager>.instance._BoosterSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._Ulevel);
        _ActiveSkillObj[1].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(105), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._value, "Active_2", MonoSingleton<GameDataManager>.instance._SlowSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._Ulevel);
        _PassiceSkillObj[0].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(120), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._value, "Passive_1", MonoSingleton<GameDataManager>.instance._TimeSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._Ulevel);
        _PassiceSkillObj[1].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(115), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._value, "Passive_2", MonoSingleton<GameDataManager>.instance._BumperSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._Ulevel);
        _PassiceSkillObj[2].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(125), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._value, "Passive_3", MonoSingleton<GameDataManager>.instance._MagnetSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._Ulevel);
        _PassiceSkillObj[3].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(110), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._value, "Passive_4", MonoSingleton<GameDataManager>.instance._LuckySkillData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._Ulevel);

        // Refreshes the key balance labels after the buttons.
        _KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";
        _KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";
    }

    /// <summary>
    /// Updates only the two key balance labels, leaving the skill buttons as they are.
    /// </summary>
    void ResetUserkeyInfo()
    {
        _KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";
        _KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";
    }

    /// <summary>
    /// Same redraw as GarageSetInfo, then starts the coroutine that applies the skill and level
    /// recorded by SkillUpgrade to the current car.
    /// </summary>
    void GarageSetInfoForUpgrade()
    {
        _ActiveSkillObj[0]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsBooster);
        _ActiveSkillObj[1]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsSlow);
        _PassiceSkillObj[0]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsTime);
        _PassiceSkillObj[1]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsBumper);
        _PassiceSkillObj[2]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet);
        _PassiceSkillObj[3]._CoverObj.SetActive(MonoSingleton<UserDataManager>.instance._UserInfo._IsLucky);

        _ActiveSkillObj[0]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsBooster);
        _ActiveSkillObj[1]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsSlow);
        _PassiceSkillObj[0]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsTime);
        _PassiceSkillObj[1]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsBumper);
        _PassiceSkillObj[2]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet);
        _PassiceSkillObj[3]._NoLockObj.SetActive(!MonoSingleton<UserDataManager>.instance._UserInfo._IsLucky);

        _ActiveSkillObj[0].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(100), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._value, "Active_1", MonoSingleton<GameDataManager>.instance._BoosterSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel]._Ulevel);
        _ActiveSkillObj[1].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(105), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._value, "Active_2", MonoSingleton<GameDataManager>.instance._SlowSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel]._Ulevel);
        _PassiceSkillObj[0].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(120), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._value, "Passive_1", MonoSingleton<GameDataManager>.instance._TimeSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel]._Ulevel);
        _PassiceSkillObj[1].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(115), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._value, "Passive_2", MonoSingleton<GameDataManager>.instance._BumperSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel]._Ulevel);
        _PassiceSkillObj[2].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(125), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._value, "Passive_3", MonoSingleton<GameDataManager>.instance._MagnetSkillData[MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel]._Ulevel);
        _PassiceSkillObj[3].SetBtnInfo(MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel, MonoSingleton<GameDataManager>.instance.GetTextLanguage(110), MonoSingleton<GameDataManager>.instance._SkillPriceData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._value, "Passive_4", MonoSingleton<GameDataManager>.instance._LuckySkillData[MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel]._Ulevel);

        _KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";
        _KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";

        // Must run after SkillUpgrade has set _ClickedType and _CurLevel, because the coroutine
        // consumes and then clears them.
        StartCoroutine(SetPosUpgradePartsForCarIndex_());
    }

    //--------------정비소 -> 꾸미기---
    IEnumerator SetPosUpgradePartsForCarIndex_()
    {
        // If the carousel is not showing the user's current car, it moves one position toward it
        // and waits 0.5 s. That wait outlasts the 0.1 s slide and the 0.1 s delayed name entry
        // before parts are applied.
        if (CarIndex != MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum)
        {
            if (CarIndex > MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum)
            {
                PrevCarBtn();
            }
            else if (CarIndex < MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum)
            {
                NextCarBtn();
            }

            yield return new WaitForSeconds(0.5f);

            // Looks up the car to modify by the user's current car number, not the carousel index.
            GameObject _temp_obj = _ListTestrotationInCar[MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum];
            if (_temp_obj != null)
            {
                _temp_obj.GetComponent<Testrotation>().SetCostomParts(_ClickedType, _CurLevel);
                // Clearing the pair after use means a later call without a new click passes NONE
                // and -1.
                _ClickedType = SKILLTYPE.NONE;
                _CurLevel = -1;
            }
        }
        else
        {
            // Carousel already on the current car, so the parts are applied at once with no wait.
            GameObject _temp_obj = _ListTestrotationInCar[MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum];
            if (_temp_obj != null)
            {
                _temp_obj.GetComponent<Testrotation>().SetCostomParts(_ClickedType, _CurLevel);
                _ClickedType = SKILLTYPE.NONE;
                _CurLevel = -1;
            }
        }
    }

    /// <summary>
    /// Entry point for a skill button: the type is read from the SkillBtn component on the clicked
    /// object.
    /// </summary>
    public void SkillUpgrade(GameObject obj)
    {
        SKILLTYPE _type = obj.GetComponent<SkillBtn>()._type;

        switch(_type)
        {
            case SKILLTYPE.NONE:
                break;
            case SKILLTYPE.BOOSTER:
                // A true flag means the skill is still locked; the toast shows the stage that
                // unlocks it, and no popup opens.
                if(MonoSingleton<UserDataManager>.instance._UserInfo._IsBooster == true)
                {
                    WarnningPopup(true, _type);
                    return;
                }
                break;
            case SKILLTYPE.BUMPER:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsBumper == true)
                {
                    WarnningPopup(true, _type);
                    return;
                }
                break;
            case SKILLTYPE.LUCKY:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsLucky == true)
                {
                    WarnningPopup(true, _type);
                    return;
                }
                break;
            case SKILLTYPE.MAGNET:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet == true)
                {
                    WarnningPopup(true, _type);
                    return;
                }
                break;
            case SKILLTYPE.SLOW:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsSlow == true)
                {
                    WarnningPopup(true, _type);
                    return;
                }
                break;
            case SKILLTYPE.TIME:
                if (MonoSingleton<UserDataManager>.instance._UserInfo._IsTime == true)
                {
                    WarnningPopup(true, _type);
                    return;
                }
                break;
                
        }

        // Loads the popup prefab from Resources on every click and creates a new instance each
        // time.
        GameObject garagePopupRes = Resources.Load("Prefabs/UI/GaragePopup") as GameObject;
        GameObject garagePopupobj = GameObject.Instantiate(garagePopupRes);

        garagePopupobj.GetComponent<GaragePopup>().Init(obj.GetComponent<SkillBtn>()._type);

        // Records the type and the level before the upgrade, so that GarageSetInfoForUpgrade can
        // later apply them as car parts.
        _ClickedType = _type;

        switch(_type)
        {
            case SKILLTYPE.NONE:
                break;
            case SKILLTYPE.BOOSTER:
                _CurLevel = MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel;            
                break;
            case SKILLTYPE.BUMPER:
                _CurLevel = MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel;
                break;
            case SKILLTYPE.LUCKY:
                _CurLevel = MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel;
                break;
            case SKILLTYPE.MAGNET:
                _CurLevel = MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel;
                break;
            case SKILLTYPE.SLOW:
                _CurLevel = MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel;
                break;
            case SKILLTYPE.TIME:
                _CurLevel = MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel;
                break;
        }
    }

    void Update()
    {
        // Pressing L opens the upgrade popup for Booster without the lock check SkillUpgrade
        // makes.
        if(Input.GetKeyDown(KeyCode.L))
        {
            GameObject garagePopupRes = Resources.Load("Prefabs/UI/GaragePopup") as GameObject;
            GameObject garagePopupobj = GameObject.Instantiate(garagePopupRes);

            garagePopupobj.GetComponent<GaragePopup>().Init(SKILLTYPE.BOOSTER);
        }
    }

    /// <summary>
    /// Hands the skill upgrade to the network manager; this page's buttons are not redrawn here.
    /// </summary>
    public void UpGradeSkill(SKILLTYPE type)
    {
        MonoSingleton<NetworkManager>.instance.RenewalUserDataForSkill(type, false);
    }

    void RefreshPage()
    {
        GarageSetInfo();
    }

    /// <summary>
    /// Shows a toast. When IsLock is true, text 716 is formatted with the stage that unlocks the
    /// skill; otherwise text 715 is shown unchanged.
    /// </summary>
    public void WarnningPopup(bool IsLock, SKILLTYPE type)
    {
        if(IsLock == true)
        {
            int _unlockStage = 0;

            // For example, MAGNET formats the text with 10 and TIME with 15; any type not listed
            // here, such as NONE, formats with 0.
            switch (type)
            {
                case SKILLTYPE.TIME:
                    _unlockStage = 15;
                    break;
                case SKILLTYPE.BUMPER:
                    _unlockStage = 25;
                    break;
                case SKILLTYPE.LUCKY:
                    _unlockStage = 20;
                    break;
                case SKILLTYPE.MAGNET:
                    _unlockStage = 10;
                    break;
                case SKILLTYPE.BOOSTER:
                case SKILLTYPE.SLOW:
                case SKILLTYPE.BOOSTER_SLOW:
                    _unlockStage = 4;
                    break;
            }

            string _tempStr = string.Format(MonoSingleton<GameDataManager>.instance.GetTextLanguage(716), _unlockStage.ToString());

            MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_1, _tempStr);
            MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_2, _tempStr);
        }
        else
        {
            MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_1, 715);
            MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_2, 715);
        }

        // Sets the toast delay before it is (re)shown.
        _ToastPopup.GetComponent<ToastPopup>()._Delay = 0.85f;
        // If the toast is already visible, turning it off and on again runs its disable and enable
        // callbacks, so a second warning restarts it instead of being ignored.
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

    /// <summary>
    /// Destroys the main menu's RT first, then returns to whichever page opened the garage. For any
    /// other previous page, only the destroy step happens.
    /// </summary>
    public void OnBackPage()
    {
        MonoSingleton<MainMenu>.instance.OnDestroyRT();
        switch (MonoSingleton<MainMenu>.instance._prePage)
        {
            case PAGE.P_LOBBY:
                MonoSingleton<MainMenu>.instance.ChangeLobbyPage();
                break;
            case PAGE.P_INFINITE:
                MonoSingleton<MainMenu>.instance.ChangeInfinitePage();
                break;
            case PAGE.P_VS:
                MonoSingleton<MainMenu>.instance.ChangeVSPage();
                break;
        }
    }

    //----------------------꾸미기
    public int CarIndex
    {
        // Reading the index has no side effects.
        get
        {
            return _CarIndex;
        }
        set
        {
            // Clamps to the range 0 to _MaxCarNum inclusive, for example -1 becomes 0 and, with
            // _MaxCarNum 1, 2 becomes 1.
            if (value < 0)
            {
                value = 0;
            }
            if (value >= _MaxCarNum)
            {
                value = _MaxCarNum;
            }

            // Slides are played only when the clamped value differs from the current index. A
            // larger index moves items left and brings the next one in from the right, and a
            // smaller one does the opposite.
            if(_CarIndex != value)
            {
                if(value > _CarIndex)
                {
                    ShowNameMoving(_CarIndex, value, true);
                    ShowCarMoving(_CarIndex, value, true);
                }
                else
                {
                    ShowNameMoving(_CarIndex, value, false);
                    ShowCarMoving(_CarIndex, value, false);
                }
            }

            _CarIndex = value;

            // Runs even when the index did not change, so pressing Next on the last car still
            // hands that same car to the controller again.
            _gCarController.SetCarController(_CarObjList[_CarIndex].GetComponent<Testrotation>());
        }
    }

    public void SetCarnameInit()
    {
        // Runs before _MaxCarNum is recalculated, so on the first call the clamp uses the field's
        // current value.
        CarIndex = 0;
        // With three name objects, the valid indices become 0 to 2.
        _MaxCarNum = _NameObjs.Count - 1;

        // Lays out the carousel: car 0 at the centre, and every other car and its name off to the
        // right. _CarObjs must be at least as long as _NameObjs, and name 0 is not moved here.
        for (int i = 0; i < _NameObjs.Count; i++)
        {
            if (i == 0)
            {
                _CarObjs[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            }
            else
            {
                _NameObjs[i].transform.localPosition = new Vector3(800.0f, 100.0f, 0.0f);
                _CarObjs[i].transform.localPosition = new Vector3(7.0f, 0.0f, 0.0f);
            }
        }

        ReflashCarBtn();
    }

    /// <summary>
    /// Moves the carousel one step toward the user's current car, without waiting and without
    /// applying parts.
    /// </summary>
    public void SetPosUpgradePartsForCarIndex()
    {
        if (CarIndex == MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum)
        {
            return;
        }

        if (CarIndex > MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum)
        {
            PrevCarBtn();
        }
        else if (CarIndex < MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum)
        {
            NextCarBtn();
        }
    }

    /// <summary>
    /// Goes through the CarIndex setter, so clamping and slide tweens apply; at the last car the
    /// index stays put.
    /// </summary>
    public void NextCarBtn()
    {
        CarIndex++;
        ReflashCarBtn();
    }

    public void PrevCarBtn()
    {
        CarIndex--;
        ReflashCarBtn();
    }

    /// <summary>
    /// Shows only the arrows that lead somewhere. On the last car it also turns off the first six
    /// button colliders, which the first line turns back on for every other car.
    /// </summary>
    public void ReflashCarBtn()
    {
        SetBtnColliderActiveForSoon(true);

        // When there is a single car (_MaxCarNum 0), this branch wins, so the Next arrow stays
        // visible there.
        if (_CarIndex == 0)
        {
            _PrevCarBtn.SetActive(false);
            _NextCarBtn.SetActive(true);
        }
        else if(_CarIndex == _MaxCarNum)
        {
            _PrevCarBtn.SetActive(true);
            _NextCarBtn.SetActive(false);
            SetBtnColliderActiveForSoon(false);
        }
        else
        {
            _PrevCarBtn.SetActive(true);
            _NextCarBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Slides name labels along x = ±800 at y = 100 for 0.1 s; the incoming name is delayed 0.1 s,
    /// so it enters after the outgoing one has left.
    /// </summary>
    public void ShowNameMoving(int curindex, int nextindex, bool dir)
    {
        float _totallen = 0.1f;
        float _delaytime = 0.1f;

        Vector3 _micusPos = new Vector3(-800.0f, 100.0f, 0.0f);
        Vector3 _plusPos = new Vector3(800.0f, 100.0f, 0.0f);

        if(dir == true)
        {
            //현재꺼 왼쪽으로

            TweenPosition _curTweenPos = _NameObjs[curindex].GetComponent<TweenPosition>();
            _curTweenPos.from = new Vector3(0.0f, 100.0f, 0.0f);
            _curTweenPos.to = _micusPos;
            _curTweenPos.delay = 0.0f;
            _curTweenPos.duration = _totallen;
            // ResetToBeginning snaps the tween to its new 'from' value before playing, so a
            // repeated move always starts from the set positions.
            _curTweenPos.ResetToBeginning();

            //넥스트꺼 오른쪽에서 들어옴
            TweenPosition _nextTweenPos = _NameObjs[nextindex].GetComponent<TweenPosition>();
            _nextTweenPos.from = _plusPos;
            _nextTweenPos.to = new Vector3(0.0f, 100.0f, 0.0f);
            _nextTweenPos.delay = _delaytime;
            _nextTweenPos.duration = _totallen;
            _nextTweenPos.ResetToBeginning();

            _curTweenPos.PlayForward();
            _nextTweenPos.PlayForward();
        }
        else
        {
            //현재꺼로 오른쪽으로

            TweenPosition _curTweenPos = _NameObjs[curindex].GetComponent<TweenPosition>();
            _curTweenPos.from = new Vector3(0.0f, 100.0f, 0.0f);
            _curTweenPos.to = _plusPos;
            _curTweenPos.delay = 0.0f;
            _curTweenPos.duration = _totallen;
            _curTweenPos.ResetToBeginning();

            //넥스트꺼 왼쪽에서 들어옴
            TweenPosition _nextTweenPos = _NameObjs[nextindex].GetComponent<TweenPosition>();
            _nextTweenPos.from = _micusPos;
            _nextTweenPos.to = new Vector3(0.0f, 100.0f, 0.0f);
            _nextTweenPos.delay = _delaytime;
            _nextTweenPos.duration = _totallen;
            _nextTweenPos.ResetToBeginning();

            _curTweenPos.PlayForward();
            _nextTweenPos.PlayForward();
        }
    }

    /// <summary>
    /// Same slide as the names but for car models along x = ±7 with no delay, so the outgoing and
    /// incoming cars move at the same time.
    /// </summary>
    public void ShowCarMoving(int curindex, int nextindex, bool dir)
    {
        float _totallen = 0.1f;

        Vector3 _micusPos = new Vector3(-7.0f, 0.0f, 0.0f);
        Vector3 _plusPos = new Vector3(7.0f, 0.0f, 0.0f);

        if (dir == true)
        {
            //현재꺼 왼쪽으로

            TweenPosition _curTweenPos = _CarObjs[curindex].GetComponent<TweenPosition>();
            _curTweenPos.from = new Vector3(0.0f, 0.0f, 0.0f);
            _curTweenPos.to = _micusPos;
            _curTweenPos.delay = 0.0f;
            _curTweenPos.duration = _totallen;
            _curTweenPos.ResetToBeginning();

            //넥스트꺼 오른쪽에서 들어옴
            TweenPosition _nextTweenPos = _CarObjs[nextindex].GetComponent<TweenPosition>();
            _nextTweenPos.from = _plusPos;
            _nextTweenPos.to = new Vector3(0.0f, 0.0f, 0.0f);
            _nextTweenPos.delay = 0.0f;
            _nextTweenPos.duration = _totallen;
            _nextTweenPos.ResetToBeginning();

            _curTweenPos.PlayForward();
            _nextTweenPos.PlayForward();
        }
        else
        {
            //현재꺼로 오른쪽으로

            TweenPosition _curTweenPos = _CarObjs[curindex].GetComponent<TweenPosition>();
            _curTweenPos.from = new Vector3(0.0f, 0.0f, 0.0f);
            _curTweenPos.to = _plusPos;
            _curTweenPos.delay = 0.0f;
            _curTweenPos.duration = _totallen;
            _curTweenPos.ResetToBeginning();

            //넥스트꺼 왼쪽에서 들어옴
            TweenPosition _nextTweenPos = _CarObjs[nextindex].GetComponent<TweenPosition>();
            _nextTweenPos.from = _micusPos;
            _nextTweenPos.to = new Vector3(0.0f, 0.0f, 0.0f);
            _nextTweenPos.delay = 0.0f;
            _nextTweenPos.duration = _totallen;
            _nextTweenPos.ResetToBeginning();

            _curTweenPos.PlayForward();
            _nextTweenPos.PlayForward();
        }
    }

    /// <summary>
    /// Sets the car check sprites, the toy car's lock state and the buy button from the purchase
    /// flag, then puts custom parts on the user's current car.
    /// </summary>
    public void InitSelectCarBtn()
    {
        for(int i = 0; i < _CarSelectList.Count; i++)
        {
            _CarSelectList[i].spriteName = "car_check_off";
        }

        // Not bought: the basic car is marked and the toy car is locked, shown smaller (0.4) with
        // its light off, and its buy button is visible.
        if(MonoSingleton<UserDataManager>.instance._UserInfo._IsBuyToyCar == false)
        {
            _CarSelectList[(int)CarNum.BASIC_CAR].spriteName = "car_check_on";
            _CarSelectList[(int)CarNum.TOY_CAR].spriteName = "car_check_lock";
            _CarSelectList[(int)CarNum.TOY_CAR].gameObject.GetComponent<BoxCollider>().enabled = false;

            _CarObjList[(int)CarNum.TOY_CAR].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            _CarObjList[(int)CarNum.TOY_CAR].GetComponent<Testrotation>()._IsLightOn = false;
            _ToyCarBtnObj.SetActive(true);
        }
        else
        {
            _CarSelectList[(int)CarNum.TOY_CAR].gameObject.GetComponent<BoxCollider>().enabled = true;

            _CarObjList[(int)CarNum.TOY_CAR].transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            _CarObjList[(int)CarNum.TOY_CAR].GetComponent<Testrotation>()._IsLightOn = true;
            _ToyCarBtnObj.SetActive(false);

            // Bought: the toy car is at 0.55 scale with its light on, and the check mark follows
            // the saved current car.
            _CarSelectList[MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum].spriteName = "car_check_on";
        }

        _CarObjList[MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum].GetComponent<Testrotation>().SetCostomParts();
    }

    /// <summary>
    /// Makes the car shown in the carousel the user's car and saves it; nothing happens if it
    /// already is.
    /// </summary>
    public void SelectMyCarBtn()
    {
        if(MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum == _CarIndex)
        {
            return;
        }

        for (int i = 0; i < _CarSelectList.Count; i++)
        {
            _CarSelectList[i].spriteName = "car_check_off";
        }

        _CarSelectList[_CarIndex].spriteName = "car_check_on";

        MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum = _CarIndex;
        // The new current car is written to the shared user info and then saved through the local
        // database.
        MonoSingleton<LocalDatabase>.instance.SetUserData();

        // The chosen car gets its selection parts set and every other car has its custom parts
        // removed.
        for (int i = 0; i < _CarObjList.Count; i++)
        {
            if (i == _CarIndex)
            {
                _CarObjList[i].GetComponent<Testrotation>().SelectCarPartsSet();
            }
            else
            {
                _CarObjList[i].GetComponent<Testrotation>().UnsetCostomParts();
            }
        }
    }

    /// <summary>
    /// Toggles the skill info panel.
    /// </summary>
    public void ShowSkillInfo()
    {
        if (_ShowInfoObj.activeSelf)
        {
            _ShowInfoObj.SetActive(false);
        }
        else
        {
            _ShowInfoObj.SetActive(true);
        }
    }

    public void OffSkillInfo()
    {
        _ShowInfoObj.SetActive(false);
    }

    /// <summary>
    /// Only opens the new car popup; no purchase happens here.
    /// </summary>
    public void BuyCarReady()
    {
        GameObject newCarPopupRes = Resources.Load("Prefabs/UI/NewCarPPopup") as GameObject;
        GameObject newCarPopupObj = GameObject.Instantiate(newCarPopupRes);
    }
    /// <summary>
    /// A true beshort shows the text-715 toast and nothing else. Otherwise the toy car is bought:
    /// 50000 keys are subtracted, the purchase flag is set and saved, and the labels, sprites,
    /// light, scale tween, effect and sound are updated. This method does not compare the balance
    /// with 50000 itself.
    /// </summary>
    public void BuyCar(bool beshort)
    {
        if(beshort)
        {
            WarnningPopup(false, SKILLTYPE.NONE);
        }
        else
        {
            _ToyCarBtnObj.SetActive(false);

            MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney -= 50000;
            MonoSingleton<UserDataManager>.instance._UserInfo._IsBuyToyCar = true;
            MonoSingleton<LocalDatabase>.instance.SetUserData();

            _KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";
            _KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney + "";

            for (int i = 0; i < _CarSelectList.Count; i++)
            {
                _CarSelectList[i].spriteName = "car_check_off";
            }

            _CarSelectList[(int)CarNum.TOY_CAR].gameObject.GetComponent<BoxCollider>().enabled = true;

            _CarObjList[(int)CarNum.TOY_CAR].GetComponent<Testrotation>()._IsLightOn = true;

            // Enabling the TweenScale component starts its scale animation on the toy car.
            _CarObjList[(int)CarNum.TOY_CAR].GetComponent<TweenScale>().enabled = true;

            _EffForToyCarBuy.SetActive(true);

            MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_PARTS_TADA);

            // After all sprites were reset to off, only the user's saved current car is marked,
            // which stays as before because the purchase does not change the current car.
            _CarSelectList[MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum].spriteName = "car_check_on";
        }
    }
}
