/*
 * Runs the lobby page. On enable it resets the top buttons, fades the background out while turning
 * on the stage road, car and map objects, plays a one-time size pulse on the popup, and refreshes
 * the key count, stage map and review popup. When the page is left, it either fades the background
 * in and hands the page to MainMenu.EndPage, or returns the stage reward panels to MenuPoolManager
 * and then asks MainMenu to switch pages. The review popup appears at stage milestones stored in
 * LocalDatabase, and its reward is granted when the app resumes after the player chose to review.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 메인 메뉴에 관련된 클래스
/// 빌드시 유저의 기본 정보를 고치고 메뉴 불러오기
/// </summary>
public class LobbyPage : CPage {

	//레인 전체
	public GameObject					 _StageCamera;
	public GameObject					 _StageRoadObj;		// 스테이지 레인 오브젝트
	public GameObject					 _StagePlayerCarObj;// 스테이지 레인 오브젝트
	public GameObject					 _StageMapObj;		// 스테이지 레인 오브젝트

	public GameObject					 _PrevBtn;			// 전의 배경씬 버튼
	public GameObject					 _OptionBtn;
	public UIPanel						 _ShopBtn;
	public UIPanel						 _ShopBtnForX;

	public StageMap						 _mStageMap;		// 스테이지에 대한 정보 Script
	public UILabel						 _LoadingTipTxt;	// 로딩의 Tip에 대한 정보(MSG의 TB번호가 필요)

	//테스트 용.
	public GameObject                    _Text_s;
	public UILabel                       _KeyText;
	public UILabel                       _KeyTextForX;
	public UILabel                       _LoadingTxt;

	public SplineWalker					 _StageCar;

	//쉽은 게임 리뷰 받기 팝업
	public List<UIPanel>                _LStageRewardUI;
	public GameObject					_ReviewPopup;

	private bool						_IsWriteReview;
	public UILabel						 _ReviewPopupTxt;
	public UILabel						 _ReviewPopupTitleTxt;
	public UILabel						 _ReviewPopupNOTxt;
	public UILabel						 _ReviewPopupYESTxt;

	private Vector3						 _startScale;
	private static Vector3				 _smallScale = new Vector3(1.1f, 1.1f, 1.1f);
	private				 float                      _speed = 7f;
	public Transform					 _PopupTrans;

	bool								temp_testbl;

	//================================================
	//					private Function
	//================================================

	void OnEnable()
	{
		// The pause flag is cleared every time the page is shown.
		MonoSingleton<GameInfoManager>.instance._IsPause = false;
		_StageCar.SetCostomParts();

		ResetBtnAlpha(); // 다시 초기화.

		// Each coroutine runs up to its first yield before Init runs, so the background is already
		// opaque and the stage objects are active when Init fills the labels.
		StartCoroutine(StartPageEvent());
		StartCoroutine(OnClickedScale());
		Init();

		// Only one of the two shop panels is shown, chosen by the _IsIPhoneX flag.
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
	}

	/// <summary>
	/// 메인 메뉴의 기본 적인 설정 명령
	/// </summary>
	void Init () {

		// Both key labels are filled so that whichever shop layout is visible shows the count;
		// ResetUserkeyInfo repeats this.
		_KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();
		_KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();
		// StageMap에 진행도에 대한 설정
		_mStageMap.SetStageMap(_LStageRewardUI);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_LoadingTxt, 12);

		// review
		ShowReviewPopup();

		// Set Car
		_StageCar.SetStageLobbyCar((CarNum)MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum);
	}

	void OnDisable()
	{
		// Whenever the page is disabled, the three stage objects are hidden so they do not stay in
		// the scene after the lobby is gone.
		if (_StageRoadObj != null)
		{
			_StageRoadObj.SetActive(false);
		}

		if (_StagePlayerCarObj != null)
		{
			_StagePlayerCarObj.SetActive(false);
		}

		if (_StageMapObj != null)
		{
			_StageMapObj.SetActive(false);
		}
	}

	public void ResetBtnAlpha()
	{
		_PrevBtn.GetComponent<UISprite>().alpha = 1;
		_OptionBtn.GetComponent<UISprite>().alpha = 1;
		_ShopBtn.alpha = 1;
		_ShopBtnForX.alpha = 1;

		_PrevBtn.GetComponent<BoxCollider>().enabled = true;
		_OptionBtn.GetComponent<BoxCollider>().enabled = true;
		// Each shop panel needs a child path Back/Button with a BoxCollider; if Find returns null,
		// this line throws.
		_ShopBtn.transform.Find("Back").transform.Find("Button").GetComponent<BoxCollider>().enabled = true;
		_ShopBtnForX.transform.Find("Back").transform.Find("Button").GetComponent<BoxCollider>().enabled = true;
	}

	protected override IEnumerator StartPageEvent()
	{
		_BackGround.alpha = 1.0f;

		_StageCamera.SetActive(false);
		_StageRoadObj.SetActive(true);
		_StagePlayerCarObj.SetActive(true);
		_StageMapObj.SetActive(true);

		while (true)
		{
			// At 1.5 per second the fade from 1 to 0 takes about 0.67 s. The stage camera turns on
			// once alpha falls to 0.95 or below, so the first frames show only the opaque
			// background.
			_BackGround.alpha -= Time.smoothDeltaTime * 1.5f;

			if (_BackGround.alpha <= 0.0f)
			{
				break;
			}
			else if (_BackGround.alpha <= 0.95f)
			{
				_StageCamera.SetActive(true);
			}

			yield return null;
		}
	}

	protected override IEnumerator EndPageEvent()
	{
		// 배경 블러 값을 올려준다.
		_BackGround.alpha = 0.0f;

		// 배경 블러가 제일 높은 상태가 되면 Meun를 활성시킨다.
		while (true)
		{
			// At 2 per second the fade-in takes about 0.5 s. The stage objects are hidden only
			// after the background is fully opaque, so the switch is never seen.
			_BackGround.alpha += Time.smoothDeltaTime * 2.0f;

			if (_BackGround.alpha >= 1.0f)
			{
				_StageRoadObj.SetActive(false);
				_StagePlayerCarObj.SetActive(false);
				_StageMapObj.SetActive(false);

				// Meun으로 넘어가면 제일 낮은 상태로 만들어준다.
				MonoSingleton<MainMenu>.instance.EndPage(gameObject);
				break;
			}
			yield return null;
		}
	}

	protected override IEnumerator EndPageEvent(GameObject obj)
	{
		// 배경 블러 값을 올려준다.
		_BackGround.alpha = 0.0f;

		// 배경 블러가 제일 높은 상태가 되면 Meun를 활성시킨다.
		while (true)
		{
			// At 4 per second this fade takes about 0.25 s. From 0.7 upward obj is turned on
			// beneath the fade, and it is set again at 1.0 in case one frame jumped straight past
			// 0.7.
			_BackGround.alpha += Time.smoothDeltaTime * 4.0f;

			if (_BackGround.alpha >= 1.0f)
			{
				// Meun으로 넘어가면 제일 낮은 상태로 만들어준다.
				obj.SetActive(true);
				MonoSingleton<MainMenu>.instance.EndPage(gameObject);
				break;
			}
			else if (_BackGround.alpha >= 0.7f)
			{
				if (!obj.activeSelf)
				{
					obj.SetActive(true);
				}
			}
			yield return null;
		}
	}

	public void SetLoadingTipText()
	{
		// The integer form of Random.Range excludes its upper bound, so tip numbers run from 600
		// to 628.
		int tipNum = Random.Range(600, 629);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_LoadingTipTxt, tipNum);
	}
	//==========================================
	//			Button or Slider Function
	//==========================================

	/// <summary>
	/// 다시 로비씬으로 돌아옮(기존의 LOBBY를 대신해줌)
	/// 예전의 Lobby 내칸을 지움.
	/// </summary>
	private void RefreshPage()
	{
		Init();
	}
		
	/// <summary>
	/// 그라지로 넘어가는 함수
	/// </summary>
	public void OnGarage()
	{
		// Every reward panel goes back to the pool, and the list is then cleared so it holds no
		// panels that were handed back.
		for(int i = 0 ; i < _LStageRewardUI.Count ; ++i) // 각각의 HIGHLIGHP가 껴있는 것을 지워준다.
		{
			MonoSingleton<MenuPoolManager>.instance.Remove(_LStageRewardUI[i].gameObject, _LStageRewardUI[i].gameObject.name);
		}
		_LStageRewardUI.Clear();
		MonoSingleton<MainMenu>.instance.OnGaragePage();
	}

	// 뒤로 가기 버튼을 클릭하면 기존씬 페이지로가는 방의 정보를 날림.
	public void OnBackPage()
	{
		for(int i = 0 ; i < _LStageRewardUI.Count ; ++i) // 각각의 HIGHLIGHP가 껴있는 것을 지워준다.
		{
			MonoSingleton<MenuPoolManager>.instance.Remove(_LStageRewardUI[i].gameObject, _LStageRewardUI[i].gameObject.name);
		}
		_LStageRewardUI.Clear();

		MonoSingleton<MainMenu>.instance.ChangeMainTitlePage();
	}

	void ResetUserkeyInfo()
	{
		_KeyText.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();
		_KeyTextForX.text = MonoSingleton<UserDataManager>.instance._UserInfo._KeyMoney.ToString();
	}

	//=====================================================================
	//
	// 쉽은 게임 리뷰 받기 팝업
	//
	//=====================================================================

	public void ShowReviewPopup()
	{
		// IsGetReward values 0 and 1 allow the popup; after the reward is granted it is set to 2,
		// which stops all later popups.
		if (MonoSingleton<LocalDatabase>.instance.IsGetReward == 1 || MonoSingleton<LocalDatabase>.instance.IsGetReward == 0)
		{
			MonoSingleton<GameDataManager>.instance.SetTextLanguageForNoTranslate(_ReviewPopupTxt, 733);
			MonoSingleton<GameDataManager>.instance.SetTextLanguageForNoTranslate(_ReviewPopupTitleTxt, 734);
			MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ReviewPopupNOTxt, 705);
			MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ReviewPopupYESTxt, 704);

			int lastPlayStage = MonoSingleton<UserDataManager>.instance.GetUserLastStage();
			int reviewMark = 0;
			// Picks the highest of 5, 15, …, 95 that is not above the last stage; for example,
			// stage 47 gives 45 and stage 3 gives 0.
			if(lastPlayStage >= 95)
			{
				reviewMark = 95;
			}
			else if(lastPlayStage >= 85)
			{
				reviewMark = 85;
			}
			else if(lastPlayStage >= 75)
			{
				reviewMark = 75;
			}
			else if(lastPlayStage >= 65)
			{
				reviewMark = 65;
			}
			else if(lastPlayStage >= 55)
			{
				reviewMark = 55;
			}
			else if(lastPlayStage >= 45)
			{
				reviewMark = 45;
			}
			else if(lastPlayStage >= 35)
			{
				reviewMark = 35;
			}
			else if(lastPlayStage >= 25)
			{
				reviewMark = 25;
			}
			else if(lastPlayStage >= 15)
			{
				reviewMark = 15;
			}
			else if(lastPlayStage >= 5)
			{
				reviewMark = 5;
			}

			// The milestone is stored as soon as the popup shows, so each milestone shows it at
			// most once. For example, stored 35 and stage 47 shows it and stores 45; stage 52
			// later also gives 45, so no popup.
			if (MonoSingleton<LocalDatabase>.instance.IsGetReviewReward < reviewMark)
			{
				_ReviewPopup.SetActive(true);
				// _IsActive stays true while the popup is open, and both popup buttons clear it.
				MonoSingleton<GameInfoManager>.instance._IsActive = true;
				MonoSingleton<LocalDatabase>.instance.IsGetReviewReward = reviewMark;
			}
		}
	}


	public void ClickReviewBtnToYes()
	{
		// Android
		Application.OpenURL("market://details?id=com.SolleLia.MyLittleChaser");
		// No reward is given here; the flag is checked when the app next resumes.
		_IsWriteReview = true;
		_ReviewPopup.SetActive(false);
		MonoSingleton<GameInfoManager>.instance._IsActive = false;
	}

	public void ClickReviewBtnToNo()
	{
		_ReviewPopup.SetActive(false);
		MonoSingleton<GameInfoManager>.instance._IsActive = false;
	}


	IEnumerator OnClickedScale()
	{
		// The popup transform grows from its current scale to 1.1 and then returns. fs advances by
		// unscaled time × 7, so each half takes about 0.14 s regardless of Time.timeScale.
		_startScale = _PopupTrans.localScale;
		float fs = 0;

		while(fs < 1.0f)
		{
			fs += Time.unscaledDeltaTime * _speed;
			_PopupTrans.localScale = NGUIMath.SpringLerp(_startScale, _smallScale, 2, fs);
			yield return null;
		}

		fs = 0;

		while(fs < 1.0f)
		{
			fs += Time.unscaledDeltaTime * _speed;
			_PopupTrans.localScale = NGUIMath.SpringLerp(_smallScale, _startScale, 2, fs);
			yield return null;
		}
	}

	//================================================
	//					Application Function
	//================================================

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// 정지 상태일때.
		}
		else if(_IsWriteReview)
		{
			// Reward 100
			MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._IsSaved = true;
			MonoSingleton<GameInfoManager>.instance._TempUserKeyInfo._KeyMoney = 100;
			MonoSingleton<NetworkManager>.instance.RenewalUserKeyData(false);
			MonoSingleton<MainMenu>.instance.ReviewRewardKey();
			MonoSingleton<LocalDatabase>.instance.IsGetReward = 2;
			// Clearing the flag means a review click grants the reward only once.
			_IsWriteReview = false;
		}
	}

	public void TestRewardUI()
	{
		// Each call flips _IsChar, and temp_testbl keeps track of the current value.
		if(temp_testbl)
		{
			MonoSingleton<UserDataManager>.instance._UserInfo._IsChar = false;
			temp_testbl = false;
		}
		else
		{
			MonoSingleton<UserDataManager>.instance._UserInfo._IsChar = true;
			temp_testbl = true;
		}
	}
}
