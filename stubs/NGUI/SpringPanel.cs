// Stand-in for NGUI's SpringPanel as this game changed it: when forced, the panel springs to x = _posX.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    const float Strength = 10f;

    public bool _isForce;
    public float _posX;

    void Update()
    {
        if (!_isForce)
            return;
        Vector3 pos = transform.localPosition;
        Vector3 target = new Vector3(_posX, pos.y, pos.z);
        pos = NGUIMath.SpringLerp(pos, target, Strength, Time.unscaledDeltaTime);
        if (Mathf.Abs(pos.x - _posX) < 0.01f)
        {
            pos = target;
            _isForce = false;
        }
        transform.localPosition = pos;
    }
}
