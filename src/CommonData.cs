/// <summary>
/// Plain container of game settings in public fields with no logic: counts, limits and reward
/// tables, mostly int arrays. The reward speeds and the menu indicator widths and positions are
/// kept as strings.
/// </summary>
public class CommonData
{
    public int[] storeItemAddAmount;//商店全部宝箱随时间产生的金币 步长
    public int[] modeUnlockLevels;//模式解锁级数
    public string[] menuIndicatorWidths;
    public string[] menuIndicatorPositions;
    public int[] dailyCoinsSize;
    public int[] sceneSmallSize;
    public int[] sceneLargeSize;
    public int[] sceneChipSize;
    public int[] dailyOhterSize;
    public string offlineRewardSpeed;
    public string onlineRewardSpeed;
    public int[] freeCoins;
    public int offlineTimeCountMax;
    public int reviveTimeCount;
    public int reviveFreeLevel;
    public int endlessLimit;
    public int superLimit;
    public int addTickets;
    public int addTicketsTimesLimit;
    public int[] chestSceneChips;
    public int[] superRewardChest1;
    public int[] superRewardChest2;
    public int[] superRewardChest3;
    public int[] superRewardCoins1;
    public int[] superRewardCoins2;
    public int[] superRewardCoins3;
}
