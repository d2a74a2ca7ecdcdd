// Indexes of MainMenu.UIPages (the same order as PAGE).
public enum MAINPAGE
{
    /// <summary>
    /// Reordering breaks the match with UIPages, so keep this in step with PAGE.
    /// </summary>
    TITLE,
    LOBBY,
    INFINITE,
    VS,
    GARAGE,
    OPTION,
}
