/*
 * Builds name-keyed object pools at startup from inspector arrays of prefabs, choosing which
 * groups to register from the game mode and current stage read off the GameInfoManager singleton.
 * Each Create* method walks a prefab list and its parallel count list. It registers one pool per
 * prefab under the prefab's name, with a factory delegate that loads the prefab from Resources and
 * clones it hidden. At run time Instantiate(string) pops a pooled object by that name, resets and
 * shows it, and Remove hands it back under the same name. Pops only find groups that Awake chose
 * to register.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPoolManager : MonoSingleton<MapPoolManager>
{
	/// <summary>
	/// Every group registers into this one pool under its prefab's name, so names across all the
	/// lists share one key space.
	/// </summary>
	private PoolBase<GameObject> _MapPool;
	
	/// <summary>
	/// Each prefab list and its count list are parallel: entry i of _CarGaneralNum is the count
	/// passed to the pool for _CarGeneralList[i]. The count array must be at least as long as the
	/// list, or the loop throws IndexOutOfRangeException; every List/Num pair below follows this
	/// rule.
	/// </summary>
	public GameObject[] _CarGeneralList;
	public  int[] _CarGaneralNum;
	
	public GameObject[] _CarNormalList;
	public  int[] _CarNormalNum;

	public GameObject[] _CarMultiList;
	public  int[] _CarMultiNum;
	
	public GameObject[] _CarAdsList;
	public  int[] _CarAdsNum;
	
	
	public GameObject[] _ItemList;
	public  int[] _ItemNum;

	public GameObject[] _ObstacleList;
	public  int[] _ObstacleNum;
	
	public GameObject[] _ObstacleSpeedList;
	public  int[] _ObstacleSpeedNum;
	
	/// <summary>
	/// Four map sets; in stage mode Awake registers more of them as the stage number grows, while
	/// the other modes register all four.
	/// </summary>
	public GameObject[] _MapList;
	public  int[] _MapNum;
	
	public GameObject[] _Map2List;
	public  int[] _Map2Num;
	
	public GameObject[] _Map3List;
	public  int[] _Map3Num;

	public GameObject[] _Map4List;
	public  int[] _Map4Num;

	public GameObject[] _ObjPosList;
	public  int[] _ObjPosNum;

	public GameObject[] _HudStageList;
	public  int[] _HudStageNum;
	
	public GameObject[] _HudGeneralList;
	public  int[] _HudGeneralNum;

	public GameObject[] _EffectStageList;
	public  int[] _EffectStageNum;
	
	public GameObject[] _EffectGeneralList;
	public  int[] _EffectGaneralNum;

	public GameObject[] _DangerCarList;
	public  int[] _DangerCarNum;

	public GameObject[] _ProbList;
	public  int[] _ProbNum;
	
	public GameObject[] _CloudList;
	public  int[] _CloudNum;

	/// <summary>
	/// Objects handed out by Instantiate(string) and not yet returned through Remove.
	/// </summary>
	List<GameObject> _Maps;
	/// <summary>
	/// Staging list for removals from _Maps; Remove drains it at once through ClearRemoveList, so
	/// it is empty between calls.
	/// </summary>
	private List<GameObject> _MapRmoveList;

	protected override void Awake()
	{
		base.Awake ();
		_Maps = new List<GameObject>();
		_MapRmoveList = new List<GameObject>();

		// The pool has to exist before any Create* call below, since each of them registers into
		// it.
		_MapPool = new PoolBase<GameObject>();

		// The mode is read from the GameInfoManager singleton at this point, so that value must
		// already be set when this Awake runs.
		switch(MonoSingleton<GameInfoManager>.instance._GameMode)
		{
		case GameMode.STAGE:
			// Stage mode passes true, so the stage HUD, item and stage effect lists are registered
			// in full; it also adds normal and ads cars, both obstacle groups and signs.
			CreateStageHud(true);
			CreateGeneralCar();
			CreateNormalCar();
			CreateAdsCar();
			CreateItem(true);
			CreateObstacleOilBari();
			CreateObstacleSpeedB();
			
			// Map sets scale with the stage: above 60 all four, 46 to 60 three, 6 to 45 two, 5 or
			// below only the first. For example, stage 50 fails the >60 test, passes >45, and
			// registers Map, Map2 and Map3.
			if(MonoSingleton<GameInfoManager>.instance._mCurStage > 60 )
			{
				CreateMap();
				CreateMap2();
				CreateMap3();
				CreateMap4();
			}else if(MonoSingleton<GameInfoManager>.instance._mCurStage > 45 )
			{
				CreateMap();
				CreateMap2();
				CreateMap3();
			}
			else if(MonoSingleton<GameInfoManager>.instance._mCurStage > 5 )
			{
				CreateMap();
				CreateMap2();
			}else
			{
				CreateMap();
			}
			CreateObjPos();
			CreateGeneralHud();
			CreateStageEffect(true);
			CreateGeneralEffect();
			CreateDangerCar();
			CreateSign();
			CreateCloud();
			break;
		// Endless mode registers all four map sets and no signs; passing false limits stage HUD,
		// items and stage effects to the single named entry each method checks for.
		case GameMode.INFINITY:
			CreateGeneralCar();
			CreateNormalCar();
			CreateStageHud(false);
			CreateItem(false);
			CreateStageEffect(false);
			CreateAdsCar();
			CreateObstacleOilBari();
			CreateObstacleSpeedB();
			CreateMap();
			CreateMap2();
			CreateMap3();
			CreateMap4();
			CreateObjPos();
			CreateGeneralHud();
			CreateGeneralEffect();
			CreateDangerCar();
			CreateCloud();
			break;
		// Multiplayer and AI modes share this branch: multi cars take the place of normal and ads
		// cars, and only the speed obstacle group is registered.
		case GameMode.MULTIPLAY:
		case GameMode.AIPLAY:
			
			CreateItem(false);
			CreateStageHud(false);
			CreateStageEffect(false);
			
			CreateGeneralCar();
			CreateMultiCar();
			CreateObstacleSpeedB();

			CreateMap();
			CreateMap2();
			CreateMap3();
			CreateMap4();
			
			CreateObjPos();
			CreateGeneralHud();
			CreateGeneralEffect();
			CreateDangerCar();
			CreateCloud();
			break;
		// Any other mode registers no pools at all.
		default:
			break;
		}
	}
	
	/// <summary>
	/// Takes a pooled object by name, moves it to the world origin, activates it and records it in
	/// _Maps. The name must be one a Create* method registered, and since the position is reset,
	/// the caller places the object afterwards.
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
	/// Returns an object to the pool under the given name, which should be the key it was popped
	/// with; objects are named after their key when created. It is detached from any parent first,
	/// so the pooled copy no longer follows that parent or gets destroyed along with it, and it is
	/// deactivated before being pushed.
	/// </summary>
	public void Remove(GameObject obj, string name)
	{
		obj.transform.parent = null;
		obj.SetActive(false);
		_MapRmoveList.Add(obj);
		_MapPool.push(obj, name);
		// Draining right away removes obj from _Maps within this same call.
		ClearRemoveList();
	}
	
	/// <summary>
	/// Removes every queued object from _Maps and empties the queue; with an empty queue nothing
	/// happens, and List.Remove on an object not in _Maps just returns false.
	/// </summary>
	public void ClearRemoveList()
	{
		if (_MapRmoveList.Count > 0)
		{
			_MapRmoveList.ForEach( (obj) => 	{		_Maps.Remove(obj);	});
			_MapRmoveList.Clear();
		}
	}
	
	/// <summary>
	/// Registers one pool per entry of _CarGeneralList with the matching count, handing the pool a
	/// delegate that makes each copy. The Create* methods below repeat this pattern and differ only
	/// in list, checked tag and Resources folder.
	/// </summary>
	public void CreateGeneralCar()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _CarGeneralList.Length))
		{
			// The count is narrowed to short, so each count must fit in short range (up to 32767)
			// or it wraps.
			_MapPool.CreateObjectPool(  (short)_CarGaneralNum[i],  _CarGeneralList[i].name,  delegate() {
				
				// The delegate reads the list entry when it is invoked, not when it is registered.
				string _path = string.Empty;
				
				// Only prefabs tagged Enemy get a path, formed as folder plus prefab name: a
				// prefab named X loads from Prefabs/EnemyCharecter/X.
				if( _CarGeneralList[i].CompareTag("Enemy"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/EnemyCharecter/", _CarGeneralList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				// This three-argument Instantiate is the engine's clone call, not this class's
				// Instantiate(string), which pops from the pool instead.
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				// Renaming drops the engine's clone suffix so the object's name equals its pool
				// key, which is the name Remove takes.
				_object.name = _CarGeneralList[i].name;
				// The copy stays inactive until Instantiate(string) pops and activates it.
				_object.SetActive( false);
				return _object;
			}		);
		}
	}
	
	/// <summary>
	/// Same pattern for the normal car list, also loaded from Prefabs/EnemyCharecter/ when tagged
	/// Enemy.
	/// </summary>
	public void CreateNormalCar()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _CarNormalList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_CarNormalNum[i],  _CarNormalList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _CarNormalList[i].CompareTag("Enemy"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/EnemyCharecter/", _CarNormalList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _CarNormalList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Same pattern for the multi car list; only the multiplayer and AI branch of Awake calls it.
	/// </summary>
	public void CreateMultiCar()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _CarMultiList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_CarMultiNum[i],  _CarMultiList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _CarMultiList[i].CompareTag("Enemy"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/EnemyCharecter/", _CarMultiList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _CarMultiList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Same pattern for the ads car list, which Awake registers in stage and endless modes.
	/// </summary>
	public void CreateAdsCar()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _CarAdsList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_CarAdsNum[i],  _CarAdsList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _CarAdsList[i].CompareTag("Enemy"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/EnemyCharecter/", _CarAdsList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _CarAdsList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}
	
	/// <summary>
	/// With IsStage true every item is registered; with false only the entry named exactly Item_Key
	/// is, and its count still comes from the same index of _ItemNum. Items tagged ITEM load from
	/// Prefabs/Item/.
	/// </summary>
	public void CreateItem(bool IsStage)
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _ItemList.Length))
		{
			if(IsStage == false)
			{
				if(  _ItemList[i].name == "Item_Key")
				{
				   _MapPool.CreateObjectPool(  (short)_ItemNum[i],  _ItemList[i].name,  delegate() {
					
						string _path = string.Empty;
						
						if( _ItemList[i].CompareTag("ITEM"))
						{
							_path =  string.Format("{0}{1}", "Prefabs/Item/", _ItemList[i].name );
						}
						
						GameObject   _resource = Resources.Load(_path) as GameObject;
						GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
						_object.name = _ItemList[i].name;
						_object.SetActive( false);
						return _object;
					}		);
				}
			}else
			{
				_MapPool.CreateObjectPool(  (short)_ItemNum[i],  _ItemList[i].name,  delegate() {
					
						string _path = string.Empty;
						
						if( _ItemList[i].CompareTag("ITEM"))
						{
							_path =  string.Format("{0}{1}", "Prefabs/Item/", _ItemList[i].name );
						}
						
						GameObject   _resource = Resources.Load(_path) as GameObject;
						GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
						_object.name = _ItemList[i].name;
						_object.SetActive( false);
						return _object;
					}		);
			}
		}
	}

	/// <summary>
	/// Registers the obstacle list, loading Obstacle-tagged prefabs from Prefabs/Obstacle/; Awake
	/// skips it in multiplayer and AI modes.
	/// </summary>
	public void CreateObstacleOilBari()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _ObstacleList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_ObstacleNum[i],  _ObstacleList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _ObstacleList[i].CompareTag("Obstacle"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/Obstacle/", _ObstacleList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _ObstacleList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Same as CreateObstacleOilBari but for the speed obstacle list, which every mode branch of
	/// Awake registers.
	/// </summary>
	public void CreateObstacleSpeedB()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _ObstacleSpeedList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_ObstacleSpeedNum[i],  _ObstacleSpeedList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _ObstacleSpeedList[i].CompareTag("Obstacle"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/Obstacle/", _ObstacleSpeedList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _ObstacleSpeedList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Map prefabs tagged MAP load from Mapresources/Prefabs/map/; this first set is registered in
	/// every mode, while Map2 to Map4 depend on mode and stage.
	/// </summary>
	public void CreateMap()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _MapList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_MapNum[i],  _MapList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _MapList[i].CompareTag("MAP"))
				{
					_path =  string.Format("{0}{1}", "Mapresources/Prefabs/map/", _MapList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _MapList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}
	
	/// <summary>
	/// Second map set; in stage mode it is registered only from stage 6 on.
	/// </summary>
	public void CreateMap2()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _Map2List.Length))
		{
			_MapPool.CreateObjectPool(  (short)_Map2Num[i],  _Map2List[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _Map2List[i].CompareTag("MAP"))
				{
					_path =  string.Format("{0}{1}", "Mapresources/Prefabs/map/", _Map2List[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _Map2List[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}
	
	/// <summary>
	/// Third map set; in stage mode it is registered only from stage 46 on.
	/// </summary>
	public void CreateMap3()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _Map3List.Length))
		{
			_MapPool.CreateObjectPool(  (short)_Map3Num[i],  _Map3List[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _Map3List[i].CompareTag("MAP"))
				{
					_path =  string.Format("{0}{1}", "Mapresources/Prefabs/map/", _Map3List[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _Map3List[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Fourth map set; in stage mode it is registered only from stage 61 on.
	/// </summary>
	public void CreateMap4()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _Map4List.Length))
		{
			_MapPool.CreateObjectPool(  (short)_Map4Num[i],  _Map4List[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _Map4List[i].CompareTag("MAP"))
				{
					_path =  string.Format("{0}{1}", "Mapresources/Prefabs/map/", _Map4List[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _Map4List[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Prefabs tagged ObjPrefab load from Prefabs/ObjectCreater/; registered in every mode.
	/// </summary>
	public void CreateObjPos()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _ObjPosList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_ObjPosNum[i],  _ObjPosList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _ObjPosList[i].CompareTag("ObjPrefab"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/ObjectCreater/", _ObjPosList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _ObjPosList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Same filter as CreateItem: true registers every stage HUD prefab, false only the one named
	/// GearHudUI. HUD prefabs tagged Hud load from Prefabs/UI/.
	/// </summary>
	public void CreateStageHud(bool IsStage)
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _HudStageList.Length))
		{
			if(IsStage == false)
			{
				if(  _HudStageList[i].name == "GearHudUI")
				{
					_MapPool.CreateObjectPool(  (short)_HudStageNum[i],  _HudStageList[i].name,  delegate() {
						
						string _path = string.Empty;
						
						if( _HudStageList[i].CompareTag("Hud"))
						{
							_path =  string.Format("{0}{1}", "Prefabs/UI/", _HudStageList[i].name );
						}
						
						GameObject   _resource = Resources.Load(_path) as GameObject;
						GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
						_object.name = _HudStageList[i].name;
						_object.SetActive( false);
						return _object;
					}		);
				}
				
			}else
			{
				_MapPool.CreateObjectPool(  (short)_HudStageNum[i],  _HudStageList[i].name,  delegate() {
					
					string _path = string.Empty;
					
					if( _HudStageList[i].CompareTag("Hud"))
					{
						_path =  string.Format("{0}{1}", "Prefabs/UI/", _HudStageList[i].name );
					}
					
					GameObject   _resource = Resources.Load(_path) as GameObject;
					GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
					_object.name = _HudStageList[i].name;
					_object.SetActive( false);
					return _object;
				}		);
			}
		}
	}

	/// <summary>
	/// Shared HUD prefabs, loaded from Prefabs/UI/ when tagged Hud and registered in every mode.
	/// </summary>
	public void CreateGeneralHud()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _HudGeneralList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_HudGeneralNum[i],  _HudGeneralList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _HudGeneralList[i].CompareTag("Hud"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/UI/", _HudGeneralList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _HudGeneralList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// False keeps only the entry named eff4_key; effects tagged Effect load from Prefabs/Effect/.
	/// </summary>
	public void CreateStageEffect(bool IsStage)
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _EffectStageList.Length))
		{
			if(IsStage == false)
			{
				if(  _EffectStageList[i].name == "eff4_key")
				{
					_MapPool.CreateObjectPool(  (short)_EffectStageNum[i],  _EffectStageList[i].name,  delegate() {
						
						string _path = string.Empty;
						
						if( _EffectStageList[i].CompareTag("Effect"))
						{
							_path =  string.Format("{0}{1}", "Prefabs/Effect/", _EffectStageList[i].name );
						}
						
						GameObject   _resource = Resources.Load(_path) as GameObject;
						// Stage effects keep the prefab's own rotation instead of identity, unlike
						// CreateGeneralEffect and the other groups.
						GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), _resource.transform.rotation ) as GameObject;
						_object.name = _EffectStageList[i].name;
						_object.SetActive( false);
						return _object;
					}		);
				}
			}else
			{
				_MapPool.CreateObjectPool(  (short)_EffectStageNum[i],  _EffectStageList[i].name,  delegate() {
					
					string _path = string.Empty;
					
					if( _EffectStageList[i].CompareTag("Effect"))
					{
						_path =  string.Format("{0}{1}", "Prefabs/Effect/", _EffectStageList[i].name );
					}
					
					GameObject   _resource = Resources.Load(_path) as GameObject;
					GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), _resource.transform.rotation ) as GameObject;
					_object.name = _EffectStageList[i].name;
					_object.SetActive( false);
					return _object;
				}		);
			}
		}
	}

	/// <summary>
	/// Shared effects from Prefabs/Effect/, registered in every mode and cloned with identity
	/// rotation.
	/// </summary>
	public void CreateGeneralEffect()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _EffectGeneralList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_EffectGaneralNum[i],  _EffectGeneralList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _EffectGeneralList[i].CompareTag("Effect"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/Effect/", _EffectGeneralList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _EffectGeneralList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Prefabs tagged DangerCar load from the DangerCar subfolder of Prefabs/EnemyCharecter/.
	/// </summary>
	public void CreateDangerCar()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _DangerCarList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_DangerCarNum[i],  _DangerCarList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _DangerCarList[i].CompareTag("DangerCar"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/EnemyCharecter/DangerCar/", _DangerCarList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _DangerCarList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Fills pools from _ProbList, loading Prob-tagged prefabs from Prefabs/Probs/; only stage mode
	/// calls it.
	/// </summary>
	public void CreateSign()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _ProbList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_ProbNum[i],  _ProbList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _ProbList[i].CompareTag("Prob"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/Probs/", _ProbList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _ProbList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}

	/// <summary>
	/// Prefabs tagged Cloud load from Prefabs/Cloud/; registered in every mode.
	/// </summary>
	public void CreateCloud()
	{
		foreach (int i in System.Linq.Enumerable.Range(0, _CloudList.Length))
		{
			_MapPool.CreateObjectPool(  (short)_CloudNum[i],  _CloudList[i].name,  delegate() {
				
				string _path = string.Empty;
				
				if( _CloudList[i].CompareTag("Cloud"))
				{
					_path =  string.Format("{0}{1}", "Prefabs/Cloud/", _CloudList[i].name );
				}
				
				GameObject   _resource = Resources.Load(_path) as GameObject;
				GameObject _object = Instantiate(_resource , new Vector3(0f, 0f, 0f), Quaternion.identity ) as GameObject;
				_object.name = _CloudList[i].name;
				_object.SetActive( false);
				return _object;
			}		);
		}
	}
}
