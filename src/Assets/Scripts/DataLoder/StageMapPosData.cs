/// <summary>
/// Pairs an index with a progress value that SplineWalker uses as a spline position.
/// </summary>
public class StageMapPosData
{
    public int _index;
    public float _progressvalue;
}
