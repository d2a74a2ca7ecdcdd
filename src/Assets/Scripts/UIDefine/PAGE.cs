// The Main menu's pages, in the order of MainMenu.UIPages.
public enum PAGE
{
    P_TITLE,
    P_LOBBY,
    P_INFINITE,
    P_VS,
    P_GARAGE,
    P_OPTION,
}
