/*
 * Pairs a Transform with a CarType, as plain data with no behavior.
 */
using UnityEngine;

public class CreateBlankObjData
{
    public Transform _trans;
    public CarType _cartype;
}
