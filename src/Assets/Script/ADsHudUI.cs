using UnityEngine;

// The ad mark over a time item on the road; it stays over the item until the item is taken.
public class ADsHudUI : MonoBehaviour
{
    public Transform _target;
    private Transform _transform;
    private Camera _mainCamera;
    private Camera _uiCamera;
    private Vector3 _NewPos;

    void Awake()
    {
        _transform = transform;
        _mainCamera = MonoSingleton<GameManager>.instance._MainCamera;
        _uiCamera = MonoSingleton<GameManager>.instance._UiCamera;
    }

    void LateUpdate()
    {
        StaticHudUI();
    }

    public void StaticHudUI()
    {
        if (_target != null && _uiCamera && _mainCamera)
        {
            _NewPos = _mainCamera.WorldToViewportPoint(_target.position);
            _NewPos.z = 0;
            _NewPos = _uiCamera.ViewportToWorldPoint(_NewPos);
            _transform.position = _NewPos;
        }
    }
}
