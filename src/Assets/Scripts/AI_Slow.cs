/*
 * Handles collisions between a slow enemy car and other cars. Hitting a MultiCar only shows a
 * crash effect. Hitting the player resets play if the player is slipping, then either destroys the
 * enemy during invincibility or applies a penalty. The penalty fills the skill gauge, cuts stage
 * time, logs a crash, checks crash achievements and nudges the enemy aside. It then either
 * destroys the enemy in fever or puts the player into ACCIDENT.
 */
using UnityEngine;

public class AI_Slow : AI_Enemy
{
    /// <summary>
    /// Starts at -1 and is written only inside the achievement block; afterwards it holds the last
    /// combined crash count.
    /// </summary>
    int temp_CrashCnt = -1;

    void OnCollisionEnter(Collision col)
    {
        GameObject hitObj = col.gameObject;

        if (hitObj.CompareTag("MultiCar"))
        {
            _gameManagerInstance.ShowCrushEffedct(hitObj.transform);
        }

        if (col.gameObject.CompareTag("Player"))
        {
            // BtnReset does not end handling; the invincibility or penalty branch below still
            // runs.
            if(_Ai_Player._MultiSlipState)
            {
                _gameManagerInstance.BtnReset();
            }

            if (_gameManagerInstance._IsInvincibility)
            {
                _Ai_Enemy.ChangeState(AI_Base.AISTATE.DESTORY);
            }
            else
            {
			    _gameManagerInstance.CrushCarSkillGague();
			    // Subtracts the configured _ReduceTime from the remaining stage time on every
			    // penalized hit.
			    _gameManagerInstance.StageTime -= _gameManagerInstance._ReduceTime;
			    _gameManagerInstance.OnTimeUIScale();
                SoundManager.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_SLIDE_SHORT);
                GameInfoManager.instance.SetUserInfo(UserInfoType.CRASHCOUNT, 1);

                // The whole check is skipped once the top tier, 6, is earned.
                if (!UserDataManager.instance._UserInfo.achievement_achi_09_6)
                {
                    // Combined count is the saved total plus this run's temporary crash count.
                    temp_CrashCnt = UserDataManager.instance._UserInfo._TotalCrashCnt + GameInfoManager.instance._TempUserInfo._CrashCnt;

                    // Tiers are tested from 6 down, and only the first unearned tier whose
                    // threshold is met unlocks, so at most one achievement unlocks per hit. For
                    // example, if tiers 1 and 2 are both unearned and both thresholds are reached,
                    // tier 2 unlocks now and tier 1 on a later crash.
                    if(!UserDataManager.instance._UserInfo.achievement_achi_09_6 && temp_CrashCnt >= UserDataManager.instance.achievement_achi_09_6)
                    {
                        UserDataManager.instance.RenewalUserAchievement(ACHIEVEMENT.BECAREFUL_6);
                        GPGSManager.instance.UnlockAchievement("ACHIEVEMENT_ID_BECAREFUL_6");
                    }
                    else if (!UserDataManager.instance._UserInfo.achievement_achi_09_5 && temp_CrashCnt >= UserDataManager.instance.achievement_achi_09_5)
                    {
                        UserDataManager.instance.RenewalUserAchievement(ACHIEVEMENT.BECAREFUL_5);
                        GPGSManager.instance.UnlockAchievement("ACHIEVEMENT_ID_BECAREFUL_5");
                    }
                    else if (!UserDataManager.instance._UserInfo.achievement_achi_09_4 && temp_CrashCnt >= UserDataManager.instance.achievement_achi_09_4)
                    {
                        UserDataManager.instance.RenewalUserAchievement(ACHIEVEMENT.BECAREFUL_4);
                        GPGSManager.instance.UnlockAchievement("ACHIEVEMENT_ID_BECAREFUL_4");
                    }
                    else if (!UserDataManager.instance._UserInfo.achievement_achi_09_3 && temp_CrashCnt >= UserDataManager.instance.achievement_achi_09_3)
                    {
                        UserDataManager.instance.RenewalUserAchievement(ACHIEVEMENT.BECAREFUL_3);
                        GPGSManager.instance.UnlockAchievement("ACHIEVEMENT_ID_BECAREFUL_3");
                    }
                    else if (!UserDataManager.instance._UserInfo.achievement_achi_09_2 && temp_CrashCnt >= UserDataManager.instance.achievement_achi_09_2)
                    {
                        UserDataManager.instance.RenewalUserAchievement(ACHIEVEMENT.BECAREFUL_2);
                        GPGSManager.instance.UnlockAchievement("ACHIEVEMENT_ID_BECAREFUL_2");
                    }
                    else if (!UserDataManager.instance._UserInfo.achievement_achi_09_1 && temp_CrashCnt >= UserDataManager.instance.achievement_achi_09_1)
                    {
                        UserDataManager.instance.RenewalUserAchievement(ACHIEVEMENT.BECAREFUL_1);
                        GPGSManager.instance.UnlockAchievement("ACHIEVEMENT_ID_BECAREFUL_1");
                    }
                }

			    _gameManagerInstance.ShowCrushEffedct(_PlayerCar);

			    // An enemy with larger x than the player moves 0.1 further right along its local x
			    // and sets IsRightAvoid false. Otherwise it moves 0.1 left and sets it true.
			    if (Trans.position.x > _PlayerCar.position.x)
			    {
				    Trans.Translate(0.1f, 0f, 0f);
				    _Ai_Player.IsRightAvoid = false;
			    }
			    else
			    {
				    Trans.Translate(-0.1f, 0f, 0f);
				    _Ai_Player.IsRightAvoid = true;
			    }

			    // In fever the time and gauge penalties above still apply, but the enemy is
			    // destroyed instead of the player entering ACCIDENT.
			    if (_gameManagerInstance._IsFever)
			    {
				    _Ai_Enemy.ChangeState(AI_Base.AISTATE.DESTORY);
			    }
			    else
			    {
				    _Ai_Player.ChangeState(AI_Base.AISTATE.ACCIDENT);
			    }

                GameCamera.instance.HitShake();
            }
        }
    }
}
