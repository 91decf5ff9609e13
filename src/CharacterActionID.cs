/// <summary>
/// 角色解锁方式, compared with CharacterList.unlockedType as an int.
/// </summary>
public enum CharacterActionID
{
    /// <summary>
    /// 看视频解锁, the same value as UnlockType.UNLOCKWITHWATCHVIDEOCOUNT.
    /// </summary>
    Ads = 18,
}
