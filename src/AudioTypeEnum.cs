/// <summary>
/// BGM类型
/// </summary>
public enum AudioBGMType {
    /// <summary>
    /// BOSS1BGM
    /// </summary>
    BGMBOSS1,
    /// <summary>
    /// BOSS2BGM
    /// </summary>
    BGMBOSS2,
    /// <summary>
    /// 游戏场景BGM
    /// </summary>
    BGMNORMALGOLD,
    /// <summary>
    /// Alias with the same value as BGMNORMALGOLD, so a switch cannot have separate cases for the
    /// two names.
    /// </summary>
    BGMNORMAL = BGMNORMALGOLD
}
/// <summary>
/// 音效类型
/// </summary>
public enum AudioSFXType {
    /// <summary>
    /// Values follow declaration order, SELECT is 0; inserting or reordering shifts every later
    /// value wherever these are stored or compared as numbers.
    /// </summary>
    SELECT,
    COUNTDOWN,
    COINPICK,
    BOOM,
    GAMEOVER,
    FIREWORK,
    GAMEWIN,
    COINSCOLLECT,
    GAINBIGBATTERY,
    GAINSMALLBATTERY,
    DROP,
    NOTIFY,
    UPGRADE,
    SHOOT,
    CRASHNORMAL,
    CRASHRIGIBODY,
    CRASHBREAK,
    CRASHBLOCK,
    CRASHGLASS,
    BREAKGOLD,
    BREAKBIGGOLD,
    ALERT,
    GET,
    ITEM,
    BUY,
    START,
    ROLL,
    SKILL,
    CRASHGROUND,
    /// <summary>
    /// BOSS警告
    /// </summary>
    BossWaring,
    /// <summary>
    /// BOSS攻击
    /// </summary>
    BossAttack,
    /// <summary>
    /// BOSS攻击
    /// </summary>
    BigAttack,
    /// <summary>
    /// 点击按钮
    /// </summary>
    OnClickBtnVidio,
    /// <summary>
    /// 点击视频按钮
    /// </summary>
    OnClickBtnVidio_AD,
    /// <summary>
    /// 天皇发射炮弹
    /// </summary>
    TianHuang,
    /// <summary>
    /// 老头晕眩
    /// </summary>
    BossDizziness,
    XuLiFull,
    ChongCi,
    BigBullet,
    GaoTiao,
    SBDbullet,
    NianDongLi,
    SanSheDuoPai,
    SuSheBullet,
    /// <summary>
    /// 合并加金币
    /// </summary>
    MergeAddCoin,
    /// <summary>
    /// 合并购买
    /// </summary>
    MergeBuy,
    /// <summary>
    /// 合并界面音效
    /// </summary>
    Merge,
    /// <summary>
    /// 合并赠送宠物音效
    /// </summary>
    MergePrsentEgg,
    TankBossXuli,
    TankBossJiGuang,
    TankBossGaNon,
}
