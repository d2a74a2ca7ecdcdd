/*
 * ClosePopup hides the popup by deactivating its own GameObject.
 */
using UnityEngine;

public class NextStagePopup : MonoBehaviour {

	public void ClosePopup()
	{
		this.gameObject.SetActive (false);
	}

}
