/// <summary>
/// Skill kinds passed with upgrade saves through NetworkManager to UserDataManager.
/// </summary>
public enum SKILLTYPE
{
    NONE,
    BOOSTER,
    SLOW,
    TIME,
    MAGNET,
    LUCKY,
    BUMPER,
    BOOSTER_SLOW
}
