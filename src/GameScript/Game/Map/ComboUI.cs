/*
 * Shows a one-to-three-digit combo count as textured quads that fade in and then out, and then
 * returns itself to the map pool. Awake and Start both fill a material list in a fixed slot order,
 * and Init writes the digit textures into those slots and hides them at alpha zero. Every enable
 * after the first one starts the fade coroutine, and when the fade ends the object is handed back
 * to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComboUI : MonoBehaviour
{
	public GameObject _UnitsObj, _TensObj, _HundredsObj;
	public List<Texture> _NumsList;
	/// <summary>
	/// Slot order is 0 for the combo label, 1 for the single-digit layout, 2 and 3 for the
	/// two-digit layout, and 4 to 6 for the hundreds layout; Init indexes these slots directly.
	/// </summary>
	private List<Material> _MaterialList;
	
	public GameObject _mCombo;
	public GameObject _mUUnit;
	public GameObject _mTUnit;
	public GameObject _mTTen;
	public GameObject _mHUnit;
	public GameObject _mHTen;
	public GameObject _mHHundred;
	
	/// <summary>
	/// Stays false through the first enable, so the fade is skipped while the pooled object is
	/// first built; later enables play it.
	/// </summary>
	public bool _IsCreate = false;
	
	void OnEnable()
	{
		// Awake runs before the first OnEnable, so the list is already filled here.
		if(_MaterialList == null) return;

		if(_IsCreate)
		{
			StartCoroutine("PlayUIAnimation");
		}
		else
		{
			_IsCreate = true;
		}
	}
	void Awake()
	{
		_MaterialList = new List<Material>();
		_MaterialList.Add(_mCombo.GetComponent<Renderer>().material);
		_MaterialList.Add(_mUUnit.GetComponent<Renderer>().material);
		_MaterialList.Add(_mTUnit.GetComponent<Renderer>().material);
		_MaterialList.Add(_mTTen.GetComponent<Renderer>().material);
		_MaterialList.Add(_mHUnit.GetComponent<Renderer>().material);
		_MaterialList.Add(_mHTen.GetComponent<Renderer>().material);
		_MaterialList.Add(_mHHundred.GetComponent<Renderer>().material);
	}
	void Start()
	{
		_MaterialList = new List<Material>();
		_MaterialList.Add(_mCombo.GetComponent<Renderer>().material);
		_MaterialList.Add(_mUUnit.GetComponent<Renderer>().material);
		_MaterialList.Add(_mTUnit.GetComponent<Renderer>().material);
		_MaterialList.Add(_mTTen.GetComponent<Renderer>().material);
		_MaterialList.Add(_mHUnit.GetComponent<Renderer>().material);
		_MaterialList.Add(_mHTen.GetComponent<Renderer>().material);
		_MaterialList.Add(_mHHundred.GetComponent<Renderer>().material);
	}

	IEnumerator PlayUIAnimation()
	{
		Color temp_Color = Color.white;
		float temp_a = 0.0f; 

		while(true)
		{
			// The fade-in takes about a third of a second. The loop breaks before applying 1.0, so
			// the fade-out below starts from exactly 1.
			temp_a += Time.smoothDeltaTime * 3.0f;
			if(temp_a >= 1.0f)
			{
				temp_a = 1.0f;
				break;
			}

			temp_Color.a = temp_a;
			for(int i = 0; i < _MaterialList.Count; i++)
			{
				_MaterialList[i].SetColor("_Color", temp_Color);
			}
			yield return null;
		}

		while(true)
		{
			// The fade-out takes about one second. Alpha can go slightly below zero on the last
			// frame before the break.
			temp_a -= Time.smoothDeltaTime * 1.0f;
			temp_Color.a = temp_a;

			for(int i = 0; i < _MaterialList.Count; i++)
			{
				_MaterialList[i].SetColor("_Color", temp_Color);
			}


			if(temp_a <= 0.0f) break;
			yield return null;
		}
		
		RemoveObj();
		yield return null;
	}

	void RemoveObj()
	{
		StopCoroutine("PlayUIAnimation");
		MonoSingleton<MapPoolManager>.instance.Remove(gameObject, this.name);

	}

	public void Init(int num)
	{
		_UnitsObj.SetActive(false);
		_TensObj.SetActive(false);
		_HundredsObj.SetActive(false);

		int hundred = 0;
		int ten = 0;
		int unit = 0;

		// For example, 235 gives hundred 2, ten 23 % 10 = 3 and unit 5. For 47, hundred is 0, so
		// ten is 4 with no modulo.
		hundred = (int)(num * 0.01f);

		if(hundred == 0) 
		{
			ten = (int)(num * 0.1f);
		}
		else
		{
			ten = (int)(num * 0.1f) % 10;
		}
		unit = num % 10;

		switch(GetCipher(hundred, ten, unit))
		{
		case 1:
			_UnitsObj.SetActive(true);
			_MaterialList[1].mainTexture = _NumsList[unit];

			break;
		case 10:
			_TensObj.SetActive(true);
			_MaterialList[2].mainTexture = _NumsList[unit];
			_MaterialList[3].mainTexture = _NumsList[ten];
			break;
		case 100:
			_HundredsObj.SetActive(true);
			_MaterialList[4].mainTexture = _NumsList[unit];
			_MaterialList[5].mainTexture = _NumsList[ten];
			_MaterialList[6].mainTexture = _NumsList[hundred];
			break;
		}


		Color temp_Color = Color.white;
		// Starts all quads fully transparent, so nothing shows until the enable-driven fade runs.
		temp_Color.a = 0.0f;

		for(int i = 0; i < _MaterialList.Count; i++)
		{
			_MaterialList[i].SetColor("_Color", temp_Color);
		}
	}
	

	/// <summary>
	/// Returns 1, 10 or 100 to pick the layout by digit count. A leading hundred always selects
	/// 100, even when ten is zero.
	/// </summary>
	int GetCipher(int hundred, int ten, int unit)
	{
		int Cipher;

		if(hundred == 0)
		{
			if(ten == 0)
			{
				Cipher = 1;
			}
			else
			{
				Cipher = 10;
			}
		}
		else
		{
			Cipher = 100;
		}
		return Cipher;
	}
}
