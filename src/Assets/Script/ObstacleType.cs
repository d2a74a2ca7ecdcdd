// Values are the obstacle table's column order: speedbump, oil, barrier, none.
public enum ObstacleType
{
    SPEEDBUMP = 0,
    OIL,
    OBSTACLE,
    NONE
}
