/*
 * Holds an AI car's state and movement settings for subclasses to drive. Only ChangeState writes
 * the state: it stops the running _coroutine, stores the new value and calls StartState, an empty
 * hook here that subclasses override. Start resets to READY through the same path, and LateUpdate
 * calls the stateGlobal hook every frame.
 */
using UnityEngine;
using System.Collections;

public class AI_Base : MonoBehaviour
{
    /// <summary>
    /// READY is 0, so an unset state reads READY.
    /// </summary>
    public enum AISTATE
    {
        READY = 0,
        DRIVING,
        SLIP,
        ACCIDENT,
        DESTORY,
        EVENTCONTROL,
        STATEMATCH
    }

    public Transform Trans { get; set; }
    public TweenRotation _mtr;

    public float currentSpeed = 10f;
    public float acceleration = 0.1f;
    public float maxspeeed = 10f;
    public float friction = 0.3f;

    public bool _IsDie;
    public bool _isDrive;

    public bool IsClick;
    public bool IsLeft;
    public bool IsRight;
    public bool preLeft;
    public bool preRight;
    public bool IsRightSlip;
    public bool IsRightAvoid;

    // SLIP ends when both steering buttons were tapped this often within a second
    public int escapeLeft;
    public int escapeRight;
    protected int CntToRecovery = 2;
    public float ResetClickToRecovery;
    public float ResetAvoidToRecovery;

    protected IEnumerator _coroutine;
    protected IEnumerator _returnObjProc;
    protected IEnumerator _checkRenderProc;

    protected Quaternion preRotation;

    protected Vector3 _VZero = Vector3.zero;
    protected Vector3 _VOne = Vector3.one;
    protected Vector3 _VForward = Vector3.forward;
    protected Vector3 _VBack = Vector3.back;
    protected Vector3 _VLeft = Vector3.left;
    protected Vector3 _VRight = Vector3.right;
    protected Quaternion _QIdentity = Quaternion.identity;

    private AISTATE _state;

    /// <summary>
    /// state and GetCurState return the same value.
    /// </summary>
    public AISTATE state
    {
        get { return _state; }
    }

    protected GameManager _gameManagerInstance
    {
        get { return MonoSingleton<GameManager>.instance; }
    }

    public virtual void Awake()
    {
        Trans = transform;
        preRotation = Trans.rotation;
    }

    public virtual void Start()
    {
        Reset();
    }

    public virtual void LateUpdate()
    {
        stateGlobal();
    }

    protected virtual void stateGlobal()
    {
    }

    public AISTATE GetCurState()
    {
        return _state;
    }

    public void ChangeState(AISTATE s)
    {
        // Stopping the old coroutine first keeps a previous state's routine from running on after
        // the switch; _returnObjProc and _checkRenderProc are not stopped here.
        if (_coroutine != null)
        {
            StopCoroutine(_coroutine);
            _coroutine = null;
        }
        // The state is stored before StartState runs, so the hook already sees the new state.
        _state = s;
        StartState(s);
    }

    protected virtual void StartState(AISTATE s)
    {
    }

    protected virtual IEnumerator stateDestroy()
    {
        yield break;
    }

    protected virtual void StartCoroutineCustom()
    {
    }

    public void Reset()
    {
        // Called from Start, so every AI object begins in READY with StartState(READY) having run.
        ChangeState(AISTATE.READY);
    }
}
