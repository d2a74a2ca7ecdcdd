/*
 * Keeps the invincibility and slow gauges, with their icons and labels, following the player car
 * on screen. Awake caches the cameras. Each enable resets the transform, clears the target,
 * restores the normal sprites and dims everything to alpha 0.3. Start then finds PlayerCar as the
 * target, and LateUpdate moves the panel with a projection that halves x and y after adding the
 * offset. The setters refresh the gauges, CrushCar flashes danger sprites, and SetUI picks the oil
 * icon from the stage type.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class PlayerSkillUI : MonoBehaviour {
	


	
	public AI_Player _player;
	public Transform	_target;
	public UISprite _InvincibilityGaugeUI;
	public UILabel _InvincibilityLabelUI;
	public UISprite _InvincibillityIcon;

	public UISprite _SlowGaugeUI;
	public UILabel _SlowLabelUI;
	public UISprite _SlowIcon;
	
	Transform _transform;
	Camera _mainCamera;
	Camera _uiCamera;
	
	Vector3 _NewPos;
	
	public GameObject _OriOil;
	public GameObject _BlkOil;
	
	private float _amout;
	Vector3 _offset = new Vector3(0.12f, 0.5f, 0);
	
	StringBuilder	sb = new StringBuilder ();
	
	void Awake()
	{
		_transform = transform;
		_mainCamera = MonoSingleton<GameManager>.instance._MainCamera;
		_uiCamera = MonoSingleton<GameManager>.instance._UiCamera;
	}
	
	void OnEnable()
	{
		Init ();
	}
	
	void Start()
	{
		GameObject playeObj = GameObject.Find("PlayerCar");
		
		if (playeObj != null) {
			_player = playeObj.GetComponent<AI_Player>();
			_target = playeObj.transform;
		}
	}
	
	public void SetInvincibilityUI(float curInvincibility, float maxInvincibility)
	{
		// _amout is scratch space shared by both setters; it holds this call's ratio only until
		// the method returns.
		_amout = curInvincibility / maxInvincibility;
		
		if (_InvincibilityGaugeUI.fillAmount == _amout)
			return;
		
		sb.Length = 0;
		// The value is truncated to int, so 3.9 shows as 3.
		_InvincibilityLabelUI.text = sb.AppendFormat ("{0}", (int)curInvincibility).ToString();
		_InvincibilityGaugeUI.fillAmount = _amout;
		
		// Below half a gauge, both the icon and the bar dim to 0.3; for example, 4 of 10 gives 0.4
		// and dims, while 5 of 10 stays at full alpha.
		if (_amout < 0.5f) {
			_InvincibillityIcon.alpha = 0.3f;
			_InvincibilityGaugeUI.alpha = 0.3f;
		} else {
			_InvincibillityIcon.alpha = 1.0f;
			_InvincibilityGaugeUI.alpha = 1.0f;
		}
	}
	
	public void SetSlowUI(float curslow, float maxslow)
	{
		_amout = curslow / maxslow;
		if ( _SlowGaugeUI.fillAmount == _amout )
			return;
		
		sb.Length = 0;
		_SlowLabelUI.text = sb.AppendFormat ("{0}", (int)curslow).ToString ();
		_SlowGaugeUI.fillAmount = _amout;
		if (_amout < 0.5f) {
			_SlowIcon.alpha = 0.3f;
			_SlowGaugeUI.alpha = 0.3f;
		} else {
			_SlowIcon.alpha = 1.0f;
			_SlowGaugeUI.alpha = 1.0f;		
		}
	}

	public void CrushCar()
	{
		StartCoroutine (OnCrushCar ());
	}

	/// <summary>
	/// Swaps all four sprites to their danger versions for 0.3 seconds, then back to the normal
	/// names. Init sets the same normal names, so a re-enable after a flash was cut short by
	/// deactivation still shows normal sprites.
	/// </summary>
	IEnumerator OnCrushCar()
	{
		_SlowGaugeUI.spriteName = "bar_danger1";	
		_InvincibilityGaugeUI.spriteName = "bar_danger2";	
		_InvincibillityIcon.spriteName = "gageicon_booster_dan";	
		_SlowIcon.spriteName = "gageicon_slow_dan";	
		yield return new WaitForSeconds(0.3f);
		_SlowGaugeUI.spriteName = "bar_slow";	
		_InvincibilityGaugeUI.spriteName = "bar_booster";	
		_InvincibillityIcon.spriteName = "gageicon_booster";	
		_SlowIcon.spriteName = "gageicon_slow";	

	}
	
	void LateUpdate()
	{
		StaticHudUI ();
	}
	
	public void StaticHudUI()
	{
		if (_uiCamera == null) {
			_uiCamera = MonoSingleton<GameManager>.instance._UiCamera;
		}
		
		if (_target != null && _uiCamera && _mainCamera) {
			_NewPos = _mainCamera.WorldToViewportPoint (_target.position);
			_NewPos.z = 0;
			_NewPos = _uiCamera.ViewportToWorldPoint (_NewPos) + _offset;
			_NewPos.x *= 0.5f;
			_NewPos.y *= 0.5f;
			
			_transform.position = _NewPos;
		}
	}
	
	public void Ddestory()
	{
		MonoSingleton<MapPoolManager>.instance.Remove (gameObject, this.gameObject.name );	
	}
	
	void Init()
	{
		_transform.parent = null;
		_transform.position = Vector3.zero;
		_transform.localPosition = Vector3.zero;
		_transform.localScale = Vector3.one;
		
		_target = null;

		_SlowGaugeUI.spriteName = "bar_slow";	
		_InvincibilityGaugeUI.spriteName = "bar_booster";	
		_InvincibillityIcon.spriteName = "gageicon_booster";	
		_SlowIcon.spriteName = "gageicon_slow";	
		// Both gauges start dimmed, matching the below-half state until a setter reports a ratio
		// of at least 0.5.
		_InvincibillityIcon.alpha = 0.3f;
		_InvincibilityGaugeUI.alpha = 0.3f;
		_SlowIcon.alpha = 0.3f;
		_SlowGaugeUI.alpha = 0.3f;
	}
	
	public void SetUI(StageType type)
	{
		// S_ and S_T show _BlkOil, S_O and S_O_T show _OriOil, and NONE hides both; any other
		// value changes nothing.
		switch (type) {
		case StageType.NONE:
			_OriOil.SetActive (false);
			_BlkOil.SetActive (false);
			break;
		case StageType.S_:
			_OriOil.SetActive (false);
			_BlkOil.SetActive (true);
			break;
		case StageType.S_O:
			_OriOil.SetActive (true);
			_BlkOil.SetActive (false);
			break;
		case StageType.S_O_T:
			_OriOil.SetActive (true);
			_BlkOil.SetActive (false);
			break;
		case StageType.S_T:
			_OriOil.SetActive (false);
			_BlkOil.SetActive (true);
			break;		
		}
	}
}
