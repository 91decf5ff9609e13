/*
 * Row shape for achievement table entries: condition, mode and reward integers.
 */
#pragma warning disable 1591

public struct AchievementList
{
    public int id;
    public int conditionType;
    public int conditionParm;
    public int mode;
    public int rewardType;
    public int rewardParm;
}

#pragma warning restore 1591
