/*
 * Moves a pooled enemy car relative to the player's car. Awake caches the player, the child
 * renderers, the "Passive" child and the starting rotation, and OnEnable restores that rotation
 * and the engine sound each time the pool reuses the object. StartState maps each AI state to a
 * coroutine: READY waits for play to begin, SLIP and ACCIDENT run timed recoveries that call
 * ChangeState back to DRIVING, and DESTORY plays the explosion effect. While driving, LateUpdate
 * moves the car along the road at a speed derived from the player's speed, then steers it sideways
 * by the horn skill, by _Enemystatetype (which AI_Foresight sets) or by the passive type. The car
 * goes back to MapPoolManager once it falls 5 units behind the player or when ReturnToPool is
 * called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_Enemy : AI_Base
{
    /// <summary>
    /// Steering pattern read by LateUpdate and stateDriving; set it through SetPassiveType so that
    /// _PsyDirection stays consistent with it.
    /// </summary>
    public PassiveType _PType;

    /// <summary>
    /// Found by the "Player" tag in Awake and left null if no such object exists, yet every branch
    /// that compares x positions with the player reads it.
    /// </summary>
    protected Transform _PlayerCar;
    public Transform _ObjectTrans;

    /// <summary>
    /// Collected in Awake with inactive children included, so CheckRender can also switch renderers
    /// that were disabled at that moment.
    /// </summary>
    protected Renderer[] tempRenderers;

    protected CPassive _passive;
    public bool _IsForeSighting;

    /// <summary>
    /// Rotation captured in Awake and restored in OnEnable, so rotation set by stateAccident does
    /// not carry over into the car's next use from the pool.
    /// </summary>
    Quaternion _oriquater;

    /// <summary>
    /// Set by AI_Foresight. NONE and PASSIVE fall through to _PType steering, and the other values
    /// steer relative to _ObjectTrans instead.
    /// </summary>
    public EnemyStateType _Enemystatetype;

    protected bool _IsWatched;

    public AudioSource _AC;

    public Rigidbody _Rigidbody;

    public bool _IsBigEnemy;


    protected AI_Enemy _Ai_Enemy;
    protected AI_Player _Ai_Player;

    public GameObject _LeftLight;
    public GameObject _RightLight;

    protected float temp_deltaTime;
    public Vector3 temp_direction;

    /// <summary>
    /// -1 means no lane change. For PSY cars SetPassiveType picks 1 (translate along _VLeft) or 2
    /// (along _VRight).
    /// </summary>
    int _PsyDirection = -1;

    /// <summary>
    /// Wait objects are created once and reused, so the polling loops allocate nothing on each
    /// pass.
    /// </summary>
    YieldInstruction _wait_005 = new WaitForSeconds(0.05f);

    YieldInstruction _wait_010 = new WaitForSeconds(0.1f);

    YieldInstruction _wait_100 = new WaitForSeconds(1f);

    /// <summary>
    /// Ratio of sideways speed to road speed. At |currentSpeed| 12 the car slides 1.8 units per
    /// second, or 3.6 while the horn skill doubles it.
    /// </summary>
    public float temp_offset = 0.15f;

    public enum PassiveType
    {
        NONE = 0,           // 특성 없음
        AVOIDER,            // 회피 기동 차량 (플레이어 피해 야함)
        STALKER,            // 추격 기동 차량 (플레이어 따라옴)
        PSY,                // 심심 해지면 차선 변경 차량
        TERMINATE,          // 버리스 사용시에만 소환되는 벅샷 전용 차량
        AMBULANCE,          // 앙뷸런스는 다른 패턴으로 돌려고..
    };


   

    /// <summary>
    /// Runs each time the pool reactivates the car: it clears the watched flag, resets the base
    /// state, stops a pending return coroutine and restores the spawn rotation. The engine sound
    /// plays only when _IsOnEFM equals 1, and is stopped otherwise.
    /// </summary>
    void OnEnable()
    {
        _IsWatched = false;
        Reset();

        StartCoroutineCustom();

        Trans.rotation = _oriquater;

        if(_AC != null)
        {
            if (MonoSingleton<LocalDatabase>.instance._IsOnEFM == 1)
            {
                _AC.Play();
            }
            else
            {
                _AC.Stop();
            }
        }
    }
    
    protected override void stateGlobal()
    {
        base.stateGlobal();
    }

    /// <summary>
    /// All lookups happen once here. The AI_Player is read from the player's root object, and
    /// _passive stays null when there is no child named Passive.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        GameObject temp_player = GameObject.FindWithTag("Player");
        if (temp_player != null)
        {
            _PlayerCar = temp_player.transform;
        }


        tempRenderers = gameObject.GetComponentsInChildren<Renderer>(true);


        _Ai_Enemy = gameObject.GetComponent<AI_Enemy>();
        if (_PlayerCar != null)
            _Ai_Player = _PlayerCar.root.GetComponent<AI_Player>();


        Transform passive = Trans.Find("Passive");

        if (passive != null)
        {
            _passive = passive.GetComponent<CPassive>();
        }

        _oriquater = Trans.rotation;

        if (_LeftLight != null) _LeftLight.SetActive(false);
        if (_RightLight != null) _RightLight.SetActive(false);
    }

    /// <summary>
    /// Waits until the car's local z drops to 8 or less, then runs a blinking phase and switches
    /// both lights off after 2 seconds. Only STALKER passives blink, and the type is read from the
    /// CPassive component, not _PType. The left light blinks when the car is right of the player
    /// and the right light otherwise, 0.3 s on and 0.1 s off. The timer adds one smoothDeltaTime
    /// per loop pass, so the 0.4 s of blink waits is not counted toward the 2 seconds.
    /// </summary>
    IEnumerator OnSideLight()
    {
        float temp_time = 0f;
        bool _IsOn = false;

        while(true)
        {
            if(_IsOn == false)
            {
                if(Trans.localPosition.z <= 8f)
                {
                    _IsOn = true;
                }
            }
            else
            {
                temp_time += Time.smoothDeltaTime;
                if (temp_time >= 2f)
                {
                    _RightLight.SetActive(false);
                    _LeftLight.SetActive(false);
                    break;
                }

                switch (_passive._passivetype)
                {
                    case PassiveType.STALKER:
                        {
                            if (Trans.position.x > _PlayerCar.position.x)
                            {
                                _LeftLight.SetActive(true);

                                yield return new WaitForSeconds(0.3f);

                                _LeftLight.SetActive(false);

                                yield return new WaitForSeconds(0.1f);
                            }
                            else
                            {
                                _RightLight.SetActive(true);

                                yield return new WaitForSeconds(0.3f);

                                _RightLight.SetActive(false);


                                yield return new WaitForSeconds(0.1f);

                            }
                        }
                        break;
                }
            }

            yield return null;
        }
    }

    protected override void StartState(AISTATE state)
    {
        // States outside READY up to, but not including, STATEMATCH are ignored and leave _isDrive
        // untouched.
        if (state < AISTATE.READY || state >= AISTATE.STATEMATCH)
            return;

       // Cleared for every accepted state, so LateUpdate stops moving the car unless the DRIVING
       // case sets it again.
       _isDrive = false;

        switch (state)
        {
            case AISTATE.READY:
                {
                    _coroutine = stateReady();
                }
                break;
            // DRIVING assigns no state coroutine. LateUpdate moves the car while _isDrive is true,
            // and the side lights start only when both light objects are set.
            case AISTATE.DRIVING:
                {
                    _isDrive = true;

                    if (_RightLight != null && _LeftLight != null)
                    {
                        StartCoroutine(OnSideLight());
                    }
                }
                break;
            case AISTATE.SLIP:
                _coroutine = stateSlip();
                break;
            case AISTATE.ACCIDENT:
                _coroutine = stateAccident();
                break;
            case AISTATE.DESTORY:
                {
                    _coroutine = stateDestroy();
                }
                break;
            case AISTATE.EVENTCONTROL:
                break;
            default:
                break;
        }

        if (_coroutine != null)
        {
            StartCoroutine(_coroutine);
        }
    }

    /// <summary>
    /// Runs only while the game is playing and _isDrive is set. It first moves the car along the
    /// road. Then it applies one sideways steering source: the horn skill, which returns early, or
    /// else the branch chosen by _Enemystatetype.
    /// </summary>
    public override void LateUpdate()
    {
        base.LateUpdate();

        if (!_gameManagerInstance._IsGamePlaying) return;
       

        if (!_isDrive) return;


        // Reapplying the base preRotation every frame keeps earlier tilts out of the driving
        // movement.
        Trans.rotation = preRotation;

        // Example with maxspeeed 30: at a player speed of 20 this gives -18 + 6 = -12, and at a
        // player speed of 2 it gives 0 + 16.8 = 16.8. The sign matters for the sideways moves
        // below, because they multiply by currentSpeed without Abs.
        currentSpeed = -(_gameManagerInstance.PlayerCurspeed - 2f) + (_gameManagerInstance._PlayerAI.maxspeeed - _gameManagerInstance.PlayerCurspeed) * 0.6f;
        
        // A nearly stopped player (5 or less) lets the car move forward. Otherwise it drifts back
        // toward and past the player.
        if(_gameManagerInstance.PlayerCurspeed <= 5f)
        {
            temp_direction = _VForward;
        }
        else
        {
            temp_direction = _VBack;
        }

        temp_deltaTime = Time.deltaTime;

        

        // Once the car is more than 5 units behind the player, both lights are switched off and
        // the object is handed back to the pool. This frame's movement still runs afterwards.
        if (Trans.position.z <= _gameManagerInstance._PlayerTrans.position.z - 5f)
        {
            if (_LeftLight != null) _LeftLight.SetActive(false);
            if (_RightLight != null) _RightLight.SetActive(false);

            MonoSingleton<MapPoolManager>.instance.Remove(this.gameObject, gameObject.name);
        }


        // Abs keeps the road speed positive, so only temp_direction decides forward or back.
        Trans.Translate(temp_direction * Mathf.Abs(currentSpeed) * temp_deltaTime);

        ///////////////////호각특별스킬시 옆으로 더 빨리 비킴//////////////////////
        if (_gameManagerInstance._IsActiveHornSkill)
        {
            // The horn skill acts only within the band from 1 unit behind to 5 units ahead of the
            // player. Inside it, the car moves sideways at twice the normal ratio and the
            // state-based steering is skipped.
            if (Trans.position.z <= _gameManagerInstance._PlayerTrans.position.z + 5f)
            {
                if(Trans.position.z >= _gameManagerInstance._PlayerTrans.position.z - 1f)
                {
                    if (Trans.position.x > _PlayerCar.position.x)
                    {
                        Trans.Translate(_VLeft * currentSpeed * 2f * temp_offset * temp_deltaTime);
                    }
                    else
                    {
                        Trans.Translate(_VRight * currentSpeed * 2f * temp_offset * temp_deltaTime);
                    }
                    return;
                }
            }
        }
        //////////////////////////////////////////////////////////////////

        switch (_Enemystatetype)
        {
            case EnemyStateType.NONE:
            case EnemyStateType.PASSIVE:
                {
                    switch (_PType)
                    {
                        // AVOIDER and STALKER choose opposite vectors for the same side of the
                        // player. When currentSpeed is negative (for example -12), each vector is
                        // reversed, so _VLeft then moves the car along the right vector.
                        case PassiveType.AVOIDER:
                            {
                                if (Trans.position.x > _PlayerCar.position.x)
                                {
                                    Trans.Translate(_VLeft * currentSpeed * temp_offset * temp_deltaTime);
                                }
                                else
                                {
                                    Trans.Translate(_VRight * currentSpeed * temp_offset * temp_deltaTime);
                                }
                            }
                            break;
                        case PassiveType.STALKER:
                            {
                                if (Trans.position.x > _PlayerCar.position.x)
                                {
                                    Trans.Translate(_VRight * currentSpeed * temp_offset * temp_deltaTime);
                                }
                                else
                                {
                                    Trans.Translate(_VLeft * currentSpeed * temp_offset * temp_deltaTime);
                                }
                            }
                            break;
                        // PSY keeps the direction chosen in SetPassiveType. With -1 neither branch
                        // matches and the car holds its lane.
                        case PassiveType.PSY:
                            {
                                if (_PsyDirection == 1)
                                {
                                    Trans.Translate(_VLeft * currentSpeed * temp_offset * temp_deltaTime);
                                }
                                else if (_PsyDirection == 2)
                                {
                                    Trans.Translate(_VRight * currentSpeed * temp_offset * temp_deltaTime);
                                }
                            }
                            break;
                    }
                }
                break;
            case EnemyStateType.EMERGENCY_AVOID:
            case EnemyStateType.EMERGENCY_RETURN:
                {
                    // Emergency states steer relative to _ObjectTrans only when it is set. AVOID
                    // and RETURN pick opposite vectors for the same relative position.
                    if (_ObjectTrans != null)
                    {
                        if (_Enemystatetype == EnemyStateType.EMERGENCY_AVOID)
                        {
                            if (Trans.position.x > _ObjectTrans.position.x)
                            {
                                Trans.Translate(_VLeft * currentSpeed * temp_offset * temp_deltaTime);
                            }
                            else
                            {
                                Trans.Translate(_VRight * currentSpeed * temp_offset * temp_deltaTime);
                            }
                        }
                        else if (_Enemystatetype == EnemyStateType.EMERGENCY_RETURN)
                        {
                            if (Trans.position.x > _ObjectTrans.position.x)
                            {
                                Trans.Translate(_VRight * currentSpeed * temp_offset * temp_deltaTime);
                            }
                            else
                            {
                                Trans.Translate(_VLeft * currentSpeed * temp_offset * temp_deltaTime);
                            }
                        }
                    }
                }
                break;
            // There is no null check here. AI_Foresight sets _ObjectTrans together with ITEM or
            // OBSTACLE, and clears it together with resetting the state to NONE.
            case EnemyStateType.ITEM:
            case EnemyStateType.OBSTACLE:
                {
                    if (Trans.position.x > _ObjectTrans.position.x)
                    {
                        Trans.Translate(_VRight * currentSpeed * temp_offset * temp_deltaTime);
                    }
                    else
                    {
                        Trans.Translate(_VLeft * currentSpeed * temp_offset * temp_deltaTime);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stops only the pending return coroutine. It starts nothing.
    /// </summary>
    protected override void StartCoroutineCustom()
    {
        if (_returnObjProc != null)
        {
            StopCoroutine(_returnObjProc);
        }
    }

    #region State
    /// <summary>
    /// Checks every 0.1 s and switches to DRIVING once the game is playing and not stopped. Until
    /// then the car stays still, because _isDrive is false.
    /// </summary>
    IEnumerator stateReady()
    {
        while (true)
        {
            yield return _wait_010;
            if(!_gameManagerInstance._IsGameStop)
            {
                if (_gameManagerInstance._IsGamePlaying)
                {
                    ChangeState(AISTATE.DRIVING);
                    yield break;
                } 
            }
        }
    }
    /// <summary>
    /// Accelerates by acceleration each frame up to maxspeeed and moves forward, with sideways
    /// steering at 0.65 of the road speed by passive type. AVOIDER and STALKER use the reverse
    /// vector choices of those in LateUpdate.
    /// </summary>
    IEnumerator stateDriving()
    {
        while (true)
        {
            temp_deltaTime = Time.deltaTime;

            currentSpeed += acceleration;
            currentSpeed = Mathf.Min(currentSpeed, maxspeeed);
            Trans.Translate(_VForward * currentSpeed * temp_deltaTime);

            switch (_PType)
            {
                case PassiveType.AVOIDER:
                    {
                        if(Trans.position.x > _PlayerCar.position.x)
                        {
                            Trans.Translate(_VRight * currentSpeed * 0.65f * temp_deltaTime);
                        }
                        else
                        {
                            Trans.Translate(_VLeft * currentSpeed *0.65f* temp_deltaTime);
                        }
                    }
                    break;
                case PassiveType.STALKER:
                    {
                        if (Trans.position.x > _PlayerCar.position.x)
                        {
                            Trans.Translate(_VLeft * currentSpeed * 0.65f * temp_deltaTime);
                        }
                        else
                        {
                            Trans.Translate(_VRight * currentSpeed * 0.65f * temp_deltaTime);
                        }
                    }
                    break;
                case PassiveType.PSY:
                    {
                        if (_PsyDirection == 1)
                        {
                            Trans.Translate(_VLeft * currentSpeed * 0.65f * temp_deltaTime);
                        }
                        else if(_PsyDirection == 2)
                        {
                            Trans.Translate(_VRight * currentSpeed * 0.65f * temp_deltaTime);
                        }
                    }
                    break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Slides the car at 80% of maxspeed while a tween turns it toward -40 or +40 degrees about Y
    /// and drifts it sideways at 0.3 of the speed. escapeLeft and escapeRight are not raised in
    /// this loop. Here they are only checked and reset.
    /// </summary>
    protected IEnumerator stateSlip()
    {
        escapeLeft = 0;
        escapeRight = 0;
        ResetClickToRecovery = 0;

        while (true)
        {
            temp_deltaTime = Time.deltaTime;
            currentSpeed = maxspeeed * 0.8f;

            ResetClickToRecovery += temp_deltaTime;

            Trans.Translate(_VForward * currentSpeed * temp_deltaTime);

            if (!IsRightSlip)
            {
                _mtr.from = _VZero;
                _mtr.to = new Vector3(0f, -40f, 0f);

                _mtr.enabled = true;
                Trans.Translate(_VLeft * currentSpeed * 0.3f * temp_deltaTime);
            }
            else if (IsRightSlip)
            {
                _mtr.from = _VZero;
                _mtr.to = new Vector3(0f, 40f, 0f);

                _mtr.enabled = true;
                Trans.Translate(_VRight * currentSpeed * 0.3f * temp_deltaTime);
            }

            // The counters are cleared each second, so both must reach CntToRecovery within the
            // same one-second window.
            if (ResetClickToRecovery >= 1.0f)
            {
                escapeLeft = 0;
                escapeRight = 0;
                ResetClickToRecovery = 0;
            }

            // Recovery resets the tween to its start before DRIVING resumes. Otherwise the slip
            // turn would remain applied.
            if (escapeLeft >= CntToRecovery && escapeRight >= CntToRecovery)
            {
                escapeLeft = 0;
                escapeRight = 0;

                _mtr.enabled = false;
                _mtr.ResetToBeginning();

                ChangeState(AISTATE.DRIVING);
                break;
            }
            yield return null;
        }
        yield return null;
    }


    /// <summary>
    /// For 0.2 s the car turns 30 degrees toward its avoid side and slides sideways at 0.35 of its
    /// speed, then it returns to DRIVING.
    /// </summary>
    protected IEnumerator stateAccident()
    {
        ResetAvoidToRecovery = 0;

        while (true)
        {
            temp_deltaTime = Time.deltaTime;

            ResetAvoidToRecovery += temp_deltaTime;

            currentSpeed = _gameManagerInstance.PlayerCurspeed - 2f;
            // maxspeeed is overwritten too, so after the accident the car keeps the player's speed
            // minus 2 as its limit.
            maxspeeed = _gameManagerInstance.PlayerCurspeed - 2f;
           

            if (!IsRightAvoid)
            {
                Trans.rotation = Quaternion.Euler(0f, -30f, 0f);
                Trans.Translate(_VLeft * currentSpeed * 0.35f * temp_deltaTime);
            }
            else if (IsRightAvoid)
            {
                Trans.rotation = Quaternion.Euler(0f, 30f, 0f);
                Trans.Translate(_VRight * currentSpeed * 0.35f * temp_deltaTime);
            }

            // When the player has died the car moves forward. Otherwise it falls back along
            // _VBack.
            if (_gameManagerInstance.IsPlayerDie)
            {
                temp_direction = _VForward;
            }
            else
            {
                temp_direction = _VBack;
            }

            Trans.Translate(temp_direction * currentSpeed * temp_deltaTime);

            if (ResetAvoidToRecovery >= 0.2f)
            {
                ResetAvoidToRecovery = 0;

                _mtr.enabled = false;
                _mtr.ResetToBeginning();

                ChangeState(AISTATE.DRIVING);
                break;
            }

            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// The explosion sound plays only for cars with a world z below 18. Big enemies get a destroy
    /// effect at scale 1.5 instead of 1.
    /// </summary>
    override protected IEnumerator stateDestroy()
    {
        if(Trans.position.z < 18f)
        {
            MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_ENEMY_EXPLO);
        }

        if(_IsBigEnemy)
        {
            _gameManagerInstance.ShowDestroyEnemyEffect(Trans, this.gameObject, 1.5f);
        }
        else
        {
            _gameManagerInstance.ShowDestroyEnemyEffect(Trans, this.gameObject, 1f);
        }

        yield return null;
    }
    #endregion

    public void SetPassiveType(PassiveType type)
    {
        if(type == PassiveType.PSY)
        {
            // The int overload of Random.Range excludes its maximum, so this picks 1 or 2 only.
            _PsyDirection = UnityEngine.Random.Range(1, 3);
            _PType = type;
        }
        else
        {
            _PsyDirection = -1;
            _PType = type;
        }
    }

    /// <summary>
    /// Every 0.05 s it switches all cached renderers on when the car projects inside the camera
    /// viewport, and off otherwise.
    /// </summary>
    protected virtual IEnumerator CheckRender()
    {
        while (true)
        {
            Vector3 viewPos = _gameManagerInstance._MainCamera.WorldToViewportPoint(Trans.position);

            // z greater than 0 requires the car to be in front of the camera. Points exactly on a
            // viewport edge count as outside.
            if (viewPos.x > 0f && viewPos.x < 1.0f && viewPos.y > 0f && viewPos.y < 1f && viewPos.z > 0f)
            {
                for (int i = 0; i < tempRenderers.Length; i++)
                {
                    tempRenderers[i].enabled = true;
                }
            }
            else
            {
                for (int i = 0; i < tempRenderers.Length; i++)
                {
                    tempRenderers[i].enabled = false;
                }
            }
            yield return _wait_005;
        }
    }

    /// <summary>
    /// Stops the return and render coroutines and rewinds the tween before handing the object back
    /// to the pool. The handles are cleared, so later checks do not try to stop coroutines that
    /// have already ended.
    /// </summary>
    public void ReturnToPool()
    {
        if (_returnObjProc != null)
        {
            StopCoroutine(_returnObjProc);
        }
        if (_checkRenderProc != null)
        {
            StopCoroutine(_checkRenderProc);
        }

        if(_mtr != null)
        {
            _mtr.enabled = false;
            _mtr.ResetToBeginning();
        }

        _returnObjProc = null;
        _checkRenderProc = null;

        if(_passive != null)
        {
            // StopCoroutine with a string stops only the coroutines that the CPassive component
            // started under that method name.
            _passive.StopCoroutine("ResetPosition");

            _passive.ResetAmbulance();
        }

        MonoSingleton<MapPoolManager>.instance.Remove(this.gameObject, gameObject.name);
    }

    /// <summary>
    /// Sets the type on the CPassive component, which is the type OnSideLight reads. This is
    /// separate from _PType, and it needs the Passive child found in Awake.
    /// </summary>
    public void SetPassive(PassiveType type)
    {
        _passive._passivetype = type;
    }
}
