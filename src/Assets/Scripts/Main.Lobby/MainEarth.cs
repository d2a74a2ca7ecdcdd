using UnityEngine;

public class MainEarth : MonoBehaviour {
		
	private Transform	_Trans;

	// Use this for initialization
	void Start () 
	{
		_Trans = transform;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		_Trans.Rotate(Vector3.left, Time.smoothDeltaTime * 10f);
	}
}
