/// <summary>
/// 障碍物类型
/// </summary>
public enum Barrier {
    /// <summary>
    /// 掉落的障碍物
    /// </summary>
    Drop_Barrier,
    /// <summary>
    /// 侧面毕露的障碍物
    /// </summary>
    Side_Bob,
    /// <summary>
    /// 导弹障碍物
    /// </summary>
    Missile_Barrier,
    /// <summary>
    /// 飞机掉落的
    /// </summary>
    PLaneDrop
}
/// <summary>
/// 障碍物的种类
/// </summary>
public enum BarrierTypes {
    /// <summary>
    /// 齿轮类型
    /// </summary>
    gear,
    /// <summary>
    /// 物块类型
    /// </summary>
    broad,
}
