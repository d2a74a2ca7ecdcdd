/*
 * Like GeneralMapInfoData, but with car type, passive and speed fields in place of the item, oil
 * and time counts.
 */
using System.Collections.Generic;

public class InfinityMapInfoData
{
    public int _mapnum;
    public int _keycnt;
    public int cartypeIndex;
    public int cartypeTotal;
    public int carpassive;
    public int carspeed;
    public List<CreateObjData> _createobjdatalist;
    public List<CreateItemObjData> _createitemobjdatalist;
    public List<CreateObstacleObjData> _createobstacleobjdatalist;
}
