// What a walker does at the end of its spline (SplineCharWalker): stop, start over, or turn back.
public enum SplineWalkerMode
{
    Once,
    Loop,
    PingPong,
}
