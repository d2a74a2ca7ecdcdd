/*
 * Fills one row of a language list from an ITEM_INFO: its name label, the matching LanguageToggle
 * value, a highlight colour with a check mark, and a bitmap font for that language. ClickBtn
 * stores the row's language as UILanguageView's pending choice and asks the view to refresh.
 * DelRank passes the item name to GameInfoManager.DelRankData and then refreshes UIRanking.
 */
using UnityEngine;
using System.Text;


public class LanguageItem : MonoBehaviour {

	public UILabel	_name;

	LANGUAGE _Lang;

	public GameObject 	_Checking;
	public LanguageToggle _LangToggle;
	public UIButtonClick _UIBtnClick;

	private StringBuilder	_sb = new StringBuilder();

	/// <summary>
	/// The colour is static, so every row shares one highlight colour.
	/// </summary>
	static Color Sel_Color = new Color(0, 0.45f, 0.874f, 1f);

	public ITEM_INFO _itemInfo
	{
		get;
		private set;
	}

	public void Init(ITEM_INFO info, bool IsFirst)
	{
		_itemInfo = info;

		// Clearing the builder before formatting stops text from an earlier Init from being kept.
		_sb.Length = 0;
		
		_sb.AppendFormat ("{0}",_itemInfo._name);

		_name.text = _sb.ToString ();
		_Lang = _itemInfo._Lang;
		_LangToggle._language = _itemInfo._Lang;

		// On the first build, a row is highlighted when it matches the saved GameInfoManager
		// language. On later builds, it is highlighted when it matches UILanguageView's pending
		// choice, so the highlight follows the pending choice.
		if (IsFirst) {
			if (MonoSingleton<GameInfoManager>.instance._Language == _itemInfo._Lang) {
				_name.color = Sel_Color;
				_Checking.SetActive(true);
			} else {
				_name.color = Color.black;
				_Checking.SetActive(false);
			}
		} else {
			if(MonoSingleton<UILanguageView>.instance._TempLangauge == _itemInfo._Lang) {
				_name.color = Sel_Color;
				_Checking.SetActive(true);
			} else {
				_name.color = Color.black;
				_Checking.SetActive(false);
			}
		}

		// Several languages share a font; for example, ENG, ITA and SPA all use CurseCasual. A
		// value with no case keeps the label's current font.
		switch (_itemInfo._Lang) {
		case LANGUAGE.DEFULT:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.Namsan;
			break;
		case LANGUAGE.KOR:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.Namsan;
			break;
		case LANGUAGE.ENG:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.CurseCasual;
			break;
		case LANGUAGE.CHI:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.NotoSansCJKtc;
			break;
		case LANGUAGE.ZHO:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.NotoSansCJKsc;
			break;
		case LANGUAGE.ITA:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.CurseCasual;
			break;
		case LANGUAGE.SPA:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.CurseCasual;
			break;
		case LANGUAGE.POR:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.CurseCasual;
			break;
		case LANGUAGE.RUS:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.NotoSansBold;
			break;
		case LANGUAGE.IND:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.CurseCasual;
			break;
		case LANGUAGE.JPN:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.NotoSansCJKjp;
			break;
		case LANGUAGE.FRM:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.CurseCasual;
			break;
		case LANGUAGE.GMH:
			_name.bitmapFont = MonoSingleton<GameDataManager>.instance.CurseCasual;
			break;
		default :
			break;
		}
	}

	public void DelRank()
	{
		MonoSingleton<GameInfoManager>.instance.DelRankData( _itemInfo._name);
		MonoSingleton<UIRanking>.instance.RefreshInfo ();
	}

	public void ClickBtn()
	{
		MonoSingleton<UILanguageView>.instance._TempLangauge = _Lang;
		MonoSingleton<UILanguageView>.instance.RefreshInfo ();
	}
}
