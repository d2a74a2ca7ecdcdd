// Where the player is, for AndroidEscape.
public enum CurrentState
{
    /// <summary>
    /// NONE is zero, the value an unset field holds.
    /// </summary>
    NONE,
    STAGE_PAGE,
    INFINITY_PAGE,
    MULTI_PAGE,
    GARAGE,
    GARAGE_POPUP,
    OPTION_PAGE,
    OPTION_LANGUAGE,
    OPTION_INFO,
    INGAME,
    INGAME_POPUP,
    INGAME_RESULT,
}
