/*
 * One map's data: its number, its item, oil, time and key counts, and its object, item and
 * obstacle lists.
 */
using System.Collections.Generic;

public class GeneralMapInfoData
{
    public int _mapnum;
    public int _itemcnt;
    public int _oilcnt;
    public int _timecnt;
    public int _keycnt;
    public List<CreateObjData> _createobjdatalist;
    public List<CreateItemObjData> _createitemobjdatalist;
    public List<CreateObstacleObjData> _createobstacleobjdatalist;
}
