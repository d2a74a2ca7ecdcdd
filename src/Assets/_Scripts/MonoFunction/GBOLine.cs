/*
 * Wraps one GameObject list so GBOManager can hold a list of lists.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GBOLine
{
    public List<GameObject> lineList;
}
