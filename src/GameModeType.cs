/// <summary>
/// 游戏模式 (DataCtrl.CurrentMode): 0 level mode, 1 endless, 2 super.
/// </summary>
public static class GameModeType
{
    /// <summary>
    /// 传奇模式, the level mode.
    /// </summary>
    public const int Legend = 0;
}
