// What a LanguageItem shows: a name and the language it stands for.
public class ITEM_INFO
{
    public string _name { get; private set; }
    public LANGUAGE _Lang { get; private set; }

    public ITEM_INFO(string name, LANGUAGE lang)
    {
        _name = name;
        _Lang = lang;
    }
}
