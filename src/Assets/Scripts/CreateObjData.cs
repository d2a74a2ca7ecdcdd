/*
 * An object's transform with an int type, one entry of a map's list.
 */
using UnityEngine;

public class CreateObjData
{
    public Transform _trans;
    public int _Mtype;
}
