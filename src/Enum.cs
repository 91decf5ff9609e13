/// <summary>
/// NONE is 0, so an unset OverType field reads as NONE.
/// </summary>
public enum OverType
{
    NONE,
    PAUSE,
    OVER,
    CHEST,
}

//飞碟HP奖励
public struct MeteoritesRewardList
{
    public int id;
    public float ratio;
    public int cost;

}

/// <summary>
/// weight is a float, so any draw must work with fractional weights. A zero weight is not rejected
/// here.
/// </summary>
public struct PrizeWheelList
{
    public int id;
    public string desc;
    public int num;
    public float weight;

    public string tip;
}

public struct MotionList
{
    public int id;
    public int type;
    public int secondId;
    public int unlockedType;
    public int parm;
    public int unlockLevel;
}

public struct SceneList
{
    public int id;
    public int type;
    public int secondId;
    public int unlockedType;
    public int parm;
}

public struct Tips
{
    public int id;
    public string tips;
}

public enum ModleType
{
    CXK,

    Ohter
}


//合成兄弟基础数值列表
public struct MergeBaseList
{
    public int level;
    /// <summary>
    /// Income and cost values use BigInteger so they can grow past the range of long without
    /// overflowing.
    /// </summary>
    public System.Numerics.BigInteger uiIncome;
    public int uiIncomeDuration;
    public System.Numerics.BigInteger exactIncome;
    public System.Numerics.BigInteger firstCost;
    /// <summary>
    /// costRate is a float, so any growth step that uses it has to convert between float and
    /// BigInteger.
    /// </summary>
    public float costRate;
    public int coinsUnlockLevel;
    public int adUnlockLevel;
    public int stoneUnlockLevel;
    public int stoneCost;
    public int adStones;
    public System.Numerics.BigInteger recycleCoins;
}

public struct MergeUnit
{
    public int pow;
    public string unit;
}

//列表 item 购买方式
public enum MergeItemBuyType
{
    COINS,
    STONES,
    ADS,
}

/// <summary>
/// Negative values mark special unlock kinds. Positive values follow explicit anchors, and each
/// unnumbered member is one more than the one before it.
/// </summary>
public enum MergeUnlockType
{
    DEFAULT = -100,
    STONE = -99,
    ACHIEVEMENT = -98,
    WHEEL = -97,
    DAILY = -96,
    REVIVETIME = 2,
    /// <summary>
    /// This equals 3, one past REVIVETIME.
    /// </summary>
    SIGNDAYS,
    /// <summary>
    /// Values 4 to 11 are skipped, so casting those integers gives a value with no named member.
    /// </summary>
    RANDOMSTONES = 12,
    LEVELSCORES = 13,
    /// <summary>
    /// The implicit values continue from 13: PASS5LEVELSTIMES 14, ENDLESSDISTANCE 15, SUPERDISTANCE
    /// 16, MERGELEVEL 17, VIDEOADSAMOUNT 18, GAMBLE 19.
    /// </summary>
    PASS5LEVELSTIMES,
    ENDLESSDISTANCE,
    SUPERDISTANCE,
    MERGELEVEL,
    VIDEOADSAMOUNT,
    GAMBLE
}

/// <summary>
/// costType is a raw int here. Nothing in this file ties it to MergeItemBuyType.
/// </summary>
public struct MergeBuffList
{
    public string buffDesc;
    public int buffLevel;
    public int buffRate;
    public int buffCost;
    public int buffId;
    public int costType;
}

public struct MergeUFODropList
{
    public int id;
    public int type;
    public string parm;
    public string desc;
    public int costStones;
}

/// <summary>
/// Two candidate levels, each with its own rate. Nothing here requires the rates to add up to any
/// total.
/// </summary>
public struct MergeUFODropItemList
{
    public int level;
    public int randLevel1;
    public int randRate1;
    public int randLevel2;
    public int randRate2;
}

public struct MergeDropList
{
    public int level;
    public int randLevel1;
    public int randRate1;
    public int randLevel2;
    public int randRate2;
}

//合成兄弟 buff 类型
public enum MergeBuffType
{
    INCOME,
    DISCOUNT,
    SPEED
}

public enum IAPType
{
    NONE,
    PURCHASE,
    RESTORE
}

//坦克配置
public struct TankList
{
    public int id;
    public int type;
    public int secondId;
    public int unlockedType;
    public int parm;
}

/// <summary>
/// The member names are used as lowercase language codes, so renaming one changes its ToString()
/// text.
/// </summary>
public enum CrazyGameLanguageCode
{
    en,
    fr,
    es,
}

//Botton类型
public enum ButtonType
{
    ///<summary>
    ///无
    ///</summary>
    None,

    ///<summary>
    ///红宝石
    ///</summary>
    Stone,

    ///<summary>
    ///金币
    ///</summary>
    Coin,

    ///<summary>
    ///奖励
    ///</summary>
    Rewards,

    ///<summary>
    ///广告奖励
    ///</summary>
    AdReward,
    //----- 钻红宝石购买

    ///<summary>
    ///去广告
    ///</summary>
    NoAd,
    ///<summary>
    ///离线区域倍率
    ///</summary>
    OfflineAreaMultiplyingPower,

    ///<summary>
    ///升级速度
    ///</summary>
    UpgradeSpeed,

    ///<summary>
    ///克隆体收益
    ///</summary>
    ClonesBenefits,
    ///<summary>
    ///无限弹药
    ///</summary>
    UnlimitedAmmunition,
}

public struct SmallBatteryList
{
    public int id;
    public float power;
    public int cost;

    public float distanceone;
}

public enum NewPrefabType
{
    MoveLeft_Right,
    MoveUp_Down,
    Rotate
}

public enum PrefabLibType
{
    Normal,
    Special,
    ArenaForm,
    MoveRoad,
    FlyPLane,
}

public enum WingmanMoveType
{
    FollowMove,
    RotateMove,
}

//出怪库类型
public enum SmallLibType
{
    Large, //宽
    Normal, //窄
    Tall, //高
    Short = Large, // DeadEffect.cs's name for the wide, low piece
}

public enum SpecialType
{
    ///<summary>
    ///风火轮
    ///</summary>
    SprintProp,

    ///<summary>
    ///巨大化坦克
    ///</summary>
    Bulltlargen,

    ///<summary>
    ///缩小坦克
    ///</summary>
    ShrinkProp,

    ///<summary>
    ///无敌坦克
    ///</summary>
    InvincibleProp,
    
    ///<summary>
    ///燃烧炸弹
    /// </summary>
    FireBombProp,
}

#if false // duplicates enum WinTitleType in WinTitleAni.cs (that copy is built)
public enum WinTitleType
{
    Nomrol,
    Boss
}
#endif

public enum effType
{
    common,
    //粒子类型
    Prolife,
}

///<summary>
///圆转换类型
///</summary>
public enum ConvertType
{
    ///<summary>
    ///无
    ///</summary>
    NONE,

    ///<summary>
    ///飞碟
    ///</summary>
    UFO
}

public enum SkillGuideType
{
    finger,
    text,
}
