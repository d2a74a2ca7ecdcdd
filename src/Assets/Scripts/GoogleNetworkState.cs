/// <summary>
/// States held in GameInfoManager._GNS, which defaults to NONE.
/// </summary>
public enum GoogleNetworkState
{
    NONE,
    LOAD_INITSUCCESS
}
