/// <summary>
/// 战斗场中掉落物品的数据
/// </summary>
public struct DropData {
    /// <summary>
    /// 掉落物品的类型
    /// </summary>
    public DropType dropType;
    /// <summary>
    /// 掉落物品的ID
    /// </summary>
    public int id;
    public int secondId;
    /// <summary>
    /// 掉落物品的数量
    /// </summary>
    public int amount;
    /// <summary>
    /// Separate field from amount, since C# names are case-sensitive; a default BigInteger is zero.
    /// </summary>
    public System.Numerics.BigInteger Amount;
    /// <summary>
    /// 掉落物品的位置
    /// </summary>
    public string DropPosition;
    /// <summary>
    /// Null in a default instance; invoking a null delegate throws.
    /// </summary>
    public System.Action CallBack;
}
