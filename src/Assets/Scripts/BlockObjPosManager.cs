/*
 * Collects every BlockObject under this object, inactive ones included, once when it wakes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockObjPosManager : MonoBehaviour
{
    public List<BlockObject> _BlockObjecComponenttList;

    void Awake()
    {
        _BlockObjecComponenttList = new List<BlockObject>(gameObject.GetComponentsInChildren<BlockObject>(true));
    }
}
