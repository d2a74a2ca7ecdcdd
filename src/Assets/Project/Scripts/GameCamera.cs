/*
 * Follows the Player-tagged object with a camera that trails behind it, eases closer during the
 * no-oil state and shakes after hits. Update turns the current shake intensity into random
 * position and rotation offsets and decays it. LateUpdate, which runs after every Update, finds
 * the target if needed, eases the distances, and places the camera, the audio listener and the
 * shaken rotation. HitShake refills the intensity.
 */
using UnityEngine;
using System;
public class GameCamera : MonoSingleton<GameCamera>{
	private Transform _target;
	public Camera _mainCamera { get; private set; }
	
	public Transform _transform;
	private Vector3 _targetOri = new Vector3();
	private float _fDist = 15.0f;
	private float _feverDist = 12.0f;
	private float _CurDist = 15.0f;
	private float _ZDist = 4f;
	private float _FeverZDist = 2f;
	private float _CurZDist = 4f;
	
	private Vector3 _shakePosition;
	private Quaternion _shakeRotation;
	private Quaternion _oriRotation;
	
	public float _shake_decay = 0.002f;
	
	public float _shake_intansity;
	
	public float _shake_maxintansity = 0.12f;
	
	public Transform _Listener;
	
	
	private float _SmoothDTime;
	
	protected GameManager _gameManagerInstance;
	
	protected override void Awake()
	{
		base.Awake();
		
		_mainCamera = _transform.GetComponent<Camera>();
		_oriRotation = _transform.rotation;
		
		_gameManagerInstance = MonoSingleton<GameManager>.instance;
	}
	
	void Start(){
		ResetTarget();
	}
	
	void Update () {
		
		// Intensity falls by the frame time, so a full 0.12 shake lasts about 0.12 seconds.
		if(_shake_intansity > 0){
			_shakePosition = UnityEngine.Random.insideUnitSphere * _shake_intansity;
			
			_shakeRotation.x = UnityEngine.Random.Range(-_shake_intansity , _shake_intansity) * .001f;
			_shakeRotation.y = UnityEngine.Random.Range(-_shake_intansity , _shake_intansity) * .001f;
			_shakeRotation.z = UnityEngine.Random.Range(-_shake_intansity , _shake_intansity) * .001f;
			_shakeRotation.w = UnityEngine.Random.Range(-_shake_intansity , _shake_intansity) * .001f;
			
			_shake_intansity -= Time.smoothDeltaTime;
		}
		else{
			_shakePosition = Vector3.zero;
			_shakeRotation.x = 0;
			_shakeRotation.y = 0;
			_shakeRotation.z = 0;
			_shakeRotation.w = 0;
		}
		
	}
	void LateUpdate()
	{
		// During the clear sequence or after game over, the camera is left wherever it last was.
		if(_gameManagerInstance._IsClearDirection) return;
		if(_gameManagerInstance._IsGameOver) return;
		
		
		
		// target을 못찾았을 시 다시 찾기.
		if(_target == null )
		{
			GameObject _Player = null;
			_Player = GameObject.FindGameObjectWithTag("Player");
			if(_Player){
				_target = _Player.transform;
				// _targetOri is recorded only when the target is found here. ResetTarget leaves it
				// at its initial zero vector, so offsets are then measured from the world origin.
				_targetOri = _target.position;
			}
			
		}
		
		if(_target != null)
		{
			
			// Distances change at four units per second: 15 to 12 takes 0.75 s, and the Z offset
			// from 4 to 2 takes 0.5 s.
			_SmoothDTime = Time.smoothDeltaTime * 4;
			
			if(MonoSingleton<GameInfoManager>.instance._IsNoOilFray){
				
				if(_CurDist != _feverDist){
					_CurDist -= _SmoothDTime;
					// Clamping keeps the step from overshooting the no-oil value; the else branch
					// clamps the same way on the way back out.
					if(_CurDist <= _feverDist){
						_CurDist = _feverDist;
					}
				}
				
				
				if(_CurZDist != _FeverZDist){
					_CurZDist -= _SmoothDTime;
					if(_CurZDist <= _FeverZDist){
						_CurZDist = _FeverZDist;
					}
				}
				
				
				
			}
			else{
				
				
				if(_CurDist != _fDist){
					_CurDist += _SmoothDTime;
					if(_CurDist >= _fDist){
						_CurDist = _fDist;
					}
				}
				
				if(_CurZDist != _ZDist){
					_CurZDist += _SmoothDTime;
					if(_CurZDist >= _ZDist){
						_CurZDist = _ZDist;
					}
				}
				
				
			}
			
			Vector3 _calcu = _target.transform.position - _targetOri;
			
			
			
			Vector3 newPos = _target.position;
			
			_Listener.position = newPos;
			
			// The camera follows half of the target's sideways movement and keeps its height. It
			// sits _CurZDist ahead in z, then is pulled back along its forward axis by _CurDist.
			newPos.x = (_calcu.x * 0.5f);
			newPos.z = _calcu.z + _CurZDist ;
			_transform.position = newPos - (_transform.forward * _CurDist) + _shakePosition;
			
			
			// Shake offsets are added to the stored starting rotation component by component, so
			// the base orientation itself never accumulates changes.
			_transform.rotation = new Quaternion(_oriRotation.x + _shakeRotation.x,
			                                     _oriRotation.y + _shakeRotation.y,
			                                     _oriRotation.z + _shakeRotation.z,
			                                     _oriRotation.w + _shakeRotation.w);
		}
		
		
	}
	
	
	
	// 태그 검색을 통해 게임오브젝트를 가져옵니다.
	public void ResetTarget()
	{
		GameObject _Player = null;
		_Player = GameObject.FindGameObjectWithTag("Player");
		if(_Player){
			_target = _Player.transform;
		}
	}
	
	public void HitShake()
	{
		// A running shake stronger than the maximum is left alone; otherwise intensity is reset to
		// full strength.
		if(_shake_intansity > _shake_maxintansity){
			
			return;
		}
		// 흔들림 게이지를 지정해서 흔들림.
		_shake_intansity = _shake_maxintansity;
	}
}
