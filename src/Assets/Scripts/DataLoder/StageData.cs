/// <summary>
/// A row of stage settings held as plain ints, from its index and stage number through _mapindex,
/// _oilamount, _playtime, _goalscore and _KeyMoney, with no logic.
/// </summary>
public class StageData
{
    public int _index;
    public int _stagenum;
    public int _mapindex;
    public int _objectCntindex;
    public int _cartypeindex;
    public int _carpassive;
    public int _itemprob;
    public int _obstacleindex;
    public int _timeprob;
    public int _keyprob;
    public int _oilprob;
    public int _blankprob;
    public int _oilamount;
    public int _playtime;
    public int _goalscore;
    public int _ambulanceprob;
    public int _carspeed;
    public int _stagetype;
    public int _KeyMoney;
}
