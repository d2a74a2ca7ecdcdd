/// <summary>
/// Four values, 0 to 3; an unset field holds NONE.
/// </summary>
public enum TIMELECKSOUND
{
    NONE = 0,
    NORMAL_SND,
    SLOW_SND,
    FAST_SND
}
