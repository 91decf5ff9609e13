/// <summary>
/// 爆炸类型
/// </summary>
public enum BoomType {
    /// <summary>
    /// 平平的爆炸
    /// </summary>
    Green,
    /// <summary>
    /// 闪闪的白光
    /// </summary>
    Blick,
    /// <summary>
    /// 爆炸金币
    /// </summary>
    Money,
}
