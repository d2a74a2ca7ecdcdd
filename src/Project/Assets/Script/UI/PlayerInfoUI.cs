/*
 * Keeps a panel of fuel and speed gauges following the player car on screen. Awake caches the
 * cameras, and each enable clears the parent, the transform and the target. Start runs after the
 * first OnEnable, finds the object named PlayerCar and makes it the target. LateUpdate then moves
 * the panel every frame, SetfuelUI and SetSpeedUI update the gauges and labels, and SetUI picks
 * the oil icon from the stage type.
 */
using UnityEngine;
using System.Text;

public class PlayerInfoUI : MonoBehaviour {

	public AI_Player _player;
	public Transform	_target;
	public UISprite _FuelGaugeUI;
	public UILabel _FuelLabelUI;
	
	public UISprite _SpeedGaugeUI;
	public UILabel _SpeedLabelUI;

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

	public void SetfuelUI(float curfuel, float maxfuel)
	{
		_amout = curfuel / maxfuel;

		// Relabelling is skipped when the gauge already shows this ratio; for example, 30 of 60
		// fuel gives 0.5 and the label reads 30.
		if (_FuelGaugeUI.fillAmount == _amout)
			return;

		sb.Length = 0;
		_FuelLabelUI.text = sb.AppendFormat ("{0}", curfuel).ToString();
		_FuelGaugeUI.fillAmount = curfuel / maxfuel;
	}

	public void SetSpeedUI(float playercurspeed, float playermaxspeed)
	{
		_amout = playercurspeed / playermaxspeed;
		if ( _SpeedGaugeUI.fillAmount == _amout)
			return;

		sb.Length = 0;
		// The label shows the speed times ten, truncated, so a speed of 4.27 reads 42.
		_SpeedLabelUI.text = sb.AppendFormat ("{0}", (int)(playercurspeed * 10)).ToString ();
		_SpeedGaugeUI.fillAmount = playercurspeed / playermaxspeed;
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
			// The halving happens after the offset is added, so a point at (1.0, 0.2) plus (0.12,
			// 0.5) gives (1.12, 0.7), which becomes (0.56, 0.35).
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
	}

	
	public void SetUI(StageType type)
	{
		// S_ and S_T show _BlkOil, S_O and S_O_T show _OriOil, and NONE hides both; any other
		// value leaves them unchanged.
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
