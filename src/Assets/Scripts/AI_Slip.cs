/*
 * An enemy car that reacts to collisions. Hitting a multiplayer car only shows a side hint.
 * Hitting the player destroys this enemy under invincibility; otherwise it applies a crash: the
 * skill gauge is hit, sounds play, the crash count rises, this car is nudged away, and the player
 * slips with a camera shake. Other game modes also cost stage time, ignore later hits, and destroy
 * this enemy during fever instead of slipping the player.
 */
using UnityEngine;
using ParticleWorks;
using Zero;

public class AI_Slip : AI_Enemy
{
    void OnCollisionEnter(Collision col)
	{
		if (_IsWatched) {
			return;
		}
		GameObject hitObj = col.gameObject;
		if (hitObj.CompareTag ("MultiCar"))
		{
			// When this car's x is greater, false is passed; equal or smaller x passes true.
			if(Trans.localPosition.x > hitObj.transform.localPosition.x)
			{
				_gameManagerInstance.AddHelpHud(hitObj.transform,false);
			}
			else 
			{
				_gameManagerInstance.AddHelpHud(hitObj.transform,true);
			}
		}
		
		if (hitObj.CompareTag ("Player")) {
			AI_Player player = hitObj.GetComponent<AI_Player> ();
			if (MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY || MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY) {
				
				if (_gameManagerInstance._IsInvincibility) {
					_Ai_Enemy.ChangeState (AISTATE.DESTORY);
				}
				else
				{
					
					_gameManagerInstance.CrushCarSkillGague();
					MonoSingleton<SoundManager>.instance.PlayEFM (COMMONEFFCLIP.EFF_SLIDE_LONG);
					MonoSingleton<SoundManager>.instance.PlayEFMForAndroid (COMMONEFFCLIP.EFF_HEY);
					
					MonoSingleton<GameInfoManager>.instance.SetUserInfo (UserInfoType.CRASHCOUNT, 1);
					// This car moves 0.1 along its own x axis away from the player, and
					// IsRightSlip is true when it sits left of or level with the player.
					if (Trans.localPosition.x > _PlayerCar.localPosition.x) {
						Trans.Translate (-0.1f, 0f, 0f);
						player.IsRightSlip = false;
						_gameManagerInstance.AddHelpHud(_PlayerCar,false);
					} else {
						Trans.Translate (0.1f, 0f, 0f);
						player.IsRightSlip = true;
						_gameManagerInstance.AddHelpHud(_PlayerCar,true);
					}
					
					player.ChangeState (AISTATE.SLIP);
					
					MonoSingleton<GameCamera>.instance.HitShake ();
				}
				
			} else {
				
				if (_gameManagerInstance._IsInvincibility) {
					_Ai_Enemy.ChangeState (AISTATE.DESTORY);
				} else {
					_gameManagerInstance.BtnReset();
					// Once set, the guard at the top ignores every later collision, and this class
					// never clears it.
					_IsWatched = true;
					_gameManagerInstance.CrushCarSkillGague();
					// For example, a StageTime of 30 with a _ReduceTime of 5 leaves 25.
					_gameManagerInstance.StageTime -= _gameManagerInstance._ReduceTime;
					_gameManagerInstance.OnTimeUIScale ();
					MonoSingleton<SoundManager>.instance.PlayEFM (COMMONEFFCLIP.EFF_SLIDE_LONG);
					MonoSingleton<SoundManager>.instance.PlayEFMForAndroid (COMMONEFFCLIP.EFF_HEY);
					
					MonoSingleton<GameInfoManager>.instance.SetUserInfo (UserInfoType.CRASHCOUNT, 1);
					if (Trans.localPosition.x > _PlayerCar.localPosition.x) {
						Trans.Translate (-0.1f, 0f, 0f);
						player.IsRightSlip = false;
						_gameManagerInstance.AddHelpHud(_PlayerCar,false);
					} else {
						Trans.Translate (0.1f, 0f, 0f);
						player.IsRightSlip = true;
						_gameManagerInstance.AddHelpHud(_PlayerCar,true);
					}
					// Under fever, the time loss and crash count have already been applied before
					// this enemy is destroyed.
					if (_gameManagerInstance._IsFever) {
						_Ai_Enemy.ChangeState (AISTATE.DESTORY);
					} else
						player.ChangeState (AISTATE.SLIP);
					
					MonoSingleton<GameCamera>.instance.HitShake ();
				}
			}
		}
	}
}
