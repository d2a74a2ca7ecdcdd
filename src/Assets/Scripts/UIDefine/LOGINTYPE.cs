// What the title's Google button shows once the sign-in it asked for succeeds.
public enum LOGINTYPE
{
    /// <summary>
    /// Values follow declaration order (0 and 1), so keep the existing members in place.
    /// </summary>
    LOGIN_ACHIEVEMENT,
    LOGIN_LANK,
}
