/*
 * Scrolls every driving item relative to the player each frame and spins the ones that are not
 * oil. Items that pass z -10 are collected by calling TakeItem on them.
 */
using UnityEngine;
using System.Collections.Generic;


public class ItemManager : MonoSingleton< ItemManager > {

	public List<AI_Item> _lItems;
	
	GameManager _gameManagerInstance;
	float temp_deltaTime;
	public Vector3 temp_direction;
	protected Vector3 _VForward = Vector3.forward;
	protected Vector3 _VBack = Vector3.back;
	void Start () {
		
		_gameManagerInstance = MonoSingleton<GameManager>.instance;
	}
	
	
	
	
	static private Vector3 _rot = new Vector3(0 , 120 , 0);
	
	void LateUpdate () {
		
		if( !_gameManagerInstance._IsGamePlaying ) return;
		
		temp_deltaTime = Time.smoothDeltaTime;
		
		
		for(int i = 0 ; i < _lItems.Count; ++i)
		{
			if(!_lItems[i]._isDrive) continue;
			
			
			// After the player dies, items move forward at speed 2 plus acceleration, capped at 8.
			// While the player is alive, speed and cap both equal player speed minus 2, so at
			// speed 10 an item moves back 8 units per second.
			if(_gameManagerInstance.IsPlayerDie){
				_lItems[i].currentSpeed = 2;
				_lItems[i].maxspeeed = 8;
				temp_direction = _VForward;
				
			}
			else{
				
				_lItems[i].currentSpeed = _gameManagerInstance.PlayerCurspeed - 2f;
				_lItems[i].maxspeeed =_gameManagerInstance.PlayerCurspeed - 2f;
				temp_direction = _VBack;
			}
			
			_lItems[i].currentSpeed += _lItems[i].acceleration;
			_lItems[i].currentSpeed = Mathf.Min(_lItems[i].currentSpeed , _lItems[i].maxspeeed);
			
			_lItems[i].Trans.Translate(temp_direction  * _lItems[i].currentSpeed * temp_deltaTime , Space.World);
			
			if(!_lItems[i]._IsOil){
				// Spins non-oil items 120 degrees per second around world Y.
				_lItems[i]._ObjTrans.Rotate(_rot * temp_deltaTime , Space.World);
			}
		}
		
		// Collection is a separate pass that runs after every item has moved.
		for(int i = 0 ; i < _lItems.Count; ++i)
		{
			if(_lItems[i].Trans.position.z <= -10f)
			{
				_lItems[i].TakeItem();
			}
		}
		
	}
	
	
	public void RemoveItem(AI_Item item)
	{
		_lItems.Remove(item);
	}
	
	public void AddItem(AI_Item item)
	{
		_lItems.Add(item);
	}

}
