using UnityEngine;

/// <summary>
/// Member names are lowercase. If a type is matched by its name text, the spelling must stay
/// exactly as written.
/// </summary>
public enum PrizeWheelRewardType
{
    coin,
    stone,
    life,
    mode,
    bigCoins,
    chara,
}

/// <summary>
/// None is 0, so an unset skill reads as None. Appending new skills keeps the existing ordinals.
/// </summary>
public enum SkillType
{
    None,
    BulletLargen,
    ScatBullet,
    RapidFire,
    ScatteringFire,
    flashBeforeOne,
    Sprint,
    Psyesis,
    Annihilate,
    SiBaDa,
    EnergyUp,
    ScoreUp,
    MoneyUp
}

///<summary>
///炮台类型
///</summary>
public enum BossGunType
{
    ///<summary>
    ///小范围
    ///</summary>
    Small,

    ///<summary>
    ///大范围
    ///</summary>
    Large
}

///<summary>
///出现规则
///</summary>
public enum AppearRuleType
{
    ///<summary>
    ///上下跳的
    ///</summary>
    UpDown,

    ///<summary>
    ///前后跳的
    ///</summary>
    BackForward
}
