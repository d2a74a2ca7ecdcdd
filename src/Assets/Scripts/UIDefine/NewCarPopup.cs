/*
 * Shows a popup in the garage and runs its buttons. When enabled, it finds the garage page, sets
 * the Android escape state to the garage popup, fills three labels with localized text and plays a
 * scale pulse on the popup. Purchase compares the user's key money with 50000 and passes the
 * result to the garage page's BuyCar. Close and exit destroy the popup at once, and on disable the
 * escape state is set from the main menu's current page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewCarPopup : MonoSingleton<NewCarPopup>
{
    public GameObject _Camera;

    public bool _IsActiveGarageInfo;

    public UILabel _TitleText;
    public UILabel _ExplanText;

    private Vector3 _startScale;
    /// <summary>
    /// Peak scale of the pulse is a fixed 1.1 on each axis, whatever scale the popup starts at.
    /// </summary>
    private static Vector3 _smallScale = new Vector3(1.1f, 1.1f, 1.1f);
    public Transform _PopupTrans;

	public GaragePage _GPage;

	public UILabel _YesBtnTxt;
	public UILabel _NoBtnTxt;

	/// <summary>
	/// Multiplies unscaled delta time, so at 7 each half of the pulse lasts about one seventh of a
	/// second.
	/// </summary>
	private float _speed = 7.0f;

	private List<PRODUCT_INFO> _productInfo = new List<PRODUCT_INFO>();

	public int OnGetActiveItemCount()
	{
		return this._productInfo.Count;
	}

	/// <summary>
	/// The index must be below OnGetActiveItemCount, the number of entries in _productInfo.
	/// </summary>
	public void OnUpdateActiveItem(int index, GameObject item)
	{
		item.GetComponent<ProductItem>().Init(this._productInfo[index]);
	}

    void OnEnable()
    {
		this._GPage = GameObject.Find("Garage").GetComponent<GaragePage>();
		
		MonoSingleton<AndroidEscape>.instance.CState = CurrentState.GARAGE_POPUP;

        _IsActiveGarageInfo = true;

		MonoSingleton<GameDataManager>.instance.SetTextLanguageForNoTranslate(_ExplanText, 739);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_YesBtnTxt, 704);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_NoBtnTxt, 705);

        StartCoroutine(OnClickedScale());
    }

    public override void OnDisable()
    {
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
            default:
                break;
        }
    }

    IEnumerator OnClickedScale()
    {
        // Scale is captured on each enable so that the second loop returns to it.
        _startScale = _PopupTrans.localScale;

        //The value for lerping
        float fs = 0f;
        while (fs < 1.0f)
        {
            // Uses unscaled time so the pulse still plays when Time.timeScale is zero.
            fs += Time.unscaledDeltaTime * _speed;
            _PopupTrans.localScale = NGUIMath.SpringLerp(_startScale, _smallScale, 2f, fs);
            yield return null;
        }

        fs = 0f;
        while (fs < 1.0f)
        {
            fs += Time.unscaledDeltaTime * _speed;
            _PopupTrans.localScale = NGUIMath.SpringLerp(_smallScale, _startScale, 2f, fs);
            yield return null;
        }
    }

    public void ClosePopup()
    {
        // OnDisable still runs during DestroyImmediate, so the escape state is restored here too.
        _IsActiveGarageInfo = false;
        DestroyImmediate(gameObject);
    }

    public void ExitPopup()
    {
        MonoSingleton<MainMenu>.instance._StageLight.SetActive(true);
        MonoSingleton<MainMenu>.instance._InfiLight.SetActive(true);
        MonoSingleton<MainMenu>.instance._VSLight.SetActive(true);
        DestroyImmediate(gameObject);
    }

    public void OnPurchase()
    {
		// Below 50000, BuyCar(true) runs with the popup left open. Otherwise the popup is closed
		// first, then BuyCar(false) runs.
		if(MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney < 50000)
		{
			this._GPage.BuyCar(true);
		}
		else
		{
			ClosePopup();
			this._GPage.BuyCar(false);
		}
    }
}
