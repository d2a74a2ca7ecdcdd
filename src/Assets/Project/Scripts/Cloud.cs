/*
 * Moves a pooled cloud across the scene each frame and sets its look when it is spawned.
 * CloudManager takes an object from MapPoolManager and calls Init on it. Init places the cloud,
 * sets its sideways speed, and picks its transparency and shadow mode from the game mode and
 * progress. LateUpdate then drifts the cloud left at that speed and backward at the player's
 * current speed. When the cloud passes the x or z limit, it goes back to the pool and
 * CloudManager's live count drops, which lets CloudManager spawn the next one.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	
	/// <summary>
	/// Sideways drift speed; Init overwrites it with the 0.3 to 1.5 value that CloudManager rolls.
	/// </summary>
	float _Speed = 1.5f;
	float _BackSpeed = 1f;
	
	Transform Trans;
	float temp_DeltaTime;
	protected GameManager _gameManagerInstance;
	
	Vector3 _VBack = Vector3.back;
	Vector3 _VLeft = Vector3.left;
	
	public MeshRenderer _Mrenderer;
	
	void Awake () {

		
		// Trans and the GameManager reference are cached here, and both Init and LateUpdate write
		// or read through them.
		Trans = gameObject.transform;
		_gameManagerInstance = MonoSingleton<GameManager>.instance;

	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Clouds move only while a game is playing and not stopped; otherwise they hold still.
		if(!_gameManagerInstance._IsGameStop && _gameManagerInstance._IsGamePlaying){
			
			
			// Backward speed follows the player so clouds scroll past with the road, and it drops
			// to zero once the player dies.
			if(_gameManagerInstance.IsPlayerDie){
				
				_BackSpeed = 0;
				
			}
			else{
				_BackSpeed = _gameManagerInstance.PlayerCurspeed;
				
			}
			
			temp_DeltaTime = Time.smoothDeltaTime;
			// Translate without a Space argument moves in local space, so a cloud tilted by Init
			// drifts along its own left axis.
			Trans.Translate(_VLeft  * _Speed * temp_DeltaTime);
			
			// Passing x -15 or z -30 returns the object to the pool and lowers CloudManager's
			// count, which lets its coroutine create a replacement.
			if(Trans.position.x <= -15f || Trans.position.z <= -30){
				MonoSingleton<MapPoolManager>.instance.Remove( gameObject , name );
				MonoSingleton<CloudManager>.instance._ExistentCloudCnt--;
			}
			Trans.Translate(_VBack  * _BackSpeed * temp_DeltaTime);
			
		}
		
	}
	public void Init( float spd, Vector3 pos, Quaternion rot , bool isrotate ){
		
		// Render queue 4000 is set on the material each time the cloud is initialised.
		_Mrenderer.material.renderQueue = 4000;
		
		_Speed = spd;
		Trans.position = pos;
		Trans.rotation = rot;
		
		// Random.Range with integer bounds excludes the upper bound, so the X tilt is a whole
		// number of degrees from 0 to 179.
		if(isrotate){
			Trans.localRotation = Quaternion.Euler((float)Random.Range (0,180) , 0 , 0);
		}
		
		// In stage mode, opacity and shadows step up at stages 30, 60 and 90. For example, stage
		// 75 takes the >= 60 branch, giving alpha 0.7254 with shadows cast and the mesh drawn.
		// Below stage 30 the material goes through SetAlpha(150f) and the cloud only casts
		// shadows.
		if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.STAGE){
			if(_gameManagerInstance._StageNum >= 90){
				Color __Color = _Mrenderer.material.color;
				__Color.a = 0.8627f;
				_Mrenderer.material.color = __Color;	
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On	;
			}
			else if(_gameManagerInstance._StageNum >= 60){
				
				Color __Color = _Mrenderer.material.color;
				__Color.a = 0.7254f;
				_Mrenderer.material.color = __Color;	
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On	;
			}
			else if(_gameManagerInstance._StageNum >= 30){
				
				Color __Color = _Mrenderer.material.color;
				__Color.a = 0.5882f;
				_Mrenderer.material.color = __Color;	
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On	;
			}
			else{
				
				
				_Mrenderer.material.SetAlpha(150f);
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.ShadowsOnly;
			}
			
		}
		else if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.INFINITY){
			if(_gameManagerInstance._Distance >= 2000){
				Color __Color = _Mrenderer.material.color;
				__Color.a = 0.8627f;
				_Mrenderer.material.color = __Color;	
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On	;
			}
			else if(_gameManagerInstance._Distance >= 1500){
				
				Color __Color = _Mrenderer.material.color;
				__Color.a = 0.7254f;
				_Mrenderer.material.color = __Color;	
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On	;
			}
			else if(_gameManagerInstance._Distance >= 1000){
				
				Color __Color = _Mrenderer.material.color;
				__Color.a = 0.5882f;
				_Mrenderer.material.color = __Color;	
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On	;
			}
			else{
				
				_Mrenderer.material.SetAlpha(150f);
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.ShadowsOnly;
			}
			
		}
		else if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY ||
		        MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY){
			if(_gameManagerInstance._Distance >= 900){
				Color __Color = _Mrenderer.material.color;
				__Color.a = 0.8627f;
				_Mrenderer.material.color = __Color;	
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On	;
			}
			else if(_gameManagerInstance._Distance >= 700){
				
				Color __Color = _Mrenderer.material.color;
				__Color.a = 0.7254f;
				_Mrenderer.material.color = __Color;	
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On	;
			}
			else if(_gameManagerInstance._Distance >= 500){
				
				Color __Color = _Mrenderer.material.color;
				__Color.a = 0.5882f;
				_Mrenderer.material.color = __Color;	
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On	;
			}
			else{
				
				
				_Mrenderer.material.SetAlpha(150f);
				_Mrenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.ShadowsOnly;
			}
			
		}
		
	}
}
