/*
 * Places a pooled floating HUD badge over a world-space target and shows one of four child
 * variants. Each enable detaches the badge, resets its transform, clears _target and rewinds the
 * tweens. A caller then sets _target, calls StaticHudUI to project the target's screen spot into
 * UI-camera space, and calls SetHudType to pick the variant. LateUpdate keeps the badge drifting
 * upward until Ddestory passes it to MapPoolManager.Remove.
 */
using UnityEngine;

public class HudObject : MonoBehaviour {
	public TweenAlpha	_ta;
	public TweenPosition _tp;
	public TweenScale	_ts;
	public Transform	_target;
	private Vector3 _offset = new Vector3(0, 0, 0);

	private Transform _transform;
	private Camera _mainCamera;
	private Camera _uiCamera;

	public UILabel _label;
	public UILabel _slabel;
	private Vector3 _NewPos;

	public GameObject _NonSkill;
	public GameObject _Skill;
	public GameObject _TimeObj;
	public GameObject _KeyObj;

	HudUIType _HudType;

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

	void LateUpdate()
	{
		// The badge drifts 0.25 world units per second whatever the frame rate, so at 60 fps each
		// frame moves it about 0.004.
		_transform.Translate (Vector3.up * Time.deltaTime * 0.25f, Space.World);
	}

	public void StaticHudUI()
	{
		// The UI camera is looked up again when it is missing, so a camera assigned after Awake is
		// still used.
		if (_uiCamera == null) {
			_uiCamera = MonoSingleton<GameManager>.instance._UiCamera;
		}

		if (_target != null && _uiCamera && _mainCamera) {
			_NewPos = _mainCamera.WorldToViewportPoint (_target.position);
			_NewPos.z = 0;
			_NewPos = _uiCamera.ViewportToWorldPoint (_NewPos) + _offset;
			
			_transform.position = _NewPos;
		}
	}

	public void SetHudType(HudUIType type, string txt)
	{
		_NonSkill.SetActive (false);
		_Skill.SetActive (false);
		_TimeObj.SetActive (false);
		_KeyObj.SetActive (false);

		switch (type) {
		case HudUIType.NONSKILL:
			_NonSkill.SetActive (true);
			_label.text = txt;
			break;
		case HudUIType.SKILL:
			_Skill.SetActive (true);
			_slabel.text = txt;
			break;
		case HudUIType.TIME:
			_TimeObj.SetActive (true);
			break;
		case HudUIType.KEY:
			_KeyObj.SetActive (true);
			break;
		}
	}

	public void Ddestory()
	{
		MonoSingleton<MapPoolManager>.instance.Remove  (gameObject, this.gameObject.name);
	}

	void Init()
	{
		_transform.parent = null;
		_transform.position = Vector3.zero;
		_transform.localPosition = Vector3.zero;
		_transform.localScale = Vector3.one;

		_target = null;

		_ta.ResetToBeginning ();
		_tp.ResetToBeginning ();
		_ts.ResetToBeginning ();

		_ta.enabled = true;
		_ts.enabled = true;
	}

}
