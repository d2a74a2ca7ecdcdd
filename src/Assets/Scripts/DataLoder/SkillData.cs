/// <summary>
/// One skill row: an index, a level, float and int values, and _Ulevel.
/// </summary>
public class SkillData
{
    public int _index;
    public int _level;
    public float _fvalue;
    public int _ivalue;
    public int _Ulevel;
}
