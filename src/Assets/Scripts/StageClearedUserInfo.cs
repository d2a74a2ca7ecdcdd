// One stage's result, filled by GameInfoManager.SetUserInfo during play.
public class StageClearedUserInfo
{
    public bool _IsSaved;
    public int _Stage;
    public bool _IsClear;
    /// <summary>
    /// Summed over the SCORE calls, which include the fever score from CalculateFeverScore.
    /// </summary>
    public int _Score;
    public float _PlayTime;
    public int _ComboCnt;
    /// <summary>
    /// This value only ever rises, holding the largest value passed with MAXCOMBOCOUNT.
    /// </summary>
    public int _MaxCombo;
    public int _CrashCnt;
    public int _DestoryCnt;
    public int _FeverCnt;
    public int _GetItemCnt;
    public int _GetOilCnt;
    public int _ConsumeOilCnt;
}
