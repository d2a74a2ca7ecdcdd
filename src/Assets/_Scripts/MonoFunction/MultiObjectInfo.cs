/// <summary>
/// One object of a block: its type code and its position index.
/// </summary>
public class MultiObjectInfo
{
    public int ObjType;
    public int PosIndex;
}
