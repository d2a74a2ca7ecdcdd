/*
 * Writes a chosen render queue to a mesh renderer's first material, including in edit mode.
 */
using UnityEngine;



[ExecuteInEditMode]

public class LV0_RQChanger : MonoBehaviour {
	
	public Material _mat;
	public int _renderQueue;
	public MeshRenderer _meshRender;
	
	void Update(){
		if(_meshRender != null)
		{
			_mat = _meshRender.materials[0];
		}
		
		if(_mat != null)
		{
			// Any positive Time.timeSinceLevelLoad destroys this component, so the queue is
			// written only while that value is zero.
			if(Time.timeSinceLevelLoad > 0)
			{
				DestroyImmediate(this);
			}
			
			else
			{
				_mat.renderQueue = _renderQueue;
			}
		}
	}
}
