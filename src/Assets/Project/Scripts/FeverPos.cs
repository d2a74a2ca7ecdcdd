/*
 * Keeps a list of fever items and a coroutine that, after one frame, checks each item's creation
 * flag every frame while the game manager reports fever.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FeverPos : MonoBehaviour {
	
	public List<FeverItem> _ItemList;
	
	protected GameManager _gameManagerInstance;
	void Start () {
		
		_gameManagerInstance = MonoSingleton<GameManager>.instance;
		
	}
	
	IEnumerator CreateFeverItem()
	{
		
		yield return null;
		while(true){
			
			// The coroutine ends as soon as fever stops.
			if(!_gameManagerInstance._IsFever){
				
				yield break;
				
			}
			
			for(int i = 0 ; i <_ItemList.Count; ++i){
				
				if(_ItemList[i]._IsCreate){
					
				}
			}
			
			yield return null;
		}
	}
	
	
}
