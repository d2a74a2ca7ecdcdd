/*
 * Tags a scene object with a stage number; -1 means none has been assigned.
 */
using UnityEngine;

public class StageCollider : MonoBehaviour {

	public int _StageNum = -1;

}
