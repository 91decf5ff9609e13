#pragma warning disable 1591

/// <summary>
/// Row of the big battery table; a default row has every value 0.
/// </summary>
public struct BigBatteryList
{
    /// <summary>
    /// 类型
    /// </summary>
    public int id;
    /// <summary>
    /// 减去多少电量
    /// </summary>
    public float power;
    /// <summary>
    /// 价格
    /// </summary>
    public int cost;
    /// <summary>
    /// 加速多长距离2m
    /// </summary>
    public float distancetwo;
}

#pragma warning restore 1591
