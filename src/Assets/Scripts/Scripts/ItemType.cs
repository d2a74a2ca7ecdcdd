/// <summary>
/// Item categories, with NONE as zero followed by four kinds.
/// </summary>
public enum ItemType
{
    NONE = 0,
    COMPONENT,
    OIL,
    TIME,
    KEY
}
