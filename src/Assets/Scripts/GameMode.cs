/// <summary>
/// Play modes; GameInfoManager._GameMode starts at NONE and StageLoading sets STAGE.
/// </summary>
public enum GameMode
{
    NONE,
    STAGE,
    INFINITY,
    MULTIPLAY,
    AIPLAY
}
