/*
 * Turns a single-finger swipe into one of two player skills: a downward swipe triggers the slow
 * skill and any other swipe triggers the booster, each only if that skill is unlocked and its
 * gauge has reached 5. Update follows the first touch from Began to Ended and hands it to Swipe.
 * Swipe drops the gesture when the game is paused, in fever or fever skill, already under slow or
 * invincibility, when _IsClearDirection is set, or when the player is dead, slipping or in an
 * accident. Init decides which skills are unlocked, and swipes can do nothing until it runs,
 * because both flags start false. The Insert and Home keys call the skills directly, skipping
 * those checks.
 */
using UnityEngine;

public class SwipeMotions : MonoBehaviour {
    public AI_Player _player;

	private Vector2 touchStartPos;
	private bool touchStarted;
	/// <summary>
	/// Both thresholds are in screen pixels and are compared with the full straight-line swipe
	/// distance, not just its vertical part.
	/// </summary>
	private float minSwipeDistancePixels = 300;
	private float minSwipeDistancePixelsForBreak = 300;

    public const string RIGHT = "Right";
    public const string DOWN = "Down";
    public const string LEFT = "Left";
    public const string UP = "Up";

    bool _IsBoosterOn = false;
    bool _IsSlowOn = false;

    GameManager _gameManagerInstance;
	// Use this for initialization
	void Start () {
       _gameManagerInstance = MonoSingleton<GameManager>.instance;
	}

	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Insert))
        {
            OnBoosterSkill();
        }
        if (Input.GetKeyUp(KeyCode.Home))
        {
            OnSlowSkill();
        }

        if (!_gameManagerInstance._IsFever)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        touchStarted = true;
                        this.touchStartPos = touch.position;
                        break;
                    case TouchPhase.Ended:
                        // The flag pairs each Ended with a recorded Began, and Canceled clears it,
                        // so an interrupted touch never becomes a swipe.
                        if (touchStarted)
                        {
                            Swipe(touch);
                            touchStarted = false;
                        }
                        break;
                    case TouchPhase.Canceled:
                        touchStarted = false;
                        break;
                }
            }
        }
	}

    public void Init()
    {
        // Multiplayer and AI modes unlock both skills outright; otherwise each skill is unlocked
        // only when the user's level for it is nonzero.
        if(MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.MULTIPLAY ||
            MonoSingleton<GameInfoManager>.instance._GameMode == GameMode.AIPLAY)
        {
            _IsBoosterOn = true;
            _IsSlowOn = true;
        }else
        {
            if (MonoSingleton<UserDataManager>.instance._UserInfo._BoosterLevel == 0)
            {
                _IsBoosterOn = false;
            }
            else
            {
                _IsBoosterOn = true;
            }

            if (MonoSingleton<UserDataManager>.instance._UserInfo._SlowLevel == 0)
            {
                _IsSlowOn = false;
            }
            else
            {
                _IsSlowOn = true;
            }
        }
    }

    public void OnSlowSkill()
    {
        // The slow skill needs _CurBreakVal of at least 5; below that the call does nothing and
        // plays no sound.
        if (_gameManagerInstance._CurBreakVal < 5)
        {
            return;
        }

        MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_SKILL_SLOW);

        _gameManagerInstance.IsSlowly = true;

    }
    public void OnBoosterSkill()
    {
        // Same gate for the booster, using _CurInvincibility.
        if (_gameManagerInstance._CurInvincibility < 5)
        {
            return;
        }

        MonoSingleton<SoundManager>.instance.PlayEFM(UEFFCLIP.EFF_SKILL_BOOSTER);
        MonoSingleton<SoundManager>.instance.PlayEFMForVolme(UEFFCLIP.EFF_SKILL_BOOSTER_2);
        _gameManagerInstance._IsInvincibility = true;
    }

    private void Swipe(Touch touch)
	{
        if (_gameManagerInstance._IsInvincibility || _gameManagerInstance.IsSlowly)
        {
            return;
        }

        if (MonoSingleton<GameInfoManager>.instance._IsPause || _gameManagerInstance._IsFever)
        {
            return;
        }

        if (_gameManagerInstance._IsFeverSkill)
        {
            return;
        }

        if (_gameManagerInstance._PlayerAI.GetCurState() == AI_Base.AISTATE.ACCIDENT)
        {
            return;
        }
        if (_gameManagerInstance._PlayerAI.GetCurState() == AI_Base.AISTATE.SLIP)
        {
            return;
        }

        if (_gameManagerInstance._PlayerAI._IsDie)
        {
            return;
        }

        if (_gameManagerInstance._IsClearDirection)
        {
            return;
        }

        Vector2 pos = touch.position;
        float dirY = pos.y - touchStartPos.y;

        float swipeDist = Vector2.Distance(pos, touchStartPos); // 화면상 스와이프 거리
        // Zero vertical movement counts as upward, so a purely horizontal swipe can trigger the
        // booster. Example: start (100, 900) and end (150, 500) give dirY -400 and a distance of
        // about 403, above 300, so the slow skill fires.
        if (dirY < 0.0f)
        {
            if (!_IsSlowOn)
            {
                return;
            }

            if (swipeDist > this.minSwipeDistancePixelsForBreak)
                OnSlowSkill();
        }
        else
        {
            if (!_IsBoosterOn)
            {
                return;
            }

            if (swipeDist > this.minSwipeDistancePixels)
                OnBoosterSkill();
        }
	}
}
