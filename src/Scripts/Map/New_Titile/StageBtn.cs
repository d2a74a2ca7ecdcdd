/*
 * Drives a stage-select button. StartStage stores _mStageNum as the current stage in
 * GameInfoManager and loads the Loading scene. Init, run from Start, attaches a disabled
 * TweenScale for the pop in and out, and sets up the shadow color and a 200-unit scale that
 * BlendingShadowAlpha then eases every frame. SetClearColorBtn recolors the button meshes.
 * CheckGarageFuniture maps milestone stage numbers to a garage furniture type and tests the user's
 * saved flag for it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class StageBtn : MonoBehaviour {

	public List<MeshRenderer> _mMeshrenderer;

	public List<Transform> _mObjTrans;

	/// <summary>
	/// Stage index that StartStage writes to GameInfoManager and that CheckGarageFuniture switches
	/// on.
	/// </summary>
	public int _mStageNum;

	public UILabel _Num;

	public Camera _TouchCamera;

	public Vector2 touchpos;

	string boxContent;

	Color temp_color = new Color(0.0f, 0.0f, 0.0f, 0.0f);

	Vector3 temp_Scale;

	Color temp_Ccolor;

	Vector3 _PreMousePos = new Vector3();

	Vector3 _PostMousePos = new Vector3();

	TweenScale _tweenscale;

	/// <summary>
	/// Set on the first mouse-down that touchClick handles and cleared on mouse-up, so each down is
	/// handled once before its matching up.
	/// </summary>
	private bool _IsDown = false;

	public bool _IsShowRewardUI = false;

	public void StartStage()
	{
		MonoSingleton<GameInfoManager>.instance._mCurStage = _mStageNum;
		SceneManager.LoadScene("Loading");
	}

	void Start()
	{
		Init();
	}

	public void Init()
	{
		_IsDown = false;
		// Each Init call adds another TweenScale, and OnTweenScale and OffTweenScale need Init to
		// have run first or _tweenscale is null.
		_tweenscale = gameObject.AddComponent<TweenScale>();
		SetTweenScale();

		temp_color.r = 0.9955556f;
		temp_color.g = 178.0f/255.0f;
		temp_color.b = 74.0f/255.0f;
		temp_color.a = 0.0f;

		// Only z is animated later, so x and y stay at 200.
		temp_Scale = new Vector3(200.0f, 200.0f, 200.0f);
	}

	void touchClick()
	{
		if(Input.GetMouseButtonDown(0) && _IsDown == false)
		{
			_IsDown = true;
			
			RaycastHit hit;
			// Casts a ray from _TouchCamera through the mouse position, then checks whether the
			// collider it hit has the StageBtn tag.
			Ray ray = _TouchCamera.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray, out hit);
			
			if(hit.collider.gameObject.CompareTag("StageBtn") == true)
			{
			}
		}
		
		if(Input.GetMouseButtonUp(0) && _IsDown == true)
		{
			_IsDown = false;
			
			RaycastHit hit;
			Ray ray = _TouchCamera.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray, out hit);
			
			if(hit.collider.gameObject.CompareTag("StageBtn") == true)
			{
			}
		}
	}

	void SetTweenScale()
	{
		// Disabled right after creation so the tween does not play until OnTweenScale or
		// OffTweenScale switches it on.
		_tweenscale.enabled = false;
	}
	
	public void OnTweenScale()
	{
		_tweenscale.from = Vector3.one;
		_tweenscale.to = new Vector3(2, 2, 2);
		
		_tweenscale.duration = 0.1f;
		_tweenscale.style = UITweener.Style.Once;
		
		_tweenscale.enabled = true;
		// Rewinding first makes every call play the full 1x-to-2x pop over 0.1 s, even after an
		// earlier run has finished.
		_tweenscale.ResetToBeginning();
		_tweenscale.PlayForward();
	}
	
	public void OffTweenScale()
	{
		_tweenscale.to = Vector3.one;
		_tweenscale.from = new Vector3(2, 2, 2);
		
		_tweenscale.duration = 0.1f;
		_tweenscale.style = UITweener.Style.Once;
		
		_tweenscale.enabled = true;
		// Mirror of OnTweenScale: plays from 2x back to 1x over 0.1 s.
		_tweenscale.ResetToBeginning();
		_tweenscale.PlayForward();
	}

	public void ResetShadowAlpha()
	{
		// Zeroes alpha but keeps the rgb values, so the shadows stay invisible until
		// BlendingShadowAlpha fades them in again.
		temp_color.a = 0;
		
		for(int i=0; i< _mMeshrenderer.Count; i++)
		{
			_mMeshrenderer[i].material.color = temp_color;
		}
	}

	public void SetClearColorBtn()
	{
		// Sets a fixed opaque dark color, and the emission is then set to black so the meshes show
		// only this color.
		temp_Ccolor.r = 10.0f/255.0f;
		temp_Ccolor.g = 23.0f/255.0f;
		temp_Ccolor.b = 60.0f/255.0f;
		temp_Ccolor.a = 1.0f;

		for(int i=0; i< _mObjTrans.Count; i++)
		{
			// Reads the MeshRenderer from each transform in _mObjTrans, not from _mMeshrenderer,
			// so every listed transform must carry one.
			_mObjTrans[i].gameObject.GetComponent<MeshRenderer>().material.color = temp_Ccolor;
			_mObjTrans[i].gameObject.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.black);
		}
	}

	public void OnStartingAnimation()
	{
		// Started from an IEnumerator instance. Its loop has no exit, so it keeps running every
		// frame while the object stays active.
		StartCoroutine(BlendingShadowAlpha());
	}

	IEnumerator BlendingShadowAlpha()
	{
		float temp_a = 135.0f/255.0f;
		float temp_Time = 0.0f;

		while(true)
		{
			temp_Time = Time.smoothDeltaTime;
			// The same rate of 1.5 drives both alpha and z. With a 0.02 s frame the factor is
			// 0.03: alpha goes from 0 to about 0.016, and z goes from 200 to 194.03.
			temp_color.a = Mathf.Lerp(temp_color.a, temp_a, 1.5f * temp_Time);
			for(int i=0; i< _mMeshrenderer.Count; i++)
			{
				_mMeshrenderer[i].material.color = temp_color;
			}
			
			temp_Scale.z = Mathf.Lerp(temp_Scale.z, 1.0f, 1.5f * temp_Time);
			for(int i=0; i< _mObjTrans.Count; i++)
			{
				_mObjTrans[i].localScale = temp_Scale;
			}

			yield return null;
		}
	}

	public bool CheckGarageFuniture()
	{
		bool temp_result = false;


		// NONE remains for any stage number not listed below. The second switch has no NONE case,
		// so such a stage (for example 12) returns false.
		GARAGE_FURNITURE temp_type = GARAGE_FURNITURE.NONE;

		switch(_mStageNum)
		{
		// Milestones are stage 4, then every fifth stage from 10 to 95.
		case 4:
			temp_type = GARAGE_FURNITURE.BOOSTER_SLOW;
			break;
		case 10:
			temp_type = GARAGE_FURNITURE.MAGNET;
			break;
		case 15:
			temp_type = GARAGE_FURNITURE.TIME;
			break;
		case 20:
			temp_type = GARAGE_FURNITURE.LUCKY;
			break;
		case 25:
			temp_type = GARAGE_FURNITURE.BUMPER;
			break;
		case 30:
			temp_type = GARAGE_FURNITURE.DOOR;
			break;
		case 35:
			temp_type = GARAGE_FURNITURE.CHAR;
			break;
		case 40:
			temp_type = GARAGE_FURNITURE.ARCADE;
			break;
		case 45:
			temp_type = GARAGE_FURNITURE.FLOWER;
			break;
		case 50:
			temp_type = GARAGE_FURNITURE.KEY1;
			break;
		case 55:
			temp_type = GARAGE_FURNITURE.RCONE;
			break;
		case 60:
			temp_type = GARAGE_FURNITURE.KEY2;
			break;
		case 65:
			temp_type = GARAGE_FURNITURE.LADDER;
			break;
		case 70:
			temp_type = GARAGE_FURNITURE.KEY3;
			break;
		case 75:
			temp_type = GARAGE_FURNITURE.SCOOTER;
			break;
		case 80:
			temp_type = GARAGE_FURNITURE.CLOCK;
			break;
		case 85:
			temp_type = GARAGE_FURNITURE.CHAIR;
			break;
		case 90:
			temp_type = GARAGE_FURNITURE.POSTER;
			break;
		case 95:
			temp_type = GARAGE_FURNITURE.TOOLS;
			break;
		}

		switch(temp_type)
		{
		// For DOOR through KEY3 the result copies the user's flag: it is true once the item is
		// set.
		case GARAGE_FURNITURE.DOOR:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsDoor == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.CHAR:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsChar == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.ARCADE:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsArcade == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.FLOWER:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsFlower == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.RCONE:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsRcone == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.LADDER:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsLadder == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.SCOOTER:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsScooter == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.CLOCK:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsClock == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.CHAIR:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsChair == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.POSTER:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsPoster == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.TOOLS:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsTools == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.KEY1:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsKey1 == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.KEY2:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsKey2 == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.KEY3:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsKey3 == true)
				temp_result = true;
			else
				temp_result = false;
			break;
		// The last five types invert their flag and return true while it is still false. For
		// example, stage 4 returns true when _IsBooster is false.
		case GARAGE_FURNITURE.BOOSTER_SLOW:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsBooster == false)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.MAGNET:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsMagnet == false)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.TIME:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsTime == false)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.LUCKY:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsLucky == false)
				temp_result = true;
			else
				temp_result = false;
			break;
		case GARAGE_FURNITURE.BUMPER:
			if(MonoSingleton<UserDataManager>.instance._UserInfo._IsBumper == false)
				temp_result = true;
			else
				temp_result = false;
			break;
		}

		
		return temp_result;
	}
}
