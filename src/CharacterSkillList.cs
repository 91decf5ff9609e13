#pragma warning disable 1591

/// <summary>
/// Row of the skill table; parm and skillTime are floats, the other fields ints.
/// </summary>
public struct CharacterSkillList
{
    /// <summary>
    /// 技能ID
    /// </summary>
    public int id;
    /// <summary>
    /// 技能品质
    /// </summary>
    public int quality;
    /// <summary>
    /// 技能类型
    /// </summary>
    public int type;
    /// <summary>
    /// 技能参数
    /// </summary>
    public float parm;
    /// <summary>
    /// 每颗炸弹充能增加点
    /// </summary>
    public int perEnergy;
    /// <summary>
    /// 发动兵箭错开
    /// </summary>
    public int fullEnergy;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float skillTime;
    /// <summary>
    /// 释放范围
    /// </summary>
    public int skillRange;
}

#pragma warning restore 1591
