/// <summary>
/// Pairs a map number with its weight, as listed in BlockProb.
/// </summary>
public class mapweight
{
    public int _mapnum;
    public int _weight;
}
