/*
 * Places a pooled HUD element over a world target when StaticHudUI is called. It projects the
 * target through the main camera into viewport space, then back out through the UI camera, and
 * shifts the result by a fixed offset. LateUpdate only fills in a missing UI camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class FollowUI : MonoBehaviour 
{
	public Transform _target;
	private Transform _transform;
	private Vector3 _offset = new Vector3(0.0f, -439.0685f, 0.0f);

    public Camera _mainCamera;
	public Camera _uiCamera;


	private Vector3 _NewPos;

	void Awake()
	{
		_transform = transform;
	}
	void OnEnable()
	{
		Init ();
	}
	void LateUpdate()
	{
		if(_uiCamera == null)
		{
			_uiCamera = MonoSingleton<GameManager>.instance._UiCamera;
		}

		if(_target != null && _uiCamera && _mainCamera)
		{
		}
	}

	public void StaticHudUI()
	{
		if(_uiCamera == null)
		{
			_uiCamera = MonoSingleton<GameManager>.instance._UiCamera;
		}
		
		if(_target != null && _uiCamera && _mainCamera)
		{
					_NewPos = _mainCamera.WorldToViewportPoint(_target.position);
					// Sets how far in front of the UI camera the point is placed when converting
					// back to world space.
					_NewPos.z = -90.0f;
					_NewPos = _uiCamera.ViewportToWorldPoint(_NewPos) + _offset;
			_transform.position = _NewPos;
		}

	}


	public void Ddestory()
	{
		MonoSingleton<MapPoolManager>.instance.Remove(gameObject, this.name);
	}


	void Init()
	{
		// Runs on every enable, so a reused pooled object starts from the origin with the fixed
		// stretch scale.
		_transform.position = Vector3.zero;
		_transform.localPosition = Vector3.zero;
		_transform.localScale = new Vector3(1.05f, 1.15f, 1.05f);
	}
}
