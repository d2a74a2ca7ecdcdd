/// <summary>
/// Six states counted from NONE at 0, which an unset field holds.
/// </summary>
public enum EnemyStateType
{
    NONE = 0,
    PASSIVE,
    EMERGENCY_AVOID,
    EMERGENCY_RETURN,
    ITEM,
    OBSTACLE
}
