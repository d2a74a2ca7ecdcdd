/*
 * Pins a pooled help marker over a world target through a main-camera to UI-camera projection, and
 * resets its transform and scale tween each time it is enabled. Init clears the target on enable,
 * so the target has to be assigned after activation, before StaticHudUI can place the marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpHud : MonoBehaviour 
{
	public TweenAlpha _ta;
	public TweenScale _ts;
	public Transform _target;
	private Transform _transform;

	private Camera _mainCamera;
	private Camera _uiCamera;

	private Vector3 _offset = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 _NewPos;
	private Vector3 temp_v = new Vector3();

	public GameObject _LeftObj, _RightObj;

	void Awake()
	{
		_transform = transform;

		// Both cameras are cached once from GameManager here, but only the UI camera is looked up
		// again later if it is missing.
		_mainCamera = MonoSingleton<GameManager>.instance._MainCamera;
		_uiCamera = MonoSingleton<GameManager>.instance._UiCamera;
	}
	void OnEnable()
	{
		Init();
	}

	public void StaticHudUI()
	{
		if(_uiCamera == null)
		{
			_uiCamera = MonoSingleton<GameManager>.instance._UiCamera;
		}
		
		if(_target != null && _uiCamera && _mainCamera)
		{
			temp_v = _target.position;
			// Lifts the anchor half a unit on world z before projecting.
			temp_v.z += 0.5f;
			_NewPos = _mainCamera.WorldToViewportPoint(temp_v);
			// A viewport z of zero puts the point on the UI camera's own position plane.
			_NewPos.z = 0.0f;
			_NewPos = _uiCamera.ViewportToWorldPoint(_NewPos) + _offset; 
			_transform.position = _NewPos;
		}
	}

	public void Ddestory()
	{
		// Re-shows both side pieces before pooling, so the next user starts with both visible.
		_LeftObj.SetActive(true);
		_RightObj.SetActive(true);

		MonoSingleton<MapPoolManager>.instance.Remove(gameObject, this.name);
	}

	void Init()
	{
		// Detaches from any previous parent so the zero position and unit scale are in world
		// terms.
		_transform.parent = null;
		_transform.position = Vector3.zero;
		_transform.localPosition = Vector3.zero;
		_transform.localScale = Vector3.one;
		_target = null;

		// Rewinds the scale tween so each reuse replays it from its start.
		_ts.ResetToBeginning();
		_ts.enabled = true;
	}
}
