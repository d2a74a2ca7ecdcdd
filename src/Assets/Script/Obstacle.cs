using UnityEngine;

// An obstacle placed on a block: it lies on the road, so it comes toward the player as the map does and
// goes back to the pool once passed.
public class Obstacle : MonoBehaviour
{
    public ObstacleType _Type;

    private Transform _Trans;
    private Vector3 _back = Vector3.back;

    void Awake()
    {
        _Trans = transform;
    }

    void LateUpdate()
    {
        GameManager gm = MonoSingleton<GameManager>.instance;
        if (!gm._IsGamePlaying) return;

        _Trans.Translate(_back * gm.PlayerCurspeed * Time.deltaTime, Space.World);

        if (_Trans.position.z <= gm._PlayerTrans.position.z - 5f)
        {
            MonoSingleton<MapPoolManager>.instance.Remove(gameObject, gameObject.name);
        }
    }
}
