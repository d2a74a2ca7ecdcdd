using UnityEngine;

// The reward tag over a stage button of the stage map (StageMap): it follows its button on the screen. Stage 4 has two
// tags; the second (_IsFourStage) stands beside the first.
public class RewardHudUI : MonoBehaviour
{
    public UISprite _IconTex;
    public Transform _target;
    public Camera _mainCamera;
    public Camera _uiCamera;
    public bool _IsFourStage;

    private Transform _transform;
    private Vector3 _NewPos;
    private static float _FourStageOffset = 0.06f;

    void Awake()
    {
        _transform = transform;
    }

    void OnDisable()
    {
        _IsFourStage = false;
    }

    void LateUpdate()
    {
        if (_target != null && _mainCamera && _uiCamera)
        {
            _NewPos = _mainCamera.WorldToViewportPoint(_target.position);
            if (_IsFourStage)
            {
                _NewPos.x += _FourStageOffset;
            }
            _NewPos.z = 0.0f;
            _transform.position = _uiCamera.ViewportToWorldPoint(_NewPos);
        }
    }
}
