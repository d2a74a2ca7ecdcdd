/*
 * Pulses a warning texture's alpha between 0 and 1 while the object is enabled, and hands the
 * object back to the map pool on removal.
 */
using UnityEngine;
using System.Collections;

public class WarnUI : MonoBehaviour 
{
	Material _Material;

	public GameObject _Texture;

	public bool _IsCreate = false;

	bool _IsFadeIn = true;

	void OnEnable()
	{
		if(_Material == null)
		{
			_Material = _Texture.GetComponent<Renderer>().material;
		}

		// Started by name so that RemoveObj can stop it with StopCoroutine using the same name.
		StartCoroutine("PlayUIAnimation");
	}

	IEnumerator PlayUIAnimation()
	{
		Color temp_Color = Color.white;
		float temp_a = 0.0f;

		while(true)
		{
			if(_IsFadeIn == true)
			{
				// At a rate of 3 per second, alpha rises from 0 to 1 in about a third of a second
				// and then falls back at the same rate.
				temp_a += Time.smoothDeltaTime * 3.0f;
				
				if(temp_a >= 1.0f)
				{
					temp_a = 1.0f;
					_IsFadeIn = false;
				}
				
				temp_Color.a = temp_a;
				_Material.SetColor("_Color", temp_Color);
			}
			else
			{
				temp_a -= Time.smoothDeltaTime * 3.0f;
				
				temp_Color.a = temp_a;
				_Material.SetColor("_Color", temp_Color);

				if(temp_a <= 0.0f)
				{
					_IsFadeIn = true;
				}
			}

			yield return null;
		}
	}

	void RemoveObj()
	{
		StopCoroutine("PlayUIAnimation");

		MonoSingleton<MapPoolManager>.instance.Remove(gameObject, gameObject.name);
	}
}
