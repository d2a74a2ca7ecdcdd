/// <summary>
/// Serializable per-stage record holding an id, best score, clear flag and stars.
/// </summary>
[System.Serializable]
public class StageInfo
{
    public int _StageID;
    public int _MaxScore;
    public bool _IsClear;
    public int _Star;
}
