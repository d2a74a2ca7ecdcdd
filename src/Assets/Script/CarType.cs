// SLOW..ADS follow the cartype table's columns cara..card.
public enum CarType
{
    SLOW = 0,
    SLIP,
    DESTROY,
    ADS,
    NONE
}
