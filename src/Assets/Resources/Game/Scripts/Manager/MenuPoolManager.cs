/*
 * Registers name-keyed pools for shared effect and HUD prefabs in Awake, then lends objects out
 * through Instantiate(string) and takes them back through Remove under the same name. It follows
 * the same registration and lending pattern as MapPoolManager, but with two groups and no mode
 * check.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuPoolManager : MonoSingleton<MenuPoolManager>
{
	private PoolBase<GameObject> _MapPool;

	public GameObject[] _EffectGeneralList;
	public int[] _EffectGaneralNum;
	
	public GameObject[] _HudList;
	public int[] _HudNum;

	List<GameObject> _Maps;
	private List<GameObject> _MapRmoveList;

	protected override void Awake()
	{
		base.Awake ();
		_Maps = new List<GameObject>();
		_MapRmoveList = new List<GameObject>();

		_MapPool = new PoolBase<GameObject>();

		CreateGeneralEffect();
		CreateHud();
	}
	
	/// <summary>
	/// Pops by name, resets to the origin, activates and tracks the object in _Maps; the name must
	/// be an effect or HUD prefab name registered in Awake.
	/// </summary>
	public GameObject Instantiate( string name)
	{
		GameObject obj = _MapPool.pop(name);
		obj.transform.position = Vector3.zero;
		obj.SetActive(true);
		_Maps.Add(obj);
		
		return obj;
	}

	/// <summary>
	/// Detaches, deactivates and pushes the object back under its key, then drains the removal list
	/// so the object leaves _Maps within this call.
	/// </summary>
	public void Remove(GameObject obj, string name)
	{
		obj.transform.parent = null;
		obj.SetActive(false);
		_MapRmoveList.Add(obj);
		_MapPool.push(obj, name);
		ClearRemoveList();
	}
	
	public void ClearRemoveList()
	{
		if (_MapRmoveList.Count > 0)
		{
			_MapRmoveList.ForEach( (obj) => 	{		_Maps.Remove(obj);	});
			_MapRmoveList.Clear();
		}
	}

	public void CreateGeneralEffect()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _EffectGeneralList.Length))
		{
			// The count is narrowed to short, and _EffectGaneralNum must be at least as long as
			// _EffectGeneralList.
			_MapPool.CreateObjectPool(  (short)_EffectGaneralNum[i],  _EffectGeneralList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _EffectGeneralList[i].CompareTag("Effect"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/Effect/", _EffectGeneralList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				// This is the engine's clone call; the name set next makes the object's name equal
				// its pool key.
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _EffectGeneralList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	public void CreateHud()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _HudList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_HudNum[i],  _HudList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _HudList[i].CompareTag("Hud"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/UI/", _HudList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _HudList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}
}
