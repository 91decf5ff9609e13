#pragma warning disable 1591

/// <summary>
/// Row of the character table. Being a struct, each assignment copies the whole row, so changing a
/// copy does not change the stored row. In a default row every number is 0 and every string is
/// null, so the names and descriptions must be checked before use.
/// </summary>
public struct CharacterList
{
    /// <summary>
    /// 角色id
    /// </summary>
    public int id;
    /// <summary>
    /// 角色类型
    /// </summary>
    public int type;
    /// <summary>
    /// 角色二级类型
    /// </summary>
    public int secondId;
    /// <summary>
    /// 获取角色类型
    /// </summary>
    public int unlockedType;
    /// <summary>
    /// 开启参数
    /// </summary>
    public int parm;
    /// <summary>
    /// 技能ID
    /// </summary>
    public int skillId;
    /// <summary>
    /// 角色解锁等级
    /// </summary>
    public int unlockLevel;
    /// <summary>
    /// 中文排名
    /// </summary>
    public string rankCn;
    /// <summary>
    /// 中文名
    /// </summary>
    public string nameCn;
    /// <summary>
    /// 中文描述
    /// </summary>
    public string descCn;
    /// <summary>
    /// 英文排名
    /// </summary>
    public string rankEn;
    /// <summary>
    /// 英文名
    /// </summary>
    public string nameEn;
    /// <summary>
    /// 英文描述
    /// </summary>
    public string descEn;
    /// <summary>
    /// 充能值获得速度
    /// </summary>
    public int chargerate;
    /// <summary>
    /// 充能值额外获得速度
    /// </summary>
    public int chargerate_ex;
    /// <summary>
    /// 一次充能的值总量
    /// </summary>
    public float powertime;
    /// <summary>
    /// 子弹发射的初速度
    /// </summary>
    public float bullet_throwforce;
    /// <summary>
    /// 子弹额外发射的初速度
    /// </summary>
    public float bullet_force_ex;
    /// <summary>
    /// 播放后的子弹消除时间
    /// </summary>
    public float Bullet_fadetime;
    /// <summary>
    /// 子弹生成间隔
    /// </summary>
    public float Bullet_generation;
    /// <summary>
    /// 子弹发射频率 额外发射频率修调值
    /// </summary>
    public float shoot_frenquency_ex;
    /// <summary>
    /// 移动速度
    /// </summary>
    public float move_speed;
    /// <summary>
    /// 额外移动速度
    /// </summary>
    public float move_speed_ex;
    /// <summary>
    ///  跟随的速度
    /// </summary>
    public float follow_speed;
    /// <summary>
    /// 额外跟随的速度
    /// </summary>
    public float follow_speed_ex;
    /// <summary>
    /// 射程
    /// </summary>
    public float bullet_range;
    /// <summary>
    /// 额外射程
    /// </summary>
    public float bullet_range_ex;
    /// <summary>
    /// 打击范围
    /// </summary>
    public float hit_range;
    /// <summary>
    /// 额外打击范围
    /// </summary>
    public float hit_range_ex;
    /// <summary>
    /// 攻击力
    /// </summary>
    public float ATK;
    /// <summary>
    /// 额外攻击力
    /// </summary>
    public float ATK_ex;
    /// <summary>
    /// 等级上限
    /// </summary>
    public int level_max;
    /// <summary>
    /// 等级的价格
    /// </summary>
    public int lvup_price;
    /// <summary>
    /// 升级成功的概率
    /// </summary>
    public int lvuprate;
    /// <summary>
    /// 动作的帧数
    /// </summary>
    public int motion_bangding;
    /// <summary>
    /// 武器名字
    /// </summary>
    public string weapon_name;
    /// <summary>
    /// 子弹的ID
    /// </summary>
    public int ammo_id;
    /// <summary>
    /// 角色的BGM
    /// </summary>
    public int bgm;
    /// <summary>
    /// 合并系统解锁类
    /// </summary>
    public int Merge_unlockedType;
    /// <summary>
    /// Like the other numeric fields, 0 in a default row.
    /// </summary>
    public int Merge_id;
    public int skill_se;
}

#pragma warning restore 1591
