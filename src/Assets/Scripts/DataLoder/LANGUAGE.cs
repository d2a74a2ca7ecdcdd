/// <summary>
/// Languages, whose integer value indexes GameTextData._LTexts and is saved in PlayerPrefs.
/// </summary>
public enum LANGUAGE
{
    DEFULT,
    KOR,
    ENG,
    CHI,
    ZHO,
    ITA,
    SPA,
    POR,
    RUS,
    IND,
    JPN,
    FRM,
    GMH,
}
