/*
 * Colours the stage map's buttons and milestone objects by the player's progress, and spawns
 * reward HUD markers over buttons. SetStageMap reads the last cleared stage from UserDataManager.
 * It marks every button whose stage number is at or below that stage as cleared, and it recolours
 * the stage-1 or stage-100 milestone renderers when those buttons qualify. A second pass takes a
 * pooled RewardHudUI for each button that asks for a reward and fails its garage furniture check.
 * It parents that marker to the HUD panel, aims it at the button through both cameras, and appends
 * its UIPanel to the caller's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageMap : MonoBehaviour {

	public List<StageBtn> _LBtn;

	public SplineWalker _Car;

	public List<MeshRenderer> _StageOMileObjrenderer;
	
	public List<MeshRenderer> _StageHMileObjrenderer;

	public GameObject _HudPanel;

	/// <summary>
	/// Scratch colour shared by both milestone methods, each of which sets all four channels before
	/// using it.
	/// </summary>
	Color temp_Ccolor;

	public Camera _UICamera;

	public Camera _MainCamera;

	void Init()
	{
		int temp_LastStage = MonoSingleton<UserDataManager>.instance.GetUserLastStage();

		for(int i=0; i<_LBtn.Count; i++)
		{
			if(_LBtn[i]._mStageNum <= temp_LastStage)
			{
				_LBtn[i].SetClearColorBtn();
			}
		}
	}

	/// <summary>
	/// temp_list is appended to, never cleared: one UIPanel per spawned marker and two for stage 4,
	/// so the caller collects every panel created here.
	/// </summary>
	public void SetStageMap(List<UIPanel> temp_list)
	{
		int temp_LastStage = MonoSingleton<UserDataManager>.instance.GetUserLastStage();

		for(int i=0; i<_LBtn.Count; i++)
		{
			// Example: with last stage 5, buttons 1 to 5 are cleared and button 6 keeps its
			// default look.
			if(_LBtn[i]._mStageNum <= temp_LastStage)
			{
				if(_LBtn[i]._mStageNum == 1)
				{
					SetClearMileObj_One();
				}
				if(_LBtn[i]._mStageNum == 100)
				{
					SetClearMileObj_Hundred();
				}

				_LBtn[i].SetClearColorBtn();
			}
		}

		for(int i=0; i<_LBtn.Count; i++)
		{
			// This pass does not look at clear state; only the button's reward flag and its garage
			// furniture check decide.
			if(_LBtn[i]._IsShowRewardUI == true && _LBtn[i].CheckGarageFuniture() == false)
			{
				// Stage 4 gets two markers on the same button, with icons tag_4_b and tag_4_a, and
				// only the second one is flagged _IsFourStage.
				if(_LBtn[i]._mStageNum == 4)
				{
					GameObject temp_obj = MonoSingleton<MenuPoolManager>.instance.Instantiate("RewardHudUI");
					Transform temp_Tr = temp_obj.transform;
					RewardHudUI temp_RewardUI = temp_obj.GetComponent<RewardHudUI>();
					
					temp_Tr.parent = _HudPanel.transform;
					// Placed far off to the side of the panel before the marker is activated.
					temp_Tr.localPosition = new Vector3(1000000, 0, 0);
					temp_Tr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					temp_Tr.localRotation = Quaternion.identity;

					temp_RewardUI._target = _LBtn[i].transform;
					temp_RewardUI._mainCamera = _MainCamera;
					temp_RewardUI._uiCamera = _UICamera;
					temp_RewardUI._IconTex.spriteName = string.Format("tag_{0}_b", _LBtn[i]._mStageNum);

					temp_obj.SetActive(true);
					
					temp_list.Add(temp_obj.GetComponent<UIPanel>());

					temp_obj = MonoSingleton<MenuPoolManager>.instance.Instantiate("RewardHudUI");
					temp_Tr = temp_obj.transform;
					temp_RewardUI = temp_obj.GetComponent<RewardHudUI>();
					
					temp_Tr.parent = _HudPanel.transform;
					temp_Tr.localPosition = new Vector3(1000000, 0, 0);
					temp_Tr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					temp_Tr.localRotation = Quaternion.identity;
					
					temp_RewardUI._target = _LBtn[i].transform;
					temp_RewardUI._mainCamera = _MainCamera;
					temp_RewardUI._uiCamera = _UICamera;
					temp_RewardUI._IconTex.spriteName = string.Format("tag_{0}_a", _LBtn[i]._mStageNum);
					temp_RewardUI._IsFourStage = true;

					temp_obj.SetActive(true);
					
					temp_list.Add(temp_obj.GetComponent<UIPanel>());
				}
				else
				{
					GameObject temp_obj = MonoSingleton<MenuPoolManager>.instance.Instantiate("RewardHudUI");
					Transform temp_Tr = temp_obj.transform;
					RewardHudUI temp_RewardUI = temp_obj.GetComponent<RewardHudUI>();
					
					temp_Tr.parent = _HudPanel.transform;
					temp_Tr.localPosition = new Vector3(1000000, 0, 0);
					temp_Tr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					temp_Tr.localRotation = Quaternion.identity;

					temp_RewardUI._target = _LBtn[i].transform;
					temp_RewardUI._mainCamera = _MainCamera;
					temp_RewardUI._uiCamera = _UICamera;
					temp_RewardUI._IconTex.spriteName = string.Format("tag_{0}", _LBtn[i]._mStageNum);

					temp_obj.SetActive(true);
					
					temp_list.Add(temp_obj.GetComponent<UIPanel>());
				}

			}
		}
	}

	/// <summary>
	/// Dims the stage-1 milestone to RGB (10, 23, 60)/255, about (0.04, 0.09, 0.24), and sets its
	/// emission to black. Reading .material gives each renderer its own material instance, so
	/// shared materials are not changed.
	/// </summary>
	public void SetClearMileObj_One()
	{
		temp_Ccolor.r = 10.0f/255.0f;
		temp_Ccolor.g = 23.0f/255.0f;
		temp_Ccolor.b = 60.0f/255.0f;
		temp_Ccolor.a = 1.0f;
		
		for(int i=0; i< _StageOMileObjrenderer.Count; i++)
		{
			_StageOMileObjrenderer[i].material.color = temp_Ccolor;
			_StageOMileObjrenderer[i].material.SetColor("_EmissionColor", Color.black);
		}
	}

	/// <summary>
	/// Same recolour as SetClearMileObj_One, applied to the stage-100 milestone renderers.
	/// </summary>
	public void SetClearMileObj_Hundred()
	{
		temp_Ccolor.r = 10.0f/255.0f;
		temp_Ccolor.g = 23.0f/255.0f;
		temp_Ccolor.b = 60.0f/255.0f;
		temp_Ccolor.a = 1.0f;
		
		for(int i=0; i< _StageHMileObjrenderer.Count; i++)
		{
			_StageHMileObjrenderer[i].material.color = temp_Ccolor;
			_StageHMileObjrenderer[i].material.SetColor("_EmissionColor", Color.black);
		}
	}
}
