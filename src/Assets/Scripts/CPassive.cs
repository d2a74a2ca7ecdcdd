/*
 * Trigger volume on an enemy car. While the car is in its normal state, a player or multiplayer
 * car entering sets the configured passive type, and the player leaving clears it. An ambulance
 * switches the car to emergency avoidance, and leaving starts a return phase as long as the time
 * spent avoiding.
 */
using UnityEngine;
using System.Collections;

public class CPassive : MonoBehaviour
{
	public AI_Enemy.PassiveType _passivetype;
	public AI_Enemy _enemycar;
	private float delaytime;
	
	private void Update()
	{
		if (_enemycar._Enemystatetype == EnemyStateType.EMERGENCY_AVOID)
		{
			// Counts time spent avoiding so that ResetPosition can count the same time back down:
			// 1.5 s of avoidance gives a 1.5 s return.
			delaytime += Time.smoothDeltaTime;
		}
	}
	
	private void OnTriggerEnter(Collider col)
	{
		if (_enemycar._Enemystatetype == EnemyStateType.NONE)
		{
			if (col.gameObject.CompareTag("Player") || (col.gameObject.CompareTag("MultiCar")))
			{
				_enemycar.SetPassiveType(_passivetype);
			}
		}
		if (col.gameObject.CompareTag("Ambulance"))
		{
			// A new ambulance cancels any pending return countdown. Stopping by string name works
			// because the coroutine is also started by name.
			StopCoroutine("ResetPosition");
			_enemycar._Enemystatetype = EnemyStateType.EMERGENCY_AVOID;
			_enemycar._ObjectTrans = col.gameObject.transform;
			delaytime = 0;
		}
	}
	
	IEnumerator ResetPosition()
	{
		while (true)
		{
			delaytime -= Time.smoothDeltaTime;
			
			if (delaytime <= 0)
			{
				_enemycar._Enemystatetype = EnemyStateType.NONE;
				_enemycar._ObjectTrans = null;
				delaytime = 0;
				yield break;
			}
			
			yield return null;
		}
	}
	
	public void ResetAmbulance()
	{
		_enemycar._Enemystatetype = EnemyStateType.NONE;
		_enemycar._ObjectTrans = null;
		delaytime = 0;
	}
	
	private void OnTriggerExit(Collider col)
	{
		if (_enemycar._Enemystatetype == EnemyStateType.NONE && col.gameObject.CompareTag("Player"))
		{
			_enemycar.SetPassiveType(AI_Enemy.PassiveType.NONE);
		}
		if (_enemycar._Enemystatetype == EnemyStateType.EMERGENCY_AVOID && col.gameObject.CompareTag("Ambulance"))
		{
			StartCoroutine("ResetPosition");
			_enemycar._Enemystatetype = EnemyStateType.EMERGENCY_RETURN;
		}
	}
}
