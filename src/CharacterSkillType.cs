/// <summary>
/// 角色技能类型 (CharacterSkillList.type). 0 is no skill.
/// </summary>
public static class CharacterSkillType
{
    /// <summary>
    /// The twelve types run from 1 to 12 with none skipped, so no constant here collides with 0,
    /// the no-skill value.
    /// </summary>
    public const int COINEXTRA = 1;
    public const int DIAMONDEXTRA = 2;
    public const int SCOREEXTRA = 3;
    public const int SHIELD = 4;
    public const int DOUBLE = 5;
    public const int BOMBSELF = 6;
    public const int SPEEDUP = 7;
    public const int SMALL = 8;
    public const int BIG = 9;
    public const int BOMB = 10;
    public const int TRIPLE = 11;
    public const int LIGHT = 12;
}
