#pragma warning disable 1591

/// <summary>
/// Row of the daily task table; apart from id and questCondition every field is a string, including
/// reward amounts and refresh times, so callers must parse them to use them as numbers.
/// </summary>
public struct DailyTask {

    /// <summary>
    /// ID1
    /// </summary>
    public int id;
    /// <summary>
    /// 任务类型
    /// </summary>
    public string questType;
    /// <summary>
    /// 任务名称
    /// </summary>
    public string taskName;
    /// <summary>
    /// 任务目标5小
    /// </summary>
    public int questCondition;
    /// <summary>
    /// 任务目标大小
    /// </summary>
    public string questTarget;
    /// <summary>
    /// 任务简介11\n大\n大\n大
    /// </summary>
    public string questDesc;
    /// <summary>
    /// 任务奖励
    /// </summary>
    public string questReward;
    /// <summary>
    /// 任务奖励数量
    /// </summary>
    public string questRewardAmount;
    /// <summary>
    /// 任务刷新类型
    /// </summary>
    public string refresh;
    /// <summary>
    /// 任务刷新时间
    /// </summary>
    public string refreshTime;
}
#pragma warning restore 1591
