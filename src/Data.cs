using UnityEngine;

/// <summary>
/// Members take ordinals 0 to 11 in declaration order, so if a screen is stored or compared as an
/// integer, add new screens at the end.
/// </summary>
public enum UIType
{
    /// <summary>
    /// 主界面
    /// </summary>
    MENU,

    /// <summary>
    /// 成就
    /// </summary>
    ACHIEVEMENT,

    /// <summary>
    /// 动作选择
    /// </summary>
    MOTIONSELECTION,

    /// <summary>
    /// 关卡选择
    /// </summary>
    SELECTION,

    /// <summary>
    /// 每日挑战
    /// </summary>
    DAILY,

    /// <summary>
    /// 场景选择
    /// </summary>
    SCENE,

    /// <summary>
    /// 离线
    /// </summary>
    OFFLINE,

    /// <summary>
    /// 升级
    /// </summary>
    UPGRADE,

    GAME,

    DAILYTASK,

    STORE,
    IDLE
}

/// <summary>
/// Shared holders for loaded config tables. Each field keeps its default value until some other
/// code assigns it, and nothing here loads or checks them.
/// </summary>
public static class InitData
{
    public static LevelData levelData;
    public static TaskData taskData;
    public static StageData stageData;
    public static SceneCombiniationData sceneCombiniationData;
    public static RelifeData relifeData;
    public static SupreScData suprescdata;
    public static SupreLibData superlibdata;
    public static SupreBoxData supreBoxdata;

    public static PLayerModleData PLayerAttribute;

    public static RandomLevelData RandomLevelData;

    public static TuZiBossData TUZIBossData;
    public static PLaneBossData PlaneBossData;
    public static GoldBoxData GoldBoxData;

    public static RewardData RewardData;

    public static SkillValueData SkillValueData;
    public static HypocrisyBoxData HypocrisyBoxData;
    public static PLaneBossLibsData PLaneBossLibsData;
    public static TuZiSuperBossData TuZiSuperBossData;
    public static RandomLvABtestData RandomLvABtestData;
    public static YuJingBossData YuJingBossData;
}

/// <summary>
/// Row shape for the level table. As a struct, an unset row has every field at zero.
/// </summary>
public struct LevelModle
{
    public int level_id;
    public int area_id;
    public int library_id;
    public int distance;
    public int color;
}

#if false // duplicates enum LevelType in GameManager.cs (that copy is built)
public enum LevelType
{
    CommonLv,
    Endless,
    SuperLevel
}
#endif

public enum SceneID
{
    Loading,
    Main,
    Normal,
    Dark
}

/// <summary>
/// The hp, gold and colour fields are kept as strings. In an unset row they are null rather than
/// empty, so parse them only after a row has been read.
/// </summary>
public struct RewardModle
{
    public int id;
    public int number;
    public int distance;
    public string hp;
    public string reward_gold;
    public int levelcolor;
    public string colorone;
    public string colortwo;
    public string colorthree;
    public string colorfour;
}

/// <summary>
/// Row shape for the stage table. An unset row has all scores at zero and pingfenxishu at 0f.
/// </summary>
public struct StageModle
{
    public int stage_id;
    public int type;
    public int real_stage;
    public int level_id;
    public int combination_id;
    public int stage_type;
    public int score_normal;
    public int score_coin;
    public int score_dazhao;
    public int score_box;
    public float pingfenxishu;
}


public struct BulletModle
{
    public int id;
    public int Bullet_Range;
    public int CoinPower;
    public int BombPower;
    public int PlanePower;
    public string BulletVFX;
}

/// <summary>
/// Holds an index pair. default(SameIJ) is (0, 0), which is also a valid index pair.
/// </summary>
public struct SameIJ
{
    public int i;
    public int j;
}

public struct SignAward
{
    public int id;
    public int type;
    public int award;
}

/// <summary>
/// Weight and MustDrop are plain ints with no range enforced here, so a zero weight is possible.
/// </summary>
public struct GoldBoxModle
{
    public int ID;
    public string Name;
    public int Weight;
    public int MustDrop;
}

public struct HypocrisyBoxModle
{
    public int ID;
}

public struct RandomLvABtestModle
{
    public int ID;
    public int LibHard;
    public string Distance_1;
    public string Distance_2;
    public string Distance_3;
}

public struct SkillValueModle
{
    public int id;

    public string skillname;
    public float attackcoefficient;
    public float BossAttack;
}

public struct PLaneBossModle
{
    public int ID;
    public int BeHitCount;
    public int SumHP;
    public int AttackSpeed;
    public int ShieldCount;
    public int ReduceNum;
}

public struct TuZiSuperBossModle
{
    public int ID;
    public int BeHitCount;
    public int SumHP;
    public int AttackSpeed;
    public int ShieldCount;
    public int ReduceNum;
    public int hathp;
}

public struct TuZiBossModle
{
    public int ID;
    public int BeHitCount;
    public int SumHP;
    public int AttackSpeed;
    public int ShieldCount;
    public int ReduceNum;
}

public enum TuZiBossBullet
{
    Normal,
    Super,
    Common = Normal, // BossBullet.cs's name for Normal
}

public struct YuJingBossModle
{
    public int ID;
    public int BeHitCount;
    public int SumHP;
    public int ReduceNum;
}

public enum PLaneBossType
{
    PLBPLaneboss,
    BluePLaneboss,
}

public struct PlaneBossLibsModle
{
    public int id;
    public int libsid;
    public int weight1;
    public int weight2;
    public int weight3;
}

/// <summary>
/// MinDistance and MaxDistance are not checked against each other here.
/// </summary>
public struct RandomLevelModle
{
    public int Number;
    public int library_id;
    public int weight;
    public int MinDistance;
    public int MaxDistance;
    public int length;
    public int hard;
}

/// <summary>
/// Tank, pig and monkey boss rows share id, beHitCount, sumHP and reduceNum. The pig and monkey
/// rows add their own extra fields.
/// </summary>
public struct TankBossDataStruct
{
    public int id;
    public int beHitCount;
    public int sumHP;
    public int reduceNum;
}

public struct PigBossDataStruct
{
    public int id;
    public int beHitCount;
    public int sumHP;
    public int reduceNum;

    public int pigBulletHP;
    public int bulletSpeed;
}

public struct MonkeyBossDataStruct
{
    public int id;
    public int beHitCount;
    public int sumHP;
    public int reduceNum;

    public int bucketHP;
    public int hitEatBananaHP;
    public int eatBananaTime;

    public int eatBananaAddHP;

}

public enum RotateType
{
    Front_Back,
    Left_Right
}

public enum Types
{
    Num_1,
    Num_2,
}

public enum RotateTypes
{
    Ni,
    Shun
}

public enum GameStatus
{
    MENU,
    GAMING
}

public enum GameType
{
    test,
    official
}

///<summary>
///礼物类型
///</summary>
public enum DropType
{
    ///<summary>
    ///无掉落
    ///</summary>
    NOADSCOIN,

    ///<summary>
    ///自动掉落离开广告
    ///</summary>
    FREECOIN,

    ///<summary>
    ///金币
    ///</summary>
    COIN,

    ///<summary>
    ///坦克
    ///</summary>
    TANK,

    ///<summary>  
    ///角色
    ///</summary>
    CHARACTER,

    ///<summary>
    ///动作
    ///</summary>
    MOTION,

    ///<summary>
    ///场景
    ///</summary>
    SCENE,

    ///<summary>
    ///场景配件
    ///</summary>
    SCENECHIP,

    ///<summary>
    ///钻石
    ///</summary>
    STONE,

    ///<summary>
    /// 血量
    /// </summary>
    LIFE,

    /// <summary>
    /// 大量金币
    /// </summary>
    BIGCOINS,

    /// <summary>
    /// 模式
    /// </summary>
    MODE
}

public enum FBEventType
{
    ///<summary>
    ///新手引导
    ///</summary>
    GUIDE,

    ///<summary>
    ///进度引导
    ///</summary>
    LEVEL,

    ///<summary>
    ///成就引导
    ///</summary>
    ACHEVEMENT,

    ///<summary>
    ///广告引导
    ///</summary>
    PURCHASE
}

/// <summary>
/// versionDefault is -1 so it stays apart from the real versions. default(GameLoadStageListVersion)
/// is 0, which is version3770, not versionDefault.
/// </summary>
public enum GameLoadStageListVersion
{
    versionDefault = -1,
    version3770 = 0,
    version3799 = 1,
    version3911 = 2
}

/// <summary>
/// default(GameLoadEndlessListVersion) is 0, which is version75New.
/// </summary>
public enum GameLoadEndlessListVersion
{
    versionDefault = -1,
    version75New = 0,
    version130New = 1,
    version130Now = 2
}

/// <summary>
/// default(GameSkillTextVersion) is 0, which is versionCurrent, so an unset field reads as the
/// current text version.
/// </summary>
public enum GameSkillTextVersion
{
    versionDefault = -1,
    versionCurrent = 0,
    veersionnew = 1,
}


/// <summary>
/// default(GameQuaVersion) is 0, which is versionCurrent, not versionDefault.
/// </summary>
public enum GameQuaVersion
{
    versionDefault = -1,
    versionCurrent = 0,
    versinoNew = 1,
}

//离线任务
public struct OfflineList
{
    /// <summary>
    /// One offline band made of two time bounds and a rate. Nothing here enforces leftTime &lt;=
    /// rightTime.
    /// </summary>
    public int leftTime;
    public int rightTime;
    public float rate;
}

public struct MeetConditions
{
    public bool isTrue;
    public string typeStr;
}

//描述刷新
public enum DescrbeRefreshType
{
    None,
    Upgrade,
    ItemDescr,
    Active,
    Attribute,
    Tips,
}

#if false // duplicates enum Testtype in TestScene.cs (that copy is built)
public enum Testtype
{
    Notest,
    test,
}
#endif
