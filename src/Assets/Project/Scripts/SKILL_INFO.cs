// What SkillItem.Init shows: a skill's name, level and upgrade price.
public class SKILL_INFO
{
    public string skilltitle;
    public int level;
    public int price;
}
