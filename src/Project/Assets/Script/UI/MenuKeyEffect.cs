/*
 * When OnFinish is invoked, it passes its own object and name to MenuPoolManager.Remove.
 */
using UnityEngine;

public class MenuKeyEffect : MonoBehaviour {

	public void OnFinish()
	{
		MonoSingleton<MenuPoolManager>.instance.Remove (gameObject, this.gameObject.name);
	}
}
