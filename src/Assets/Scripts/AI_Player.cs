/*
 * Runs the player's car as a state machine on top of AI_Base. StartState picks a coroutine for
 * READY, SLIP, ACCIDENT or DESTORY, while DRIVING only sets _isDrive so that LateUpdate does the
 * per-frame speed easing, steering and lane clamping. SetBooster, SetSlowly, SetFever and
 * ResetPlayerSpeed rewrite maxspeeed, acceleration and the trail, and LateUpdate then eases
 * currentSpeed toward the new maxspeeed. The slip and accident coroutines push the car sideways
 * and then switch back to DRIVING. A wall hit during a slip either destroys the car or, in
 * multiplayer and AI modes, sets _MultiSlipState for stateSlip to consume.
 */
using UnityEngine;
using System.Collections;
using ParticleWorks;
using Zero;
using System.Collections.Generic;

public class AI_Player : AI_Base
{
	public GameObject _LeftComboUIPos;
	public GameObject _RightComnboUIPos;
	public FeverCollider _FCollider;
	public PlayerInfoUI _playerinfoUI;
	public PlayerSkillUI _playerskillUI;
	public GameObject _HudUIObj;
	public ManualTrail _ManualTrail;
	public GameObject _Shield;
	public GameObject _SlowDust;
	/// <summary>
	/// Cached and reused by stateReady, so each 0.1 s poll does not allocate a new wait object.
	/// </summary>
	private WaitForSeconds _wait_010 = new WaitForSeconds (0.1f);

	public Transform _RTrans;
	public GameObject _LightObj;
	public List<GameObject> _CarList;

	public bool _left;
	/// <summary>
	/// Direct and temp_T are zeroed when fever cancels invincibility and when the booster turns
	/// off.
	/// </summary>
	public float Direct;
	public float temp_T;
	private float temp_prespd;
	private float temp_postspd;
	public bool _IsWall;
	/// <summary>
	/// Lateral bounds for steering, set in Start for the current car; LateUpdate clamps x to them.
	/// </summary>
	private float CarLeftXmax;
	private float CarRightXmax;
	/// <summary>
	/// Frame delta shared by LateUpdate and the coroutines, refreshed from Time.smoothDeltaTime
	/// before each use.
	/// </summary>
	private float temp_deltaTime;
	/// <summary>
	/// True while stateAccident is running; LateUpdate checks it so an ACCIDENT state whose
	/// coroutine is not yet running gets restarted.
	/// </summary>
	private bool _IsAccident;
	/// <summary>
	/// Set once an accident finishes; nothing in this class clears it.
	/// </summary>
	public bool _IsAccState;
	/// <summary>
	/// Set by OnCollisionEnter in multiplayer and AI modes and consumed (reset) by stateSlip.
	/// </summary>
	public bool _MultiSlipState;
	private float temp_Sidespd = 5f;
	/// <summary>
	/// Yaw rate in degrees per second while steering.
	/// </summary>
	private float _TurnSpeed = 200f;
	/// <summary>
	/// Yaw cap while the car is clear of the bounds; _MinAngle is the smaller cap used at a wall.
	/// </summary>
	private Vector3 _MaxAngle = new Vector3 (0f, 15f, 0f);
	private Vector3 _MinAngle = new Vector3 (0f, 7.5f, 0f);
	private Vector3 _RotationEuler = default(Vector3);
	/// <summary>
	/// Scratch vector for writing a clamped x back into the position.
	/// </summary>
	private Vector3 temp = default(Vector3);

	public override void Awake ()
	{
		base.Awake ();
	}

	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		_gameManagerInstance.AddPlayerHud (this.gameObject);
		_FCollider.gameObject.SetActive (false);

		// Non-basic cars get slightly narrower bounds (about ±2.13) than the basic car (about
		// ±2.21).
		if ((CarNum)MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum != CarNum.BASIC_CAR) {
			CarLeftXmax = -2.129887f;
			CarRightXmax = 2.129887f;
		}
		else {
			CarLeftXmax = -2.2055f;
			CarRightXmax = 2.2056f;
		}
	}

	/// <summary>
	/// Polls every 0.1 s until the game is playing and not stopped, then hands over to DRIVING.
	/// </summary>
	protected IEnumerator stateReady ()
	{
		while (true) {
			yield return _wait_010;
			if (!_gameManagerInstance._IsGameStop && _gameManagerInstance._IsGamePlaying) {
				ChangeState (AISTATE.DRIVING);
				yield break;
			}
		}
	}

	protected override void StartState (AISTATE state)
	{
		// Values outside 0..9 are ignored and leave the current coroutine untouched.
		if (!(state >= 0 && (int)state < 10)) {
			return;
		}
		// Cleared first, so only DRIVING lets LateUpdate move the car.
		_isDrive = false;
		
		switch (state) {
		case AISTATE.READY:
			_coroutine = stateReady ();
			break;
		case AISTATE.DRIVING:
			_isDrive = true;
			break;
		case AISTATE.SLIP:
			SetBreak ();
			_coroutine = stateSlip ();
			break;

		case AISTATE.ACCIDENT:
			SetBreak ();
			_coroutine = stateAccident ();
			break;
		case AISTATE.DESTORY:
			SetBreak ();
			_coroutine = stateDestroy ();
			break;
		}
		if (_coroutine != null) {
			StartCoroutine (_coroutine);
		}
	}

	/// <summary>
	/// Only acts while the slow effect is on: SetBooster(false) restores the base speed and trail,
	/// and the brake value is zeroed.
	/// </summary>
	private void SetBreak ()
	{
		if (_gameManagerInstance._IsSlowly) {
			SetBooster (false, _gameManagerInstance._Carspeed);
			_gameManagerInstance.CurBreakVal = 0f;
		}
	}


	/// <summary>
	/// Stops the effect sound, zeroes speed, marks the car dead and hides the HUD. It then records
	/// one destroy, and in multiplayer sends the game-over message.
	/// </summary>
	protected override IEnumerator stateDestroy ()
	{
		MonoSingleton<SoundManager>.instance._EfmStorage.Stop ();
		currentSpeed = 0f;
		MonoSingleton<SoundManager>.instance.PlayEFMForAndroid (COMMONEFFCLIP.EFF_BOMB);

		_IsDie = true;
		_isDrive = false;
		
		if ((CarNum)MonoSingleton<UserDataManager>.instance._UserInfo._CurCarNum != CarNum.BASIC_CAR)
			_gameManagerInstance.UnActiveNewSkill ();
		
		
		_gameManagerInstance.ShowDestroyPlayerEffect (Trans, this.gameObject);
		MonoSingleton<GameInfoManager>.instance.SetUserInfo (UserInfoType.DESTORY, 1);
		_HudUIObj.SetActive (false);
		if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY) {
			PhotonProtocol.instance.SendGameOverForEach (1);
		}
		yield return null;
	}

	/// <summary>
	/// Runs after the base LateUpdate and does nothing during the clear direction.
	/// </summary>
	public override void LateUpdate ()
	{
		base.LateUpdate ();
		if (_gameManagerInstance._IsClearDirection) {
			return;
		}
		// While not driving, the only work is restarting the accident coroutine if the state is
		// ACCIDENT but stateAccident is not running.
		if (!_isDrive) {
			if (_gameManagerInstance._IsGamePlaying && _coroutine != null) {
				if (GetCurState () == AISTATE.ACCIDENT) {
					if (!_IsAccident) {
						StopCoroutine (_coroutine);
						_coroutine = null;
						_coroutine = stateAccident ();
						StartCoroutine (_coroutine);
					}
				}
			}
			return;
		}

		if (_HudUIObj == null) {
			return;
		}
		// Beyond ±3 on x the car is destroyed, although the rest of this frame still runs.
		if (Trans.position.x < -3 || Trans.position.x > 3) {
			ChangeState (AISTATE.DESTORY);
		}



		// Eases speed toward maxspeeed by acceleration × dt × 200 per frame. With acceleration 0.1
		// at 60 fps, each step is about 0.33. Above the cap the step goes down, otherwise up and
		// capped.
		temp_deltaTime = Time.smoothDeltaTime;
		temp_prespd = currentSpeed;
		if (temp_prespd > maxspeeed) {
			temp_postspd = currentSpeed - acceleration * (temp_deltaTime * 200f);
		} else {
			temp_postspd = currentSpeed + acceleration * (temp_deltaTime * 200f);
			temp_postspd = Mathf.Min (temp_postspd, maxspeeed);
		}
		if (temp_prespd != temp_postspd) {
			currentSpeed = temp_postspd;
		}
		
		// Sideways speed follows forward speed: at speed 10 it is 5 units/s normally, 7.5 while
		// slowed.
		if (IsClick) {
			if (_gameManagerInstance._IsSlowly)
				temp_Sidespd = currentSpeed * 0.75f;		
			else
				temp_Sidespd = currentSpeed * 0.5f;
			
			// At or past a bound, yaw is capped at 7.5° instead of 15°.
			if (Trans.position.x >= CarRightXmax || Trans.position.x <= CarLeftXmax) {
				_IsWall = true;
			}
			else {
				_IsWall = false;
			}
			if (IsLeft) {
				Trans.Translate (Vector3.left * temp_Sidespd * temp_deltaTime, Space.World);
				
				if (!_IsWall) {
					
					Trans.Rotate (0, -_TurnSpeed * temp_deltaTime, 0);
					// eulerAngles.y is 0–360, so GetAngle turns 350 into -10 before comparing with
					// the negative cap.
					if (GetAngle (Trans.eulerAngles.y) <= -_MaxAngle.y) {
						Trans.eulerAngles = -_MaxAngle;
					}
				}
				else {
					Trans.Rotate (0, -_TurnSpeed * temp_deltaTime, 0);
					
					if (GetAngle (Trans.eulerAngles.y) <= -_MinAngle.y) {
						Trans.eulerAngles = -_MinAngle;
					}
				}
				
			}
			
			if (IsRight) {
				
				Trans.Translate (Vector3.right * temp_Sidespd * temp_deltaTime, Space.World);

				if (!_IsWall) {
					Trans.Rotate (0, _TurnSpeed * temp_deltaTime, 0);
					
					if (GetAngle (Trans.eulerAngles.y) >= _MaxAngle.y) {
						Trans.eulerAngles = _MaxAngle;
					}
				}
				else {
					Trans.Rotate (0, _TurnSpeed * temp_deltaTime, 0);
					if (GetAngle (Trans.eulerAngles.y) >= _MinAngle.y) {
						Trans.eulerAngles = _MinAngle;
					}
					
				}
			}
			
			// Pulls x back onto the bound after the sideways move.
			if (Trans.position.x <= CarLeftXmax) {
				temp = Trans.position;
				temp.x = CarLeftXmax;
				Trans.position = temp;
			}
			if (Trans.position.x >= CarRightXmax) {
				temp = Trans.position;
				temp.x = CarRightXmax;
				Trans.position = temp;
			}
			
		}
		
		else {
			
			// With no input the yaw relaxes toward straight at rate dt × 20.
			Trans.rotation = Quaternion.Slerp (Trans.rotation, Quaternion.identity, temp_deltaTime * 20f);
			
		}	
		
	}
	
	public void SetIdentityRotation ()
	{
		Trans.rotation = Quaternion.identity;
		_RTrans.rotation = Quaternion.Euler (Vector3.zero);
	}
	
	/// <summary>
	/// Maps 0–360 to -180..180, e.g. 345 gives -15 and 10 stays 10.
	/// </summary>
	private float GetAngle (float angle)
	{
		if (angle >= 180) {
			return angle - 360;
		}
		return angle;
	}
	
	/// <summary>
	/// StartState's DRIVING case assigns no coroutine. Here acceleration is added once per frame
	/// without delta scaling, and sideways moves use half the forward speed.
	/// </summary>
	protected IEnumerator stateDriving ()
	{
		Trans.rotation = preRotation;
		while (true) {


			temp_deltaTime = Time.smoothDeltaTime;
			
			currentSpeed += acceleration;
			
			currentSpeed = Mathf.Min (currentSpeed, maxspeeed);
			Trans.Translate (_VForward * currentSpeed * temp_deltaTime, Space.World);
				
			if (IsClick) {
					
				if (IsLeft) {
						
					Trans.Translate (_VLeft * currentSpeed * 0.5f * temp_deltaTime, Space.World);
				}
					
				if (IsRight) {
						
					Trans.Translate (_VRight * currentSpeed * 0.5f * temp_deltaTime, Space.World);
				}
					
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Spins the body through _mtr toward ±40° yaw and drifts sideways at 0.3 × (0.8 × maxspeeed).
	/// Escaping needs escapeLeft and escapeRight both to reach CntToRecovery within one 1-second
	/// window, because both counters are wiped every second.
	/// </summary>
	protected IEnumerator stateSlip ()
	{
		SetBooster (false, _gameManagerInstance._Carspeed);
		escapeLeft = 0;
		escapeRight = 0;
		ResetClickToRecovery = 0f;
		while (true) {
			
			temp_deltaTime = Time.smoothDeltaTime;
			
			currentSpeed = maxspeeed * 0.8f;
			
			ResetClickToRecovery += temp_deltaTime;
			
			if (!IsRightSlip) {
				
				_mtr.from = new Vector3 (0f, 0f, 0f);
				_mtr.to = new Vector3 (0f, -40f, 0f);
				_mtr.enabled = true;
				
				Trans.Translate (_VLeft * currentSpeed * 0.3f * temp_deltaTime, Space.World);
				
			} else if (IsRightSlip) {
				
				_mtr.from = new Vector3 (0f, 0f, 0f);
				_mtr.to = new Vector3 (0f, 40f, 0f);
				_mtr.enabled = true;
				Trans.Translate (_VRight * currentSpeed * 0.3f * temp_deltaTime, Space.World);
			}
			
			
			
			if (ResetClickToRecovery >= 1f) {
				escapeLeft = 0;
				escapeRight = 0;
				ResetClickToRecovery = 0f;
			}
			
			if (escapeLeft >= CntToRecovery && escapeRight >= CntToRecovery) {
				escapeLeft = 0;
				escapeRight = 0;
				_mtr.enabled = false;
				_mtr.ResetToBeginning ();
				Trans.rotation = preRotation;
				_RTrans.rotation = Quaternion.Euler (Vector3.zero);
				
				ChangeState (AISTATE.DRIVING);
				break;
			}
			
			// After a wall hit in multiplayer or AI mode, the slip ends at once. Speed drops to 2
			// and MultiCrushState ramps acceleration back up.
			if (_MultiSlipState) {
				
				_MultiSlipState = false;
				StartCoroutine (MultiCrushState());
				
				currentSpeed = 2f;
				escapeLeft = 0;
				escapeRight = 0;
				_mtr.enabled = false;
				
				_mtr.ResetToBeginning ();
				Trans.rotation = preRotation;
				_RTrans.rotation = Quaternion.Euler (Vector3.zero);
				
				ChangeState (AISTATE.DRIVING);
				
				break;
			}
			yield return null;
		}
		
		
		yield return null;
	}
	
	/// <summary>
	/// Pushes the car sideways for 0.2 s at 0.65 × half of maxspeeed, tilting _RTrans ±15°. With
	/// maxspeeed 10 that is 3.25 units/s, about 0.65 units in total.
	/// </summary>
	protected IEnumerator stateAccident ()
	{
		_IsAccident = true;
		SetBooster (false, _gameManagerInstance._Carspeed);
		ResetAvoidToRecovery = 0f;
		
		while (true) {
			
			temp_deltaTime = Time.smoothDeltaTime;
			
			ResetAvoidToRecovery += temp_deltaTime;
			currentSpeed = maxspeeed * 0.5f;
			
			if (!IsRightAvoid) {
				
				_RTrans.rotation = Quaternion.Euler (Vector3.up * -15f);
				
				Trans.Translate (_VLeft * currentSpeed * 0.65f * temp_deltaTime, Space.World);
			} else if (IsRightAvoid) {
				
				_RTrans.rotation = Quaternion.Euler (Vector3.up * 15f);
				
				Trans.Translate (_VRight * currentSpeed * 0.65f * temp_deltaTime, Space.World);
			}
			
			if (ResetAvoidToRecovery >= 0.2f) {
				
				ResetAvoidToRecovery = 0f;
				_mtr.enabled = false;
				_mtr.ResetToBeginning ();
				Trans.rotation = preRotation;
				_RTrans.rotation = Quaternion.Euler (Vector3.zero);
				
				ChangeState (AISTATE.DRIVING);
				break;
			}
			yield return null;
		}
		
		
		// One more frame passes after switching to DRIVING before _IsAccident clears and
		// _IsAccState is set.
		yield return null;
		_IsAccident = false;
		_IsAccState = true;
	}
	
	/// <summary>
	/// Restores the default driving values and clears input and death. It reparents the HUD under
	/// the player HUD anchor with unit scale and identity rotation, and rebinds the skill UI to
	/// this car before driving.
	/// </summary>
	public void ResetPlayer ()
	{
		currentSpeed = 0.1f;
		acceleration = 0.1f;
		maxspeeed = 10f;
		friction = 0.3f;
		escapeLeft = 0;
		escapeRight = 0;
		ResetAvoidToRecovery = 0f;
		
		_mtr.enabled = false;
		_mtr.ResetToBeginning ();
		IsLeft = false;
		preLeft = false;
		IsRight = false;
		preRight = false;
		IsClick = false;
		_IsDie = false;
		_HudUIObj.SetActive (true);
		Transform temp = _HudUIObj.transform;
		temp.parent = _gameManagerInstance._PlayerHudpos;
		temp.localScale = _VOne;
		temp.localRotation = _QIdentity;
		
		PlayerSkillUI playerskil = _HudUIObj.GetComponent <PlayerSkillUI> ();
		playerskil._player = this.gameObject.GetComponent <AI_Player> ();
		playerskil._target = this.gameObject.transform;
		
		_playerskillUI = playerskil;
		
		ChangeState (AISTATE.DRIVING);
	}
	
	/// <summary>
	/// Only wall hits during SLIP count. Multiplayer and AI modes reset and flag a multi-slip,
	/// while other modes destroy the car.
	/// </summary>
	void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.CompareTag ("Wall") && state == AISTATE.SLIP) {
			
			
			if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY ||
			    MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY) {
				_gameManagerInstance.BtnReset ();
				_MultiSlipState = true;
			} else {
				ChangeState (AISTATE.DESTORY);
			}
		}
	}
	
	/// <summary>
	/// Acceleration climbs from 0.01 by 0.01 per second, so reaching the 0.1 cap takes about 9 s.
	/// </summary>
	IEnumerator MultiCrushState ()
	{
		acceleration = 0.01f;
		while (true) {
			if (acceleration >= 0.1f) {
				acceleration = 0.1f;
				break;
			}
			acceleration += Time.smoothDeltaTime * 0.01f;
			yield return null;
		}
	}
	
	/// <summary>
	/// Turning fever on cancels invincibility and slow, then sets maxspeeed 20, acceleration 0.3
	/// and trail offset -0.2, and activates the fever collider. Turning it off only adjusts the
	/// trail and collider, so the speed values stay until another setter runs.
	/// </summary>
	public void SetFever (bool state)
	{
		if (state) {
			
			if (_gameManagerInstance._IsInvincibility) {
				_gameManagerInstance._IsInvincibility = false;
				Direct = 0f;
				temp_T = 0f;
			}
			
			if (_gameManagerInstance._IsSlowly) {
				_gameManagerInstance._IsSlowly = false;
				// Stopping by name works here because SetSlowly starts StartSlow by the same
				// string name.
				StopCoroutine ("StartSlow");
			}
			
			_ManualTrail.lagTime = 0.05f;	
			maxspeeed = 20f;
			_ManualTrail.offset = maxspeeed * -0.01f;
			
			acceleration = 0.3f;
			_FCollider.gameObject.SetActive (true);
			_FCollider.StartCoroutine ("OnFeverSphere");
			
		} else {
			_ManualTrail.lagTime = 0.03f;	
			_ManualTrail.offset = maxspeeed * -0.01f;
			
			if (_FCollider.gameObject.activeSelf) {
				_FCollider.StartCoroutine ("OffFeverSphere");
			}
			
		}
	}
	
	/// <summary>
	/// maxspd 10 gives current and max speed 6 and trail offset -0.006. The trail lag then decays
	/// through StartSlow.
	/// </summary>
	public void SetSlowly (bool state, int maxspd)
	{
		if (state) {
			StartCoroutine ("StartSlow");
			currentSpeed = maxspd * 0.6f;
			maxspeeed = maxspd * 0.6f;
			_ManualTrail.offset = maxspeeed * -0.001f;
			acceleration = 0.05f;
			SetLineColor (SKILLTYPE.SLOW);
		} else {
			StopCoroutine ("StartSlow");
			_ManualTrail.lagTime = 0.03f;	
			maxspeeed = maxspd;
			_ManualTrail.offset = maxspeeed * -0.01f;
			acceleration = 0.1f;
			SetLineColor (SKILLTYPE.NONE);
			_SlowDust.SetActive (false);
			
		}
	}
	
	/// <summary>
	/// Lag shrinks by 0.1 per second and floors at 0, so it goes from 0.03 to 0 in 0.3 s. It runs
	/// until stopped by name.
	/// </summary>
	IEnumerator StartSlow ()
	{
		while (true) {
			
			_ManualTrail.lagTime -= Time.smoothDeltaTime * 0.1f;
			if (_ManualTrail.lagTime <= 0f) {
				_ManualTrail.lagTime = 0f;
			}
			yield return null;
		}
		
		
	}
	
	/// <summary>
	/// On, speed and cap jump to maxspd + 4 (10 becomes 14), with acceleration 1, a wider trail and
	/// the shield shown. Off, currentSpeed is left alone, so LateUpdate eases it down: 14 back to
	/// 10 takes about 12 frames at 60 fps with acceleration 0.1.
	/// </summary>
	public void SetBooster (bool state, int maxspd)
	{
		if (state) {
			_ManualTrail.GetComponent<LineRenderer> ().startWidth = 0.3f;
			_ManualTrail.GetComponent<LineRenderer> ().endWidth = 0.3f;
			_ManualTrail.lagTime = 0.04f;
			currentSpeed = maxspd + 4f;
			maxspeeed = maxspd + 4f;
			_ManualTrail.offset = maxspeeed * -0.01f;
			acceleration = 1f;

			SetLineColor (SKILLTYPE.BOOSTER);
			
		} else {
			ResetSkillInfo ();
			_ManualTrail.GetComponent<LineRenderer> ().startWidth = 0.15f;
			_ManualTrail.GetComponent<LineRenderer> ().endWidth = 0.15f;
			_ManualTrail.lagTime = 0.03f;
			maxspeeed = maxspd;
			_ManualTrail.offset = maxspeeed * -0.01f;
			acceleration = 0.1f;
			Direct = 0f;
			temp_T = 0f;
			
			SetLineColor (SKILLTYPE.NONE);
			
		}
	}
	
	public void ResetPlayerSpeed ()
	{
		maxspeeed = _gameManagerInstance._Carspeed;
		_ManualTrail.offset = maxspeeed * -0.01f;
		currentSpeed = 10f;
		acceleration = 0.1f;
	}
	
	public void ResetSkillInfo ()
	{
		_Shield.SetActive (false);
		_SlowDust.SetActive (false);
		
	}
	
	/// <summary>
	/// Fades the shield's emission from 6 at 20 per second, hiding it after about 0.3 s.
	/// </summary>
	IEnumerator TurnOffBooster ()
	{		
		UnityEngine.ParticleSystem.EmissionModule _em = _Shield.GetComponent<ParticleSystem>().emission;
		float temp_val = 6f;
		while (true) {
			
			temp_val -= Time.smoothDeltaTime * 20f;
			_em.rateOverTime = temp_val;
			if (temp_val <= 0f) {
				_Shield.SetActive (false);
				break;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// NONE changes nothing. BOOSTER shows the shield at emission 6, and SLOW hides both effects
	/// before showing the slow dust.
	/// </summary>
	public void SetLineColor (SKILLTYPE type)
	{
		switch (type) {
		
		case SKILLTYPE.NONE:
			break;
		case SKILLTYPE.BOOSTER:
			
			UnityEngine.ParticleSystem.EmissionModule _em1 = _Shield.GetComponent<ParticleSystem>().emission;
			_em1.rateOverTime = 6f;
			_Shield.SetActive (true);
			break;
			
		case SKILLTYPE.SLOW:
			
			ResetSkillInfo ();
			_SlowDust.SetActive (true);
			break;
		}
		
	}
	
	/* チューンナップパーツ設定処理 */
	public List<GameObject> _ListAntenna;
	public List<GameObject> _ListBumper;
	public GameObject _GaugeObj;
	public List<GameObject> _ListMuffler;
	public List<GameObject> _ListSpoiler;
	
	/// <summary>
	/// Each of the four part lists is hidden and then one entry is shown by level: 1–3 shows index
	/// 0, 4–5 index 1, 6–7 index 2, 8–9 index 3, and 10 or more index 4. Each list therefore needs
	/// at least five entries. A level of 0 or below shows none.
	/// </summary>
	public void SetCostomParts ()
	{
		for (int i = 0; i < _ListAntenna.Count; i++) {
			_ListAntenna [i].SetActive (false);
		}
		
		if (MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel != 0) {
			if (MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 10) {
				_ListAntenna [4].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 8) {
				_ListAntenna [3].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 6) {
				_ListAntenna [2].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 4) {
				_ListAntenna [1].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 1) {
				_ListAntenna [0].SetActive (true);
			}
		}
		
		for (int i = 0; i < _ListBumper.Count; i++) {
			_ListBumper [i].SetActive (false);
		}
		
		if (MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel != 0) {
			if (MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 10) {
				_ListBumper [4].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 8) {
				_ListBumper [3].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 6) {
				_ListBumper [2].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 4) {
				_ListBumper [1].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 1) {
				_ListBumper [0].SetActive (true);
			}
		}
		
		// The gauge shows only when the magnet is not owned.
		if (MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet) {
			_GaugeObj.SetActive (false);
		} else {
			_GaugeObj.SetActive (true);
		}
		
		for (int i = 0; i < _ListMuffler.Count; i++) {
			_ListMuffler [i].SetActive (false);
		}
		
		if (MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel != 0) {
			if (MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 10) {
				_ListMuffler [4].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 8) {
				_ListMuffler [3].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 6) {
				_ListMuffler [2].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 4) {
				_ListMuffler [1].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 1) {
				_ListMuffler [0].SetActive (true);
			}
		}
		
		for (int i = 0; i < _ListSpoiler.Count; i++) {
			_ListSpoiler [i].SetActive (false);
		}
		
		if (MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel != 0) {
			if (MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 10) {
				_ListSpoiler [4].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 8) {
				_ListSpoiler [3].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 6) {
				_ListSpoiler [2].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 4) {
				_ListSpoiler [1].SetActive (true);
			} else if (MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 1) {
				_ListSpoiler [0].SetActive (true);
			}
		}
		
		
	}
	
	public void SetShowLight (bool val)
	{
		_LightObj.SetActive (val);
	}
	
	/// <summary>
	/// The CarNum value is used directly as the index, so _CarList order must follow the enum.
	/// </summary>
	public void SetInGameCar (CarNum cNum)
	{
		for (int i = 0; i < _CarList.Count; i++) {
			_CarList [i].SetActive (false);
		}
		_CarList [(int)cNum].SetActive (true);
	}
}
