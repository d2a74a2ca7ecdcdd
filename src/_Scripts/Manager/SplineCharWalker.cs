/*
 * Moves this object along a Bezier spline by advancing a 0 to 1 progress value each frame over
 * duration seconds, then either faces along the curve's direction or turns toward a dummy target.
 * Init resets progress to 0.3 whenever the component starts or is re-enabled, and setting _IsStop
 * freezes both movement and facing.
 */
using UnityEngine;

public class SplineCharWalker:MonoBehaviour {

    public Transform _DummyTrans;

	public BezierSpline spline;

    public float duration;

	public bool lookForward;
    public bool goingForward = true;

    public SplineWalkerMode mode;

    public float progress;

    public bool _IsStop;

    float temp_time;

    float _Curdu = 0.0f;
    float _NewDu = 0.0f;

    public Animator _Anim;

    public SplineCharWalker _SCharWalker;

    void OnEnable()
    {
        Init();

    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        progress = 0.3f;
    }

	void Update () {
        if (_IsStop)
        {
            return;
        }

        if (goingForward)
        {
            progress += Time.smoothDeltaTime / duration;
            // Overshooting past 1 is handled by mode: Once clamps at the end, Loop wraps (1.05
            // becomes 0.05), and any other mode reflects and reverses (1.05 becomes 0.95).
            if (progress > 1f)
            {
                if (mode == SplineWalkerMode.Once)
                {
                    progress = 1f;
                }
                else if (mode == SplineWalkerMode.Loop)
                {
                    progress -= 1f;
                }
                else
                {
                    progress = 2f - progress;
                    goingForward = false;
                }
            }
        }
        else
        {
            progress -= Time.deltaTime / duration;
            // Reversing past 0 reflects back, so -0.02 becomes 0.02, and travel turns forward
            // again.
            if (progress < 0f)
            {
                progress = -progress;
                goingForward = true;
            }
        }

		Vector3 position = spline.GetPoint(progress);

        transform.localPosition = position;

		if (lookForward) {
            if (goingForward)
            {
                transform.rotation = Quaternion.LookRotation(position + spline.GetDirection(progress));
                transform.LookAt(position + spline.GetDirection(progress));
            }
            else
            {
                transform.rotation = Quaternion.LookRotation(-(spline.GetDirection(progress) - position));
                transform.LookAt(-(spline.GetDirection(progress) - position));
            }
		}else
        {
            // Without lookForward the object keeps turning toward _DummyTrans every frame,
            // whatever its direction of travel.
            transform.LookAt(_DummyTrans);
        }
	}

    public void SetLookAtDummy()
    {
        transform.LookAt(_DummyTrans);
    }
}
