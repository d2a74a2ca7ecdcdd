/*
 * When OnFinish is invoked, it passes its own object and name to MapPoolManager.Remove.
 */
using UnityEngine;

public class KeyEffect : MonoBehaviour {

	public void OnFinish()
	{
		MonoSingleton<MapPoolManager>.instance.Remove (gameObject, this.gameObject.name);
	}
}
