/// <summary>
/// 日常任务类型
/// </summary>
public enum DailyTaskType {
    /// <summary>
    /// 击碎障碍物（击飞障碍物）
    /// </summary>
    shootObs,
    /// <summary>
    /// 通过几关
    /// </summary>
    ThroughLevel,
    /// <summary>
    /// 观看广告
    /// </summary>
    LookAd,
    /// <summary>
    /// 消耗钻石
    /// </summary>
    CostStone,
    /// <summary>
    /// 特殊模式游玩次数
    /// </summary>
    SpecialModePlayTime,
    /// <summary>
    /// 通过几关不使用复活
    /// </summary>
    Relive,
}
