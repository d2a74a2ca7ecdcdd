/*
 * Holds one item's transform, one entry of a map's item list.
 */
using UnityEngine;

public class CreateItemObjData
{
    public Transform _trans;
}
