/// <summary>
/// Item kinds, numbered in declaration order starting from BOLT at zero.
/// </summary>
public enum Item
{
    BOLT = 0,
    MUFFLER,
    NUT,
    OILCAN,
    PIPIE,
    WHEEL,
    CLOCK,
    KEY
}
