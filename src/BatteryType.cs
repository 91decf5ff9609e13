/// <summary>
/// 电池类型
/// </summary>
public enum BatteryType {
    /// <summary>
    /// 普通类型
    /// </summary>
    Normal,
    /// <summary>
    /// 超级电池
    /// </summary>
    Super,
}
