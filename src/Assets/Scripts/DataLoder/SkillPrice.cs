/// <summary>
/// A price row holding an index, a level and a value.
/// </summary>
public class SkillPrice
{
    public int _index;
    public int _level;
    public int _value;
}
