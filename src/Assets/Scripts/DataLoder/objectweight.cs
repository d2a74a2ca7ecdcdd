/// <summary>
/// Pairs an object number with its weight, as listed in ObjectCntData.
/// </summary>
public class objectweight
{
    public int _objectnum;
    public int _weight;
}
