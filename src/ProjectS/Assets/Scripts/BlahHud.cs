/*
 * Places this HUD object on screen over _target. StaticHudUI converts the target's world position
 * to a viewport point with the main camera, then back to a world position with the UI camera. It
 * moves only when called. Ddestory returns the object to MapPoolManager under its name.
 */
using UnityEngine;

// The start shout above the player's car.
public class BlahHud : MonoBehaviour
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

    public void Ddestory()
    {
        MonoSingleton<MapPoolManager>.instance.Remove(gameObject, this.gameObject.name);
    }
}
