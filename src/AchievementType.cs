/// <summary>
/// 成就条件类型 (AchievementList.conditionType), numbered in the order of the
/// condDesc texts in Localization.cs.
/// </summary>
public static class AchievementType
{
    public const int LEVELCLEAR = 1;
    public const int LEVELFAILED = 2;
    public const int ALLDESTROYED = 3;
    public const int ALLBOOMBROKEN = 4;
    public const int ALLTANKSBROKEN = 5;
    public const int ALLCHARACTERUNLOCKED = 6;
    public const int ALLEXPRESSIONUNLOCKED = 7;
    public const int ALLSIGNINTIMES = 8;
}
