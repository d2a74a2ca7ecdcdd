/*
 * Animates a title object's shadows and scale. Init, run from Start, attaches a TweenScale that
 * OnTweenScale and OffTweenScale use for a 0.1 s pop between 1x and 2x. OnStartingAnimation runs a
 * per-frame coroutine that fades the _mMeshrenderer materials in and eases the z scale of every
 * _mObjTrans toward 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleObj : MonoBehaviour 
{
	public List<MeshRenderer> _mMeshrenderer;
	
	public List<Transform> _mObjTrans;
	
	public Vector2 touchpos;

	Color temp_color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	Vector3 temp_Scale;

	TweenScale _tweenscale;

	void Start()
	{
		Init();
	}

	public void Init()
	{
		// Each Init call adds another TweenScale component, and the tween methods need Init to
		// have run first or _tweenscale is null.
		_tweenscale = gameObject.AddComponent<TweenScale>();
		SetTweenScale();

		temp_color.r = 0.9955556f;
		temp_color.g = 178.0f/255.0f;
		temp_color.b = 74.0f/255.0f;
		temp_color.a = 0.0f;

		temp_Scale = new Vector3(140.0f, 140.0f, 140.0f);
	}

	void SetTweenScale()
	{
		_tweenscale.enabled = false;
	}
	
	public void OnTweenScale()
	{
		_tweenscale.from = Vector3.one;
		_tweenscale.to = new Vector3(2, 2, 2);
		
		_tweenscale.duration = 0.1f;
		_tweenscale.style = UITweener.Style.Once;
		
		_tweenscale.enabled = true;
		// Rewinding before PlayForward makes the tween start again from `from` even if an earlier
		// run already finished.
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
		_tweenscale.ResetToBeginning();
		_tweenscale.PlayForward();
	}

	public void ResetShadowAlpha()
	{
		temp_color.a = 0;
		
		for(int i=0; i< _mMeshrenderer.Count; i++)
		{
			_mMeshrenderer[i].material.color = temp_color;
		}
	}

	public void OnStartingAnimation()
	{
		// Started by name so that StopCoroutine with the same name in OffStartingAnimation can end
		// it.
		StartCoroutine("BlendingShadowAlpha");
	}

	public void OffStartingAnimation()
	{
		StopCoroutine("BlendingShadowAlpha");
		ResetShadowAlpha();
	}

	IEnumerator BlendingShadowAlpha()
	{
		float temp_a = 135.0f/255.0f;
		float temp_Time = 0.0f;
		
		while(true)
		{
			temp_Time = Time.smoothDeltaTime;
			// Eases alpha toward 135/255 (about 0.53). With a 0.02 s frame the step factor is
			// 0.01, so alpha goes from 0 to about 0.0053 on the first frame.
			temp_color.a = Mathf.Lerp(temp_color.a, temp_a, 0.5f * temp_Time);
			for(int i=0; i< _mMeshrenderer.Count; i++)
			{
				_mMeshrenderer[i].material.color = temp_color;
			}

			// Only z changes, so x and y stay at 140. ResetShadowAlpha does not restore z, so a
			// restart continues from the last z value.
			temp_Scale.z = Mathf.Lerp(temp_Scale.z, 1.0f, 5.5f * temp_Time);
			for(int i=0; i< _mObjTrans.Count; i++)
			{
				_mObjTrans[i].localScale = temp_Scale;
			}
			
			yield return null;
		}
	}

}
