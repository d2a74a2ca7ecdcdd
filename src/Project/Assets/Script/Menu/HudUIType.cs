/// <summary>
/// HUD kinds numbered from zero: no-skill, skill, time and key.
/// </summary>
public enum HudUIType
{
    NONSKILL = 0,
    SKILL,
    TIME,
    KEY
}
