/*
 * When the player's collider leaves this trigger, it records the combo count, resets it unless
 * fever is on, clears the fever combo and counts one passed item.
 */
using UnityEngine;

public class CItemCombo : MonoBehaviour{

	protected GameManager _gameManagerInstance;
	public bool _IsEnabledCombo = true;
	void Start()
	{
		_gameManagerInstance = MonoSingleton<GameManager>.instance;
	}
	
	void OnTriggerExit(Collider col)
	{
		if(!_IsEnabledCombo) return;
		if(col.gameObject.CompareTag("Player"))
		{
			
			// Reported before the reset below, so the value passed is the combo reached so far.
			MonoSingleton<GameInfoManager>.instance.SetUserInfo(UserInfoType.MAXCOMBOCOUNT , _gameManagerInstance._ComboCnt);
			if(!_gameManagerInstance._IsFever){
				_gameManagerInstance._ComboCnt = 0;
			}
			
			_gameManagerInstance.FeverCombo = 0;
			
			_gameManagerInstance._passitemcnt++;
			
		}
	}
}
