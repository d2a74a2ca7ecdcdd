/*
 * Part of GameManager that handles pause and resume, timeouts in multiplayer, toast messages, and
 * the horn skill with its cooldown. Resuming a networked match after more than 7.5 seconds away
 * leaves the Photon room and loads the Main scene, while a single-player resume opens the pause
 * popup. The horn skill runs two coroutines side by side: OnSkill lights the player for three
 * seconds, and SkillCoolTime hides the skill button and drains a cover fill over thirty seconds.
 * Both stop counting while the game is stopped and end early if the player dies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Photon;
using Photon.MatchMaking;

public partial class GameManager : MonoSingleton<GameManager> {

	public enum GameOverType{
		CAUSE_OIL = 0,
		CAUSE_TIME,
		CAUSE_DESTORY,
		SUCCESS_GAME
	}

	public void UpdateRecvToStartGame(int state){
		// The stage starts only once the multiplayer ready flag is set, and the waiting screen is
		// hidden first.
		if(_multiplayerReady){
			_MultiStandLoading.SetActive(false);
			StartStage();
		}
	}
	void CheckForTimeOuts()
	{
		//Checks if the last update received is older than the time out limit.
		if (_MultiCar._LastUpdateTime < Time.time - timeOutThreshold)
		{
			// An opponent silent for longer than timeOutThreshold ends the game with SUCCESS_GAME.
			GameOver(GameOverType.SUCCESS_GAME);
		}
	}
	void OnApplicationPause(bool pause)
	{

		if( MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY 
			|| MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY){
			if (pause) {
				// Pause time is stored in ticks so the resume branch can measure how long the app
				// was in the background.
				_APuaseTime = DateTime.Now.Ticks ; 
				_IsApplicationpause = true;

			}
			else {
				if(_IsApplicationpause){
					_IsApplicationpause= false;
				}
				//7.5초
				long timeoutTicks = DateTime.Now.Ticks - 75000000;

				// Ticks are 100 ns each. A pause recorded before now minus that window counts as
				// too long and leaves the room.
				if( _APuaseTime < timeoutTicks){
					PhotonProtocol.instance.LeaveRoom();
					UnityEngine.SceneManagement.SceneManager.LoadScene ("Main");
				}
			}
		}
		else{
			if(!pause){
				// These two are set before the guards below, so they change even when no popup
				// opens.
				_WarnSndType = TIMELECKSOUND.NONE;
				_PopupObject = _PauseOption;

				// Returns only when the game is not playing and pause is also not enabled; either
				// flag alone lets the popup open.
				if (!_IsGamePlaying && !_IsEnablePause) return;
				if(_PlayerAI._IsDie) return;
				if(_PlayerAI.GetCurState() == AI_Base.AISTATE.SLIP) return;
				MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INGAME_POPUP;
				// Play is stopped in both GameManager and GameInfoManager before the pause popup
				// and its backdrop are shown.
				BtnReset();
				_IsGamePlaying = false;
				MonoSingleton<GameInfoManager>.instance._IsPause = true;
				_IsGameStop = true;
				_PauseOption.SetActive(true);
				_BackGround.SetActive(true);
			}
		}
	}


	private enum OBJTYPE {
		NONE          = 0,
		OBJECTTYPE    = 1,
		POSINDEX      = 2
	}
	
	private enum PASERTYPE {
		NONE   = 0,
		BLOCK  = 1,
		OBJECT = 2
	}
	public void GameResultForSaveGame(SAVE_RESULT saveresult)
	{
		// Closes the notice popup and clears GPGSManager's stored result before looking at the
		// passed value.
		NoticePopup.instance.ClosePopupToResult();
		MonoSingleton<GPGSManager>.instance._SaveResult = SAVE_RESULT.NONE;
		switch(saveresult){
		case SAVE_RESULT.NONE:
			break;
		case SAVE_RESULT.STAGE_WIN:
			
			break;
		case SAVE_RESULT.STAGE_LOSE:
			
			
			break;
		case SAVE_RESULT.MULTI_WIN:
			
			
			break;
		case SAVE_RESULT.MULTI_LOSE:
			
			
			break;
		case SAVE_RESULT.INFINITY_WIN:
			
			
			break;
		default:
			break;
			
		}
		
	}

	public void ShowToastPopup(){
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_1 , 723);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_2 , 723);
		
		_ToastPopup.GetComponent<ToastPopup>()._Delay = 0.85f;
		// Toggling an already visible toast off and on makes Unity run its disable and enable
		// callbacks again with the new text and delay.
		if(_ToastPopup.activeSelf){
			_ToastPopup.SetActive(false);
			_ToastPopup.SetActive(true);
		}
		else{
			_ToastPopup.SetActive(true);

		}

	}
	public void ExitMultiError(){
		PhotonProtocol.instance.LeaveRoom();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Main");
	}
	public void ShowToastPopupForMulti(){
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_1 , 726);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_2 , 726);
		
		_ToastPopup.GetComponent<ToastPopup>()._Delay = 1.5f;
		if(_ToastPopup.activeSelf){
			_ToastPopup.SetActive(false);
			_ToastPopup.SetActive(true);
		}
		else{
			_ToastPopup.SetActive(true);
			
		}
		
	}

	public bool ConfirmToastForNotNetwork(){
		// Returns true at once for no-ads users. Otherwise an offline device starts the delayed
		// toast and returns false.
		if(MonoSingleton<UserDataManager>.instance._UserInfo._IsNoADs) return true;
		if( MonoSingleton<NetworkManager>.instance.CheckNetwork() == false){
			StartCoroutine(ShowNotConnectNetwork());
			return false;
		}
		return true;
		
	}
	IEnumerator ShowNotConnectNetwork()
	{
		// Waits one second before showing the no-network toast with a two-second delay.
		yield return new WaitForSeconds(1f);
		
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_1 , 724);
		MonoSingleton<GameDataManager>.instance.SetTextLanguage(_ToastTxt_2 , 724);
		
		_ToastPopup.GetComponent<ToastPopup>()._Delay = 2f;
		if(_ToastPopup.activeSelf){
			_ToastPopup.SetActive(false);
			_ToastPopup.SetActive(true);
		}
		else{
			_ToastPopup.SetActive(true);
			
		}
	}


	public void ReadyNewSkill(){
		
		_SkillBtn.SetActive(true);
		_BlackObj.SetActive(false);
		_GrayObj.SetActive(false);
		
		_BlackObjUISprite.fillAmount = 0f;
		_PlayerAI.SetShowLight(false);
	}

	public void UnActiveNewSkill(){
		
		_BlackObjUISprite.fillAmount = 1f;
		_SkillBtn.SetActive(false);
		_BlackObj.SetActive(true);
		_GrayObj.SetActive(true);
		_PlayerAI.SetShowLight(false);
	}

	public void OnHornSkill(){
		// Ignored while not playing, while stopped, or while _IsActiveHornSkill is set.
		if(!_IsGamePlaying) return;
		if(_IsGameStop) return;
		if(!_IsActiveHornSkill){
			MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_TOYCAR_SKILL);

			StartCoroutine(OnSkill());
			StartCoroutine(SkillCoolTime());

		}
	}

	public IEnumerator SkillCoolTime(){
		_IsActiveHornSkill = true;

		float temp_time = 0f;
		_BlackObjUISprite.fillAmount = 1f;
		_SkillBtn.SetActive(false);

		_BlackObj.SetActive(true);
		_GrayObj.SetActive(true);
		while(true){
			if(!_IsGameStop){
				// Death ends the loop early, leaving the button hidden.
				if(_PlayerAI._IsDie) break;

				temp_time += Time.deltaTime;
				// Fill drops by 1/30 per counted second, from 1 to 0 across the 30 s cooldown;
				// after 15 s it is about 0.5. Frames while stopped add no time.
				_BlackObjUISprite.fillAmount -=  (1/30f) * Time.deltaTime;

				if(temp_time >= 30f){
					_SkillBtn.SetActive(true);

					_BlackObj.SetActive(false);
					_GrayObj.SetActive(false);
					_BlackObjUISprite.fillAmount = 0f;
					break;
				}


			}
			yield return null;
		}
		// Cleared when the cooldown finishes or the player dies; OnSkill also clears it after its
		// own three seconds.
		_IsActiveHornSkill = false;
			
		
	}

	public IEnumerator OnSkill(){
		_IsActiveHornSkill = true;
		_PlayerAI.SetShowLight(true);
		float temp_time = 0f;
		while(true){
			if(!_IsGameStop){
				if(_PlayerAI._IsDie) break;
				
				temp_time += Time.deltaTime;
				
				// After three counted seconds the light goes off and the flag is cleared.
				if(temp_time >= 3f){
					_PlayerAI.SetShowLight(false);
					_IsActiveHornSkill = false;
					break;
				}
				
				
			}
			yield return null;
		}
		
		
	}
	
}
