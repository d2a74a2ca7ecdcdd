/*
 * Lays out the garage furniture from the user's saved flags each time the object is enabled, then
 * plays an entrance sequence for pieces the user owns but has not seen yet. OnEnable hides every
 * slot in _LJunk and passes each piece's owned and seen flags to SetFurniture. SetFurniture either
 * shows the piece at once or queues it in _LFirstFurniture, after which OnEnable starts
 * ShowfFurniture. That coroutine reveals queued pieces one at a time with a drop, shake tween,
 * sound and twinkle effect, and OnDisable swaps in an empty queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public enum GARAGE_FURNITURE
{
	/// <summary>
	/// OnEnable uses only DOOR to TOOLS (0 to 10), and it uses them as slot indices into _LJunk.
	/// </summary>
	DOOR, CHAR, ARCADE, FLOWER, RCONE, LADDER, SCOOTER, CLOCK, CHAIR, POSTER,TOOLS, SIZE, KEY1, KEY2, KEY3, BOOSTER_SLOW, MAGNET, TIME, LUCKY, BUMPER, NONE
}

public class GarageManager : MonoBehaviour
{
	/// <summary>
	/// One garage object per furniture slot, ordered as GARAGE_FURNITURE, so it needs at least 11
	/// entries.
	/// </summary>
	public List<GameObject> _LJunk;
	public List<GameObject> _LFirstFurniture;
	/// <summary>
	/// Local positions for the twinkle effect, indexed by each piece's CFurniture._furnitureType.
	/// </summary>
	public List<Vector3> _LFurniturePos;

	public Transform _CharTrans;

	//포스터에 촬영장용 포스터를 출력시키기 위해서 pos값이 필요하다.
	public Vector3 _SubPosterPos;


	void Start()
	{

	}
	void OnEnable()
	{
		// Everything starts hidden; queued pieces stay hidden until ShowfFurniture switches them
		// on.
		for(int i = 0; i < _LJunk.Count; i++ ) _LJunk[i].SetActive(false);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsDoor,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowDoor, (int)GARAGE_FURNITURE.DOOR);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsChar,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowChar, (int)GARAGE_FURNITURE.CHAR);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsArcade,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowArcade, (int)GARAGE_FURNITURE.ARCADE);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsFlower,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowFlower, (int)GARAGE_FURNITURE.FLOWER);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsRcone,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowRcone, (int)GARAGE_FURNITURE.RCONE);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsLadder,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowLadder, (int)GARAGE_FURNITURE.LADDER);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsScooter,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowScooter, (int)GARAGE_FURNITURE.SCOOTER);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsClock,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowClock, (int)GARAGE_FURNITURE.CLOCK);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsChair,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowChair, (int)GARAGE_FURNITURE.CHAIR);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsPoster,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowPoster, (int)GARAGE_FURNITURE.POSTER);
		SetFurniture(MonoSingleton<UserDataManager>.instance._UserInfo._IsTools,MonoSingleton<UserDataManager>.instance._UserInfo._IsShowTools, (int)GARAGE_FURNITURE.TOOLS);

		ShowTimeAboutFurniture();
	}

	/// <summary>
	/// A new empty list replaces the queue, so each enable rebuilds it from the user flags alone.
	/// </summary>
	void OnDisable()
	{
		_LFirstFurniture.Clear();
		_LFirstFurniture = null;
		_LFirstFurniture = new List<GameObject>();;
	}

	/// <summary>
	/// A piece that is owned and already seen is shown now. One that is owned but not yet seen
	/// stays hidden, is queued for the entrance and is told through SetFirstShowFurniture. One that
	/// is not owned is hidden.
	/// </summary>
	void SetFurniture(bool _IsFurniture, bool _IsShowFurniture, int index )
	{
		if(_IsFurniture)
		{
			//과거에 등장했는지에 대한 처리
			if(_IsShowFurniture)
			{
				_LJunk[index].SetActive(true);
			}
			else
			{
				_LFirstFurniture.Add(_LJunk[index]);
				(_LJunk[index].GetComponent<CFurniture>()).SetFirstShowFurniture();
			}
		}
		else
		{
			_LJunk[index].SetActive(false);
		}
	}

	public void ShowTimeAboutFurniture()
	{
		StartCoroutine(ShowfFurniture());
	}
	IEnumerator ShowfFurniture()
	{
		float temp_Time = 0.0f;



		// One second pause before the first piece appears.
		yield return new WaitForSeconds(1.0f);
		for(int i = 0; i < _LFirstFurniture.Count; i++)
		{
			// The piece named Cylinder001 does not drop. After a one second gap, skipped when it
			// is first in the queue, it is switched on with a sound and a twinkle under
			// _CharTrans, and then the sequence waits one more second.
			if(_LFirstFurniture[i].name == "Cylinder001")
			{
				if(i != 0) yield return new WaitForSeconds(1.0f);
				MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_PARTS_TADA);
				_LFirstFurniture[i].gameObject.SetActive(true);

				GameObject CEffObj = Resources.Load("Prefabs/Effect/eff_Furniture_twinkle") as GameObject;
				GameObject Ctemp_EffObj = (GameObject)Instantiate(CEffObj, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity);
				Ctemp_EffObj.transform.parent = _CharTrans;
				Ctemp_EffObj.transform.localPosition = Vector3.zero;
				Ctemp_EffObj.transform.localScale = Vector3.one;
				Ctemp_EffObj.SetActive(true);

				yield return new WaitForSeconds(1.0f);
			}
			else
			{
				temp_Time = 0.0f;
				GameObject temp_CurObj = _LFirstFurniture[i].gameObject;
				Transform temp_CurObjTrans = temp_CurObj.transform;
				Vector3 temp_pos = temp_CurObjTrans.localPosition;
				// The piece is lifted to local y 10 and shown, then falls at 40 units per second,
				// so the drop takes about a quarter of a second.
				Vector3 temp_posw = temp_pos;
				temp_posw.y = 10.0f;
				temp_CurObjTrans.localPosition = temp_posw;
				temp_CurObj.SetActive(true);

				Vector3 temp_qy = temp_posw;
				while(true)
				{
					temp_Time += Time.smoothDeltaTime;
					temp_qy.y -= Time.smoothDeltaTime * 40.0f;
					temp_CurObjTrans.localPosition = temp_qy;
					
					
					// On landing, the whole local position is set to the parent's origin, x and z
					// included, and a new TweenPosition is attached for the shake.
					if(temp_CurObjTrans.localPosition.y <= 0.0f) 
					{
						MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_PARTS_TADA);
						temp_CurObjTrans.localPosition = Vector3.zero;
						TweenPosition temp_tp = temp_CurObj.AddComponent<TweenPosition>();
						SetTweenForVibe(temp_tp, temp_CurObjTrans.localPosition);
						break;
					}
					yield return null;
				}
				GameObject EffObj = Resources.Load("Prefabs/Effect/eff_Furniture_twinkle") as GameObject;
				GameObject temp_EffObj = (GameObject)Instantiate(EffObj, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity);
				temp_EffObj.transform.parent = temp_CurObj.transform;
				// The effect is parented to the landed piece and placed by looking up the piece's
				// furniture type in _LFurniturePos.
				temp_EffObj.transform.localPosition = _LFurniturePos[(int)temp_CurObj.GetComponent<CFurniture>()._furnitureType];
				temp_EffObj.transform.localScale = Vector3.one;
				temp_EffObj.SetActive(true);


				//촬영장 포스터가 있으면 새로만든다
				if(_LFirstFurniture[i].name == "Gposter")
				{
					GameObject EffObj2 = Resources.Load("Prefabs/Effect/eff_Furniture_twinkle") as GameObject;
					GameObject temp_EffObj2 = (GameObject)Instantiate(EffObj2, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity);
					temp_EffObj2.transform.parent = temp_CurObj.transform;
					temp_EffObj2.transform.localPosition = _SubPosterPos;
					temp_EffObj2.transform.localScale = Vector3.one;
					temp_EffObj2.SetActive(true);
				}



				// 0.6 seconds between dropped pieces.
				yield return new WaitForSeconds(0.6f);
			}
		}
	}



	/// <summary>
	/// Sets up a one-shot 0.2 second tween with from and to both at startpos. Its curve alternates
	/// sign with shrinking size (1.1, -1.05, 1.25, down to 1.015625) at times that halve the gap
	/// toward 1, and the tween is then reset and played forward.
	/// </summary>
	void SetTweenForVibe(TweenPosition _tweenposition, Vector3 startpos)
	{
		_tweenposition.from = startpos;
		_tweenposition.to = startpos;
		_tweenposition.duration = 0.2f;
		_tweenposition.style = UITweener.Style.Once;
		AnimationCurve Ccurved = new AnimationCurve(new Keyframe[7]
		                                            { 
			new Keyframe(0f, 1.1f),
			new Keyframe(0.5f, -1.05f), 
			new Keyframe(0.75f, 1.25f),
			new Keyframe(0.875f, -1.125f),
			new Keyframe(0.9375f, 1.0625f),
			new Keyframe(0.96785f, -1.03125f),
			new Keyframe(0.983475f, 1.015625f)
		});                                             
		
		_tweenposition.animationCurve = Ccurved;
		_tweenposition.ResetToBeginning();
		_tweenposition.PlayForward();
	}
}
