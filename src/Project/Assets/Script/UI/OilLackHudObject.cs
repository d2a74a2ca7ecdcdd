/*
 * Shows a pooled warning label that fades out and passes itself to MapPoolManager.Remove once it
 * is fully transparent. Each enable rebinds the Animator, detaches and resets the transform,
 * clears _target and restores full label alpha. StaticHudUI projects _target into UI-camera space
 * when it is called.
 */
using UnityEngine;

public class OilLackHudObject : MonoBehaviour {

	public Transform	_target;
	private Vector3 _offset = new Vector3(0, 0, 0);

	private Transform _transform;
	private Camera _mainCamera;
	private Camera _uiCamera;

	public Animator _Animator;
	public UILabel _label;

	private Vector3 _NewPos;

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
		// The label fades at 2 alpha per second, so from the alpha of 1 set in Init it vanishes
		// after about half a second; the clamp then holds it at 0.
		_label.alpha -= Time.deltaTime * 2f;

		if (_label.alpha <= 0) {
			_label.alpha = 0;
			Ddestory ();
		}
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
			
			_transform.position = _NewPos;
		}
	}

	public void Ddestory()
	{
		MonoSingleton<MapPoolManager>.instance.Remove(gameObject, this.gameObject.name );	
	}

	void Init()
	{
		_Animator.Rebind ();

		_transform.parent = null;
		_transform.position = Vector3.zero;
		_transform.localPosition = Vector3.zero;
		_transform.localScale = Vector3.one;

		_target = null;

		_label.alpha = 1;
	}
}
