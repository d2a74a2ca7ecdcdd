/*
 * Forwards drag deltas and press state to a Testrotation given through SetCarController; that call
 * must come first, as both handlers use the field unchecked.
 */
using UnityEngine;


public class GCarController : MonoBehaviour {
	
	public Transform _CarTrans;
	
	Testrotation _TestRotation;
	public CQMark _QMarkRotation;
	
	public GameObject _Car;

	public int i;
	public GaragePage _GaragePage;
	void OnDrag( Vector2 delta ) {
		_TestRotation.RotationCar(delta);
	}
	
	void OnPress( bool isDown ) {
		_TestRotation.SetTouch(isDown);
	}
	public void SetCarController(Testrotation testratation){
		_TestRotation = testratation;
	}
	
}
