/*
 * Holds one shared store of game configuration and player progress: config tables parsed from CSV
 * and JSON text assets under Resources, and counters, flags and unlock states kept in PlayerPrefs.
 * Instance creates the object lazily. initData then builds empty lists, reads saved player values
 * first (running the daily reset), parses every table, applies remote A/B versions, and last loads
 * the stage tables those versions select. Most other methods answer queries from the tables or
 * from PlayerPrefs keys built from a DataObject constant plus an id. Writers go through
 * WriteUserLocalIntData or WriteUserLocalStringData, which save at once. Merge-mode helpers
 * compute costs, income and offline coins in BigInteger.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using UnityEngine;

public class DataCtrl
{
    /// <summary>
    /// Backing field for the single shared instance. It stays null until Instance is first read.
    /// </summary>
    private static DataCtrl dataInstance;

    /// <summary>
    /// Creates the object on first access. The constructor is private, so every caller shares this
    /// one object, and all of its tables and counters live here.
    /// </summary>
    public static DataCtrl Instance
    {
        get
        {
            if (dataInstance == null)
            {
                dataInstance = new DataCtrl();
            }
            return dataInstance;
        }
    }

    #region 全局
    public CommonData CommonData
    {
        get;
        set;
    }

    public Localization LocalizationData
    {
        get;
        set;
    }

    public List<SignAward> SignAwards
    {
        get;
        set;
    }

    /// <summary>
    /// Each inner list holds one run of consecutive AchievementList rows that share a
    /// conditionType, as grouped by ReadAchievementList.
    /// </summary>
    public List<List<AchievementList>> AchievementLists
    {
        get;
        set;
    }

    public List<DailyTask> DailyTasks
    {
        get;
        set;
    }
    #endregion

    #region 解锁

    /// <summary>
    /// 角色列表
    /// </summary>
    public List<CharacterList> CharacterLists
    {
        get;
        set;
    }

    /// <summary>
    /// 子弹列表
    /// </summary>
    public List<AmmoList> AmmoLists
    {
        get;
        set;
    }

    /// <summary>
    /// 表情列表
    /// </summary>
    public List<MotionList> MotionLists
    {
        get;
        set;
    }

    /// <summary>
    /// 炮台列表
    /// </summary>
    public List<TankList> TankLists
    {
        get;
        set;
    }

    /// <summary>
    /// 场景列表
    /// </summary>
    public List<SceneList> SceneLists
    {
        get;
        set;
    }
    #endregion

    #region 道具
    public List<SmallBatteryList> SmallBatteryLists
    {
        get;
        set;
    }

    public List<BigBatteryList> BigBatteryLists
    {
        get;
        set;
    }

    public List<MeteoritesRewardList> MeteoritesRewardLists
    {
        get;
        set;
    }
    #endregion

    #region 气泡奖励列表
    public List<Tips> TipsLists
    {
        get;
        set;
    }

    public List<BoxRewardList> BoxRewardLists
    {
        get;
        set;
    }

    public List<CharacterSkillList> CharacterSkillLists
    {
        get;
        set;
    }

    public List<PrizeWheelList> PrizeWheelLists
    {
        get;
        set;
    }

    /// <summary>
    /// secondIds of characters currently on trial. ReadUserLocalData replaces this list with the
    /// one saved under CHARACTERTRIALLIST, and each add or remove writes the whole list back
    /// through GameDataManager.
    /// </summary>
    public List<int> CharacterTrialLists = new List<int>();

    /// <summary>
    /// One entry per UIRewads level editor config, holding whatever its ReadTxt returns, in config
    /// order.
    /// </summary>
    public List<List<float>[,]> HandLevelDatas
    {
        get;
        set;
    }

    public List<TankBossDataStruct> TankBossData
    {
        get;
        set;
    }

    public List<PigBossDataStruct> PigBossData
    {
        get;
        set;
    }

    public List<MonkeyBossDataStruct> MonkeyBossData
    {
        get;
        set;

    }

    #endregion

    #region 合成

    public List<MergeBaseList> MergeBaseLists
    {
        get;
        set;
    }

    public List<MergeBuffList> MergeBuffLists
    {
        get;
        set;
    }

    public List<MergeDropList> MergeDropLists
    {
        get;
        set;
    }

    public List<OfflineList> OfflineLists
    {
        get;
        set;
    }

    public List<MergeUFODropItemList> MergeUFODropItemLists
    {
        get;
        set;
    }

    public List<MergeUFODropList> MergeUFODropLists
    {
        get;
        set;
    }

    /// <summary>
    /// Twelve merge board slots mirrored from the PlayerPrefs keys MERGEPOSOBJ plus slot index. A
    /// positive value is a merge level used as MergeBaseLists[value - 1]. 0 marks a free slot. -1
    /// means the key was never written.
    /// </summary>
    public List<int> MergePosObjLists
    {
        get;
        set;
    }

    // 合成最高等级
    public int MergeMaxLevel
    {
        // Highest merge level reached, defaulting to 1. ReadAmmoList unlocks ammo rows with ids
        // below it, and GetQuickBuyLevel and GetTotalIncomePerSecond bound their loops with it.
        get;
        set;
    }

    // 收益繁荣等级
    public int MergeBuffIncomeLevel
    {
        // Matched against buffLevel of the buffId 1 rows in MergeBuffLists by GetBuffIncome. The
        // discount and speed levels below do the same for buffId 2 and 3.
        get;
        set;
    }

    // 收益折扣等级
    public int MergeBuffDiscountLevel
    {
        get;
        set;
    }

    // 收益速度等级
    public int MergeBuffSpeedLevel
    {
        get;
        set;
    }

    // 合成英雄总数
    public int MergeLevelTotalCount
    {
        // Set to the number of ammo rows at the end of ReadAmmoList.
        get;
        set;
    }

    // 繁荣等级总数
    public int MergeBuffIncomeTotalCount
    {
        // Number of MergeBuff rows with buffId 1, counted while ReadMergeBuffList parses. The two
        // counts below cover buffId 2 and 3.
        get;
        set;
    }

    // 拆解繁荣等级总数
    public int MergeBuffDiscountTotalCount
    {
        get;
        set;
    }

    // 速度等级总数
    public int MergeBuffSpeedTotalCount
    {
        get;
        set;
    }

    // 新手指引Step
    // -1 : 刚刚开始
    // 0 : 合成锁定武器
    // 1 : 合成增益道具
    public int UserGuideStep
    {
        // Read with default -1. GetRandNullMergePos serves fixed slots for steps 0 and 1, and
        // ReadMergePosList keeps guide slots open while the step is below 2.
        get;
        set;
    }

    // 新手指引已完成
    // 0 : 未完成
    // 1 : 已完成
    public bool UserGuideDone
    {
        get;
        set;
    }
    #endregion

    #region 游戏设置
    public int Vibrate
    {
        get;
        set;
    }

    public int SoundOff
    {
        get;
        set;
    }

    public int SfxOff
    {
        get;
        set;
    }
    #endregion

    #region 用户数据
    public int BestDistance
    {
        get;
        set;
    }

    public int BestDistanceSuper
    {
        get;
        set;
    }

    /// <summary>
    /// Kept in PlayerPrefs as a decimal string because PlayerPrefs has no big integer type. A new
    /// player starts with "2000", and a stored string that is not an integer makes BigInteger.Parse
    /// throw.
    /// </summary>
    public BigInteger CoinsAmount
    {
        get;
        set;
    }

    public int StonesAmount
    {
        get;
        set;
    }

    public int DailyReward
    {
        get;
        set;
    }

    public int CurrentMode
    {
        get;
        set;
    }

    public int CurrentLevelMode
    {
        get;
        set;
    }

    /// <summary>
    /// Stone price for a random character. ReadCharacterNewList takes it from the first
    /// stone-unlock row with a positive parm and halves it while no discount purchase has been
    /// made.
    /// </summary>
    public int CharacterRandCost = 0;

    public int CharacterDiscountBuyTimes
    {
        get;
        set;
    }

    /// <summary>
    /// Midnight string of the last day the character tips were reset, written by ResetDay. The
    /// placeholder "-" makes IsNewDay report a new day.
    /// </summary>
    public string CharacterTipsDatetime
    {
        get;
        set;
    }

    /// <summary>
    /// Holds a CharacterLists row id, yet TrialReset, GetRandomBGM and SetCharacterLvUp use it as
    /// an index into CharacterLists, so character ids are expected to match row positions from 0.
    /// </summary>
    public int SelectedCharacter
    {
        get;
        set;
    }

    public int SelectedAmmo
    {
        get;
        set;
    }

    public int CharacterState
    {
        get;
        set;
    }

    // 解锁的最深关卡
    public int CurrentLevel
    {
        // Defaults to 1. The achievement helpers treat CurrentLevel - 1 as the number of cleared
        // levels.
        get;
        set;
    }

    // 复活次数
    public int ReviveTimes
    {
        get;
        set;
    }

    // 视频广告次数
    public int VideoAdsAmount
    {
        get;
        set;
    }

    // 双倍广告
    public int DoubleAdsAmount
    {
        get;
        set;
    }

    // 注册日期
    public string RegisterDate
    {
        get;
        set;
    }

    // 最新登录日期
    public string LoginTime
    {
        get;
        set;
    }

    // 最近签到日期
    public string LastSignInTime
    {
        get;
        set;
    }

    // 最近一次连续登录时间
    public int ContinuousLoginDays
    {
        get;
        set;
    }

    // 累计登录天数
    public int LoginDays
    {
        get;
        set;
    }

    // 上一次登录时间
    public string LastLoginTime
    {
        get;
        set;
    }

    // 粉碎白球数
    public int BrokenBalls
    {
        get;
        set;
    }

    // 去除广告
    public int NoAds
    {
        get;
        set;
    }

    // 已恢复
    public int Restored
    {
        get;
        set;
    }

    // 游戏次数
    public int PlayTimes
    {
        get;
        set;
    }
    public int levelFailedTimes
    {
        get;
        set;
    }

    // 炸弹粉碎数
    public int brokenBooms
    {
        get;
        set;
    }

    // 小电池购买个数
    public int LVSmallBattery
    {
        get;
        set;
    }

    // 大电池购买个数
    public int LVBigBattery
    {
        get;
        set;
    }

    // 钻石等级
    public int LVStone
    {
        get;
        set;
    }

    // 已开启任尔东西
    public int EndlessOpend
    {
        get;
        set;
    }

    // 已开启超级模式
    public int SuperOpend
    {
        get;
        set;
    }

    // 活跃度
    public int DarkModeTicketCount
    {
        get;
        set;
    }

    // 超级模式活跃度
    public int SuperModeTicketCount
    {
        get;
        set;
    }

    // 上次获取次数的天数
    public int LastGetTicketDay
    {
        get;
        set;
    }

    // 上次获取次数的年份
    public int LastGetTicketYear
    {
        get;
        set;
    }

    // 签到周累计
    public int SignWeekUnlock
    {
        get;
        set;
    }

    /// <summary>
    /// Loaded from ISGETABCONFIG in ReadUserLocalData, with 0 when the key is absent.
    /// </summary>
    public int isGetABConfig = 0;
    public int FirstDayAutoShowSignInTenLevel
    {
        get;
        set;
    }

    public int LevelLosePass
    {
        get;
        set;
    }

    //pass的关卡
    public int PassLVrecord
    {
        get;
        set;
    }
    //pass的关卡
    public int SumPassLVrecord
    {
        get;
        set;
    }
    //失败的关卡
    public int First_LevelLosePass
    {
        get;
        set;
    }

    //角色死亡总次数
    public int PLayerDiedCount
    {
        get;
        set;
    }

    //角色死亡总次数
    public int CurrentLVPLayerDiedCount
    {
        get;
        set;
    }

    public int TuZiBossdefeatCount
    {
        get;
        set;
    }

    public int PLaneBossdefeatCount
    {
        get;
        set;
    }

    public int TanksBossdefeatCount
    {
        get;
        set;
    }

    public int MonkeyBossdefeatCount
    {
        get;
        set;
    }

    public int PigBossdefeatCount
    {
        get;
        set;
    }

    public int TuZiSuperdefeatCount
    {
        get;
        set;
    }

    public int YuJingdefeatCount
    {
        get;
        set;
    }
    public int BoxDropJinBi
    {
        get;
        set;
    }
    public int BoxDropZuanShi
    {
        get;
        set;
    }
    public int BoxDropShiYong
    {
        get;
        set;
    }
    public int BoxDropZhuanPan
    {
        get;
        set;
    }
    public int BoxDropHeiYe
    {
        get;
        set;
    }
    public int BoxDropChaoJi
    {
        get;
        set;
    }
    public int ContinuousPassLV
    {
        get;
        set;
    }

    public int SaveFaceNum
    {
        get;
        set;
    }
    public int PassSkillGuide
    {
        get;
        set;
    }
    public int HypocrisyBoxNum
    {
        get;
        set;
    }

    public int StatisticsBossLvDie
    {
        get;
        set;
    }

    public int IsBossLvPLayDie
    {
        get;
        set;
    }

    public int EndlessGuide
    {
        get;
        set;
    }

    public int LevelGuide
    {
        get;
        set;
    }

    public int LevelGuideCount
    {
        get;
        set;
    }

    #endregion

    #region 本地数据
    public int EndlessPlayTimes
    {
        get;
        set;
    }

    public int SuperPlayTimes
    {
        get;
        set;
    }

    public int EndlessAddedTimes
    {
        get;
        set;
    }

    public int SuperAddedTimes
    {
        get;
        set;
    }

    /// <summary>
    /// Midnight string of the last day on which the daily reset ran. GetTicket, ShowDailySign and
    /// CanResetDailyTaskTime compare the current day against it, and "-" means no reset has run
    /// yet.
    /// </summary>
    public string LocalLastLoginTime
    {
        get;
        set;
    }
    #endregion

    #region 每日任务数据统计
    public int DayShootFallObsNums
    {
        get;
        set;
    }
    public int DayThroughLevelNums
    {
        get;
        set;
    }
    public int DayLookADNums
    {
        get;
        set;
    }
    public int DayCostStoneNums
    {
        get;
        set;
    }
    public int DayPlaySuperAndEndlessNums
    {
        get;
        set;
    }
    public int DayReliveNums
    {
        get;
        set;
    }
    public int LevelLoseNum
    {
        get;
        set;
    }
    public int ContinuousFailedTimes
    {
        get;
        set;
    }
    #endregion

    public int DayOneGet
    {
        get;
        set;
    }

    public int DayTwoGet
    {
        get;
        set;
    }

    public int DayThreeGet
    {
        get;
        set;
    }

    public int DayFourGet
    {
        get;
        set;
    }

    public int DayFiveGet
    {
        get;
        set;
    }

    public int DaySixGet
    {
        get;
        set;
    }
    #region 游戏中数据

    public bool LevelMethodTwoTest;

    public bool isADMob;
    public bool isADMobTest = false;
    public bool UpdateCor = false;
    /// <summary>
    /// This and the three maxima below are filled by InitUpgradeMaxValue from the character table.
    /// </summary>
    public float ThrowForceMax = 0;

    public float SkillMax = 0;

    public float GenerationMax = 0;

    public float SpeedMax = 0;

    public int CleanScreenAmount
    {
        get;
        set;
    }

    public int LifeAmount
    {
        get;
        set;
    }

    public int JewelAmount
    {
        get;
        set;
    }

    public bool IsGotOffline
    {
        get;
        set;
    }

    public UIType currUIType
    {
        get;
        set;
    }

    /// <summary>
    /// 从网络获得的时间值
    /// </summary>
    public string DateNowFromNet
    {
        get;
        set;
    }

    /// <summary>
    /// CanSignIn returns false and GetOfflineTimeCount returns zeros until this is true.
    /// </summary>
    public bool IsGotTime
    {
        get;
        set;
    }

    public string TimeNow
    {
        get;
        set;
    }

    public string DateNow
    {
        get;
        set;
    }

    public AudioBGMType currBgmType = AudioBGMType.BGMNORMALGOLD;

    /// <summary>
    /// 主页转盘转动时间
    /// </summary>
    public string LastMainViewDialRotateTime
    {
        get;
        set;
    }

    /// <summary>
    /// These four are read from LASTOPENMAINVIEWDIALTIME with "1" to "4" appended, with an empty
    /// string when absent.
    /// </summary>
    public string LastMainViewDialRotateTimeOne { get; set; }
    public string LastMainViewDialRotateTimeTwo { get; set; }
    public string LastMainViewDialRotateTimeThree { get; set; }
    public string LastMainViewDialRotateTimeFour { get; set; }

    /// <summary>
    /// 主页转转盘
    /// </summary>
    public bool isMainViewOpenDial = false;
    /// <summary>
    /// 已经转动转盘数目
    /// </summary>
    public int mainViewOpenDialRotateAmount = 0;

    /// <summary>
    /// 能够弹出评价弹窗
    /// </summary>
    public int isShowStoreReview
    {
        get;
        set;
    }

    /// <summary>
    /// 游戏初始化 判断进入游戏不解锁关卡
    /// </summary>
    public bool InitGame
    {
        get;
        set;
    }

    /// <summary>
    /// 当前试玩角色ID
    /// </summary>
    public int TrialCharId
    {
        get;
        set;
    }

    /// <summary>
    /// 游戏状态
    /// </summary>
    public GameStatus GameState
    {
        get;
        set;
    }

    /// <summary>
    /// 统计boss出现次数
    /// </summary>
    public int BossTypeNum
    {
        get;
        set;
    }
    /// <summary>
    /// 每日送的礼物
    /// </summary>
    public int FirstGameGift
    {
        get;
        set;
    }

    /// <summary>
    /// 龙王转盘次数
    /// </summary>
    public int DialNums
    {
        get;
        set;
    }
    /// <summary>
    /// 转转盘得到角色
    /// </summary>
    public int DialGetCharNums
    {
        get;
        set;
    }
    /// <summary>
    /// 龙王转盘伤害和出现角色几率的控制
    /// </summary>
    public int DialCharWeightIndex
    {
        get;
        set;
    }

    /// <summary>
    /// Read from ADMINISTRATORSWITCH in ReadUserLocalData, with 0 when absent.
    /// </summary>
    public int AdministratorSwitch
    {
        get;
        set;
    }

    /// <summary>
    /// Read as -1 when never saved. ConfigABData replaces this and the other version values from
    /// the remote config only while they still equal versionDefault, so a stored assignment sticks
    /// across launches.
    /// </summary>
    public GameLoadStageListVersion StageListVersion
    {
        get;
        set;
    }
    public GameLoadEndlessListVersion EndlessListVersion
    {
        get;
        set;
    }
    public GameQuaVersion GameQuaVersion
    {
        get;
        set;
    }

    public GameSkillTextVersion GameSkillTextVersion
    {
        get;
        set;
    }
    public ADShowVersion ADABVersion
    {
        get;
        set;
    }
    public ADChannelVersion ADChannelABVersion
    {
        get;
        set;
    }

    public int AllGameClickCount
    {
        get;
        set;
    }

    public int CoerceABtestLevelCount
    {
        get;
        set;
    }

    public int CoerceABtestMethodCount
    {
        get;
        set;
    }

    /// <summary>
    /// Stays -1 unless the A/B config carries an "adconfig" value. Unlike the version fields, it is
    /// taken on every run and never saved.
    /// </summary>
    public int ADCachedVersion = -1;

    public int isOpenCoerce
    {
        get;
        set;
    }

    public bool isStartQiangZhi = false;
    public SystemLanguage currentLanguage = SystemLanguage.ChineseSimplified;
    #endregion

    /// <summary>
    /// Sets the "-" placeholders that later length checks read as unset, plus the starting UI and
    /// game state, before initData fills in anything else.
    /// </summary>
    private DataCtrl()
    {
        IsGotOffline = false;
        currUIType = UIType.MENU;
        DateNowFromNet = "-";
        IsGotTime = false;
        TimeNow = "-";
        DateNow = "-";
        InitGame = false;
        GameState = GameStatus.MENU;
        CharacterRandCost = 0;
    }

    /// <summary>
    /// Locked character ids captured by RecoredNoUnlocked and written back by ResumeNoUnlocked.
    /// </summary>
    private List<int> noUnlockList = new List<int>();

    /// <summary>
    /// Rebuilds every config list as a new empty list and refills it, so a second call rebuilds the
    /// tables rather than appending. abconfig may be null, and then only the stored A/B versions
    /// are used.
    /// </summary>
    public void initData(Dictionary<string, string> abconfig)
    {
        SignAwards = new List<SignAward>();
        AchievementLists = new List<List<AchievementList>>();
        DailyTasks = new List<DailyTask>();

        CharacterLists = new List<CharacterList>();
        AmmoLists = new List<AmmoList>();
        MotionLists = new List<MotionList>();
        TankLists = new List<TankList>();
        SceneLists = new List<SceneList>();

        SmallBatteryLists = new List<SmallBatteryList>();
        BigBatteryLists = new List<BigBatteryList>();
        MeteoritesRewardLists = new List<MeteoritesRewardList>();

        TipsLists = new List<Tips>();
        BoxRewardLists = new List<BoxRewardList>();
        CharacterSkillLists = new List<CharacterSkillList>();
        PrizeWheelLists = new List<PrizeWheelList>();
        HandLevelDatas = new List<List<float>[,]>();
        MergeBaseLists = new List<MergeBaseList>();
        MergeBuffLists = new List<MergeBuffList>();
        MergeDropLists = new List<MergeDropList>();
        MergePosObjLists = new List<int>();
        OfflineLists = new List<OfflineList>();
        MergeUFODropLists = new List<MergeUFODropList>();
        MergeUFODropItemLists = new List<MergeUFODropItemList>();

        TankBossData = new List<TankBossDataStruct>();
        PigBossData = new List<PigBossDataStruct>();
        MonkeyBossData = new List<MonkeyBossDataStruct>();

        // Runs first because later readers depend on its values: ReadCharacterNewList uses
        // CharacterDiscountBuyTimes, ReadAmmoList uses MergeMaxLevel, and ReadMergePosList uses
        // the guide state.
        ReadUserLocalData();
        ReadTipsData();
        ReadCommonData();
        ReadLocalizationData();
        ReadSignAward();
        ReadAchievementList();
        ReadPigBossDataList();
        ReadMonkeyBossDataList();
        ReadTankBossDataList();
        ReadDailyTaskList();
        ReadCharacterNewList();
        ReadAmmoList();
        ReadSmallBatteryList();
        ReadBigBatteryList();
        ReadMeteoritesRewardList();
        ReadBoxRewardList();
        ReadCharacterSkillList();
        ReadPrizeWheelList();
        ReadHandData();
        // Must follow ReadCharacterNewList, since it sorts CharacterLists and reads element 0 of
        // each sort.
        InitUpgradeMaxValue();
        ReadMergeBaseList();
        ReadMergeBuffList();
        ReadMergeDropList();
        ReadMergePosList();
        ReadMergeUFODropList();
        ReadMergeUFODropItemList();
        ReadOfflineList();

        // Must run before InitAnalysis, which picks the stage file from StageListVersion.
        ConfigABData(abconfig);

        InitAnalysis();
    }

    /// <summary>
    /// AB数据
    /// </summary>
    /// <param name="abConfig"></param>
    private void ConfigABData(Dictionary<string, string> abConfig)
    {
        Debug.Log("ConfigABData 配置AB数据");
        // Instance is this same singleton, so these reads and writes change the object being
        // initialised.
        if (Instance.StageListVersion == GameLoadStageListVersion.versionDefault && abConfig != null && abConfig.ContainsKey(DataObject.STAGELISTVERSION))
        {
            string fetchStageListVersion = abConfig[DataObject.STAGELISTVERSION];
            Debug.Log("ConfigABData 取到 StageVersionVersion Key " + fetchStageListVersion);
            if (!string.IsNullOrEmpty(fetchStageListVersion))
            {
                Instance.StageListVersion = (GameLoadStageListVersion)int.Parse(fetchStageListVersion);
                Instance.WriteUserLocalIntData(DataObject.STAGELISTVERSION, (int)Instance.StageListVersion);
                Debug.Log("ConfigABData 保存取到版本 fetchStageListVersion" + fetchStageListVersion);
            }
        }
        if (Instance.EndlessListVersion == GameLoadEndlessListVersion.versionDefault && abConfig != null && abConfig.ContainsKey(DataObject.ENDLESSLISTVERSION))
        {
            string fetchEndLessVersion = abConfig[DataObject.ENDLESSLISTVERSION];
            Debug.Log("ConfigABData 取到 fetchEndLessVersion Key " + fetchEndLessVersion);
            if (!string.IsNullOrEmpty(fetchEndLessVersion))
            {
                Instance.EndlessListVersion = (GameLoadEndlessListVersion)int.Parse(fetchEndLessVersion);
                Instance.WriteUserLocalIntData(DataObject.ENDLESSLISTVERSION, (int)Instance.EndlessListVersion);
                Debug.Log("ConfigABData 保存取到版本 fetchEndLessVersion" + fetchEndLessVersion);
            }
        }
        if (Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault && abConfig != null && abConfig.ContainsKey(DataObject.SKILLTEXTVERSION))
        {
            string fetchSkillTextVersion = abConfig[DataObject.SKILLTEXTVERSION];
            Debug.Log("ConfigABData 取到 fetchSkillTextVersion Key " + fetchSkillTextVersion);
            if (!string.IsNullOrEmpty(fetchSkillTextVersion))
            {
                Instance.GameSkillTextVersion = (GameSkillTextVersion)int.Parse(fetchSkillTextVersion);
                Instance.WriteUserLocalIntData(DataObject.SKILLTEXTVERSION, (int)Instance.GameSkillTextVersion);
                Debug.Log("ConfigABData 保存取到版本 fetchSkillTextVersion" + fetchSkillTextVersion);
            }
        }
        Debug.Log("ConfigABData  ADChannelABVersion " + (int)Instance.ADChannelABVersion);
        if (Instance.ADChannelABVersion == ADChannelVersion.versionDefault && abConfig != null && abConfig.ContainsKey(DataObject.ADChannelABVersion))
        {
            string fetchADChannelABVersion = abConfig[DataObject.ADChannelABVersion];
            Debug.Log("ConfigABData 取到 fetchADChannelABVersion Key " + fetchADChannelABVersion);
            if (!string.IsNullOrEmpty(fetchADChannelABVersion))
            {
                Instance.ADChannelABVersion = (ADChannelVersion)int.Parse(fetchADChannelABVersion);
                Instance.WriteUserLocalIntData(DataObject.ADChannelABVersion, (int)Instance.ADChannelABVersion);
                Debug.Log("ConfigABData 保存取到版本 fetchADChannelABVersion" + fetchADChannelABVersion);
            }
        }
        if (Instance.ADABVersion == ADShowVersion.versionDefault && abConfig != null && abConfig.ContainsKey(DataObject.ADABVersion))
        {
            string fetchADABVersion = abConfig[DataObject.ADABVersion];
            Debug.Log("ConfigABData 取到 fetchADABVersion Key " + fetchADABVersion);
            if (!string.IsNullOrEmpty(fetchADABVersion))
            {
                Instance.ADABVersion = (ADShowVersion)int.Parse(fetchADABVersion);
                Instance.WriteUserLocalIntData(DataObject.ADABVersion, (int)Instance.ADABVersion);
                Debug.Log("ConfigABData 保存取到版本 fetchADABVersion" + fetchADABVersion);
            }
        }
        if (Instance.GameQuaVersion == GameQuaVersion.versionDefault && abConfig != null && abConfig.ContainsKey(DataObject.QUAVERSION))
        {
            string fetchQuaVersion = abConfig[DataObject.QUAVERSION];
            Debug.Log("ConfigABData 取到 fetchQuaVersion Key " + fetchQuaVersion);
            if (!string.IsNullOrEmpty(fetchQuaVersion))
            {
                Instance.GameQuaVersion = (GameQuaVersion)int.Parse(fetchQuaVersion);
                Instance.WriteUserLocalIntData(DataObject.QUAVERSION, (int)Instance.GameQuaVersion);
                Debug.Log("ConfigABData 保存取到版本 fetchQuaVersion" + fetchQuaVersion);
            }
        }
        // Taken on every call and kept only in memory, with no versionDefault check and no save.
        if (abConfig != null && abConfig.ContainsKey("adconfig"))
        {
            string abMinBidd = abConfig["adconfig"];
            Debug.Log("ConfigABData 取到 adconfigVersion Key " + abMinBidd);
            if (!string.IsNullOrEmpty(abMinBidd))
            {
                Instance.ADCachedVersion = int.Parse(abMinBidd);
            }
        }
        // Runs last, after all A/B values have been set.
        SdkCtrl.Instance.optimizationQua();
    }

    /// <summary>
    /// Loads saved player values from PlayerPrefs, with the second argument of each read as the
    /// value for a new player. Examples are 2000 coins, 20 stones, current level 1, merge max level
    /// 1, guide step -1, and -1 for trial character and A/B versions.
    /// </summary>
    private void ReadUserLocalData()
    {
        AdministratorSwitch = PlayerPrefs.GetInt(DataObject.ADMINISTRATORSWITCH, 0);

        MergeMaxLevel = PlayerPrefs.GetInt(DataObject.MERGEMAXLEVEL, 1);
        MergeBuffIncomeLevel = PlayerPrefs.GetInt(DataObject.MERGEBUFFINCOMELEVEL, 0);
        MergeBuffDiscountLevel = PlayerPrefs.GetInt(DataObject.MERGEBUFFDISCOUNTLEVEL, 0);
        MergeBuffSpeedLevel = PlayerPrefs.GetInt(DataObject.MERGEBUFFSPEEDLEVEL, 0);



        UserGuideStep = PlayerPrefs.GetInt(DataObject.USERGUIDESTEP, -1);
        // Stored as an int, where 1 is done and anything else is not done.
        UserGuideDone = PlayerPrefs.GetInt(DataObject.USERGUIDEDONE, 0) == 1;
        CharacterTrialLists = GameDataManager.GetIntList(DataObject.CHARACTERTRIALLIST);

        CoinsAmount = BigInteger.Parse(PlayerPrefs.GetString(DataObject.COINSAMOUNT, "2000"));

        Vibrate = PlayerPrefs.GetInt(DataObject.VIBRATE, 0);
        SoundOff = PlayerPrefs.GetInt(DataObject.SOUNDOFF, 0);
        SfxOff = PlayerPrefs.GetInt(DataObject.SFXOFF, 0);
        BestDistance = PlayerPrefs.GetInt(DataObject.BESTDISTANCE, 0);
        BestDistanceSuper = PlayerPrefs.GetInt(DataObject.BESTDISTANCESUPER, 0);
        StonesAmount = PlayerPrefs.GetInt(DataObject.STONESAMOUNT, 20);
        DailyReward = PlayerPrefs.GetInt(DataObject.DAILYREWARD, 0);
        CurrentMode = PlayerPrefs.GetInt(DataObject.CURRENTMODE, 0);
        CurrentLevelMode = PlayerPrefs.GetInt(DataObject.CURRENTLEVELMODE, 0);
        CharacterDiscountBuyTimes = PlayerPrefs.GetInt(DataObject.CHARACTERDISCOUNTBUYTIMES, 0);
        CharacterTipsDatetime = PlayerPrefs.GetString(DataObject.CHARACTERTIPSDATETIME, "-");
        CurrentLevel = PlayerPrefs.GetInt(DataObject.CURRENTLEVEL, 1);
        ReviveTimes = PlayerPrefs.GetInt(DataObject.REVIVETIMES, 0);
        VideoAdsAmount = PlayerPrefs.GetInt(DataObject.VIDEOADSAMOUNT, 0);
        DoubleAdsAmount = PlayerPrefs.GetInt(DataObject.DOUBLEADSAMOUNT, 0);
        RegisterDate = PlayerPrefs.GetString(DataObject.REGISTERDATE, "-");
        LoginTime = PlayerPrefs.GetString(DataObject.LOGINTIME, "-");
        LastSignInTime = PlayerPrefs.GetString(DataObject.LASTSIGNINTIME, "-");
        ContinuousLoginDays = PlayerPrefs.GetInt(DataObject.CONTINUOUSLOGINDAYS, 0);
        LoginDays = PlayerPrefs.GetInt(DataObject.LOGINDAYS, 0);
        LastLoginTime = PlayerPrefs.GetString(DataObject.LASTLOGINTIME, "-");
        BrokenBalls = PlayerPrefs.GetInt(DataObject.BROKENBALLS, 0);
        NoAds = PlayerPrefs.GetInt(DataObject.NOADS, 0);
        Restored = PlayerPrefs.GetInt(DataObject.RESTORED, 0);

        PlayTimes = PlayerPrefs.GetInt(DataObject.PLAYTIMES, 0);
        levelFailedTimes = PlayerPrefs.GetInt(DataObject.LEVELFAILEDTIMES, 0);
        brokenBooms = PlayerPrefs.GetInt(DataObject.BROKENBOOMS, 0);
        LVSmallBattery = PlayerPrefs.GetInt(DataObject.LVSMALLBATTERY, 0);
        LVBigBattery = PlayerPrefs.GetInt(DataObject.LVBIGBATTERY, 0);
        LVStone = PlayerPrefs.GetInt(DataObject.LVSTONE, 0);
        EndlessOpend = PlayerPrefs.GetInt(DataObject.ENDLESSOPEND, 0);
        SuperOpend = PlayerPrefs.GetInt(DataObject.SUPEROPEND, 0);
        DarkModeTicketCount = PlayerPrefs.GetInt(DataObject.DARKMODETICKETCOUNT, 0);
        SuperModeTicketCount = PlayerPrefs.GetInt(DataObject.SUPERMODETICKETCOUNT, 0);
        LastGetTicketDay = PlayerPrefs.GetInt(DataObject.LASTGETTICKETDAY, 0);
        LastGetTicketYear = PlayerPrefs.GetInt(DataObject.LASTGETTICKETYEAR, 0);
        SignWeekUnlock = PlayerPrefs.GetInt(DataObject.SIGNWEEKUNLOCK, 0);
        LastMainViewDialRotateTime = PlayerPrefs.GetString(DataObject.LASTOPENMAINVIEWDIALTIME, "");
        LastMainViewDialRotateTimeOne = PlayerPrefs.GetString(DataObject.LASTOPENMAINVIEWDIALTIME + "1", "");
        LastMainViewDialRotateTimeTwo = PlayerPrefs.GetString(DataObject.LASTOPENMAINVIEWDIALTIME + "2", "");
        LastMainViewDialRotateTimeThree = PlayerPrefs.GetString(DataObject.LASTOPENMAINVIEWDIALTIME + "3", "");
        LastMainViewDialRotateTimeFour = PlayerPrefs.GetString(DataObject.LASTOPENMAINVIEWDIALTIME + "4", "");

        isShowStoreReview = PlayerPrefs.GetInt(DataObject.ISShOWSTOREREVIEW, 0);
        // -1 is written through as the enum's integer value when nothing is saved. ConfigABData
        // compares these against versionDefault.
        StageListVersion = (GameLoadStageListVersion)PlayerPrefs.GetInt(DataObject.STAGELISTVERSION, -1);
        EndlessListVersion = (GameLoadEndlessListVersion)PlayerPrefs.GetInt(DataObject.ENDLESSLISTVERSION, -1);
        GameQuaVersion = (GameQuaVersion)PlayerPrefs.GetInt(DataObject.QUAVERSION, -1);
        GameSkillTextVersion = (GameSkillTextVersion)PlayerPrefs.GetInt(DataObject.SKILLTEXTVERSION, -1);
        ADABVersion = (ADShowVersion)PlayerPrefs.GetInt(DataObject.ADABVersion, -1);
        ADChannelABVersion = (ADChannelVersion)PlayerPrefs.GetInt(DataObject.ADChannelABVersion, -1);
        isGetABConfig = PlayerPrefs.GetInt(DataObject.ISGETABCONFIG, 0);

        LevelLosePass = PlayerPrefs.GetInt(DataObject.LEVELLOSEPASS, 0);

        EndlessGuide = PlayerPrefs.GetInt(DataObject.ENDLESSGUIDE, 0);
        LevelGuide = PlayerPrefs.GetInt(DataObject.LEVELGUIDE, 0);
        LevelGuideCount = PlayerPrefs.GetInt(DataObject.LEVELGUIDECOUNT, 0);

        EndlessPlayTimes = PlayerPrefs.GetInt(DataObject.ENDLESSPLAYTIMES, 0);
        SuperPlayTimes = PlayerPrefs.GetInt(DataObject.SUPERPLAYTIMES, 0);
        EndlessAddedTimes = PlayerPrefs.GetInt(DataObject.ENDLESSADDEDTIMES, 0);
        SuperAddedTimes = PlayerPrefs.GetInt(DataObject.SUPERADDEDTIMES, 0);
        // Read before GetTicket, which compares it with today's midnight.
        LocalLastLoginTime = PlayerPrefs.GetString(DataObject.LOCALLASTLOGINTIME, "-");

        LevelLoseNum = PlayerPrefs.GetInt(DataObject.LevelLoseNum, 0);
        ContinuousFailedTimes = PlayerPrefs.GetInt(DataObject.CONTINUOUSFAILEDTIMES, 0);

        TrialCharId = PlayerPrefs.GetInt(DataObject.TRIALCHARID, -1);

        CleanScreenAmount = PlayerPrefs.GetInt(DataObject.CLEANSCREENAMOUNT, 0);
        LifeAmount = PlayerPrefs.GetInt(DataObject.LIFEAMOUNT, 0);
        JewelAmount = PlayerPrefs.GetInt(DataObject.JEWELAMOUNT, 0);

        //成就数据统计
        PassLVrecord = PlayerPrefs.GetInt(DataObject.PassLVrecord, 0);
        SumPassLVrecord = PlayerPrefs.GetInt(DataObject.SumPassLVrecord, 0);

        PLayerDiedCount = PlayerPrefs.GetInt(DataObject.PLayerDiedCount, 0);
        CurrentLVPLayerDiedCount = PlayerPrefs.GetInt(DataObject.CurrentLVPLayerDiedCount, 0);

        //每日转盘角色统计
        BossTypeNum = PlayerPrefs.GetInt(DataObject.BossTypeNum, 0);
        FirstGameGift = PlayerPrefs.GetInt(DataObject.FirstGameGift, 0);
        DialNums = PlayerPrefs.GetInt(DataObject.DialNums, 0);
        DialGetCharNums = PlayerPrefs.GetInt(DataObject.GetCharDialNum, 1);
        DialCharWeightIndex = PlayerPrefs.GetInt(DataObject.DialCharWeightIndex, 0);
        FirstDayAutoShowSignInTenLevel = PlayerPrefs.GetInt(DataObject.FirstDayAutoShowSignInTenLevel, 0);

        mainViewOpenDialRotateAmount = PlayerPrefs.GetInt(DataObject.MainViewOpenDialRotateAmount, 0);

        // 每日成就任务
        TuZiBossdefeatCount = PlayerPrefs.GetInt(DataObject.TuZiBossdefeatCount, 0);
        PLaneBossdefeatCount = PlayerPrefs.GetInt(DataObject.PLaneBossdefeatCount, 0);
        TanksBossdefeatCount = PlayerPrefs.GetInt(DataObject.TanksBossdefeatCount, 0);
        PigBossdefeatCount = PlayerPrefs.GetInt(DataObject.PigBossdefeatCount, 0);
        TuZiSuperdefeatCount = PlayerPrefs.GetInt(DataObject.TuZiSuperdefeatCount, 0);
        YuJingdefeatCount = PlayerPrefs.GetInt(DataObject.YuJingdefeatCount, 0);

        BoxDropJinBi = PlayerPrefs.GetInt(DataObject.BoxDropJinBi, 0);
        BoxDropZuanShi = PlayerPrefs.GetInt(DataObject.BoxDropZuanShi, 0);
        BoxDropShiYong = PlayerPrefs.GetInt(DataObject.BoxDropShiYong, 0);
        BoxDropZhuanPan = PlayerPrefs.GetInt(DataObject.BoxDropZhuanPan, 0);
        BoxDropHeiYe = PlayerPrefs.GetInt(DataObject.BoxDropHeiYe, 0);
        BoxDropChaoJi = PlayerPrefs.GetInt(DataObject.BoxDropChaoJi, 0);
        PassSkillGuide = PlayerPrefs.GetInt(DataObject.PassSkillGuide, 0);
        ContinuousPassLV = PlayerPrefs.GetInt(DataObject.ContinuousPassLV, 0);

        HypocrisyBoxNum = PlayerPrefs.GetInt(DataObject.HypocrisyBoxNum, 0);
        StatisticsBossLvDie = PlayerPrefs.GetInt(DataObject.StatisticsBossLvDie, 0);
        IsBossLvPLayDie = PlayerPrefs.GetInt(DataObject.IsBossLvPLayDie, 0);

        // A new day resets the daily counters and claims before they are read.
        GetTicket();
        GetDailyTaskData();

        // These flags and the click count are reset on every launch rather than restored.
        SaveFaceNum = PlayerPrefs.GetInt(DataObject.SaveFaceNum, 15);
        isADMob = false;
        isADMobTest = false;
        AllGameClickCount = 0;
        isStartQiangZhi = false;
    }

    /// <summary>
    /// Loads stage, scene-combination, super-mode, box, skill-value and box-list data into the
    /// static InitData fields. The stage CSV path depends on StageListVersion. If any asset is
    /// missing, the method returns at that point and leaves every later InitData field as it was.
    /// The CSV tables skip their first row and split rows on commas, so a field may not contain a
    /// comma.
    /// </summary>
    public void InitAnalysis()
    {
        // Kept as the path when StageListVersion matches none of the cases. versionDefault and
        // version3799 both map to the version2 folder.
        string stringName = "StageJson/StageList";
        switch (Instance.StageListVersion)
        {
            case GameLoadStageListVersion.versionDefault:
                stringName = "AB/StageList/version2/StageList";
                break;
            case GameLoadStageListVersion.version3770:
                stringName = "AB/StageList/version1/StageList";
                break;
            case GameLoadStageListVersion.version3799:
                stringName = "AB/StageList/version2/StageList";
                break;
            case GameLoadStageListVersion.version3911:
                stringName = "AB/StageList/version3/StageList";
                break;
        }
        TextAsset valueStageList = Resources.Load(stringName) as TextAsset;
        // Resources.Load returns null for a missing asset, and the UnityEngine.Object bool
        // conversion turns that into false here.
        if (!valueStageList)
        {
            return;
        }
        // Splitting on both '\n' and '\r' with RemoveEmptyEntries turns "\r\n" line ends and blank
        // lines into no rows, so every entry left is a data line.
        string[] stageListData = valueStageList.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        InitData.stageData = new StageData();
        // Starts at 1 to skip the header row, and the same pattern is used by every table reader
        // in this class.
        for (int i = 1; i < stageListData.Length; i++)
        {
            string[] readData = stageListData[i].Split(',');
            StageModle stageModleAnalysis;
            stageModleAnalysis.stage_id = int.Parse(readData[0]);
            stageModleAnalysis.type = int.Parse(readData[1]);
            stageModleAnalysis.real_stage = int.Parse(readData[2]);
            stageModleAnalysis.level_id = int.Parse(readData[3]);
            stageModleAnalysis.combination_id = int.Parse(readData[4]);
            stageModleAnalysis.stage_type = int.Parse(readData[5]);
            stageModleAnalysis.score_normal = int.Parse(readData[6]);
            stageModleAnalysis.score_coin = int.Parse(readData[7]);
            stageModleAnalysis.score_dazhao = int.Parse(readData[8]);
            stageModleAnalysis.score_box = int.Parse(readData[9]);
            // InvariantCulture makes "0.5" parse the same way on devices whose locale uses a comma
            // decimal separator.
            stageModleAnalysis.pingfenxishu = float.Parse(readData[10], CultureInfo.InvariantCulture);
            InitData.stageData.StageList.Add(stageModleAnalysis);
        }
        TextAsset sceneCombiniationListJson = Resources.Load("StageJson/SceneCombiniationListJson") as TextAsset;
        if (!sceneCombiniationListJson)
        {
            return;
        }
        // LitJson maps JSON fields onto SceneCombiniationData members by name.
        InitData.sceneCombiniationData = JsonMapper.ToObject<SceneCombiniationData>(sceneCombiniationListJson.text);

        TextAsset suprescTextAsset = Resources.Load("SuperModle/SuperPropList") as TextAsset;
        if (!suprescTextAsset)
        {
            return;
        }
        InitData.suprescdata = JsonMapper.ToObject<SupreScData>(suprescTextAsset.text);

        TextAsset superlibTextAsset = Resources.Load("SuperLibJson/SuperLibraryList") as TextAsset;
        if (!superlibTextAsset)
        {
            return;
        }
        InitData.superlibdata = JsonMapper.ToObject<SupreLibData>(superlibTextAsset.text);

        TextAsset superboxTextAsset = Resources.Load("SuperBoxJson/BoxRewardList") as TextAsset;
        if (!superboxTextAsset)
        {
            return;
        }
        InitData.supreBoxdata = JsonMapper.ToObject<SupreBoxData>(superboxTextAsset.text);

        TextAsset goldBoxTextAsset = Resources.Load("BoxJson/BoxList") as TextAsset;
        if (!goldBoxTextAsset)
        {
            return;
        }
        string[] goldBoxListData = goldBoxTextAsset.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        InitData.GoldBoxData = new GoldBoxData();
        for (int i = 1; i < goldBoxListData.Length; i++)
        {
            string[] readData = goldBoxListData[i].Split(',');
            GoldBoxModle goldBoxModleAnalysis;
            goldBoxModleAnalysis.ID = int.Parse(readData[0]);
            goldBoxModleAnalysis.Name = readData[1];
            goldBoxModleAnalysis.Weight = int.Parse(readData[2]);
            goldBoxModleAnalysis.MustDrop = int.Parse(readData[3]);
            InitData.GoldBoxData.GoldBoxList.Add(goldBoxModleAnalysis);
        }
        TextAsset skillvalueTextAsset = Resources.Load("SkillValue/SkillValueJson") as TextAsset;
        if (!skillvalueTextAsset)
        {
            return;
        }
        string[] skillvalueListData = skillvalueTextAsset.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        InitData.SkillValueData = new SkillValueData();
        for (int i = 1; i < skillvalueListData.Length; i++)
        {
            string[] readData = skillvalueListData[i].Split(',');
            SkillValueModle SkillValueModleAnalysis;
            SkillValueModleAnalysis.id = int.Parse(readData[0]);
            SkillValueModleAnalysis.skillname = readData[1];
            SkillValueModleAnalysis.attackcoefficient = float.Parse(readData[2], CultureInfo.InvariantCulture);
            SkillValueModleAnalysis.BossAttack = float.Parse(readData[3], CultureInfo.InvariantCulture);
            InitData.SkillValueData.SkillValueList.Add(SkillValueModleAnalysis);
        }

        TextAsset HypocrisyTextAsset = Resources.Load("BoxJson/hypocrisyBox") as TextAsset;
        if (!HypocrisyTextAsset)
        {
            return;
        }
        string[] HypocrisyBoxListData = HypocrisyTextAsset.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        InitData.HypocrisyBoxData = new HypocrisyBoxData();
        for (int i = 1; i < HypocrisyBoxListData.Length; i++)
        {
            string[] readData = HypocrisyBoxListData[i].Split(',');
            HypocrisyBoxModle HypocrisyBoxModleAnalysis;
            HypocrisyBoxModleAnalysis.ID = int.Parse(readData[0]);
            // Only the first column of each row is read.
            InitData.HypocrisyBoxData.HypocrisyBoxList.Add(HypocrisyBoxModleAnalysis);
        }
    }

    /// <summary>
    /// Loads the day's task counters and the six claimed flags. ReadUserLocalData calls it after
    /// GetTicket, so on a new day it reads the zeros just written.
    /// </summary>
    private void GetDailyTaskData()
    {
        #region 结算每日任务
        DayCostStoneNums = PlayerPrefs.GetInt(DataObject.DAYCOSTSTONE, 0);
        DayLookADNums = PlayerPrefs.GetInt(DataObject.DAYLOOKAD, 0);
        DayPlaySuperAndEndlessNums = PlayerPrefs.GetInt(DataObject.DAYSPECIALMODEPLAYTIME, 0);
        DayShootFallObsNums = PlayerPrefs.GetInt(DataObject.DAYSHOOTOBS, 0);
        DayThroughLevelNums = PlayerPrefs.GetInt(DataObject.DAYTHROUGHLEVEL, 0);
        DayReliveNums = PlayerPrefs.GetInt(DataObject.DAYRELIVE, 0);

        DayOneGet = PlayerPrefs.GetInt(DataObject.DAYONEGET, 0);
        DayTwoGet = PlayerPrefs.GetInt(DataObject.DAYTWOGET, 0);
        DayThreeGet = PlayerPrefs.GetInt(DataObject.DAYTHREEGET, 0);
        DayFourGet = PlayerPrefs.GetInt(DataObject.DAYFOURGET, 0);
        DayFiveGet = PlayerPrefs.GetInt(DataObject.DAYFIVEGET, 0);
        DaySixGet = PlayerPrefs.GetInt(DataObject.DAYSIXGET, 0);
        #endregion
    }

    /// <summary>
    /// Zeros the six daily counters in memory and in PlayerPrefs. The six claimed flags are cleared
    /// only in PlayerPrefs, so the DayOneGet to DaySixGet fields take the zeros when
    /// GetDailyTaskData next reads them. Writes here use SetInt alone and reach disk with the next
    /// PlayerPrefs.Save.
    /// </summary>
    public void ResetDailyTaskData()
    {
        DayCostStoneNums = 0;
        DayLookADNums = 0;
        DayPlaySuperAndEndlessNums = 0;
        DayShootFallObsNums = 0;
        DayThroughLevelNums = 0;
        DayReliveNums = 0;
        PlayerPrefs.SetInt(DataObject.DAYSHOOTOBS, 0);
        PlayerPrefs.SetInt(DataObject.DAYTHROUGHLEVEL, 0);
        PlayerPrefs.SetInt(DataObject.DAYLOOKAD, 0);
        PlayerPrefs.SetInt(DataObject.DAYCOSTSTONE, 0);
        PlayerPrefs.SetInt(DataObject.DAYSPECIALMODEPLAYTIME, 0);
        PlayerPrefs.SetInt(DataObject.DAYRELIVE, 0);

        PlayerPrefs.SetInt(DataObject.DAYONEGET, 0);
        PlayerPrefs.SetInt(DataObject.DAYTWOGET, 0);
        PlayerPrefs.SetInt(DataObject.DAYTHREEGET, 0);
        PlayerPrefs.SetInt(DataObject.DAYFOURGET, 0);
        PlayerPrefs.SetInt(DataObject.DAYFIVEGET, 0);
        PlayerPrefs.SetInt(DataObject.DAYSIXGET, 0);
    }

    /// <summary>
    /// Parses the JSON asset data/Common into CommonData. A missing asset leaves valueCommon null,
    /// and reading .text then throws.
    /// </summary>
    private void ReadCommonData()
    {
        TextAsset valueCommon = Resources.Load<TextAsset>("data/Common");
        CommonData = JsonMapper.ToObject<CommonData>(valueCommon.text);
    }

    /// <summary>
    /// Parses the localization JSON from language/scn into LocalizationData, and sets
    /// currentLanguage to ChineseSimplified.
    /// </summary>
    private void ReadLocalizationData()
    {
        TextAsset valueLocalization = null;
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            currentLanguage = SystemLanguage.ChineseSimplified;
            valueLocalization = Resources.Load<TextAsset>("language/scn");
        }
        else
        {
            currentLanguage = SystemLanguage.ChineseSimplified;
            valueLocalization = Resources.Load<TextAsset>("language/scn");
        }

        LocalizationData = JsonMapper.ToObject<Localization>(valueLocalization.text);
    }

    /// <summary>
    /// Fills TipsLists from tipsScn on a Simplified Chinese system and from tipsEn otherwise. Only
    /// the second comma field is kept as the tip text, so text after a comma inside a tip is
    /// dropped.
    /// </summary>
    private void ReadTipsData()
    {
        TextAsset valueTips = null;
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            valueTips = Resources.Load<TextAsset>("language/tipsScn");
        }
        else
        {
            valueTips = Resources.Load<TextAsset>("language/tipsEn");
        }

        string[] arrTips = valueTips.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrTips.Length; i++)
        {
            string[] arrContent = arrTips[i].Split(',');
            Tips t;
            t.id = int.Parse(arrContent[0]);
            t.tips = arrContent[1];
            TipsLists.Add(t);
        }
    }

    private void ReadSignAward()
    {
        TextAsset valueSignAward = Resources.Load<TextAsset>("data/SignAward");
        string[] arrSignAward = valueSignAward.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrSignAward.Length; i++)
        {
            string[] arrContent = arrSignAward[i].Split(',');
            SignAward sa;
            sa.id = int.Parse(arrContent[0]);
            sa.type = int.Parse(arrContent[1]);
            sa.award = int.Parse(arrContent[2]);
            SignAwards.Add(sa);
        }
    }

    /// <summary>
    /// Groups consecutive rows by conditionType. When the type changes, a copy of the running group
    /// is stored and the running list is cleared for reuse. The final running list is added as is
    /// after the loop. Example: types 1, 1, 2, 1 give groups [1, 1], [2], [1], so rows with the
    /// same type that are not adjacent stay separate. A file with only a header adds one empty
    /// group.
    /// </summary>
    private void ReadAchievementList()
    {
        TextAsset valueAchievement = Resources.Load<TextAsset>("data/AchievementList");
        string[] arrAchievement = valueAchievement.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        List<AchievementList> sameTypeAch = new List<AchievementList>();
        int lastType = -1;
        for (int i = 1; i < arrAchievement.Length; i++)
        {
            string[] arrContent = arrAchievement[i].Split(',');
            AchievementList al;
            al.id = int.Parse(arrContent[0]);
            al.conditionType = int.Parse(arrContent[1]);
            al.conditionParm = int.Parse(arrContent[2]);
            al.mode = int.Parse(arrContent[3]);
            al.rewardType = int.Parse(arrContent[4]);
            al.rewardParm = int.Parse(arrContent[5]);
            if (lastType != al.conditionType)
            {
                if (sameTypeAch.Count > 0)
                {
                    // A copy is needed because sameTypeAch is cleared and refilled on the next
                    // lines.
                    List<AchievementList> newSameTypeAch = new List<AchievementList>();
                    newSameTypeAch.AddRange(sameTypeAch);
                    AchievementLists.Add(newSameTypeAch);
                }
                sameTypeAch.Clear();
                lastType = al.conditionType;
            }
            sameTypeAch.Add(al);
        }
        AchievementLists.Add(sameTypeAch);
    }

    /// <summary>
    /// Each of the three boss readers parses one CSV row per boss setting into its list, in file
    /// order.
    /// </summary>
    private void ReadPigBossDataList()
    {
        TextAsset valueBoss = Resources.Load<TextAsset>("data/BossPig");
        string[] arrSHopNew = valueBoss.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrSHopNew.Length; i++)
        {
            string[] arrContent = arrSHopNew[i].Split(',');
            PigBossDataStruct bdatastruct;
            bdatastruct.id = int.Parse(arrContent[0]);
            bdatastruct.beHitCount = int.Parse(arrContent[1]);
            bdatastruct.sumHP = int.Parse(arrContent[2]);
            bdatastruct.reduceNum = int.Parse(arrContent[3]);
            bdatastruct.pigBulletHP = int.Parse(arrContent[4]);
            bdatastruct.bulletSpeed = int.Parse(arrContent[5]);

            PigBossData.Add(bdatastruct);
        }
    }

    private void ReadMonkeyBossDataList()
    {
        TextAsset valueBoss = Resources.Load<TextAsset>("data/BossMonkey");
        string[] arrSHopNew = valueBoss.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrSHopNew.Length; i++)
        {
            string[] arrContent = arrSHopNew[i].Split(',');
            MonkeyBossDataStruct bdatastruct;
            bdatastruct.id = int.Parse(arrContent[0]);
            bdatastruct.beHitCount = int.Parse(arrContent[1]);
            bdatastruct.sumHP = int.Parse(arrContent[2]);//总血量
            bdatastruct.reduceNum = int.Parse(arrContent[3]);//猴子躲炸弹之后剩余血量
            bdatastruct.bucketHP = int.Parse(arrContent[4]);//泥桶血量
            bdatastruct.hitEatBananaHP = int.Parse(arrContent[5]);//吃香蕉被击中所掉的血
            bdatastruct.eatBananaTime = int.Parse(arrContent[6]);
            bdatastruct.eatBananaAddHP = int.Parse(arrContent[7]);

            MonkeyBossData.Add(bdatastruct);
        }
    }

    private void ReadTankBossDataList()
    {
        TextAsset valueBoss = Resources.Load<TextAsset>("data/BossTank");
        string[] arrSHopNew = valueBoss.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 1; i < arrSHopNew.Length; i++)
        {
            string[] arrContent = arrSHopNew[i].Split(',');
            TankBossDataStruct bdatastruct;
            bdatastruct.id = int.Parse(arrContent[0]);
            bdatastruct.beHitCount = int.Parse(arrContent[1]);
            bdatastruct.sumHP = int.Parse(arrContent[2]);
            bdatastruct.reduceNum = int.Parse(arrContent[3]);

            TankBossData.Add(bdatastruct);
        }
    }

    /// <summary>
    /// Parses the 41-column character table and restores the selection. Every row with parm 0 or
    /// unlockedType 1 that is still locked gets unlocked, selected and marked as seen, so on a
    /// fresh save the last such row becomes selected. Otherwise a row whose secondId matches the
    /// saved selection becomes selected. It also sets CharacterRandCost from the first stone-unlock
    /// row with a positive parm.
    /// </summary>
    private void ReadCharacterNewList()
    {
        // The saved selection is stored as a secondId, while SelectedCharacter receives the row
        // id.
        int localCharId = PlayerPrefs.GetInt(DataObject.SELECTEDCHARACTERID, 0);
        TextAsset valueChar = Resources.Load<TextAsset>("data/NewCharacterList");
        string[] arrSHopNew = valueChar.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrSHopNew.Length; i++)
        {
            string[] arrContent = arrSHopNew[i].Split(',');
            CharacterList cl;
            cl.id = int.Parse(arrContent[0]);
            cl.type = int.Parse(arrContent[1]);
            cl.secondId = int.Parse(arrContent[2]);
            cl.unlockedType = int.Parse(arrContent[3]);
            cl.parm = int.Parse(arrContent[4]);
            cl.skillId = int.Parse(arrContent[5]);
            cl.unlockLevel = int.Parse(arrContent[6]);
            cl.rankCn = arrContent[7];
            cl.nameCn = arrContent[8];
            cl.descCn = arrContent[9];
            cl.rankEn = arrContent[10];
            cl.nameEn = arrContent[11];
            cl.descEn = arrContent[12];
            cl.chargerate = int.Parse(arrContent[13]);
            cl.chargerate_ex = int.Parse(arrContent[14]);
            cl.powertime = float.Parse(arrContent[15], CultureInfo.InvariantCulture);
            cl.bullet_throwforce = float.Parse(arrContent[16], CultureInfo.InvariantCulture);
            cl.bullet_force_ex = float.Parse(arrContent[17], CultureInfo.InvariantCulture);
            cl.Bullet_fadetime = float.Parse(arrContent[18], CultureInfo.InvariantCulture);
            cl.Bullet_generation = float.Parse(arrContent[19], CultureInfo.InvariantCulture);
            cl.shoot_frenquency_ex = float.Parse(arrContent[20], CultureInfo.InvariantCulture);
            cl.move_speed = float.Parse(arrContent[21], CultureInfo.InvariantCulture);
            cl.move_speed_ex = float.Parse(arrContent[22], CultureInfo.InvariantCulture);
            cl.follow_speed = float.Parse(arrContent[23], CultureInfo.InvariantCulture);
            cl.follow_speed_ex = float.Parse(arrContent[24], CultureInfo.InvariantCulture);
            cl.bullet_range = float.Parse(arrContent[25], CultureInfo.InvariantCulture);
            cl.bullet_range_ex = float.Parse(arrContent[26], CultureInfo.InvariantCulture);
            cl.hit_range = float.Parse(arrContent[27], CultureInfo.InvariantCulture);
            cl.hit_range_ex = float.Parse(arrContent[28], CultureInfo.InvariantCulture);
            cl.ATK = float.Parse(arrContent[29], CultureInfo.InvariantCulture);
            cl.ATK_ex = float.Parse(arrContent[30], CultureInfo.InvariantCulture);
            cl.level_max = int.Parse(arrContent[31]);
            cl.lvup_price = int.Parse(arrContent[32]);
            cl.lvuprate = int.Parse(arrContent[33]);
            cl.motion_bangding = int.Parse(arrContent[34]);
            cl.weapon_name = arrContent[35];
            cl.ammo_id = int.Parse(arrContent[36]);
            cl.bgm = int.Parse(arrContent[37]);

            //新增的字段
            cl.Merge_unlockedType = int.Parse(arrContent[38]);
            cl.Merge_id = int.Parse(arrContent[39]);
            cl.skill_se = int.Parse(arrContent[40]);


            CharacterLists.Add(cl);

            // 初始角色
            if ((cl.parm == 0 || cl.unlockedType == 1) && GetCharacterNewLocked(cl.secondId))
            {
                // Saves the row's secondId as the selection and unlocks it, so on later launches
                // this branch no longer fires for the row and the else branch matches it instead.
                SelectedCharacter = cl.id;
                WriteUserLocalIntData(DataObject.SELECTEDCHARACTERID, cl.secondId);
                SetCharacterNewUnlocked(cl.secondId);
                SetCharacterSelectDone(cl.secondId);
            }
            else if (cl.secondId == localCharId)
            {
                SelectedCharacter = cl.id;
            }

            // Runs only until a cost is set. Example: parm 300 with CharacterDiscountBuyTimes 0
            // gives 300 / 2 = 150 by integer division, and with one or more discount buys the cost
            // stays 300.
            if (CharacterRandCost <= 0 && GetMergeUnlockType(cl.unlockedType) == MergeUnlockType.STONE && cl.parm > 0)
            {
                CharacterRandCost = cl.parm;
                if (CharacterDiscountBuyTimes <= 0)
                {
                    CharacterRandCost /= 2;
                }
            }
        }
    }

    /// <summary>
    /// Parses the ammo table, restores or picks the selected ammo, and unlocks ammo up to the merge
    /// level. With no saved selection (-1), the first still-locked row is unlocked, selected and
    /// saved. Updating localAmmoSeondId stops that branch from firing again.
    /// </summary>
    private void ReadAmmoList()
    {
        int localAmmoSeondId = PlayerPrefs.GetInt(DataObject.SELECTEDAMMOSECONDID, -1);
        MergeLevelTotalCount = 0;

        TextAsset valueAmmo = Resources.Load<TextAsset>("data/AmmoList");
        string[] arrSHopNew = valueAmmo.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrSHopNew.Length; i++)
        {
            string[] arrContent = arrSHopNew[i].Split(',');
            AmmoList am;
            am.id = int.Parse(arrContent[0]);
            am.secondId = int.Parse(arrContent[1]);
            am.nameCn = arrContent[2];
            am.descCn = arrContent[3];
            am.ATK = int.Parse(arrContent[4]);
            am.Bullet_generation = float.Parse(arrContent[5], CultureInfo.InvariantCulture);
            am.Bullet_fadetime = float.Parse(arrContent[6], CultureInfo.InvariantCulture);
            am.bullet_throwforce = float.Parse(arrContent[7], CultureInfo.InvariantCulture);

            am.character_hp = int.Parse(arrContent[8]);


            AmmoLists.Add(am);

            if (localAmmoSeondId < 0 && GetAmmoLocked(am.secondId))
            {
                SelectedAmmo = am.id;
                localAmmoSeondId = am.secondId;
                WriteUserLocalIntData(DataObject.SELECTEDAMMOSECONDID, am.secondId);
                SetAmmoUnlocked(am.secondId);
                SetAmmoSelectDone(am.secondId);
            }
            else if (am.secondId == localAmmoSeondId)
            {
                SelectedAmmo = am.id;
            }

            // Unlocks every row whose id is below MergeMaxLevel. For example, MergeMaxLevel 4
            // unlocks ids up to 3, so a player's merge progress keeps the matching ammo open.
            if (am.id < MergeMaxLevel)
            {
                if (GetAmmoLocked(am.secondId))
                {
                    SetAmmoUnlocked(am.secondId);
                }
            }
        }
        MergeLevelTotalCount = AmmoLists.Count;
    }

    /// <summary>
    /// Only id and questCondition are parsed as numbers. Every other task field is kept as the raw
    /// string from the file.
    /// </summary>
    private void ReadDailyTaskList()
    {
        TextAsset valueAmmo = Resources.Load<TextAsset>("data/DailyTask");
        string[] arrSHopNew = valueAmmo.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrSHopNew.Length; i++)
        {
            string[] arrContent = arrSHopNew[i].Split(',');
            DailyTask dt;
            dt.id = int.Parse(arrContent[0]);
            dt.questType = arrContent[1];
            dt.taskName = arrContent[2];
            dt.questCondition = int.Parse(arrContent[3]);
            dt.questTarget = arrContent[4];
            dt.questDesc = arrContent[5];
            dt.questReward = arrContent[6];
            dt.questRewardAmount = arrContent[7];
            dt.refresh = arrContent[8];
            dt.refreshTime = arrContent[9];

            DailyTasks.Add(dt);
        }
        Debug.Log(DailyTasks);
    }

    private void ReadSmallBatteryList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/SmallBatteryList");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            SmallBatteryList sb;
            sb.id = int.Parse(arrContent[0]);
            sb.power = float.Parse(arrContent[1], CultureInfo.InvariantCulture);
            sb.cost = int.Parse(arrContent[2]);
            sb.distanceone = float.Parse(arrContent[3], CultureInfo.InvariantCulture);
            SmallBatteryLists.Add(sb);
        }

    }

    private void ReadBigBatteryList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/BigBatteryList");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            BigBatteryList bb;
            bb.id = int.Parse(arrContent[0]);
            bb.power = float.Parse(arrContent[1], CultureInfo.InvariantCulture);
            bb.cost = int.Parse(arrContent[2]);
            bb.distancetwo = float.Parse(arrContent[3], CultureInfo.InvariantCulture);
            BigBatteryLists.Add(bb);
        }
    }

    private void ReadMeteoritesRewardList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/MeteoritesRewardList");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            MeteoritesRewardList cp;
            cp.id = int.Parse(arrContent[0]);
            cp.ratio = float.Parse(arrContent[1], CultureInfo.InvariantCulture);
            cp.cost = int.Parse(arrContent[2]);
            MeteoritesRewardLists.Add(cp);
        }
    }

    private void ReadBoxRewardList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/BoxRewardList");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            BoxRewardList br;
            br.id = int.Parse(arrContent[0]);
            br.type = int.Parse(arrContent[1]);
            br.parm = int.Parse(arrContent[2]);
            br.weight = int.Parse(arrContent[3]);
            BoxRewardLists.Add(br);
        }
    }

    private void ReadCharacterSkillList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/CharacterSkillList");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            CharacterSkillList cs;
            cs.id = int.Parse(arrContent[0]);
            cs.quality = int.Parse(arrContent[1]);
            cs.type = int.Parse(arrContent[2]);
            cs.parm = float.Parse(arrContent[3], CultureInfo.InvariantCulture);
            cs.perEnergy = int.Parse(arrContent[4]);
            cs.fullEnergy = int.Parse(arrContent[5]);
            cs.skillTime = float.Parse(arrContent[6], CultureInfo.InvariantCulture);
            cs.skillRange = int.Parse(arrContent[7]);

            CharacterSkillLists.Add(cs);
        }
    }

    private void ReadPrizeWheelList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/PrizeWheel");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            PrizeWheelList pl;
            pl.id = int.Parse(arrContent[0]);
            pl.desc = arrContent[1];
            pl.num = int.Parse(arrContent[2]);
            pl.weight = float.Parse(arrContent[3], CultureInfo.InvariantCulture);
            pl.tip = arrContent[4];

            PrizeWheelLists.Add(pl);
        }
    }

    /// <summary>
    /// Depends on UIRewads.Instance and its levelEditorConfigs being set up before initData runs.
    /// </summary>
    private void ReadHandData()
    {
        for (int i = 0; i < UIRewads.Instance.levelEditorConfigs.Length; i++)
        {
            HandLevelDatas.Add(UIRewads.Instance.levelEditorConfigs[i].ReadTxt());
        }
    }

    /// <summary>
    /// Rows must be in level order starting at level 1, because the merge helpers read the data for
    /// level n at MergeBaseLists[n - 1]. Income, costs and recycle values are parsed as BigInteger
    /// so they can exceed the long range.
    /// </summary>
    private void ReadMergeBaseList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/MergeBase");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            MergeBaseList cs;
            cs.level = int.Parse(arrContent[0]);
            cs.uiIncome = BigInteger.Parse(arrContent[1].Trim());
            cs.uiIncomeDuration = int.Parse(arrContent[2]);
            cs.exactIncome = BigInteger.Parse(arrContent[3].Trim());
            cs.firstCost = BigInteger.Parse(arrContent[4].Trim());
            cs.costRate = float.Parse(arrContent[5], CultureInfo.InvariantCulture);
            cs.coinsUnlockLevel = int.Parse(arrContent[6]);
            cs.adUnlockLevel = int.Parse(arrContent[7]);
            cs.stoneUnlockLevel = int.Parse(arrContent[8]);
            cs.stoneCost = int.Parse(arrContent[9]);
            cs.adStones = int.Parse(arrContent[10]);
            cs.recycleCoins = BigInteger.Parse(arrContent[11].Trim());

            MergeBaseLists.Add(cs);
        }
    }

    /// <summary>
    /// Besides filling MergeBuffLists, counts rows per buffId. Ids 1, 2 and 3 are the income,
    /// discount and speed buffs read by GetBuffIncome, GetBuffDiscount and GetBuffSpeedUp. Rows
    /// with any other buffId are stored but counted nowhere.
    /// </summary>
    private void ReadMergeBuffList()
    {
        MergeBuffIncomeTotalCount = 0;
        MergeBuffDiscountTotalCount = 0;
        MergeBuffSpeedTotalCount = 0;

        TextAsset valueProps = Resources.Load<TextAsset>("data/MergeBuff");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            MergeBuffList mb;
            mb.buffDesc = arrContent[0].Trim();
            mb.buffLevel = int.Parse(arrContent[1]);
            mb.buffRate = int.Parse(arrContent[2]);
            mb.buffCost = int.Parse(arrContent[3]);
            mb.buffId = int.Parse(arrContent[4]);
            mb.costType = int.Parse(arrContent[5]);

            MergeBuffLists.Add(mb);

            if (mb.buffId == 1)
            {
                MergeBuffIncomeTotalCount++;
            }
            if (mb.buffId == 2)
            {
                MergeBuffDiscountTotalCount++;
            }
            if (mb.buffId == 3)
            {
                MergeBuffSpeedTotalCount++;
            }
        }
    }

    private void ReadMergeDropList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/MergeDrop");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            MergeDropList cs;
            cs.level = int.Parse(arrContent[0]);
            cs.randLevel1 = int.Parse(arrContent[1]);
            cs.randRate1 = int.Parse(arrContent[2]);
            cs.randLevel2 = int.Parse(arrContent[3]);
            cs.randRate2 = int.Parse(arrContent[4]);

            MergeDropLists.Add(cs);
        }
    }

    private void ReadMergeUFODropItemList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/MergeUFODropItemList");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            MergeUFODropItemList cs;
            cs.level = int.Parse(arrContent[0]);
            cs.randLevel1 = int.Parse(arrContent[1]);
            cs.randRate1 = int.Parse(arrContent[2]);
            cs.randLevel2 = int.Parse(arrContent[3]);
            cs.randRate2 = int.Parse(arrContent[4]);

            MergeUFODropItemLists.Add(cs);
        }
    }

    private void ReadMergeUFODropList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/MergeUFODropList");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            MergeUFODropList cs;
            cs.id = int.Parse(arrContent[0]);
            cs.type = int.Parse(arrContent[1]);
            cs.parm = arrContent[2];
            cs.desc = arrContent[3];
            cs.costStones = int.Parse(arrContent[4]);

            MergeUFODropLists.Add(cs);
        }
    }

    /// <summary>
    /// Each row gives a time range and a rate. GetOfflineCoins treats leftTime as inclusive and
    /// rightTime as exclusive.
    /// </summary>
    private void ReadOfflineList()
    {
        TextAsset valueProps = Resources.Load<TextAsset>("data/OfflineList");
        string[] arrValueProps = valueProps.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < arrValueProps.Length; i++)
        {
            string[] arrContent = arrValueProps[i].Split(',');
            OfflineList cs;
            cs.leftTime = int.Parse(arrContent[0]);
            cs.rightTime = int.Parse(arrContent[1]);
            cs.rate = float.Parse(arrContent[2], CultureInfo.InvariantCulture);

            OfflineLists.Add(cs);
        }
    }

    /// <summary>
    /// Builds the twelve-slot board from PlayerPrefs. Slots 1, 2, 5 and 6 are forced empty (0) when
    /// never written, and on every launch while the guide is unfinished at merge level 1 and step
    /// below 2, which clears them for the guide steps in GetRandNullMergePos. Other unwritten slots
    /// stay -1 and count neither as free nor as earning.
    /// </summary>
    private void ReadMergePosList()
    {
        MergePosObjLists.Clear();
        for (int i = 0; i < 12; i++)
        {
            if (GetMergePosObj(i) == -1 || (!UserGuideDone && MergeMaxLevel == 1 && UserGuideStep < 2))
            {
                if (i == 1 || i == 2 || i == 5 || i == 6)
                {
                    SetMergePosObj(i, 0);
                }
            }
            MergePosObjLists.Add(GetMergePosObj(i));
        }
    }

    /// <summary>
    /// During guide steps 0 and 1, returns the fixed slots 1 and 2 that ReadMergePosList keeps
    /// empty. Otherwise it gathers slots holding 0 and picks one at random, or returns -1 when no
    /// slot is free.
    /// </summary>
    public int GetRandNullMergePos()
    {
        List<int> nullArray = new List<int>();
        nullArray.Clear();
        if (!UserGuideDone && UserGuideStep == 0)
        {
            return 1;
        }
        else
        {
            if (!UserGuideDone && UserGuideStep == 1)
            {
                return 2;
            }
            else
            {
                for (int i = 0; i < 12; i++)
                {
                    if (MergePosObjLists[i] == 0)
                    {
                        nullArray.Add(i);
                    }
                }
                if (nullArray.Count <= 0)
                {
                    return -1;
                }
                else
                {
                    return nullArray[UnityEngine.Random.Range(0, nullArray.Count - 1)];
                }
            }
        }
    }

    /// <summary>
    /// Finds the level that is cheapest to buy relative to its worth. It checks levels from
    /// MergeMaxLevel - 6 (at least 1) up to the coinsUnlockLevel of the current max level's row,
    /// and divides each cost by 2^(level - 1). Example: level 1 costs 120, giving 120, and level 3
    /// costs 400, giving 400 / 4 = 100, so level 3 wins. Ties go to the higher level because of
    /// &lt;=. If nothing beats the starting bound, level 1 is returned.
    /// </summary>
    public int GetQuickBuyLevel()
    {
        int cheapestBuyLevel = 1;

        int levelNext6 = (MergeMaxLevel - 6) <= 1 ? 1 : (MergeMaxLevel - 6);
        int validStarLevel = (MergeMaxLevel <= 0 ? 1 : MergeBaseLists[MergeMaxLevel - 1].coinsUnlockLevel);
        // Starting bound of a million times the level 1 base cost, so any real cost in range
        // replaces it on the first check.
        BigInteger initCostTimes = (Instance.MergeBaseLists[0].firstCost * 1000000);

        for (int i = levelNext6 - 1; i < validStarLevel; i++)
        {
            BigInteger curCostTimes = BigInteger.Divide(GetQuickBuyCost(i + 1), BigInteger.Pow(2, i));
            if (curCostTimes <= initCostTimes)
            {
                initCostTimes = curCostTimes;
                cheapestBuyLevel = i + 1;
            }
        }
        return cheapestBuyLevel;
    }

    /// <summary>
    /// cost = (firstCost / 100) × round(costRate^buyTimes × discount percent). Example: costRate
    /// 1.1 bought twice gives 1.21, and a discount of 90 gives round(1.21 × 100 × 0.9) =
    /// round(108.9) = 109. With firstCost 1000 that is 10 × 109 = 1090. firstCost / 100 is integer
    /// division, so a firstCost below 100 gives 0. Math.Round rounds exact halves to the even
    /// neighbour.
    /// </summary>
    public BigInteger GetQuickBuyCost(int level)
    {
        double tmpRate = Mathf.Pow(MergeBaseLists[level - 1].costRate, GetMergeBuyTimes(level));
        tmpRate = Math.Round(tmpRate * 100 * (GetBuffDiscount() / 100));

        return BigInteger.Multiply((MergeBaseLists[level - 1].firstCost / 100), new BigInteger(tmpRate));
    }

    /// <summary>
    /// Adds exactIncome once per occupied slot. Example: slots holding levels 2, 2 and 5 give two
    /// times MergeBaseLists[1].exactIncome plus MergeBaseLists[4].exactIncome. Free (0) and
    /// unwritten (-1) slots add nothing.
    /// </summary>
    public BigInteger GetIncomePerSecond()
    {
        BigInteger totalIncome = 0;
        for (int i = 0; i < 12; i++)
        {
            if (MergePosObjLists[i] > 0)
            {
                totalIncome += MergeBaseLists[MergePosObjLists[i] - 1].exactIncome;
            }
        }
        return totalIncome;
    }

    /// <summary>
    /// Unlike GetIncomePerSecond, ignores the board and adds one exactIncome for each level from 1
    /// to MergeMaxLevel. GetOfflineCoins uses this total.
    /// </summary>
    public BigInteger GetTotalIncomePerSecond()
    {
        BigInteger totalIncome = 0;
        for (int i = 0; i < MergeMaxLevel; i++)
        {
            totalIncome += MergeBaseLists[i].exactIncome;
        }
        return totalIncome;
    }

    /// <summary>
    /// Integer division, so board income below 8 gives 0.
    /// </summary>
    public BigInteger GetMergeCoinIncome()
    {
        return Instance.GetIncomePerSecond() / 8;
    }

    /// <summary>
    /// Uses the buffRate of the buffId 1 row at the current income level, or 0 when no row matches,
    /// and returns (100 + rate) × incomeSpeedUpBuff. Example: rate 20 with a multiplier of 2 gives
    /// 240.
    /// </summary>
    public int GetBuffIncome()
    {
        int buffRate = 0;
        for (int i = 0; i < MergeBuffLists.Count; i++)
        {
            if (MergeBuffLists[i].buffId == 1 && MergeBuffLists[i].buffLevel == MergeBuffIncomeLevel)
            {
                buffRate = MergeBuffLists[i].buffRate;
                break;
            }

        }
        return (100 + buffRate) * MergeDataCtrl.Instance.incomeSpeedUpBuff;
    }

    /// <summary>
    /// Returns (100 - rate) × discountSpeedUpBuff as a percent. Example: rate 10 with a multiplier
    /// of 1 gives 90, which GetQuickBuyCost divides by 100 to scale the price to 90 percent.
    /// </summary>
    public float GetBuffDiscount()
    {
        int buffRate = 0;
        for (int i = 0; i < MergeBuffLists.Count; i++)
        {
            if (MergeBuffLists[i].buffId == 2 && MergeBuffLists[i].buffLevel == MergeBuffDiscountLevel)
            {
                buffRate = MergeBuffLists[i].buffRate;
                break;
            }

        }
        return (100 - buffRate) * MergeDataCtrl.Instance.discountSpeedUpBuff;
    }

    /// <summary>
    /// Same lookup for buffId 3. The result is returned as a float, for example rate 50 with a
    /// multiplier of 1 gives 150.
    /// </summary>
    public float GetBuffSpeedUp()
    {
        int buffRate = 0;
        for (int i = 0; i < MergeBuffLists.Count; i++)
        {
            if (MergeBuffLists[i].buffId == 3 && MergeBuffLists[i].buffLevel == MergeBuffSpeedLevel)
            {
                buffRate = MergeBuffLists[i].buffRate;
                break;
            }

        }
        return (100 + buffRate) * 1f * MergeDataCtrl.Instance.speedUpBuff;
    }

    /// <summary>
    /// Number of purchases made at this level, used as the exponent in GetQuickBuyCost.
    /// SetMergeBuyTimes raises it by one and saves it.
    /// </summary>
    public int GetMergeBuyTimes(int level)
    {
        return PlayerPrefs.GetInt(DataObject.MERGEBUYTIMES + level, 0);
    }

    public void SetMergeBuyTimes(int level)
    {
        WriteUserLocalIntData(DataObject.MERGEBUYTIMES + level, GetMergeBuyTimes(level) + 1);
    }

    /// <summary>
    /// Returns -1 for a slot that was never written, which the board code treats differently from
    /// an empty slot (0).
    /// </summary>
    public int GetMergePosObj(int idx)
    {
        return PlayerPrefs.GetInt(DataObject.MERGEPOSOBJ + idx, -1);
    }

    public void SetMergePosObj(int idx, int value)
    {
        WriteUserLocalIntData(DataObject.MERGEPOSOBJ + idx, value);
    }

    /// <summary>
    /// Merge level n maps to the character in row n - 1.
    /// </summary>
    public int GetCharSecondIdByMergeLevel(int level)
    {
        return (CharacterLists[level - 1].secondId);
    }

    /// <summary>
    /// Finds the OfflineLists row whose range contains timeCount and computes timeCount × total
    /// income × 60 / 100 × (rate × 100, truncated). Example: timeCount 30, income 10 and rate 0.5
    /// give 18000 / 100 × 50 = 9000. If no row matches, or the result is 0, it uses the last row's
    /// rate. OfflineLists must have at least one row for that fallback.
    /// </summary>
    public BigInteger GetOfflineCoins(int timeCount)
    {
        BigInteger coins = 0;
        for (int i = 0; i < OfflineLists.Count; i++)
        {
            if (timeCount >= OfflineLists[i].leftTime &&
                timeCount < OfflineLists[i].rightTime)
            {
                // The BigInteger conversion from a double truncates, so a rate of 0.333 becomes
                // 33.
                BigInteger tmpRate = new BigInteger(OfflineLists[i].rate * 100);
                coins = timeCount * GetTotalIncomePerSecond() * 60 / 100 * tmpRate;
                break;
            }
        }
        if (coins == 0)
        {
            BigInteger tmpMaxRate = new BigInteger(OfflineLists[OfflineLists.Count - 1].rate * 100);
            coins = timeCount * GetTotalIncomePerSecond() * 60 / 100 * tmpMaxRate;
        }
        return coins;
    }

    /// <summary>
    /// Saves after every write, so each counter written through here is on disk before the call
    /// returns. Many setters in this class rely on that.
    /// </summary>
    public void WriteUserLocalIntData(String name, int value)
    {
        PlayerPrefs.SetInt(name, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same as WriteUserLocalIntData, but for strings.
    /// </summary>
    public void WriteUserLocalStringData(String name, String value)
    {
        PlayerPrefs.SetString(name, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Looks up the saved secondId, sets SelectedCharacter to the matching row's id and returns
    /// that id. It returns 0 when no row matches, and then SelectedCharacter is left unchanged.
    /// </summary>
    public int GetLocalCharSecondId()
    {
        int seondId = PlayerPrefs.GetInt(DataObject.SELECTEDCHARACTERID, 0);
        int characterId = 0;
        for (int i = 0; i < CharacterLists.Count; i++)
        {
            if (CharacterLists[i].secondId == seondId)
            {
                SelectedCharacter = CharacterLists[i].id;
                characterId = SelectedCharacter;
                break;
            }
        }
        return characterId;
    }

    /// <summary>
    /// Needs network time and a stored sign-in date longer than two characters, so the "-"
    /// placeholder gives false. With DailyReward 0 it allows sign-in at once. Otherwise it needs at
    /// least one whole day between DateNow and LastSignInTime, so a 23-hour gap gives Days 0 and
    /// false. Convert.ToDateTime parses with the current culture.
    /// </summary>
    public bool CanSignIn()
    {
        if (!IsGotTime)
        {
            return false;
        }
        if (LastSignInTime.Length <= 2)
        {
            return false;
        }
        if (DailyReward == 0)
        {
            return true;
        }
        TimeSpan ts = Convert.ToDateTime(DateNow) - Convert.ToDateTime(LastSignInTime);
        if (ts.Days >= 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True once DateNow is at least one whole day after LocalLastLoginTime. Both strings go
    /// through Convert.ToDateTime.
    /// </summary>
    public bool CanResetDailyTaskTime()
    {
        TimeSpan ts = Convert.ToDateTime(DateNow) - Convert.ToDateTime(LocalLastLoginTime);
        if (ts.Days >= 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// id is a row index into CharacterLists. Builds a localized unlock hint, mostly as progress
    /// "current/required". For example, a revive requirement of 5 with 3 revives passes "3/5" to
    /// the template. Unknown unlock types return an empty string.
    /// </summary>
    public string GetUnlockDesc(int id)
    {
        int type = CharacterLists[id].unlockedType;
        int parm = CharacterLists[id].parm;
        string desc = "";
        switch (type)
        {
            case UnlockType.UNLOCKWITHREVIVETIMES:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.reviveTimes, ReviveTimes + "/" + parm);
                break;
            case UnlockType.UNLOCKWITHDAILYREWARD:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.signInDay, DailyReward + "/" + parm);
                break;
            case UnlockType.MergeUnlockType_STONE:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.stonesUnlock, parm);
                break;
            case UnlockType.UNLOCKWITHLEVELSCORE:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.levelScoreUnlock, SumPassLVrecord + "/" + parm);
                break;
            case UnlockType.UNLOCKWITHPASSLEVELS:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.Pass5LevelsUnlock, 0 + "/" + parm);
                break;
            case UnlockType.UNLOCKWITHENDLESSSCORE:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.endlessModeScores, BestDistance + "/" + parm);
                break;
            case UnlockType.UNLOCKWITHSUPERSCORE:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.superModeScores, BestDistanceSuper + "/" + parm);
                break;
            case UnlockType.MergeUnlockType_LEVEL:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.MergeUnlock, MergeMaxLevel + "/" + parm);
                break;
            case UnlockType.UNLOCKWITHWATCHVIDEOCOUNT:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.videoAdsTimes, GetCharacterVideoAds(CharacterLists[id].secondId) + "/" + parm);
                break;
            case UnlockType.MergeUnlockType_WHEEL:
                desc = DataCtrl.Instance.LocalizationData.GambleUnlock;
                break;
        }
        return desc;
    }

    // 合成模式角色类型
    public MergeUnlockType GetMergeUnlockType(int type)
    {
        MergeUnlockType mergeType = MergeUnlockType.DEFAULT;
        switch (type)
        {
            case UnlockType.UNLOCKWITHDEFAULT:
                mergeType = MergeUnlockType.DEFAULT;
                break;
            case UnlockType.MergeUnlockType_STONE:
                mergeType = MergeUnlockType.STONE;
                break;
            case UnlockType.UNLOCKWITHREVIVETIMES:
            case UnlockType.UNLOCKWITHLEVELSCORE:
            case UnlockType.UNLOCKWITHPASSLEVELS:
            case UnlockType.UNLOCKWITHENDLESSSCORE:
            case UnlockType.UNLOCKWITHSUPERSCORE:
            case UnlockType.MergeUnlockType_LEVEL:
            case UnlockType.UNLOCKWITHWATCHVIDEOCOUNT:
                mergeType = MergeUnlockType.ACHIEVEMENT;
                break;
            case UnlockType.MergeUnlockType_WHEEL:
                mergeType = MergeUnlockType.WHEEL;
                break;
            case UnlockType.UNLOCKWITHDAILYREWARD:
                mergeType = MergeUnlockType.DAILY;
                break;
            default:
                mergeType = MergeUnlockType.DEFAULT;
                break;
        }
        return mergeType;
    }

    /// <summary>
    /// id is used as a row index. Compares the player's stat for the row's unlock type against
    /// parm. Video-ad and wheel types, and any type without a case, report false with the generic
    /// label. The label travels on as the DropPosition of the unlock.
    /// </summary>
    private MeetConditions IsMeetConditions(int id)
    {
        bool isMeet = false;
        string typeStr = "解锁新角色-成就达成";

        int type = CharacterLists[id].unlockedType;
        int parm = CharacterLists[id].parm;
        switch (type)
        {
            case UnlockType.UNLOCKWITHREVIVETIMES:
                isMeet = ReviveTimes >= parm;
                typeStr = "解锁新角色-复活次数达成";
                break;
            case UnlockType.UNLOCKWITHLEVELSCORE:
                isMeet = SumPassLVrecord >= parm;
                typeStr = "解锁新角色-关卡模式分数达成";
                break;
            case UnlockType.UNLOCKWITHENDLESSSCORE:
                isMeet = BestDistance >= parm;
                typeStr = "解锁新角色-探索模式距离达成";
                break;
            case UnlockType.UNLOCKWITHSUPERSCORE:
                isMeet = BestDistanceSuper >= parm;
                typeStr = "解锁新角色-超级模式分数达成";
                break;
            case UnlockType.MergeUnlockType_LEVEL:
                isMeet = MergeMaxLevel >= parm;
                typeStr = "解锁新角色-合成等级达成";
                break;
            case UnlockType.UNLOCKWITHWATCHVIDEOCOUNT:
                break;
            case UnlockType.MergeUnlockType_WHEEL:

                break;
        }

        MeetConditions mc;
        mc.isTrue = isMeet;
        mc.typeStr = typeStr;
        return mc;
    }
    /// <summary>
    /// Ads still needed to unlock; this becomes 0 or negative once enough have been watched.
    /// </summary>
    public int GetCharSpecificVideoAdsAmount(int id)
    {
        return (CharacterLists[id].parm - GetCharVideoAdsAmount(CharacterLists[id].secondId));
    }
    /// <summary>
    /// Returns a one-element list granting the character once its watched-ad count reaches parm,
    /// and an empty list before that. The caller applies the grant.
    /// </summary>
    public List<DropData> GetCharFromVideoAds(int id)
    {
        List<DropData> ddList = new List<DropData>();
        ddList.Clear();
        CharacterList cl = CharacterLists[id];
        DropData dd = new DropData();
        if (CharacterLists[id].parm <= GetCharVideoAdsAmount(cl.secondId))
        {
            dd.dropType = DropType.CHARACTER;
            dd.id = cl.id;
            dd.secondId = cl.secondId;
            dd.amount = 1;
            dd.DropPosition = "人物商店视频解锁";
            dd.CallBack = null;
            ddList.Add(dd);
        }
        return ddList;
    }

    /// <summary>
    /// Maps table reward codes 1 to 5 onto drop types. Any other code falls back to COIN.
    /// </summary>
    public DropType GetDropType(int type)
    {
        DropType dropType = DropType.COIN;
        switch (type)
        {
            case 1:
                dropType = DropType.COIN;
                break;
            case 2:
                dropType = DropType.TANK;
                break;
            case 3:
                dropType = DropType.CHARACTER;
                break;
            case 4:
                dropType = DropType.MOTION;
                break;
            case 5:
                dropType = DropType.SCENE;
                break;
        }
        return dropType;
    }

    /// <summary>
    /// Computes the stat maxima the upgrade UI scales against. ThrowForceMax is the largest
    /// (throwforce + force_ex × level_max) × fadetime over all characters, for example (10 + 0.5 ×
    /// 20) × 1.5 = 30. The other three take the top row of their own descending sort. An empty
    /// CharacterLists makes the [0] reads throw.
    /// </summary>
    private void InitUpgradeMaxValue()
    {
        // 角色数据
        List<CharacterList> cpThrowForceSort = CharacterLists.OrderByDescending(c => c.bullet_throwforce).ToList();
        List<CharacterList> cpSkillSort = CharacterLists.OrderByDescending(c => c.chargerate).ToList();
        List<CharacterList> cpGenSort = CharacterLists.OrderByDescending(c => c.Bullet_generation).ToList();
        List<CharacterList> cpSpeedSort = CharacterLists.OrderByDescending(c => c.move_speed).ToList();

        float throwForceMax = 0;
        for (int i = 0; i < cpThrowForceSort.Count; i++)
        {
            float sendSpeed = (cpThrowForceSort[i].bullet_throwforce + cpThrowForceSort[i].bullet_force_ex * cpThrowForceSort[i].level_max) * cpThrowForceSort[i].Bullet_fadetime;
            if (sendSpeed > throwForceMax)
            {
                throwForceMax = sendSpeed;
            }
        }
        ThrowForceMax = throwForceMax;
        SkillMax = cpSkillSort[0].chargerate - cpSkillSort[0].chargerate_ex * cpThrowForceSort[0].level_max;
        GenerationMax = cpGenSort[0].Bullet_generation;
        SpeedMax = cpSpeedSort[0].move_speed + cpSpeedSort[0].move_speed_ex * cpSpeedSort[0].level_max;
    }
    /// <summary>
    /// Collects a CHARACTER drop for each still-locked character with positive parm whose condition
    /// IsMeetConditions reports as met. Nothing is unlocked here; the caller grants the returned
    /// drops. cp.id is passed where IsMeetConditions expects a row index.
    /// </summary>
    public List<DropData> CheckAutoUnlocked()
    {
        List<DropData> ddList = new List<DropData>();
        ddList.Clear();

        for (int i = 0; i < CharacterLists.Count; i++)
        {
            CharacterList cp = CharacterLists[i];
            if (cp.parm > 0 && GetCharacterNewLocked(cp.secondId))
            {
                DropData dd = new DropData();
                MeetConditions mc = IsMeetConditions(cp.id);
                if (mc.isTrue)
                {
                    dd.dropType = DropType.CHARACTER;
                    dd.id = cp.id;
                    dd.secondId = cp.secondId;
                    dd.amount = 1;
                    dd.DropPosition = mc.typeStr;
                    dd.CallBack = null;
                    ddList.Add(dd);
                }
            }
        }

        return ddList;
    }



    /// <summary>
    /// Types without a case return the plain completed text.
    /// </summary>
    public string GetAchievementCondDesc(int type, int parm)
    {
        string desc = DataCtrl.Instance.LocalizationData.completed;
        switch (type)
        {
            case AchievementType.LEVELCLEAR:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.condDescLevelClear, parm);
                break;
            case AchievementType.LEVELFAILED:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.condDescLevelFailed, parm);
                break;
            case AchievementType.ALLDESTROYED:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.condDescDestroyAmount, parm);
                break;
            case AchievementType.ALLBOOMBROKEN:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.condDescBoomAmount, parm);
                break;
            case AchievementType.ALLTANKSBROKEN:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.condDescTankAmount, parm);
                break;
            case AchievementType.ALLCHARACTERUNLOCKED:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.condDescCharAmount, parm);
                break;
            case AchievementType.ALLEXPRESSIONUNLOCKED:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.condDescMotionAmount, parm);
                break;
            case AchievementType.ALLSIGNINTIMES:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.condDescLoginDays, parm);
                break;
        }
        return desc;
    }

    /// <summary>
    /// Returns "current/target" while the goal is unmet and an empty string once it is reached.
    /// Example: CurrentLevel 8 with parm 10 gives "7/10", and CurrentLevel 11 gives "". Types
    /// without a case also give "".
    /// </summary>
    public string GetAchievementProgress(int type, int parm)
    {
        string progressStr = "";
        switch (type)
        {
            case AchievementType.LEVELCLEAR:
                if (CurrentLevel - 1 < parm)
                {
                    progressStr = (CurrentLevel - 1) + "/" + parm;
                }
                break;
            case AchievementType.LEVELFAILED:
                if (levelFailedTimes < parm)
                {
                    progressStr = levelFailedTimes + "/" + parm;
                }
                break;
            case AchievementType.ALLDESTROYED:
                if (BrokenBalls < parm)
                {
                    progressStr = BrokenBalls + "/" + parm;
                }
                break;
            case AchievementType.ALLBOOMBROKEN:
                if (brokenBooms < parm)
                {
                    progressStr = brokenBooms + "/" + parm;
                }
                break;
            case AchievementType.ALLCHARACTERUNLOCKED:
                int unlockedChar = GetUnlockedCharacters();
                if (unlockedChar < parm)
                {
                    progressStr = unlockedChar + "/" + parm;
                }
                break;
            case AchievementType.ALLSIGNINTIMES:
                if (LoginDays < parm)
                {
                    progressStr = LoginDays + "/" + parm;
                }
                break;
        }
        return progressStr;
    }

    /// <summary>
    /// Same values as GetAchievementProgress, but always formatted, including after the goal is
    /// reached.
    /// </summary>
    public string GetAchievementedProgress(int type, int parm)
    {
        string progressStr = "";
        switch (type)
        {
            case AchievementType.LEVELCLEAR:
                progressStr = (CurrentLevel - 1) + "/" + parm;
                break;
            case AchievementType.LEVELFAILED:
                progressStr = levelFailedTimes + "/" + parm;
                break;
            case AchievementType.ALLDESTROYED:
                progressStr = BrokenBalls + "/" + parm;
                break;
            case AchievementType.ALLBOOMBROKEN:
                progressStr = brokenBooms + "/" + parm;
                break;
            case AchievementType.ALLCHARACTERUNLOCKED:
                progressStr = GetUnlockedCharacters() + "/" + parm;
                break;
            case AchievementType.ALLSIGNINTIMES:
                progressStr = LoginDays + "/" + parm;
                break;
        }
        return progressStr;
    }

    public string GetModeDesc(int mode)
    {
        string desc = "";
        switch (mode)
        {
            case 1:
                desc = DataCtrl.Instance.LocalizationData.modeLevel;
                break;
            case 2:
                desc = DataCtrl.Instance.LocalizationData.modeEndless;
                break;
            case 3:
                desc = DataCtrl.Instance.LocalizationData.modeAny;
                break;
        }
        return desc;
    }

    /// <summary>
    /// Mode 1 and mode 2 have their own icons. Every other mode, including 3, gets the coin icon.
    /// </summary>
    public int GetModeIconIndex(int mode)
    {
        int index = 0;
        switch (mode)
        {
            case 1:
                index = AchModeTextureType.NormalModeIcon;
                break;
            case 2:
                index = AchModeTextureType.EndLessModeIcon;
                break;
            default:
                index = AchModeTextureType.CoinIcon;
                break;
        }
        return index;
    }

    /// <summary>
    /// Counts characters whose unlock flag is set and returns that count minus one. For example,
    /// three unlocked characters give 2, and none unlocked gives -1.
    /// </summary>
    public int GetUnlockedCharacters()
    {
        int unlockedCharacters = 0;
        for (int i = 0; i < CharacterLists.Count; i++)
        {
            if (!GetCharacterNewLocked(CharacterLists[i].secondId))
            {
                unlockedCharacters++;
            }
        }
        return unlockedCharacters - 1;
    }

    /// <summary>
    /// Returns five values: [0] whole hours away, [1] and [2] the minute and second parts, [3]
    /// minutes away minus minutes already played this session, capped at offlineTimeCountMax, and
    /// [4] total seconds rebuilt from [0] to [2]. Example: 1 h 30 min 10 s away with 600 s played
    /// gives [3] = 90 - 10 = 80 and [4] = 5410. Without network time, or with placeholder strings,
    /// all five stay 0.
    /// </summary>
    public List<int> GetOfflineTimeCount()
    {
        List<int> timeCount = new List<int>() { 0, 0, 0, 0, 0 };
        int offlineMinutes = 0;   // 2020.05.17 结算使用的时常
        int offlineSeconds = 0;
        if (IsGotTime && LoginTime.Length > 2 && TimeNow.Length > 2)
        {
            // Slot 0 counts the whole hours, days included, so 26 hours away gives 26.
            TimeSpan ts = Convert.ToDateTime(TimeNow) - Convert.ToDateTime(LoginTime);
            timeCount[0] = (int)ts.TotalHours;
            timeCount[1] = ts.Minutes;
            timeCount[2] = ts.Seconds;
            offlineMinutes = (int)ts.TotalMinutes - (int)(MergeDataCtrl.Instance.gamePassedSeconds / 60.0f);
            if (offlineMinutes > CommonData.offlineTimeCountMax)
            {
                offlineMinutes = CommonData.offlineTimeCountMax;
            }
            timeCount[3] = offlineMinutes;
            offlineSeconds = timeCount[0] * 3600 + timeCount[1] * 60 + timeCount[2];
            timeCount[4] = offlineSeconds;
        }
        return timeCount;
    }

    /// <summary>
    /// Every ad raises the overall count. DOUBLE and REVIVE ads also raise their own counters, each
    /// saved at once.
    /// </summary>
    public void AddVideoAdsAmount(ADType aDType)
    {
        if (aDType == ADType.DOUBLE)
        {
            DoubleAdsAmount++;
            WriteUserLocalIntData(DataObject.DOUBLEADSAMOUNT, DoubleAdsAmount);

        }
        else if (aDType == ADType.REVIVE)
        {
            ReviveTimes++;
            WriteUserLocalIntData(DataObject.REVIVETIMES, ReviveTimes);
        }
        VideoAdsAmount++;
        WriteUserLocalIntData(DataObject.VIDEOADSAMOUNT, VideoAdsAmount);
    }

    public string GetRandomTips()
    {
        int tipsIndex = UnityEngine.Random.Range(0, TipsLists.Count);
        return TipsLists[tipsIndex].tips;
    }

    /// <summary>
    /// Picks a BGM index from 2 up to, but not including, the source count minus 37. Example: 45
    /// sources give the range 2 to 7. When the roll lands on the highest value and the selected
    /// character's bgm is not -1, it returns that bgm plus 9 instead.
    /// </summary>
    public AudioBGMType GetRandomBGM()
    {
        int listendRang = AudioCtrl.Instance.audioBGMSources.Length - 38 + 1;
        int randomIndex = UnityEngine.Random.Range(2, listendRang);
        AudioBGMType aduioBGMType = (AudioBGMType)randomIndex;
        Debug.Log("是否随机到最后一个" + randomIndex + " " + (listendRang - 1) + " " + randomIndex);
        if (randomIndex == listendRang - 1)
        {
            if (Instance.CharacterLists[Instance.SelectedCharacter].bgm != -1)
            {
                aduioBGMType = (AudioBGMType)(Instance.CharacterLists[Instance.SelectedCharacter].bgm + 9);
            }
        }
        return aduioBGMType;
    }

    /// <summary>
    /// Runs the daily reset when no reset day is stored (shorter than two characters) or when
    /// today's midnight is at least one day after the stored one. Comparing midnights counts
    /// calendar days, so any time after midnight on the next day triggers it. The reset records the
    /// new day, zeros the mode play counts and task counters, and calls ResetFreeWheel.
    /// </summary>
    public void GetTicket()
    {

        string curTimeZero = GetTimeNowFormatZero();
        if (LocalLastLoginTime.Length < 2 ||
            (LocalLastLoginTime.Length > 2 &&
            (Convert.ToDateTime(curTimeZero) - Convert.ToDateTime(LocalLastLoginTime)).Days >= 1))
        {
            ResetTicket(curTimeZero);
            ResetDailyTaskData();
            ResetFreeWheel();
        }
    }
    /// <summary>
    /// Returns true, at most once ever, when UIManager reports level 10 and the saved flag is still
    /// 0. It also returns true when a calendar day has passed since LocalLastLoginTime. GetTicket
    /// moves that date to today at startup, so the day check here only fires for a day that began
    /// after startup.
    /// </summary>
    public bool ShowDailySign()
    {
        string curTimeZero = GetTimeNowFormatZero();
        if (UIManager._instance.LevelNum == 10)
        {
            if (FirstDayAutoShowSignInTenLevel == 0)
            {
                FirstDayAutoShowSignInTenLevel = 1;
                Instance.WriteUserLocalIntData(DataObject.FirstDayAutoShowSignInTenLevel, FirstDayAutoShowSignInTenLevel);
                return true;
            }
        }
        if (LocalLastLoginTime.Length > 2)
        {
            if ((Convert.ToDateTime(curTimeZero) - Convert.ToDateTime(LocalLastLoginTime)).Days >= 1)
            {
                return true;
            }
        }
        return false;
    }
    void ResetFreeWheel()
    {
    }

    /// <summary>
    /// Stores the midnight string and zeros the endless and super mode play and bonus counts,
    /// saving each value.
    /// </summary>
    private void ResetTicket(string time)
    {
        LocalLastLoginTime = time;
        WriteUserLocalStringData(DataObject.LOCALLASTLOGINTIME, LocalLastLoginTime);
        EndlessPlayTimes = 0;
        WriteUserLocalIntData(DataObject.ENDLESSPLAYTIMES, EndlessPlayTimes);
        SuperPlayTimes = 0;
        WriteUserLocalIntData(DataObject.SUPERPLAYTIMES, SuperPlayTimes);
        EndlessAddedTimes = 0;
        WriteUserLocalIntData(DataObject.ENDLESSADDEDTIMES, EndlessAddedTimes);
        SuperAddedTimes = 0;
        WriteUserLocalIntData(DataObject.SUPERADDEDTIMES, SuperAddedTimes);
    }

    /// <summary>
    /// First rolls whether a chest drops. The highest score tier reached sets the chance, and
    /// Random.Range(1, 100) yields 1 to 99. Example: a score past tier 2 but below tier 3 with a
    /// chance of 30 succeeds on rolls 1 to 30. If the roll succeeds, the method builds a pool and
    /// picks a reward from it. On a failed roll it returns an empty list.
    /// </summary>
    public List<DropData> GetChestDropData(int score)
    {
        List<DropData> ddList = new List<DropData>();
        bool isSuperRewardChest = false;
        if (score >= CommonData.superRewardChest3[0])
        {
            if (UnityEngine.Random.Range(1, 100) <= CommonData.superRewardChest3[1])
            {
                isSuperRewardChest = true;
            }
        }
        else if (score >= CommonData.superRewardChest2[0])
        {
            if (UnityEngine.Random.Range(1, 100) <= CommonData.superRewardChest2[1])
            {
                isSuperRewardChest = true;
            }
        }
        else if (score >= CommonData.superRewardChest1[0])
        {
            if (UnityEngine.Random.Range(1, 100) <= CommonData.superRewardChest1[1])
            {
                isSuperRewardChest = true;
            }
        }
        if (!isSuperRewardChest)
        {
            return ddList;
        }

        // weightTotal stays 0 here, so isEqualWeight is false and the pool branch below makes the
        // pick.
        int weightTotal = 0;
        List<int> equalWeight = new List<int>();
        int randomWeight = 0;
        List<int> ranWeightArray = new List<int>();
        bool isEqualWeight = weightTotal > 0;

        // 关卡掉落物
        for (int i = 1; i <= BoxRewardLists.Count; i++)
        {
            BoxRewardList br = BoxRewardLists[i - 1];
            //入库
            if (br.type == 1)
            {
                for (int j = 0; j < br.weight; j++)
                {
                    ranWeightArray.Add(i);
                    randomWeight += 1;
                }
            }
        }
        // 随机掉落
        int index = 0;
        if (isEqualWeight)
        {
            int randomVal = UnityEngine.Random.Range(1, weightTotal - 1);
            for (int i = 0; i < equalWeight.Count; i++)
            {
                randomVal -= equalWeight[i];
                if (randomVal <= 0)
                {
                    index = equalWeight[i] - 1;
                    break;
                }
            }
        }
        else
        {
            // The roll picks one pool entry, each row holding as many entries as its weight. That
            // entry's number minus 1 is the reward index.
            int randomVal = UnityEngine.Random.Range(1, randomWeight + 1);
            for (int i = 0; i < ranWeightArray.Count; i++)
            {
                randomVal -= 1;
                if (randomVal <= 0)
                {
                    index = ranWeightArray[i] - 1;
                    break;
                }
            }
        }

        // 掉落结果
        if (BoxRewardLists[index].type == 1)
        {
            DropData dd = new DropData();       // 奖励
            dd.dropType = DropType.COIN;
            dd.id = 1;
            dd.secondId = 1;
            dd.Amount = BoxRewardLists[index].parm;
            dd.DropPosition = "宝箱掉落";
            dd.CallBack = null;
            ddList.Add(dd);

        }
        else if (BoxRewardLists[index].type == 2)
        {
            DropData dd = new DropData();       // 奖励
            dd.dropType = DropType.SCENECHIP;
            dd.id = BoxRewardLists[index].parm;
            dd.secondId = SceneLists[BoxRewardLists[index].parm].secondId;
            // The int overload of Random.Range excludes its upper bound, so the chip count runs
            // from chestSceneChips[0] to chestSceneChips[1] - 1.
            dd.amount = UnityEngine.Random.Range(CommonData.chestSceneChips[0], CommonData.chestSceneChips[1]);
            dd.DropPosition = "宝箱掉落";
            dd.CallBack = null;
            ddList.Add(dd);

        }
        return ddList;
    }

    /// <summary>
    /// Pays coins in brackets, with thresholds expected in rising order. The part of the score
    /// above tier 3 is divided by tier 3's divisor, the part between tiers 2 and 3 by tier 2's, and
    /// the part between tiers 1 and 2 by tier 1's. Example: thresholds 100, 500 and 1000 with
    /// divisors 10, 5 and 2, and score 1200, give 200 / 2 + 500 / 5 + 400 / 10 = 240. Each division
    /// is integer division.
    /// </summary>
    public int GetSuperRewardCoins(int score)
    {
        int rewardCoins = 0;
        int resScore = 0;
        resScore = score - CommonData.superRewardCoins3[0];
        if (resScore <= 0)
        {
            resScore = 0;
        }
        int resScoreTwo = 0;
        resScoreTwo = score - resScore - CommonData.superRewardCoins2[0];
        if (resScoreTwo <= 0)
        {
            resScoreTwo = 0;
        }
        int resSocreOne = 0;
        resSocreOne = score - resScore - resScoreTwo - CommonData.superRewardCoins1[0];
        if (resSocreOne <= 0)
        {
            resSocreOne = 0;
        }
        rewardCoins = resScore / CommonData.superRewardCoins3[1] + resScoreTwo / CommonData.superRewardCoins2[1] + resSocreOne / CommonData.superRewardCoins1[1];
        return rewardCoins;
    }

    /// <summary>
    /// id is a row index into CharacterSkillLists. Each skill type fills its template with parm,
    /// skillTime or skillRange, and unknown types return the no-skill text.
    /// </summary>
    public string GetCharacterSkillDesc(int id)
    {
        string desc = "";
        switch (CharacterSkillLists[id].type)
        {
            case CharacterSkillType.COINEXTRA:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.extraCoin, CharacterSkillLists[id].parm);
                break;
            case CharacterSkillType.DIAMONDEXTRA:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.extraStone, CharacterSkillLists[id].parm);
                break;
            case CharacterSkillType.SCOREEXTRA:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.extraScore, CharacterSkillLists[id].parm);
                break;
            case CharacterSkillType.SHIELD:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.skillShield, CharacterSkillLists[id].skillTime);
                break;
            case CharacterSkillType.DOUBLE:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.skillDouble, CharacterSkillLists[id].skillTime);
                break;
            case CharacterSkillType.BOMBSELF:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.skillBombSelf, CharacterSkillLists[id].skillRange);
                break;
            case CharacterSkillType.SPEEDUP:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.skillSpeedUp, CharacterSkillLists[id].parm, CharacterSkillLists[id].skillTime);
                break;
            case CharacterSkillType.SMALL:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.skillSmall, CharacterSkillLists[id].skillTime);
                break;
            case CharacterSkillType.BIG:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.skillBig, CharacterSkillLists[id].skillTime);
                break;
            case CharacterSkillType.BOMB:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.skillBomb, CharacterSkillLists[id].skillTime);
                break;
            case CharacterSkillType.TRIPLE:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.skillTriple, CharacterSkillLists[id].skillTime);
                break;
            case CharacterSkillType.LIGHT:
                desc = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.skillLight, CharacterSkillLists[id].parm);
                break;
            default:
                desc = DataCtrl.Instance.LocalizationData.noSkills;
                break;
        }
        return desc;
    }

    /// <summary>
    /// Quality values other than 1 to 3 return an empty string.
    /// </summary>
    public string GetCharacterQuality(int id)
    {
        string qua = "";
        switch (CharacterSkillLists[id].quality)
        {
            case 1:
                qua = DataCtrl.Instance.LocalizationData.normal;
                break;
            case 2:
                qua = DataCtrl.Instance.LocalizationData.legend;
                break;
            case 3:
                qua = DataCtrl.Instance.LocalizationData.epic;
                break;
        }
        return qua;
    }

    #region 成就任务数据统计
    /// <summary>
    /// Per-type count of claimed achievements. SetAchievementClear raises it by one and saves it.
    /// </summary>
    public int GetAchievementCleared(int type)
    {
        return PlayerPrefs.GetInt(DataObject.ACHIEVEMENT + type, 0);
    }

    public void SetAchievementClear(int type)
    {
        WriteUserLocalIntData(DataObject.ACHIEVEMENT + type, PlayerPrefs.GetInt(DataObject.ACHIEVEMENT + type, 0) + 1);
    }
    /// <summary>
    /// Sets the claimed flag for tasks 1 to 6 in memory and in PlayerPrefs. Other ids change
    /// nothing. SetInt is used without Save, so the flag reaches disk with the next save.
    /// </summary>
    public void SetDailyTaskClear(int taskID)
    {
        switch (taskID)
        {
            case 1:
                this.DayOneGet = 1;
                PlayerPrefs.SetInt(DataObject.DAYONEGET, 1);
                break;
            case 2:
                this.DayTwoGet = 1;
                PlayerPrefs.SetInt(DataObject.DAYTWOGET, 1);
                break;
            case 3:
                this.DayThreeGet = 1;
                PlayerPrefs.SetInt(DataObject.DAYTHREEGET, 1);
                break;
            case 4:
                this.DayFourGet = 1;
                PlayerPrefs.SetInt(DataObject.DAYFOURGET, 1);
                break;
            case 5:
                this.DayFiveGet = 1;
                PlayerPrefs.SetInt(DataObject.DAYFIVEGET, 1);
                break;
            case 6:
                this.DaySixGet = 1;
                PlayerPrefs.SetInt(DataObject.DAYSIXGET, 1);
                break;
        }
    }

    /// <summary>
    /// Raises this skin's use count, starting at 1 on first use, and returns the new count. It is
    /// written with SetInt alone. UseMotion does the same for motions.
    /// </summary>
    public int UseSkin(int skinID)
    {
        int sum = 0;
        if (PlayerPrefs.HasKey(DataObject.USESKIN + skinID))
        {
            sum = PlayerPrefs.GetInt(DataObject.USESKIN + skinID);
            sum++;
            PlayerPrefs.SetInt(DataObject.USESKIN + skinID, sum);
        }
        else
        {
            PlayerPrefs.SetInt(DataObject.USESKIN + skinID, 1);
            sum = 1;
        }

        return sum;
    }

    public int UseMotion(int motionID)
    {
        int sum = 0;
        if (PlayerPrefs.HasKey(DataObject.USEMOTION + motionID))
        {
            sum = PlayerPrefs.GetInt(DataObject.USEMOTION + motionID);
            sum++;
            PlayerPrefs.SetInt(DataObject.USEMOTION + motionID, sum);
        }
        else
        {
            PlayerPrefs.SetInt(DataObject.USEMOTION + motionID, 1);
            sum = 1;
        }
        return sum;
    }

    /// <summary>
    /// Maps a secondId to its row id, or to -1 when no row has it.
    /// </summary>
    public int GetCharacterID(int secondID)
    {
        int ID = -1;
        for (int i = 0; i < CharacterLists.Count; i++)
        {
            if (CharacterLists[i].secondId == secondID)
            {
                ID = CharacterLists[i].id;
                break;
            }
        }

        return ID;
    }

    #endregion

    #region 角色试用
    /// <summary>
    /// 是否可以使用试操作
    /// </summary>
    /// <returns></returns>
    public bool TrialAvaliable()
    {
        bool isAvailable = false;
        if (BoxDropShiYong > 0)
        {
            isAvailable = true;
        }
        return isAvailable;
    }

    /// <summary>
    /// 试用时间到来时重置试用条件
    /// </summary>
    public void TrialAvaliableReset()
    {
        BoxDropShiYong = 0;
        WriteUserLocalIntData(DataObject.BoxDropShiYong, BoxDropShiYong);
        PlayTimes = 0;
        WriteUserLocalIntData(DataObject.PLAYTIMES, PlayTimes);
        ContinuousFailedTimes = 0;//重置连续失败LV
        WriteUserLocalIntData(DataObject.CONTINUOUSFAILEDTIMES, ContinuousFailedTimes);
    }

    /// <summary>
    /// 试玩角色使用
    /// </summary>
    public void TrialReset()
    {
        if (CharacterLists[SelectedCharacter].secondId == TrialCharId)
        {
            RemoveCharacterTrilFromList(TrialCharId);
            TrialCharId = -1;
            WriteUserLocalIntData(DataObject.TRIALCHARID, TrialCharId);
            BoxDropShiYong = 0;
            WriteUserLocalIntData(DataObject.BoxDropShiYong, BoxDropShiYong);
            PlayTimes = 0;
            WriteUserLocalIntData(DataObject.PLAYTIMES, PlayTimes);
            ContinuousFailedTimes = 0;//重置连续失败LV
            WriteUserLocalIntData(DataObject.CONTINUOUSFAILEDTIMES, ContinuousFailedTimes);
        }
    }
    /// <summary>
    /// 获取随机试用角色
    /// </summary>
    /// <returns>试用ID</returns>
    public int GetRandomTrialCharacter()
    {
        int ID = -1;
        List<int> idList = new List<int>();
        idList.Clear();
        for (int i = 0; i < CharacterLists.Count; i++)
        {
            if (CharacterLists[i].parm > 0 && GetCharacterNewLocked(CharacterLists[i].secondId) && !IsCharacterInTrial(CharacterLists[i].secondId))
            {
                idList.Add(CharacterLists[i].secondId);
            }
        }
        if (idList.Count > 0)
        {
            int randomIndex = UnityEngine.Random.Range(0, idList.Count);
            ID = idList[randomIndex];
        }
        return ID;
    }
    /// <summary>
    /// 龙王必出，合成模式
    /// </summary>
    /// <returns></returns>
    public int GetRadomDialCharacterMergeMode()
    {
        List<int> idList = new List<int>();
        idList.Clear();
        CharacterList[] c1List = CharacterLists.ToArray();

        c1List = c1List.Where(characterList => characterList.unlockedType == UnlockType.MergeUnlockType_WHEEL).ToArray();
        c1List = c1List.OrderBy(characterList => characterList.id).ToArray();

        List<int> unlockedCharList = new List<int>();
        for (int i = 0; i < c1List.Length; i++)
        {
            if (GetCharacterNewLocked(c1List[i].secondId))
            {
                unlockedCharList.Add(c1List[i].secondId);
            }
        }
        if (unlockedCharList.Count <= 0)
        {
            return -1;
        }

        return unlockedCharList[0];
    }

    /// <summary>
    /// Picks a random secondId among still-locked characters whose parm is at least 1000, or
    /// returns -1 when none remain.
    /// </summary>
    public int GetRandomDialCharacter()
    {
        List<int> idList = new List<int>();
        idList.Clear();
        CharacterList[] c1List = CharacterLists.ToArray();

        c1List = c1List.OrderBy(child => child.parm).ToArray();

        List<int> unlockedListTmp = new List<int>();
        for (int i = 0; i < c1List.Length; i++)
        {
            if (c1List[i].parm >= 1000 && GetCharacterNewLocked(c1List[i].secondId))
            {
                unlockedListTmp.Add(c1List[i].secondId);
            }
        }

        if (unlockedListTmp.Count <= 0)
        {
            return -1;
        }

        var randomIndex = UnityEngine.Random.Range(0, unlockedListTmp.Count);
        return unlockedListTmp[randomIndex];
    }

    /// <summary>
    /// 是否有新的角色需要解锁中
    /// </summary>
    /// <returns></returns>
    public bool CanUnlockCharacterMergeMode()
    {
        var unlockIdList = new List<int>();
        unlockIdList.Clear();
        for (int i = 0; i < CharacterLists.Count; i++)
        {
            if (CharacterLists[i].unlockedType == UnlockType.MergeUnlockType_WHEEL && GetCharacterNewLocked(CharacterLists[i].secondId))
            {
                unlockIdList.Add(i);
            }
        }
        return unlockIdList.Count > 0;
    }

    /// <summary>
    /// True once more than one character is unlocked.
    /// </summary>
    public bool isGetFirstCharacter()
    {
        List<int> unlockIdList = new List<int>();
        unlockIdList.Clear();
        for (int i = 0; i < CharacterLists.Count; i++)
        {
            if (!GetCharacterNewLocked(CharacterLists[i].secondId))
            {
                unlockIdList.Add(i);
            }
        }
        return unlockIdList.Count > 1;
    }
    /// <summary>
    /// 显示小红点
    /// </summary>
    /// <param name="secondId"></param>
    /// <returns></returns>
    public bool GetCharacterTips(int secondId)
    {
        return GetCharacterNewLocked(secondId) == false && GetCharacterUnselectDone(secondId) == true;
    }

    /// <summary>
    /// 获取角色解锁状态
    /// </summary>
    /// <param name="charId">角色second_id</param>
    /// <returns></returns>
    public bool GetCharacterNewLocked(int charId)
    {
        return PlayerPrefs.GetInt(DataObject.CHARACTERSTATENEW + charId, 0) == 0;
    }

    /// <summary>
    /// Also saves the current result of GetUnlockedCharacters under Unlock_ManNum_Key, so that
    /// stored count follows each unlock.
    /// </summary>
    public void SetCharacterNewUnlocked(int charId)
    {
        WriteUserLocalIntData(DataObject.CHARACTERSTATENEW + charId, 1);
        WriteUserLocalIntData(AllKeyCtrl.Unlock_ManNum_Key, GetUnlockedCharacters());
    }

    /// <summary>
    /// 小红点显示弹药
    /// </summary>
    /// <param name="secondId"></param>
    /// <returns></returns>
    public bool GetAmmoTips(int secondId)
    {
        return GetAmmoLocked(secondId) == false && GetAmmoUnselectDone(secondId) == true;
    }

    /// <summary>
    /// 获取弹药解锁状态
    /// </summary>
    /// <param name="secondId"></param>
    /// <returns></returns>
    public bool GetAmmoLocked(int secondId)
    {
        return PlayerPrefs.GetInt(DataObject.AMMOSTATE + secondId, 0) == 0;
    }

    public void SetAmmoUnlocked(int secondId)
    {
        WriteUserLocalIntData(DataObject.AMMOSTATE + secondId, 1);
    }

    /// <summary>
    /// 纪录当前没有解锁的皮肤  给去广告二次弹窗功能使用
    /// </summary>
    public void RecoredNoUnlocked()
    {
        noUnlockList = new List<int>();
        for (int i = 0; i < 57; i++)
        {
            if (GetCharacterNewLocked(i))
            {
                noUnlockList.Add(i);
            }
        }

    }

    /// <summary>
    /// 去广告购买完成，恢复去广告时候对于没有解锁的皮肤再次进行全解锁  
    /// </summary>
    public void ResumeNoUnlocked()
    {
        for (int i = 0; i < noUnlockList.Count; i++)
        {
            WriteUserLocalIntData(DataObject.CHARACTERSTATENEW + noUnlockList[i], 0);

        }
        WriteUserLocalIntData(AllKeyCtrl.Unlock_ManNum_Key, GetUnlockedCharacters());
    }

    //没有点击角色的已解锁的   不显示
    public bool GetCharacterUnselectDone(int seondId)
    {
        return PlayerPrefs.GetInt(DataObject.CHARSELECTDONE + seondId, 0) == 0;
    }

    public void SetCharacterSelectDone(int seondId)
    {
        WriteUserLocalIntData(DataObject.CHARSELECTDONE + seondId, 1);
    }
    //没有点击角色的已解锁的   不显示
    public bool GetAmmoUnselectDone(int seondId)
    {
        return PlayerPrefs.GetInt(DataObject.AMMOSELECTDONE + seondId, 0) == 0;
    }
    public void SetAmmoSelectDone(int seondId)
    {
        WriteUserLocalIntData(DataObject.AMMOSELECTDONE + seondId, 1);
    }

    /// <summary>
    /// 获取角色Ads的参数  
    /// </summary>
    /// <param name="secondId"></param>
    /// <returns></returns>
    public int GetCharVideoAdsAmount(int secondId)
    {
        return PlayerPrefs.GetInt(DataObject.CHARSPECIFICVIDEOADSAMOUNT + secondId, 0);
    }
    /// <summary>
    /// 点击了Ads参数加一
    /// </summary>
    /// <param name="secondId"></param>
    public void SetCharVideoAdsAmount(int secondId)
    {
        WriteUserLocalIntData(DataObject.CHARSPECIFICVIDEOADSAMOUNT + secondId, GetCharVideoAdsAmount(secondId) + 1);
    }

    /// <summary>
    /// 获取角色该局能否升级
    /// </summary>
    /// <param name="secondId"></param>
    /// <returns></returns>
    public int GetCharacterLvUp(int secondId)
    {
        return PlayerPrefs.GetInt(DataObject.CHARACTERLVUP + secondId, 0);
    }
    /// <summary>
    /// 得到角色下一次升级的次数
    /// </summary>
    /// <param name="secondId"></param>
    /// <param name="lvUps"></param>
    /// <param name="lvMax"></param>
    /// <returns></returns>
    public int GetNextCharacterLvUp(int secondId, int lvUps, int lvMax)
    {
        if (PlayerPrefs.GetInt(DataObject.CHARACTERLVUP + secondId, 0) + lvUps < lvMax)
        {
            return PlayerPrefs.GetInt(DataObject.CHARACTERLVUP + secondId, 0) + lvUps;
        }
        return lvMax;
    }

    /// <summary>
    /// Counter under CHARACTERVIDEOADS, which GetUnlockDesc shows for video-ad unlocks. It is
    /// separate from the CHARSPECIFICVIDEOADSAMOUNT count.
    /// </summary>
    public int GetCharacterVideoAds(int secondId)
    {
        return PlayerPrefs.GetInt(DataObject.CHARACTERVIDEOADS + secondId, 0);
    }
    public void SetCharacterVideoAds(int secondId)
    {
        WriteUserLocalIntData(DataObject.CHARACTERVIDEOADS + secondId, GetCharacterVideoAds(secondId) + 1);
    }
    /// <summary>
    /// Saves the saved level plus lvUps, capped at lvMax. The analytics event fires only when the
    /// cap is not hit, and reports the selected character's secondId and name rather than the
    /// secondId passed in.
    /// </summary>
    public void SetCharacterLvUp(int secondId, int lvUps, int lvMax, bool isAD)
    {
        int lvUp = 0;
        if (PlayerPrefs.GetInt(DataObject.CHARACTERLVUP + secondId, 0) + lvUps >= lvMax)
        {
            lvUp = lvMax;
        }
        else
        {
            lvUp = PlayerPrefs.GetInt(DataObject.CHARACTERLVUP + secondId, 0) + lvUps;
            if (isAD)
            {
                TTManager.Instance.TTEventUpgradeCharacter(Instance.CharacterLists[Instance.SelectedCharacter].secondId.ToString(), Instance.CharacterLists[Instance.SelectedCharacter].nameCn, lvUp, "广告升级");
            }
            else
            {
                TTManager.Instance.TTEventUpgradeCharacter(Instance.CharacterLists[Instance.SelectedCharacter].secondId.ToString(), Instance.CharacterLists[Instance.SelectedCharacter].nameCn, lvUp, "钻石升级");
            }
        }
        WriteUserLocalIntData(DataObject.CHARACTERLVUP + secondId, lvUp);
    }

    /// <summary>
    /// Returns the secondId of a random still-locked stone-unlock character, or -1 when none
    /// remain. ID first holds the random index.
    /// </summary>
    public int GetCharacterRandomId()
    {
        int ID = -1;
        List<int> idList = new List<int>();
        idList.Clear();
        for (int i = 0; i < CharacterLists.Count; i++)
        {
            if (CharacterLists[i].unlockedType == UnlockType.MergeUnlockType_STONE && GetCharacterNewLocked(CharacterLists[i].secondId))
            {
                idList.Add(CharacterLists[i].secondId);
            }
        }
        if (idList.Count > 0)
        {
            ID = UnityEngine.Random.Range(0, idList.Count);
            return idList[ID];
        }
        return ID;
    }

    /// <summary>
    /// True when no tips day is stored or today's midnight is at least one day after it. ResetDay
    /// stores today's midnight to end the new-day state.
    /// </summary>
    public bool IsNewDay()
    {
        string curTimeZero = GetTimeNowFormatZero();
        if (CharacterTipsDatetime.Length < 2)
        {
            return true;
        }
        if ((Convert.ToDateTime(curTimeZero) - Convert.ToDateTime(CharacterTipsDatetime)).Days >= 1)
        {
            return true;
        }
        return false;
    }

    public void ResetDay()
    {
        string curTimeZero = GetTimeNowFormatZero();
        CharacterTipsDatetime = curTimeZero;
        WriteUserLocalStringData(DataObject.CHARACTERTIPSDATETIME, CharacterTipsDatetime);
    }

    /// <summary>
    /// Uses the device clock, not network time. It keeps the first ten characters (the date) and
    /// appends midnight, so the day comparisons elsewhere count calendar days.
    /// </summary>
    public string GetTimeNowFormatZero()
    {
        string curTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        curTime = curTime.Substring(0, 10) + " 00:00:00";
        return curTime;
    }

    /// <summary>
    /// Adds without checking for duplicates and saves the whole list on every call.
    /// </summary>
    public void AddCharacterTrialToList(int secondId)
    {
        this.CharacterTrialLists.Add(secondId);
        // 将试玩列表存盘
        GameDataManager.SetIntList(DataObject.CHARACTERTRIALLIST, CharacterTrialLists);
    }

    /// <summary>
    /// List.Remove drops only the first occurrence, and the list is saved even when nothing was
    /// removed.
    /// </summary>
    public void RemoveCharacterTrilFromList(int secondId)
    {
        if (CharacterTrialLists.Contains(secondId))
        {
            CharacterTrialLists.Remove(secondId);
        }
        // 将试玩列表存盘
        GameDataManager.SetIntList(DataObject.CHARACTERTRIALLIST, CharacterTrialLists);
    }

    public bool IsCharacterInTrial(int secondId)
    {
        if (CharacterTrialLists.Contains(secondId))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
}
