/*
 * Scrolls a map segment toward the player each frame while a game is running and, once it falls 40
 * units behind the player, either destroys it or hands it back to the pool. Speed, play state and
 * player position all come from the GameManager singleton cached in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapController : MonoBehaviour
{
    protected Transform Trans;
    public GameObject _FeverPos;

    public bool _IsFever;
    private Vector3 _back = Vector3.back;

    private FeverPos _ferverPos;
    private int count;

    private const string _mapName = "MAP_DEFULT";
    private const string _mapName2 = "MAP_DEFULT_2";
    private bool _isFirst;

    protected GameManager _gameManagerInstance;

    // Use this for initialization
    void Start()
    {
        Trans = transform;
        if (null != _FeverPos)
        {
            _ferverPos = _FeverPos.GetComponent<FeverPos>();
        }

        _gameManagerInstance = MonoSingleton<GameManager>.instance;

    }

    void LateUpdate()
    {
        if (_gameManagerInstance._IsGamePlaying == false) return;

        // Moves along world -z by speed times frame time; at speed 20 and 0.02 s per frame the map
        // shifts 0.4 units.
        Trans.Translate(_back * _gameManagerInstance.PlayerCurspeed * Time.deltaTime, Space.World);

        // Names are upper-cased before comparison, so the two named default maps are destroyed
        // outright while every other map is recycled below.
        if(Trans.position.z <= _gameManagerInstance._PlayerTrans.position.z - 40f )
        {
            //Destroy
            if(gameObject.name.ToUpper().Equals(_mapName2))
            {
                GameObject.Destroy(gameObject);
                return;
            }
            if(!_isFirst)
            {
                if(gameObject.name.ToUpper().Equals(_mapName))
                {
                    _isFirst = true;
                    GameObject.Destroy(gameObject);
                    return;
                }
            }

            // Maps reaching this point need _FeverPos set; clearing each item's _IsCreate lets
            // those items spawn again when the pool reuses this map.
            _gameManagerInstance._ExistentMapCnt--;
            count = _ferverPos._ItemList.Count;
            for (int i = 0; i < count; i++)
            {
                _ferverPos._ItemList[i]._IsCreate = false;
            }
            MonoSingleton<MapPoolManager>.instance.Remove(gameObject, gameObject.name);



        }
    }

}
