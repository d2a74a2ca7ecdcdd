/*
 * Turns NGUI press and click events on a button into a SendMessage call on a target object.
 * OnPress claims the global GameInfoManager._IsBtnClick flag so only one button acts at a time. It
 * then starts AniDown, which holds the pressed scale while the press lasts and chains into AniUp,
 * which springs back to 1x. The message goes out from OnClick for CLICK, from OnPress for PRESS or
 * REALSE, or at the end of AniUp when both _isDelay and _isScaleAni are set. Each send plays the
 * button sound and looks up _target by _targetName if it is unset. It passes _GameObjectArg when
 * present, else _param.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(BoxCollider))]
public class UIButtonClick : MonoBehaviour
{
    /// <summary>
    /// CLICK sends from OnClick, REALSE sends when the press is released, and PRESS sends when the
    /// press starts.
    /// </summary>
    public enum CLICK_KIND
    {
        CLICK = 0,
        REALSE = 1,
        PRESS = 2,
    }


    public bool _isMute = false;

    // 이동 딜레이
    public bool _isDelay = false;

	public bool _isScaleAni = true;

    // 커지거나 작아지는 게 반전되는지 여부
    public bool _isInverter = true;

    /// <summary>
    /// When true, AniDown and AniUp also switch _UpAndDownObj's CheckAnimation on and off.
    /// </summary>
    public bool _isUpAndDown = false;

    // 활성화 여부( 비활성화되어있을 때는 이벤트를 안 넘긴다. )
    private bool _isActive = true;

    // 버튼 누르고 있는 것 처리
    private bool _isPress = false;

    /// <summary>
    /// True only on the button that claimed the global click flag for the current press. OnClick
    /// and the REALSE send both require it.
    /// </summary>
    private bool _IsMyBtnPress = false;

    // 스케일 processing
    private float _speed = 7.0f;
    private Transform _transform;
    private Vector3 _originalScale;
    private Vector3 _startScale;
    private IEnumerator _scaleAni;
    /// <summary>
    /// Rest size that AniUp ends on. It is always 1x, not _originalScale.
    /// </summary>
    private static Vector3 _upScale = new Vector3(1f, 1f, 1f);
    private static Vector3 _downScale = new Vector3(0.8f, 0.8f, 1f);
    private static Vector3 _bigScale = new Vector3(1.2f, 1.2f, 1.2f);
    private static Vector3 _smallScale = new Vector3(1.1f, 1.1f, 1.1f);

    /// <summary>
    /// When _isInverter is also true, this picks the 1.1x _smallScale target instead of the 1.2x
    /// _bigScale.
    /// </summary>
    public bool _ChangeBSTS = false;
	public GameObject _UpAndDownObj;

    // 이벤트 넘길 오브젝트
    public GameObject _target;
    public string _functionName;
    public GameObject _GameObjectArg = null;

    //! 이벤트를 넘길 매니저가 있는 씬의 오브젝트 찾을 때 
    public string _targetName;
    public string _param;

    public UISprite _ButtonTex;
    private int _PreDepth;
    /// <summary>
    /// Sprite depth used while the button is pressed. AniUp restores the depth that Awake recorded.
    /// </summary>
    public int _ClickDepth;

    // 인벤토리 drag
    private bool _IsDraging;


    public CLICK_KIND _kind;


    void Awake()
    {
        if (null != _ButtonTex)
        {
            _PreDepth = _ButtonTex.depth;
        }
        this.gameObject.GetComponent<BoxCollider>().isTrigger = true;
        // Awake runs before OnEnable, so _transform and _originalScale are ready when OnEnable
        // resets the scale.
        _transform = this.transform;
        _originalScale = _transform.localScale;
    }

    void Start()
    {
        if (null == _target)
        {
            // If the lookup fails here, every later send repeats it while _target is still null,
            // so a target that appears later is still found.
            _target = GameObject.Find(_targetName);
        }
    }

    void OnEnable()
    {
        _transform.localScale = _originalScale;
    }

    IEnumerator AniDown()
    {
        if (null != _ButtonTex)
        {
            _ButtonTex.depth = _ClickDepth;
        }


        float fs = 0f;
        _startScale = _transform.localScale;
        // Local copy of the press state. For CLICK and REALSE it is refreshed each frame, so the
        // pressed pose holds until release. For PRESS it is cleared after the first frame, so only
        // the fixed duration runs.
        bool isPress = _isPress;

		if(_isUpAndDown == true)
		{
			DownAnimation();
		}

        while ((fs < 1f) || (isPress == true))
        {
            // Unscaled time keeps the animation moving when Time.timeScale is 0. With _speed 7, fs
            // reaches 1 after about 0.14 s, roughly 9 frames at 60 fps.
            fs += Time.unscaledDeltaTime * _speed;
            if (_ChangeBSTS == true)
            {
                _transform.localScale = NGUIMath.SpringLerp(_startScale, (_isInverter == true) ? _smallScale : _downScale, 8, fs);
            }
            else
            {
                // With _isInverter the button grows to 1.2x; otherwise it shrinks to 0.8 in x and
                // y.
                _transform.localScale = NGUIMath.SpringLerp(_startScale, (_isInverter == true) ? _bigScale : _downScale, 8, fs);
            }

            switch (_kind)
            {
                case CLICK_KIND.REALSE:
                case CLICK_KIND.CLICK:
                    isPress = _isPress;
                    break;
                case CLICK_KIND.PRESS:
                    isPress = false;
                    break;
            }
            yield return null;
        }

        _scaleAni = AniUp();
        // Keeping the running phase in _scaleAni lets OnPress stop whichever phase is active
        // before it starts a new AniDown.
        StartCoroutine(_scaleAni);
    }

	public void DownAnimation()
	{
		_UpAndDownObj.GetComponent<CheckAnimation>().SetActiveTrue();
	}

	public void Upanimation()
	{
		_UpAndDownObj.GetComponent<CheckAnimation>().SetActiveFalse();
	}

    IEnumerator AniUp()
    {
        if (null != _ButtonTex)
        {
            _ButtonTex.depth = _PreDepth;
        }


        float fs = 0f;
        _startScale = _transform.localScale;

        
		if(_isUpAndDown == true)
		{
			Upanimation();
		}

        while (fs < 1f)
        {
            fs += Time.unscaledDeltaTime * _speed;
            _transform.localScale = NGUIMath.SpringLerp(_startScale, _upScale, 8, fs);
            yield return null;
        }
        // Snaps exactly to 1x once the spring has run its course.
        _transform.localScale = _upScale;

        // Null tells OnPress that no scale animation is running.
        _scaleAni = null;

        // realse, press 일때는 scale 후에
        if (_isDelay == true)
        {
            // In delayed mode, REALSE and PRESS send here once the button is back at rest, and the
            // immediate sends in OnPress are skipped.
            switch (_kind)
            {
                case CLICK_KIND.REALSE:
                case CLICK_KIND.PRESS:
                    {
                        if (null == _target)
                        {
                            _target = GameObject.Find(_targetName);
                        }

                        if (null != _target)
                        {
                            MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_BUTTON);
						   if(_GameObjectArg)
						   {
						       _target.SendMessage(_functionName, _GameObjectArg, SendMessageOptions.DontRequireReceiver);
						   }
						   else
						   {
						       _target.SendMessage(_functionName, _param, SendMessageOptions.DontRequireReceiver);
						   }
                        }
                    }
                    break;
            }
        }
    }
    void OnApplicationFocus(bool value)
    {
        if (true == value)
        {
            // On regaining focus the button snaps to rest size, so a press cut off by losing focus
            // does not leave it scaled.
            if (_transform.localScale != _upScale)
            {
                _transform.localScale = _upScale;
            }
        }
    }

    public void SetActive(bool value)
    {
        // While false, OnPress and OnClick return early and send nothing. OnPress still records
        // the press state, so a running AniDown sees the release.
        _isActive = value;
    }

    void OnClick()
    {
        if (false == _isActive)
        {
            return;
        }
        // Only the button that claimed the press can click, so a press that began on another
        // button does not fire this one.
        if (false == _IsMyBtnPress)
        {
            return;
        }
        _IsMyBtnPress = false;
        // Frees the global flag so another button can take the next press.
        MonoSingleton<GameInfoManager>.instance._IsBtnClick = false;

        switch (_kind)
        {
            case CLICK_KIND.CLICK:
                {
                    // 아직 찾지 않았
                    if (null == _target)
                    {
                        // 버튼이 자신을 포함하는 씬 안에 있는 경우는 연결하고, 아니면 패스 
                        _target = GameObject.Find(_targetName);
                    }
                    if (null != _target)
                    {
                        MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_BUTTON);
						if(_GameObjectArg)
						{
						    _target.SendMessage(_functionName, _GameObjectArg, SendMessageOptions.DontRequireReceiver);
						}
						else
						{
						    _target.SendMessage(_functionName, _param, SendMessageOptions.DontRequireReceiver);
						}
                    }
                }
                break;
        }
    }


    void OnDrag(Vector2 delta)
    {
        // Read on release in OnPress, where it cancels the claim, so the following OnClick and the
        // immediate REALSE send are skipped.
        _IsDraging = true;
    }


    void OnPress(bool value)
    {
        _isPress = value;

        if (false == _isActive)
        {
            return;
        }


        if (true == _isPress)
        {
            // If another button already holds the flag, this press neither animates nor claims it.
            if (false == MonoSingleton<GameInfoManager>.instance._IsBtnClick)
            {
                if (_isScaleAni == true)
                {
                    if (null != _scaleAni)
                    {
                        StopCoroutine(_scaleAni);
                    }
                    _scaleAni = AniDown();
                    StartCoroutine(_scaleAni);
                }
                MonoSingleton<GameInfoManager>.instance._IsBtnClick = true;
                _IsMyBtnPress = true;
            }
        }
        else
        {
            // drag를 하면 OnClick이 잘 넘어가지 않는다.
            if (_IsDraging)
            {
                MonoSingleton<GameInfoManager>.instance._IsBtnClick = false;
                _IsMyBtnPress = false;
                _IsDraging = false;
            }
            else
            {
                // Without a drag the global flag is freed but _IsMyBtnPress stays set, so the
                // OnClick that follows the release can still fire.
                if (true == _IsMyBtnPress)
                {
                    MonoSingleton<GameInfoManager>.instance._IsBtnClick = false;
                }
            }
        }


        // delay 이벤트
        // realse, press 일때는 down 후에
        if ((false == _isScaleAni) || (false == _isDelay))
        {
            switch (_kind)
            {
                case CLICK_KIND.REALSE:
                    // Sends on release, and only for the button that claimed the press.
                    if (!_isPress && _IsMyBtnPress)
                    {
                        if (null == _target)
                        {
                            _target = GameObject.Find(_targetName);
                        }

                        if (null != _target)
                        {
                            MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_BUTTON);
						
						if(_GameObjectArg)
						{
						    _target.SendMessage(_functionName, _GameObjectArg, SendMessageOptions.DontRequireReceiver);
						}
						else
						{
						    _target.SendMessage(_functionName, _param, SendMessageOptions.DontRequireReceiver);
						}
                        }
                    }
                    break;
                case CLICK_KIND.PRESS:
                    // Sends at the moment of pressing. Unlike REALSE, it checks only _isPress, not
                    // _IsMyBtnPress.
                    if (_isPress)
                    {
                        if (null == _target)
                        {
                            _target = GameObject.Find(_targetName);
                        }

                        if (null != _target)
                        {
                            MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_BUTTON);
						
						if(_GameObjectArg)
						{
						    _target.SendMessage(_functionName, _GameObjectArg, SendMessageOptions.DontRequireReceiver);
						}
						else
						{
						    _target.SendMessage(_functionName, _param, SendMessageOptions.DontRequireReceiver);
						}
                        }
                    }
                    break;
            }
        }

    }
}
