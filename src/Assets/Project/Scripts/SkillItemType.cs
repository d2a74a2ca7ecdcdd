// A garage skill button's kind, which picks its colours (SkillItem).
public enum SkillItemType
{
    NONE,
    ACTIVE,
    PASSIVE,
}
