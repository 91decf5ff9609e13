/// <summary>
/// Row of the ammo table; being a struct, editing a copy leaves the stored row unchanged.
/// </summary>
public struct AmmoList {
    /// <summary>
    /// 子弹id
    /// </summary>
    public int id;
    /// <summary>
    /// 第二个子弹ID
    /// </summary>
    public int secondId;
    public string nameCn;
    public string descCn;
    /// <summary>
    /// 攻击力
    /// </summary>
    public int ATK;
    /// <summary>
    /// 子弹生成间隔
    /// </summary>
    public float Bullet_generation;
    /// <summary>
    /// 播放后的子弹消除时间
    /// </summary>
    public float Bullet_fadetime;
    /// <summary>
    /// 子弹发射的冲击力
    /// </summary>
    public float bullet_throwforce;
    /// <summary>
    /// 子弹产生多少个
    /// </summary>
    public int character_hp;
}
