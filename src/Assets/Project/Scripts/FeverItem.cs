/*
 * Holds a fever item's creation flag and caches its transform on Start.
 */
using UnityEngine;

public class FeverItem : MonoBehaviour {
	
	public Transform _Trans;
	
	public bool _IsCreate;
	void Start () {
		
		_Trans = transform;
		
	}
	
}
