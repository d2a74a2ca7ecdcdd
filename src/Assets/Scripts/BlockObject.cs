using UnityEngine;

// A spawn point of an ObjPrefab_Map block: line 1..19 along the road, order across it.
public class BlockObject : MonoBehaviour
{
    public int _LineNum;
    public int _OrderNum;
    /// <summary>
    /// Speed bumps are never placed on a side spot.
    /// </summary>
    public bool _IsSide;
    public bool _IsShow;
}
