/*
 * Runs a language-selection popup. While it is active, it sets the Android escape state to the
 * language option and fills its title and button labels through GameDataManager; when disabled, it
 * sets that state back to the option page. ResetChecking marks and centers the row for the current
 * language in GameInfoManager. CancelBtn and ChangeBtn each force the SpringPanel to a
 * per-language x position and hide the popup. ChangeBtn uses the pending choice held by
 * UILanguageView, and also saves it and makes it current.
 */
using UnityEngine;
using System.Collections.Generic;


public class LanguagePopup : MonoBehaviour {
	/// <summary>
	/// _CheckList and _LabelList are indexed in parallel by ResetChecking, from KOR at 0 to GMH at
	/// 11, so the entry for the current language must exist (GMH needs twelve entries in each).
	/// </summary>
	public List<GameObject> _CheckList;
	public List<UILabel>	_LabelList;
	public List<CheckAnimation> _CheckMark;
	public UILabel _TitleTxt;
	public UILabel _CancelBtnTxt;
	public UILabel _ChangeBtnTxt;
	public UICenterOnChild _CenterC;
	public UILanguageView _LangUI;
	public SpringPanel _SpringPanel;

	/// <summary>
	/// Highlight color for the selected row's label; every other label is reset to black.
	/// </summary>
	static Color Sel_Color = new Color(0, 0.45f, 0.874f, 1f);

	void OnEnable()
	{
		MonoSingleton<AndroidEscape>.instance.CState = CurrentState.OPTION_LANGUAGE;		
		MonoSingleton<GameDataManager>.instance.SetTextLanguage (_TitleTxt, 400);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage (_CancelBtnTxt, 707);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage (_ChangeBtnTxt, 708);
	}

	public void ResetChecking()
	{
		// Everything is cleared first so that at most one row ends up marked and colored.
		for(int i=0; i<_CheckList.Count; i++) {
			_CheckList[i].SetActive (false);
		}

		for (int i=0; i<_LabelList.Count; i++) {
			_LabelList[i].color = Color.black;
		}

		switch (MonoSingleton<GameInfoManager>.instance._Language) {
		// DEFULT leaves all rows cleared and does not move the centered child.
		case LANGUAGE.DEFULT:
			break;
		case LANGUAGE.KOR:
			_CheckList[0].SetActive(true);
			_LabelList[0].color = Sel_Color;
			// Centers the check mark's parent, the row object, rather than the mark itself.
			_CenterC.CenterOn(_CheckList[0].transform.parent);
			break;
		case LANGUAGE.ENG:
			_CheckList[1].SetActive(true);
			_LabelList[1].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[1].transform.parent);
			break;
		case LANGUAGE.CHI:
			_CheckList[2].SetActive(true);
			_LabelList[2].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[2].transform.parent);
			break;
		case LANGUAGE.ZHO:
			_CheckList[3].SetActive(true);
			_LabelList[3].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[3].transform.parent);
			break;
		case LANGUAGE.ITA:
			_CheckList[4].SetActive(true);
			_LabelList[4].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[4].transform.parent);
			break;
		case LANGUAGE.SPA:
			_CheckList[5].SetActive(true);
			_LabelList[5].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[5].transform.parent);
			break;
		case LANGUAGE.POR:
			_CheckList[6].SetActive(true);
			_LabelList[6].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[6].transform.parent);
			break;
		case LANGUAGE.RUS:
			_CheckList[7].SetActive(true);
			_LabelList[7].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[7].transform.parent);
			break;
		case LANGUAGE.IND:
			_CheckList[8].SetActive(true);
			_LabelList[8].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[8].transform.parent);
			break;
		case LANGUAGE.JPN:
			_CheckList[9].SetActive(true);
			_LabelList[9].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[9].transform.parent);
			break;
		case LANGUAGE.FRM:
			_CheckList[10].SetActive(true);
			_LabelList[10].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[10].transform.parent);
			break;
		case LANGUAGE.GMH:
			_CheckList[11].SetActive(true);
			_LabelList[11].color = Sel_Color;
			_CenterC.CenterOn(_CheckList[11].transform.parent);
			break;
		}
	}

	void OnDisable()
	{
		MonoSingleton<AndroidEscape>.instance.CState = CurrentState.OPTION_PAGE;			
	}

	public void SelectLanguage(GameObject obj)
	{
		// Same clearing as ResetChecking, but no row is marked afterwards.
		for(int i=0; i<_CheckList.Count; i++) {
			_CheckList[i].SetActive (false);
		}

		for (int i=0; i<_LabelList.Count; i++) {
			_LabelList[i].color = Color.black;
		}
	}

	public void CancelBtn()
	{
		// _isForce is set alongside _posX. Several languages share a position: ENG and CHI both
		// give 15, and IND, JPN, FRM and GMH all give 661.
		_SpringPanel._isForce = true;
		switch (MonoSingleton<GameInfoManager>.instance._Language) {
		case LANGUAGE.DEFULT:
			_SpringPanel._posX = 0;
			break;
		case LANGUAGE.KOR:
			_SpringPanel._posX = 1;
			break;
		case LANGUAGE.ENG:
			_SpringPanel._posX = 15;
			break;
		case LANGUAGE.CHI:
			_SpringPanel._posX = 15;
			break;
		case LANGUAGE.ZHO:
			_SpringPanel._posX = 44;
			break;
		case LANGUAGE.ITA:
			_SpringPanel._posX = 142;
			break;
		case LANGUAGE.SPA:
			_SpringPanel._posX = 240;
			break;
		case LANGUAGE.POR:
			_SpringPanel._posX = 338;
			break;
		case LANGUAGE.RUS:
			_SpringPanel._posX = 436;
			break;
		case LANGUAGE.IND:
			_SpringPanel._posX = 661;
			break;
		case LANGUAGE.JPN:
			_SpringPanel._posX = 661;
			break;
		case LANGUAGE.FRM:
			_SpringPanel._posX = 661;
			break;
		case LANGUAGE.GMH:
			_SpringPanel._posX = 661;
			break;	
		}
		// Deactivating the popup makes Unity call OnDisable, which restores the OPTION_PAGE state.
		gameObject.SetActive (false);
	}

	public void ChangeBtn()
	{
		_SpringPanel._isForce = true;
		// The position follows the pending language from the UILanguageView singleton, not the
		// current one, so the panel lands on the newly chosen language.
		switch (MonoSingleton<UILanguageView>.instance._TempLangauge) {
		case LANGUAGE.DEFULT:
			_SpringPanel._posX = 0;
			break;
		case LANGUAGE.KOR:
			_SpringPanel._posX = 1;
			break;
		case LANGUAGE.ENG:
			_SpringPanel._posX = 15;
			break;
		case LANGUAGE.CHI:
			_SpringPanel._posX = 15;
			break;
		case LANGUAGE.ZHO:
			_SpringPanel._posX = 44;
			break;
		case LANGUAGE.ITA:
			_SpringPanel._posX = 142;
			break;
		case LANGUAGE.SPA:
			_SpringPanel._posX = 240;
			break;
		case LANGUAGE.POR:
			_SpringPanel._posX = 338;
			break;
		case LANGUAGE.RUS:
			_SpringPanel._posX = 436;
			break;
		case LANGUAGE.IND:
			_SpringPanel._posX = 661;
			break;
		case LANGUAGE.JPN:
			_SpringPanel._posX = 661;
			break;
		case LANGUAGE.FRM:
			_SpringPanel._posX = 661;
			break;
		case LANGUAGE.GMH:
			_SpringPanel._posX = 661;
			break;	
		}		

		// The pending language is saved as its int enum value, then made current in
		// GameInfoManager, so a later ResetChecking marks it.
		MonoSingleton<LocalDatabase>.instance.SetIsLanguage ((int)MonoSingleton<UILanguageView>.instance._TempLangauge);
		MonoSingleton<GameInfoManager>.instance._Language = MonoSingleton<UILanguageView>.instance._TempLangauge;

		gameObject.SetActive (false);
	}
}
