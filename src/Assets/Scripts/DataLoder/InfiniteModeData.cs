/// <summary>
/// A table row pairing an index with a stage number.
/// </summary>
public class InfiniteModeData
{
    public int _index;
    public int _stagenum;
}
