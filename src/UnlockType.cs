/// <summary>
/// 角色解锁类型 (CharacterList.unlockedType). The values follow MergeUnlockType (Enum.cs); the code
/// itself fixes 1 for the starting character (DataCtrl.cs) and 18 for video ads (UITrial.cs).
/// </summary>
public static class UnlockType
{
    public const int UNLOCKWITHDEFAULT = 1;
    public const int UNLOCKWITHREVIVETIMES = 2;
    public const int UNLOCKWITHDAILYREWARD = 3;
    public const int MergeUnlockType_STONE = 12;
    public const int UNLOCKWITHLEVELSCORE = 13;
    public const int UNLOCKWITHPASSLEVELS = 14;
    public const int UNLOCKWITHENDLESSSCORE = 15;
    public const int UNLOCKWITHSUPERSCORE = 16;
    public const int MergeUnlockType_LEVEL = 17;
    public const int UNLOCKWITHWATCHVIDEOCOUNT = 18;
    public const int MergeUnlockType_WHEEL = 19;
}
