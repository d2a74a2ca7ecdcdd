/*
 * Drives a popup with two NGUI toggles that switch between a prologue and a how-to tutorial. Each
 * page is built by instantiating a prefab, and the other page's clone is removed by name. Enabling
 * plays a short scale bounce, sets the Android back-key state and forces the prologue tab.
 * ExitPopup clears both toggles, destroys any clones and hides the popup, while disabling restores
 * the back-key state and stops looping sound.
 */
using UnityEngine;
using System.Collections;

public class HowtoProlPopup : MonoBehaviour 
{
	public GameObject _ProloguePopup;
	public GameObject _TutorialPopup;

	public UIToggle _ProToggle;
	public UIToggle _HowToggle;

	public GameObject _PrologueScreen;


	Vector3 _startScale;
	public Transform _PopupTrans;
	/// <summary>
	/// Peak of the bounce; the popup grows to 1.1 and springs back to the scale it had when
	/// enabled.
	/// </summary>
	private static Vector3 _smallScale = new Vector3(1.1f, 1.1f, 1.1f);
	
	float _speed = 7.0f;

	bool _isFirst = true;

	
	void OnEnable()
	{
		StartCoroutine(OnClickedScale());
		MonoSingleton<AndroidEscape>.instance.CState = CurrentState.OPTION_INFO;

		
		// Setting the toggle to true from false lets its change callback build the prologue. If it
		// is already true, no change happens, so ChangeToggle is called directly instead.
		if(_isFirst)
		{
			_ProToggle.value = true;

			_isFirst = false;
		}
		else
		{
			if(!_ProToggle.value)
			{
				_ProToggle.value = true;
			}
			else
			{
				ChangeToggle(_ProToggle);
			}
		}
		
	}
	
	void OnDisable()
	{
		MonoSingleton<AndroidEscape>.instance.CState = CurrentState.OPTION_PAGE;
		MonoSingleton<SoundManager>.instance.StopLoopSound();
	}
	public void ExitPopup()
	{
		_HowToggle.value = false;
		_ProToggle.value = false;
		
		// Clones are found by the "(Clone)" suffix Unity gives instantiated objects, so this
		// removes whichever content page is open.
		if(GameObject.Find("TUtorial_Full(Clone)") != null)
		{
			DestroyImmediate(GameObject.Find("TUtorial_Full(Clone)"));
		}
		if(GameObject.Find("Prologue(Clone)") != null)
		{
			DestroyImmediate(GameObject.Find("Prologue(Clone)"));
		}
		gameObject.SetActive(false);
		
	}
	public void ChangeToggle(UIToggle current)
	{
		// Only the toggle being switched on acts, so the paired switch-off event does nothing.
		if(!current.value) return;
		
		switch(current.name)
		{
		case "PrologueBtn_2" :
			_PrologueScreen.SetActive(true);
			GameObject temp_PrologueObj = Instantiate(_ProloguePopup);
			// The prologue is placed at x -31.07, while the tutorial sits at the origin; the other
			// page's clone is destroyed after the new one is made.
			temp_PrologueObj.transform.localPosition = new Vector3(-31.07f, 0.0f, 0.0f); 
			
			if(GameObject.Find("TUtorial_Full(Clone)") != null)
			{
				GameObject temp_delTutorialObj = GameObject.Find("TUtorial_Full(Clone)");
				DestroyImmediate(temp_delTutorialObj);
			}
			break;
			
		case "HowToBtn_2" :
			_PrologueScreen.SetActive(false);
			GameObject temp_TutorialObj = Instantiate(_TutorialPopup);
			temp_TutorialObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f); 
			
			if(GameObject.Find("Prologue(Clone)") != null)
			{
				GameObject temp_delPrologueObj = GameObject.Find("Prologue(Clone)");
				DestroyImmediate(temp_delPrologueObj);
			}
			break;
		}
	}
	
	/// <summary>
	/// Runs the same switch as ChangeToggle, but as a toggle callback it reads the toggle from
	/// UIToggle.current.
	/// </summary>
	public void OnChangeToggle()
	{
		UIToggle current = UIToggle.current;
		if(!current.value) return;
		
		switch(current.name)
		{
		case "PrologueBtn_2" :
			_PrologueScreen.SetActive(true);
			GameObject temp_PrologueObj = Instantiate(_ProloguePopup);
			temp_PrologueObj.transform.localPosition = new Vector3(-31.07f, 0.0f, 0.0f); 
			
			if(GameObject.Find("TUtorial_Full(Clone)") != null)
			{
				GameObject temp_delTutorialObj = GameObject.Find("TUtorial_Full(Clone)");
				DestroyImmediate(temp_delTutorialObj);
			}
			break;
		case "HowToBtn_2" :
			_PrologueScreen.SetActive(false);
			GameObject temp_TutorialObj = Instantiate(_TutorialPopup);
			temp_TutorialObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f); 
			
			if(GameObject.Find("Prologue(Clone)") != null)
			{
				GameObject temp_delPrologueObj = GameObject.Find("Prologue(Clone)");
				DestroyImmediate(temp_delPrologueObj);
			}
			break;
		}
	}

	/// <summary>
	/// Unscaled time keeps the bounce running while Time.timeScale is zero; at _speed 7 each half
	/// lasts about 1/7 of a second, roughly 0.14 s.
	/// </summary>
	IEnumerator OnClickedScale()
	{
		_startScale = _PopupTrans.localScale;
		
		float fs = 0.0f; 
		while(fs < 1.0f)
		{
			fs += Time.unscaledDeltaTime * _speed;
			_PopupTrans.localScale = NGUIMath.SpringLerp(_startScale, _smallScale, 2.0f , fs);
			yield return null;
		}
		
		fs = 0.0f; 
		while(fs < 1.0f)
		{
			fs += Time.unscaledDeltaTime * _speed;
			_PopupTrans.localScale = NGUIMath.SpringLerp(_smallScale, _startScale, 2.0f , fs);
			yield return null;
		}   
	}
}
