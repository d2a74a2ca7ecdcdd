/*
 * An obstacle's transform with its ObstacleType and an int type, per map entry.
 */
using UnityEngine;

public class CreateObstacleObjData
{
    public Transform _trans;
    public ObstacleType _type;
    public int _Mtype;
}
