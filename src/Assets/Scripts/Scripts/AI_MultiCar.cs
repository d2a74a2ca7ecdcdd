/*
 * Smooths the movement of a remote or AI car from position messages that are spaced by about 0.33
 * seconds. Each message sets a start point and a destination, and Update interpolates between them
 * over _timePerUpdate. After that it keeps moving with the last velocity until the next message
 * arrives.
 */
using UnityEngine;
using System.Collections;

public class AI_MultiCar : MonoBehaviour {

	private Vector3 _startPos;

	private Vector3 _destinationPos;

	private float _lastUpdateTime;

	private float _timePerUpdate = 0.33f;

	private Vector3 _lastKnownVel;

	private Transform _Trans;

	private int _lastMessageNum;

	private bool _IsFirstMove = true;

	protected GameManager _gameManagerInstance;

	public float _LastUpdateTime { get { return _lastUpdateTime; } }

	void Start()
	{
		if ( _Trans == null)
			_Trans = transform;

		_gameManagerInstance = MonoSingleton<GameManager>.instance;
	}

	public void Init( Vector3 pos )
	{
		if ( _Trans == null)
			_Trans = transform;

		_Trans.localPosition = pos;
		_startPos = pos;
		_lastUpdateTime = Time.time;
		_lastMessageNum = 0;

		if ( MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY )
			StartCoroutine(FirstDelay());
		else if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)// 혼자하기에서의 ICON 등장
			_IsFirstMove = false;

	}

	void Update()
	{
		if ( _gameManagerInstance._IsMultiStart )
		{
			// E.g. 0.165 s after a message the fraction is 0.5, so the car sits halfway between
			// the two points.
			float lerpFraction = (Time.time - _lastUpdateTime) / _timePerUpdate;

			if(lerpFraction <= 1)
			{
				_Trans.position = Vector3.Lerp(_startPos, _destinationPos, lerpFraction);
			}
			else
			{
				_Trans.position = _Trans.position + _lastKnownVel * Time.deltaTime;
			}
		}
	
	}

	public void SetCarInformation(float posX, float posY, float velX, float velY, float rotZ)
	{
		// Snaps to the given point and sets start equal to destination, so the car holds still
		// until extrapolation takes over.
		_Trans.position = new Vector3(posX, posY, 0.0f);
		_Trans.rotation = Quaternion.Euler(0, 0, rotZ);
		_lastKnownVel = new Vector3(velX, velY, 0.0f);									
		_startPos = _Trans.position;																//start 의 위치는 ?
		_destinationPos = new Vector3(posX, posY, 0.0f);												//destination 의 위치
		_lastUpdateTime = Time.time;
	}

	public void SetCarInformation(int messageNum, float posX, float posZ)
	{
		// Drops stale or duplicate messages whose number is not newer than the last one.
		if (messageNum <= _lastMessageNum)
		{
			return;
		}
		_lastMessageNum = messageNum;

		// During the first movement phase only X is followed and Z stays at 0; AI play skips this
		// phase.
		if ( _IsFirstMove)
		{
			// Velocity is the step divided by the interval, e.g. 3.3 units / 0.33 s = 10 units per
			// second.
			_lastKnownVel = (new Vector3(posX,0.0f, 0.0f) - _Trans.position) / _timePerUpdate;
			_startPos = _Trans.position;																//start 의 위치는 ?
			_destinationPos = new Vector3(posX, 0.0f, 0.0f);												//destination 의 위치
			_lastUpdateTime = Time.time;
		}
		else
		{
			_lastKnownVel = (new Vector3(posX,0.0f, posZ) - _Trans.position) / _timePerUpdate;
			_startPos = _Trans.position;																//start 의 위치는 ?
			_destinationPos = new Vector3(posX, 0.0f, posZ);												//destination 의 위치
			_lastUpdateTime = Time.time;
		}
	}

	public void OnCarDestroy()
	{
		_gameManagerInstance.ShowDestroyPlayerEffect_Multi( _Trans, gameObject);
		
		gameObject.SetActive(false);
	}

	IEnumerator FirstDelay()
	{
		// Multiplay begins following Z 10 seconds after Init.
		yield return new WaitForSeconds(10.0f);
		_IsFirstMove = false;
	}
}
