/// <summary>
/// Pairs a block number with its weight, as listed in BlockData.
/// </summary>
public class blockweight
{
    public int _blocknum;
    public int _weight;
}
