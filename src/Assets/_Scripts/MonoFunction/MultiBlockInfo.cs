/*
 * A map number with its list of objects, each a type and a position.
 */
using System.Collections.Generic;

public class MultiBlockInfo
{
    public int MapNum;
    public List<MultiObjectInfo> MuliObjectInfoList;
}
