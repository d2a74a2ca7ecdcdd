/*
 * Drives a car model shown in the menus: it turns the model from drag input, fades the headlight
 * flares by their depth, and shows upgrade parts chosen from the player's skill levels in
 * UserDataManager. Each skill maps to a list of part objects, and levels 1–3, 4–5, 6–7, 8–9 and 10
 * or more pick list entries 0 through 4, except the gauge list, which fills up cumulatively.
 * SetCostomParts(type, level) disables the garage buttons, stores the part list in temp_Lists and
 * starts a coroutine that swings the car to a fixed angle for that skill before swapping the part
 * with tweens, effects and sounds. Both branches of those coroutines start OnTwistEffect, which
 * re-enables the garage buttons after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Testrotation : MonoBehaviour {
	/// <summary>
	/// When true, Start does no setup, Update skips the flare fading, SetTouch leaves the
	/// headlights alone and UnsetCostomParts returns at once.
	/// </summary>
	public bool _IsQMark;
	/// <summary>
	/// In the garage, OnEnable resets the car to _OriginAngle and parts are not filled in
	/// automatically on start or enable.
	/// </summary>
	public bool _IsGarage;
	Transform _Trans;
	GameObject _MainTex;

	/// <summary>
	/// Set only through SetTouch; Update does nothing while it is false.
	/// </summary>
	bool _IsTouch;
	public GameObject _LeftHeadLight;
	public GameObject _RightHeadLight;
	Transform _LHLTrans;
	Transform _RHLTrans;
	LensFlare _LHLFlare;
	LensFlare _RHLFlare;

	public List<GameObject> _ListAntenna;
	public List<GameObject> _ListBrake;
	public List<GameObject> _ListBumper;
	public List<GameObject> _ListGauge;
	public List<GameObject> _ListMuffler;
	public List<GameObject> _ListSpoiler;

	public GameObject _EffAntena;
	public GameObject _EffBreakL;
	public GameObject _EffBreakR;
	public GameObject _EffBumper;
	public GameObject _EffGauge;
	public GameObject _EffMuffler;
	public GameObject _EffSpolier;

	public GameObject _GaugeObj;

	/// <summary>
	/// Set by the switch in SetCostomParts(type, level) and read by the coroutines only after their
	/// rotation ends, so it holds whichever list the most recent call chose.
	/// </summary>
	List<GameObject> temp_Lists;
	/// <summary>
	/// SetTouch ignores every call while this is false, so touching can neither turn the headlights
	/// on nor start the flare updates.
	/// </summary>
	public bool _IsLightOn = true;

	public Transform _TwistEff;

	/// <summary>
	/// Depth at which the flare formula in Update reaches zero brightness; ZdifferenceVlaue is the
	/// depth span over which brightness rises by BdifferenceVlaue.
	/// </summary>
	float MaxLightZ = 7.861966f;
	float BdifferenceVlaue = 0.35f;
	float ZdifferenceVlaue = 10.723931f;

	/// <summary>
	/// Y angles in degrees that the upgrade coroutines turn the car to, one per skill, plus the
	/// resting angle used in the garage; they are negative because localEulerAngles reports 0–360
	/// and the coroutines compare against both forms.
	/// </summary>
	private static float _OriginAngle = -145f;
	private static float _BoosterAngle = -30f;
	private static float _WheelAngle = -90f;
	private static float _BumperAngle = -160f;
	private static float _AntenaAngle = -120f;
	private static float _SpoilerAngle = -100f;
	private static float _MagnetAngle = 90f;

	// Use this for initialization
	void Start () {
		// Cached here and used by OnEnable, RotationCar and the rotation coroutines, all of which
		// need Start to have run first.
		_Trans = gameObject.transform;
		if(_IsQMark == false){
			// Looked up by name in the scene; when nothing is found, the assignment below is
			// skipped.
			_MainTex = GameObject.Find("GCarMainTex");

			if(_MainTex != null){
				// Assigns 2 to the i of the GCarController on that object.
				_MainTex.GetComponent<GCarController>().i = 2;
			}

			// Each reference is cached only when it is still unset and its headlight is assigned,
			// so Update depends on both headlights being set in the inspector.
			if(_LHLTrans == null && _LeftHeadLight != null){
				_LHLTrans = _LeftHeadLight.transform;
			}
			
			if(_RHLTrans == null && _RightHeadLight != null){
				_RHLTrans = _RightHeadLight.transform;
			}

			if(_LHLFlare == null && _LeftHeadLight != null){
				_LHLFlare = _LeftHeadLight.GetComponent<LensFlare>();
			}

			if(_RHLFlare == null && _RightHeadLight != null){
				_RHLFlare = _RightHeadLight.GetComponent<LensFlare>();
			}

			// Outside the garage the car shows the saved parts right away.
			if(!_IsGarage){
				SetCostomParts();
			}
		}
	}

	/// <summary>
	/// Unity calls OnEnable before Start on the first activation, so _Trans is still null then and
	/// the reset only happens on later re-enables; outside the garage the parts are therefore set
	/// in both OnEnable and Start that first time.
	/// </summary>
	void OnEnable () {
		if(_Trans != null && _IsGarage){
			Vector3 t_vq = new Vector3();
			t_vq.y = _OriginAngle;
			_Trans.localEulerAngles = t_vq;
		}
		if(!_IsGarage){
			SetCostomParts();
		}
	}

	/// <summary>
	/// Begins one upgrade animation: level is the new level, and the coroutine acts on nextLv =
	/// level + 1, so level 5 gives nextLv 6 and swaps list entry 1 for entry 2. The garage buttons
	/// stay off until OnTwistEffect turns them back on.
	/// </summary>
	public void SetCostomParts( SKILLTYPE type, int level ){
		MonoSingleton<MainMenu>.instance.UIPages[(int)MAINPAGE.GARAGE].GetComponent<GaragePage>().SetBtnColliderActive(false);
		// A type missing from the switch leaves angleY at 0 and temp_Lists at its previous value.
		float angleY = 0;
		switch( type ){
		case SKILLTYPE.BOOSTER: temp_Lists = _ListMuffler; angleY = _BoosterAngle; break;
		case SKILLTYPE.SLOW: temp_Lists = _ListBrake; angleY = _WheelAngle; break;
		case SKILLTYPE.TIME: temp_Lists = _ListSpoiler; angleY = _SpoilerAngle; break;
		case SKILLTYPE.BUMPER: temp_Lists = _ListBumper; angleY = _BumperAngle; break;
		case SKILLTYPE.LUCKY: temp_Lists = _ListAntenna; angleY = _AntenaAngle; break;
		case SKILLTYPE.MAGNET: temp_Lists = _ListGauge; angleY = _MagnetAngle; break;
		}
		// Gauge parts add up rather than replace one another, so the magnet path shows the new
		// piece without removing the old one.
		if(type == SKILLTYPE.MAGNET){
			StartCoroutine( RotateAngleForMagnet( angleY, level-1, level, type ) );
		} else {
			StartCoroutine( RotateAngle( angleY, level-1, level, type ) );
		}
	}

	/// <summary>
	/// Same part selection as SetCostomParts(), but it also flashes the effect of every owned skill
	/// through ShowPartsEffect and plays the fanfare if at least one skill level is above zero.
	/// </summary>
	public void SelectCarPartsSet(){
		bool isUpgrade = false;
		// Every list is cleared first so that exactly one entry (or none at level 0) stays
		// visible, e.g. level 7 leaves only entry 2 on.
		for( int i = 0; i < _ListAntenna.Count; i++ ){
			_ListAntenna[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel != 0 ){
			isUpgrade = true;
			if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 10 ){
				_ListAntenna[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 8 ){
				_ListAntenna[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 6 ){
				_ListAntenna[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 4 ){
				_ListAntenna[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 1 ){
				_ListAntenna[0].SetActive(true);
			}
		}

		for( int i = 0; i < _ListBrake.Count; i++ ){
			_ListBrake[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel != 0 ){
			isUpgrade = true;
			if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 10 ){
				_ListBrake[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 8 ){
				_ListBrake[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 6 ){
				_ListBrake[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 4 ){
				_ListBrake[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 1 ){
				_ListBrake[0].SetActive(true);
			}
		}

		for( int i = 0; i < _ListBumper.Count; i++ ){
			_ListBumper[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel != 0 ){
			isUpgrade = true;
			if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 10 ){
				_ListBumper[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 8 ){
				_ListBumper[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 6 ){
				_ListBumper[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 4 ){
				_ListBumper[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 1 ){
				_ListBumper[0].SetActive(true);
			}
		}

		// The gauge holder is shown only while _IsMagnet is false; its pieces fill from the front,
		// and with five pieces level 6 turns on Count-2 = 3 of them. A list shorter than the
		// subtracted amount makes that loop run zero times.
		if( MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet == false ){
			_GaugeObj.SetActive( true );
			for( int i = 0; i < _ListGauge.Count; i++ ){
				_ListGauge[i].SetActive(false);
			}
			if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel != 0 ){
				isUpgrade = true;
				if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 10 ){
					for( int i = 0; i < _ListGauge.Count; i++ ){
						_ListGauge[i].SetActive(true);
					}
				} else if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 8 ){
					for( int i = 0; i < _ListGauge.Count-1; i++ ){
						_ListGauge[i].SetActive(true);
					}
				} else if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 6 ){
					for( int i = 0; i < _ListGauge.Count-2; i++ ){
						_ListGauge[i].SetActive(true);
					}
				} else if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 4 ){
					for( int i = 0; i < _ListGauge.Count-3; i++ ){
						_ListGauge[i].SetActive(true);
					}
				} else if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 1 ){
					for( int i = 0; i < _ListGauge.Count-4; i++ ){
						_ListGauge[i].SetActive(true);
					}
				}
			}
		} else {
			_GaugeObj.SetActive( false );
		}

		for( int i = 0; i < _ListMuffler.Count; i++ ){
			_ListMuffler[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel != 0 ){
			isUpgrade = true;
			if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 10 ){
				_ListMuffler[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 8 ){
				_ListMuffler[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 6 ){
				_ListMuffler[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 4 ){
				_ListMuffler[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 1 ){
				_ListMuffler[0].SetActive(true);
			}
		}

		for( int i = 0; i < _ListSpoiler.Count; i++ ){
			_ListSpoiler[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel != 0 ){
			isUpgrade = true;
			if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 10 ){
				_ListSpoiler[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 8 ){
				_ListSpoiler[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 6 ){
				_ListSpoiler[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 4 ){
				_ListSpoiler[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 1 ){
				_ListSpoiler[0].SetActive(true);
			}
		}

		// Started on every call, even when no skill is upgraded; the coroutine then enables only
		// the gauge effect, and only when _IsMagnet is false.
		StartCoroutine( ShowPartsEffect() );
		if( isUpgrade ){
			MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_PARTS_TADA);
		}
	}

	/// <summary>
	/// Turns on the effect of each skill with a nonzero level, then after one second turns all
	/// seven effect objects off regardless of which were on.
	/// </summary>
	IEnumerator ShowPartsEffect(){
		if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel != 0 ){
			_EffAntena.SetActive(true);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel != 0 ){
			_EffBumper.SetActive(true);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet == false ){
			_EffGauge.SetActive(true);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel != 0 ){
			_EffMuffler.SetActive(true);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel != 0 ){
			_EffSpolier.SetActive(true);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel != 0 ){
			_EffBreakL.SetActive(true);
			_EffBreakR.SetActive(true);
		}
		yield return new WaitForSeconds(1f);
		_EffAntena.SetActive(false);
		_EffBumper.SetActive(false);
		_EffGauge.SetActive(false);
		_EffMuffler.SetActive(false);
		_EffSpolier.SetActive(false);
		_EffBreakL.SetActive(false);
		_EffBreakR.SetActive(false);
	}

	/// <summary>
	/// Hides every part list and the gauge holder but leaves the effect objects as they are.
	/// </summary>
	public void UnsetCostomParts(){
		if(_IsQMark == true)
			return;

		for( int i = 0; i < _ListAntenna.Count; i++ ){
			_ListAntenna[i].SetActive(false);
		}
		
		for( int i = 0; i < _ListBrake.Count; i++ ){
			_ListBrake[i].SetActive(false);
		}
		
		for( int i = 0; i < _ListBumper.Count; i++ ){
			_ListBumper[i].SetActive(false);
		}

		for( int i = 0; i < _ListGauge.Count; i++ ){
			_ListGauge[i].SetActive(false);
		}
		_GaugeObj.SetActive( false );
		
		for( int i = 0; i < _ListMuffler.Count; i++ ){
			_ListMuffler[i].SetActive(false);
		}

		for( int i = 0; i < _ListSpoiler.Count; i++ ){
			_ListSpoiler[i].SetActive(false);
		}
	}

	/// <summary>
	/// Shows the saved parts with no effects or sound, using the same level-to-entry thresholds as
	/// SelectCarPartsSet; called from Start and OnEnable outside the garage.
	/// </summary>
	public void SetCostomParts(){
		for( int i = 0; i < _ListAntenna.Count; i++ ){
			_ListAntenna[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel != 0 ){
			
			if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 10 ){
				_ListAntenna[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 8 ){
				_ListAntenna[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 6 ){
				_ListAntenna[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 4 ){
				_ListAntenna[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._LuckyLevel >= 1 ){
				_ListAntenna[0].SetActive(true);
			}
		}

		for( int i = 0; i < _ListBrake.Count; i++ ){
			_ListBrake[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel != 0 ){
			
			if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 10 ){
				_ListBrake[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 8 ){
				_ListBrake[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 6 ){
				_ListBrake[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 4 ){
				_ListBrake[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel >= 1 ){
				_ListBrake[0].SetActive(true);
			}
		}

		for( int i = 0; i < _ListBumper.Count; i++ ){
			_ListBumper[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel != 0 ){
			
			if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 10 ){
				_ListBumper[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 8 ){
				_ListBumper[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 6 ){
				_ListBumper[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 4 ){
				_ListBumper[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BumperLevel >= 1 ){
				_ListBumper[0].SetActive(true);
			}
		}

		if( MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet == false ){
			_GaugeObj.SetActive( true );
			for( int i = 0; i < _ListGauge.Count; i++ ){
				_ListGauge[i].SetActive(false);
			}
			if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel != 0 ){
				
				if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 10 ){
					for( int i = 0; i < _ListGauge.Count; i++ ){
						_ListGauge[i].SetActive(true);
					}
				} else if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 8 ){
					for( int i = 0; i < _ListGauge.Count-1; i++ ){
						_ListGauge[i].SetActive(true);
					}
				} else if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 6 ){
					for( int i = 0; i < _ListGauge.Count-2; i++ ){
						_ListGauge[i].SetActive(true);
					}
				} else if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 4 ){
					for( int i = 0; i < _ListGauge.Count-3; i++ ){
						_ListGauge[i].SetActive(true);
					}
				} else if( MonoSingleton<UserDataManager>.instance._UserInfo._MagnetLevel >= 1 ){
					for( int i = 0; i < _ListGauge.Count-4; i++ ){
						_ListGauge[i].SetActive(true);
					}
				}
			}
		} else {
			_GaugeObj.SetActive( false );
		}
		
		for( int i = 0; i < _ListMuffler.Count; i++ ){
			_ListMuffler[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel != 0 ){

			if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 10 ){
				_ListMuffler[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 8 ){
				_ListMuffler[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 6 ){
				_ListMuffler[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 4 ){
				_ListMuffler[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel >= 1 ){
				_ListMuffler[0].SetActive(true);
			}
		}

		for( int i = 0; i < _ListSpoiler.Count; i++ ){
			_ListSpoiler[i].SetActive(false);
		}
		if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel != 0 ){

			if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 10 ){
				_ListSpoiler[4].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 8 ){
				_ListSpoiler[3].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 6 ){
				_ListSpoiler[2].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 4 ){
				_ListSpoiler[1].SetActive(true);
			} else if( MonoSingleton<UserDataManager>.instance._UserInfo._TimeLevel >= 1 ){
				_ListSpoiler[0].SetActive(true);
			}
		}
	}
	/// <summary>
	/// Degrees of turn per unit of horizontal drag in RotationCar.
	/// </summary>
	public float temp_offset = 0.5f;

	// Update is called once per frame
	void Update () {
		if(_IsTouch == false)
			return;

		// Requires both headlight transforms and flares to have been cached in Start.
		if(_IsQMark == false){
			if(_LHLTrans.position.z <= 6.138035f){
				_LHLFlare.brightness = 0.05f;
			}
			
			if(_RHLTrans.position.z <= 6.138035f){
				_RHLFlare.brightness = 0.05f;
			}
			
			if(_LHLTrans.position.z >= MaxLightZ){
				_LHLFlare.brightness = 0.4f;
			}
			
			if(_RHLTrans.position.z >= MaxLightZ){
				_RHLFlare.brightness = 0.4f;
			}
			
			// Brightness grows linearly as a light moves below MaxLightZ: z = MaxLightZ gives 0,
			// and z = MaxLightZ - 10.723931 gives 0.35; a light above MaxLightZ yields a negative
			// value.
			_LHLFlare.brightness = (MaxLightZ - _LHLTrans.position.z)
				* BdifferenceVlaue / ZdifferenceVlaue ;
			
			_RHLFlare.brightness = (MaxLightZ - _RHLTrans.position.z)
				* BdifferenceVlaue / ZdifferenceVlaue ;
		}
	}

	/// <summary>
	/// Turns the car around its own Y axis against the drag direction: delta.x = 10 with
	/// temp_offset 0.5 turns it by -5 degrees.
	/// </summary>
	public void RotationCar(Vector2 delta){
		_Trans.Rotate(0f, -delta.x * temp_offset, 0f);
	}

	/// <summary>
	/// Also gates Update, since the flare fading runs only while _IsTouch is true.
	/// </summary>
	public void SetTouch(bool value){
		if( _IsLightOn == false )
			return;
		
		_IsTouch = value;

		if(_IsQMark == false){
			if( _IsTouch == true ){
				_LeftHeadLight.SetActive(true);
				_RightHeadLight.SetActive(true);
			}else{
				_LeftHeadLight.SetActive(false);
				_RightHeadLight.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Picks the part list for a skill and reads a level into a local; only temp_Lists outlives the
	/// call.
	/// </summary>
	void OnPartsUpgradeEffect(SKILLTYPE type){
		int curLevel = 0;
		switch( type ){
		case SKILLTYPE.BOOSTER: temp_Lists = _ListMuffler; 
			curLevel = MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel; 
			break;
		case SKILLTYPE.SLOW: temp_Lists = _ListBrake; 
			curLevel = MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel; 
			break;
		case SKILLTYPE.TIME: temp_Lists = _ListSpoiler; 
			curLevel = MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel; 
			break;
		case SKILLTYPE.BUMPER: temp_Lists = _ListBumper;
			curLevel = MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel; 
			break;
		case SKILLTYPE.LUCKY: temp_Lists = _ListAntenna; 
			curLevel = MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel; 
			break;
		case SKILLTYPE.MAGNET: temp_Lists = _ListGauge;
			curLevel = MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel; 
			break;
		}
	}

	/// <summary>
	/// Same rotation as RotateAngle, but at upgrade levels it only turns on the new gauge piece
	/// with effects and sounds, never removing the previous one.
	/// </summary>
	IEnumerator RotateAngleForMagnet( float angleY, int preLevel, int curLevel, SKILLTYPE type ){
		float temp_Time = 0;
		float temp_y = 0;
		Vector3 temp_rotation = new Vector3();
		int index = -1;
		// Only nextLv values of 4, 6, 8 and 10 change which part is shown; any other value just
		// plays the twist effect.
		int nextLv = curLevel + 1;
		Vector3 temp_twistpos = _TwistEff.localPosition;
		do{
			// localEulerAngles.y reads back between 0 and 360, so a negative target such as -145
			// is matched by the second test, where y = 215 gives -(360 - 215) = -145; a positive
			// target such as 90 is matched by this first test.
			if( Mathf.Abs(_Trans.localEulerAngles.y - angleY) < 0.01f ){
				if(nextLv == 4 || nextLv == 6 || nextLv == 8 || nextLv == 10){
					yield return new WaitForSeconds( 0.2f );
				}
				break;
			}

			if( Mathf.Abs(-(360-_Trans.localEulerAngles.y) - angleY) < 0.01f ){
				if(nextLv == 4 || nextLv == 6 || nextLv == 8 || nextLv == 10){
					yield return new WaitForSeconds( 0.2f );
				}
				break;
			}

			temp_Time += Time.smoothDeltaTime;
			temp_rotation = _Trans.localEulerAngles;
			// The lerp fraction is twice the elapsed time, and once 0.25 seconds have passed the
			// angle is snapped to the target, which guarantees the loop ends on a following frame.
			temp_y = Mathf.LerpAngle( _Trans.localEulerAngles.y, angleY, 2f * temp_Time );
			temp_rotation.y = temp_y;
			_Trans.localEulerAngles = temp_rotation;
			if( temp_Time >= 0.25f ){
				temp_rotation.y = angleY;
				_Trans.localEulerAngles = temp_rotation;
			}
			yield return null;
		} while(true);

		// Maps nextLv onto a list entry: 4 to 1, 6 to 2, 8 to 3, 10 to 4.
		if(nextLv == 4 || nextLv == 6 || nextLv == 8 || nextLv == 10){
			if(nextLv != 0){
				if(nextLv >= 10){
					index = 4;
				} else if(nextLv >= 8) {
					index = 3;
				} else if(nextLv >= 6) {
					index = 2;
				} else if(nextLv >= 4) {
					index = 1;
				} else if(nextLv >= 1) {
					index = 0;
				}
			}

			StartCoroutine( OnTwistEffect() );
			yield return new WaitForSeconds( 0.3f );
			MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_PARTS_UPGRADE);
			GameObject temp_CurObj = temp_Lists[index];
			temp_CurObj.SetActive( true );
			switch(type){
			case SKILLTYPE.BOOSTER: _EffMuffler.SetActive( true ); break;
			case SKILLTYPE.SLOW: _EffBreakL.SetActive( true ); _EffBreakR.SetActive( true ); break;
			case SKILLTYPE.TIME: _EffSpolier.SetActive( true ); break;
			case SKILLTYPE.BUMPER: _EffBumper.SetActive( true ); break;
			case SKILLTYPE.LUCKY: _EffAntena.SetActive( true ); break;
			case SKILLTYPE.MAGNET: _EffGauge.SetActive( true ); break;
			}
			MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_PARTS_TADA);
			yield return new WaitForSeconds( 1f );
			switch(type){
			case SKILLTYPE.BOOSTER: _EffMuffler.SetActive( false ); break;
			case SKILLTYPE.SLOW: _EffBreakL.SetActive( false ); _EffBreakR.SetActive( false ); break;
			case SKILLTYPE.TIME: _EffSpolier.SetActive( false ); break;
			case SKILLTYPE.BUMPER: _EffBumper.SetActive( false ); break;
			case SKILLTYPE.LUCKY: _EffAntena.SetActive( false ); break;
			case SKILLTYPE.MAGNET: _EffGauge.SetActive( false ); break;
			}
			yield return null;
		} else {
			StartCoroutine( OnTwistEffect() );
			yield return null;
		}
	}

	/// <summary>
	/// Runs in three stages after the rotation: the old part sinks away with a tween and a vanish
	/// sound, the twist effect starts, and the new part drops from local y = 3 and settles with a
	/// vibration tween while the skill's effect shows for one second.
	/// </summary>
	IEnumerator RotateAngle( float angleY, int preLevel, int curLevel, SKILLTYPE type ){
		float temp_Time = 0;
		float temp_y = 0;
		Vector3 temp_rotation = new Vector3();
		int index = -1;
		int nextLv = curLevel + 1;
		Vector3 temp_twistpos = _TwistEff.localPosition;
		do{
			if( Mathf.Abs(_Trans.localEulerAngles.y - angleY) < 0.01f ){
				if(nextLv == 4 || nextLv == 6 || nextLv == 8 || nextLv == 10){
					yield return new WaitForSeconds( 0.2f );
				}
				break;
			}
			
			if( Mathf.Abs(-(360-_Trans.localEulerAngles.y) - angleY) < 0.01f ){
				if(nextLv == 4 || nextLv == 6 || nextLv == 8 || nextLv == 10){
					yield return new WaitForSeconds( 0.2f );
				}
				break;
			}
			
			temp_Time += Time.smoothDeltaTime;
			temp_rotation = _Trans.localEulerAngles;
			temp_y = Mathf.LerpAngle( _Trans.localEulerAngles.y, angleY, 2f * temp_Time );
			temp_rotation.y = temp_y;
			_Trans.localEulerAngles = temp_rotation;
			if( temp_Time >= 0.25f ){
				temp_rotation.y = angleY;
				_Trans.localEulerAngles = temp_rotation;
			}
			yield return null;
		} while(true);
		if(nextLv == 4 || nextLv == 6 || nextLv == 8 || nextLv == 10){
			if(nextLv != 0){
				if(nextLv >= 10){
					index = 4;
				} else if(nextLv >= 8) {
					index = 3;
				} else if(nextLv >= 6) {
					index = 2;
				} else if(nextLv >= 4) {
					index = 1;
				} else if(nextLv >= 1) {
					index = 0;
				}
			}
			// The stage timers reuse temp_Time, so it is reset before each one.
			temp_Time = 0;

			// index is at least 1 here because nextLv is 4, 6, 8 or 10, so index - 1 is the part
			// of the previous level band, e.g. entry 1 when moving to entry 2.
			GameObject temp_PreObj = temp_Lists[index-1];
			TweenPosition _Pretweenscale = temp_PreObj.AddComponent<TweenPosition>();
			SetTweenScaleForVanish( _Pretweenscale, temp_PreObj.transform.localPosition );
			MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_PARTS_VANISH);
			// Waits 0.5 seconds, well past the 0.1 second vanish tween, then hides the old part,
			// removes its tween so a later upgrade can add a fresh one, and turns on the skill
			// effect.
			while(true){
				temp_Time += Time.smoothDeltaTime;
				if( temp_Time >= 0.5f ){
					temp_PreObj.SetActive( false );
					Destroy( temp_PreObj.GetComponent<TweenPosition>() );
					switch(type){
					case SKILLTYPE.BOOSTER: _EffMuffler.SetActive( true ); break;
					case SKILLTYPE.SLOW: _EffBreakL.SetActive( true ); _EffBreakR.SetActive( true ); break;
					case SKILLTYPE.TIME: _EffSpolier.SetActive( true ); break;
					case SKILLTYPE.BUMPER: _EffBumper.SetActive( true ); break;
					case SKILLTYPE.LUCKY: _EffAntena.SetActive( true ); break;
					case SKILLTYPE.MAGNET: _EffGauge.SetActive( true ); break;
					}
					break;
				}
				yield return null;
			}
			StartCoroutine( OnTwistEffect() );
			yield return new WaitForSeconds( 0.2f );
			temp_Time = 0;
			GameObject temp_CurObj = temp_Lists[index];
			Transform temp_CurObjTrans = temp_CurObj.transform;
			Vector3 temp_pos = temp_CurObjTrans.localPosition;
			Vector3 temp_posw = temp_pos;
			// The new part starts above its resting spot at local y = 3 and falls 40 units per
			// second.
			temp_posw.y = 3f;
			temp_CurObjTrans.localPosition = temp_posw;
			temp_CurObj.SetActive( true );
			Vector3 temp_qy = temp_posw;
			while(true){
				temp_Time += Time.smoothDeltaTime;
				temp_qy.y -= Time.smoothDeltaTime*40f;
				temp_CurObjTrans.localPosition = temp_qy;
				// It overshoots its resting y by one unit before it is snapped back, e.g. a rest
				// height of 0.5 ends the fall at -0.5, about 0.09 seconds after it starts.
				if(temp_CurObjTrans.localPosition.y <= temp_pos.y-1){
					MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_PARTS_TADA);
					temp_CurObjTrans.localPosition = temp_pos;
					// A tween is added on every upgrade; its removal happens only in the vanish
					// stage of a later upgrade.
					TweenPosition _Curtweenscale = temp_CurObj.AddComponent<TweenPosition>();
					SetTweenForVibe( _Curtweenscale, temp_CurObjTrans.localPosition );
					yield return new WaitForSeconds( 1f );
					switch(type){
					case SKILLTYPE.BOOSTER: _EffMuffler.SetActive( false ); break;
					case SKILLTYPE.SLOW: _EffBreakL.SetActive( false ); _EffBreakR.SetActive( false ); break;
					case SKILLTYPE.TIME: _EffSpolier.SetActive( false ); break;
					case SKILLTYPE.BUMPER: _EffBumper.SetActive( false ); break;
					case SKILLTYPE.LUCKY: _EffAntena.SetActive( false ); break;
					case SKILLTYPE.MAGNET: _EffGauge.SetActive( false ); break;
					}
					break;
				}
				yield return null;
			}
		} else {
			StartCoroutine( OnTwistEffect() );
			yield return null;
		}
	}

	/// <summary>
	/// Restarts the twist particles from time zero, plays the upgrade sound once at 0.25 seconds,
	/// and at 2 seconds stops and hides them and re-enables the garage buttons disabled by
	/// SetCostomParts(type, level).
	/// </summary>
	IEnumerator OnTwistEffect(){
		float temp_Time = 0;
		_TwistEff.GetComponent<ParticleSystem>().Simulate( 0f );
		_TwistEff.gameObject.SetActive( true );
		bool _isOn = false;
		while(true){
			temp_Time += Time.smoothDeltaTime;
			if(temp_Time >= 0.25f && _isOn == false ){
				MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_PARTS_UPGRADE);
				_isOn = true;
			}
			if( temp_Time >= 2f ){
				_TwistEff.GetComponent<ParticleSystem>().Stop();
				MonoSingleton<MainMenu>.instance.UIPages[(int)MAINPAGE.GARAGE].GetComponent<GaragePage>().SetBtnColliderActive(true);
				_TwistEff.gameObject.SetActive( false );
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Sets up a two-second one-shot position tween whose curve switches sign at ever shorter
	/// intervals (0.5, 0.25, 0.125 of the duration and so on) with the amplitude shrinking towards
	/// 1.
	/// </summary>
	void SetTweenForVibe( TweenPosition _tweenposition , Vector3 startpos ){
		_tweenposition.from = startpos;
		_tweenposition.to = startpos;
		_tweenposition.duration = 2f;
		_tweenposition.style = UITweener.Style.Once;
		AnimationCurve t_animCurve = new AnimationCurve(//new Keyframe ( time, value, inTangent, outTangent)
			new Keyframe ( 0.000f, 1.100f,0,0), //0
			new Keyframe ( 0.500f, -1.050f ), //1
			new Keyframe ( 0.750f, 1.25f ), //2
			new Keyframe ( 0.875f, -1.125f ), //3
			new Keyframe ( 0.9375f, 1.0625f ), //4
			new Keyframe ( 0.96785f, -1.03125f), //5
			new Keyframe ( 0.983475f, 1.015625f ) //6
			);
		Keyframe t_kfrm = new Keyframe(1f, 1f);
		_tweenposition.animationCurve = t_animCurve;
		_tweenposition.ResetToBeginning();
		_tweenposition.PlayForward();
	}

	/// <summary>
	/// Sets up a 0.1 second one-shot tween that moves the part from its current local position down
	/// to local y = -2 along a curve rising from 0 to 1.
	/// </summary>
	void SetTweenScaleForVanish( TweenPosition _tweenposition , Vector3 startpos ){
		_tweenposition.from = startpos;
		Vector3 t_toPos = startpos;
		t_toPos.y = -2f;
		_tweenposition.to = t_toPos;
		_tweenposition.duration = 0.1f;
		_tweenposition.style = UITweener.Style.Once;
		AnimationCurve t_animCurve = new AnimationCurve(//new Keyframe ( time, value, inTangent, outTangent)
			new Keyframe ( 0.0f, 0f, 0f, 0f ), //0
			new Keyframe ( 1f, 1f, 1f, 1f )); //1
		_tweenposition.animationCurve = t_animCurve;
		_tweenposition.ResetToBeginning();
		_tweenposition.PlayForward();
	}

	/// <summary>
	/// Sets up a three-second one-shot tween that starts at the part's position raised to local y =
	/// 10 and ends at destpos, with a curve that passes above 1 partway through before returning to
	/// 1.
	/// </summary>
	void SetTweenScaleForAppear( TweenPosition _tweenposition , Vector3 startpos, Vector3 destpos ){
		Vector3 t_toPos = startpos;
		t_toPos.y = 10f;
		_tweenposition.from = t_toPos;
		_tweenposition.to = destpos;
		_tweenposition.duration = 3f;
		_tweenposition.style = UITweener.Style.Once;
		AnimationCurve t_animCurve = new AnimationCurve(//new Keyframe ( time, value, inTangent, outTangent)
			new Keyframe ( 0.0f, 1f, 1f, 1f ), //0
			new Keyframe ( 0.35f, 2f, 2f, 2f ), //1
			new Keyframe ( 0.7f, 1.2f, 1.2f, 1.2f ), //2
			new Keyframe ( 0.85f, 1.5f, 1.5f, 1.5f ), //3
			new Keyframe ( 1f, 1f, 1f, 1f )  ); //4
		_tweenposition.animationCurve = t_animCurve;
		_tweenposition.ResetToBeginning();
		_tweenposition.PlayForward();
	}
}
