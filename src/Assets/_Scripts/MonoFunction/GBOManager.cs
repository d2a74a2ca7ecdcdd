/*
 * Component that holds rows of GBOLine, each row a list of GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;

public class GBOManager : MonoBehaviour
{
    public List<GBOLine> lineListMGR;
}
