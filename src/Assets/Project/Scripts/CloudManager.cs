/*
 * Keeps a cloud in the sky by spawning a new pooled cloud whenever the live count falls to zero or
 * below. Each new cloud gets a random spot and a random drift speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class CloudManager : MonoSingleton<CloudManager> 
{
	public int _ExistentCloudCnt;
	int temp_index;
	float temp_x;
	float temp_z;
	float temp_spd; 
	StringBuilder sb = new StringBuilder();
	string temp_CName = string.Empty;

	Vector3 _VZero = Vector3.zero;
	Vector3 temp_pos = new Vector3();
	Quaternion _QIdentity = Quaternion.identity;

	void Start()
	{
		StartCoroutine("CreateCloud");
	}
	IEnumerator CreateCloud()
	{
		while(true){
			// Checked every frame. The count is raised here and lowered by Cloud when it leaves
			// the area, so a new cloud appears on the first frame after one is removed.
			if(_ExistentCloudCnt <= 0){
				CloudCreate();
				
				_ExistentCloudCnt++;
			}
			yield return null;
		}
	}

	void CloudCreate(){
		// Integer Range excludes 3, so the prefab name is always Cloud_1 or Cloud_2.
		temp_index = UnityEngine.Random.Range(1 , 3); 

		// Clearing the shared StringBuilder reuses its buffer for each name.
		sb.Length = 0;
		temp_CName = sb.AppendFormat("Cloud_{0}",temp_index).ToString();

		GameObject _go = null;
		
		_go = MonoSingleton<MapPoolManager>.instance.Instantiate ( temp_CName );

		temp_pos = _VZero;
		temp_x = UnityEngine.Random.Range (-5f , 10f);
		temp_pos.x = temp_x;
		temp_pos.y = 3;
		
		temp_z = UnityEngine.Random.Range (15f , 30f);
		temp_pos.z = temp_z;
		
		temp_spd = UnityEngine.Random.Range(0.3f , 1.5f);
		
		// Only Cloud_1 gets the random tilt in Init.
		if(temp_index == 1){
			_go.GetComponent<Cloud>().Init(temp_spd, temp_pos , _QIdentity, true);
		}
		else{
			_go.GetComponent<Cloud>().Init(temp_spd, temp_pos , _QIdentity , false);
		}
		
	}

}
