/// <summary>
/// A text row holding an English string and a Korean string.
/// </summary>
public class StartGameTextData
{
    public int _index;
    public string _texteng;
    public string _textkor;
}
