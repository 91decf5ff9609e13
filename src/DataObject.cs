/// <summary>
/// Holds the key strings under which settings and progress are read and written, three address
/// strings, and two int box IDs (MERGESMALLBOX, MERGEBIGBOX) that are not keys. As
/// AmmoSelection.OnBtnAmmo shows with SELECTEDAMMOSECONDID, the string value is what reaches the
/// data store, not the field name. Changing a value therefore leaves data written under the old
/// string unread. Every field is public static and neither readonly nor const, so any code can
/// reassign one at runtime.
/// </summary>
public class DataObject
{
    /// <summary>
    /// These three hold addresses, not key names, and are the only strings here that are not keys.
    /// </summary>
    public static string NETURL = "http://203.0.113.10/time.php";
    public static string ABTESTNETURL = "http://203.0.113.10/time.php";
    public static string ABTESTCoerceAD = "http://203.0.113.10/adsConfig.php";
    public static string VIBRATE = "vibrate";
    public static string SOUNDOFF = "soundOff";
    public static string SFXOFF = "sfxOff";
    public static string BESTDISTANCE = "bestDistance";
    public static string BESTDISTANCESUPER = "bestDistanceSuper";
    /// <summary>
    /// The stored string differs from the field name here, as it does for REGISTERDATE,
    /// CLEANSCREENAMOUNT, LIFEAMOUNT and JEWELAMOUNT. Trace saved data by the string, not the
    /// field.
    /// </summary>
    public static string COINSAMOUNT = "coinsAmountMerge";
    public static string STONESAMOUNT = "stonesAmountMerge";
    public static string DAILYREWARD = "dailyReward";
    public static string CURRENTMODE = "currentMode";
    public static string CURRENTLEVELMODE = "currentLevelMode";
    public static string SELECTEDCHARACTER = "selectedCharacter";
    public static string SELECTEDCHARACTERID = "selectedCharacterId";
    /// <summary>
    /// SELECTEDAMMO and SELECTEDAMMOSECONDID are separate keys. The ammo panel writes the secondId
    /// under SELECTEDAMMOSECONDID, not the list index.
    /// </summary>
    public static string SELECTEDAMMO = "selectedAmmo";
    public static string SELECTEDAMMOSECONDID = "selectedAmmoSecondId";
    public static string CHARACTERSTATENEW = "characterStateNew";
    public static string AMMOSTATE = "ammoState";
    public static string CURRENTLEVEL = "currentLevel";
    public static string REVIVETIMES = "reviveTimes";
    public static string VIDEOADSAMOUNT = "videoAdsAmount";
    public static string MOTIONSPECIFICVIDEOADSAMOUNT = "motionSpecificVideoAdsAmount";
    public static string CHARSPECIFICVIDEOADSAMOUNT = "charSpecificVideoAdsAmount";
    public static string DOUBLEADSAMOUNT = "doubleAdsAmount";
    public static string REGISTERDATE = "userRegisterTime";
    public static string LOGINTIME = "loginTime";
    public static string LASTSIGNINTIME = "lastSignInTime";
    public static string CONTINUOUSLOGINDAYS = "continuousLoginDays";
    public static string LOGINDAYS = "loginDays";
    public static string LASTLOGINTIME = "lastLoginTime";
    public static string BROKENBALLS = "brokenBalls";
    public static string NOADS = "noAds";
    public static string RESTORED = "restored";
    public static string PLAYTIMES = "playTimes";
    public static string ACHIEVEMENT = "achievement";
    /// <summary>
    /// Key strings mix casings, and a string with different casing is a different key, so keep each
    /// value exactly as written.
    /// </summary>
    public static string LEVELFAILEDTIMES = "LevelFailedTimes";
    public static string BROKENBOOMS = "brokenBooms";
    public static string LVSMALLBATTERY = "lvSmallBattery";
    public static string LVBIGBATTERY = "lvBigBattery";
    public static string LVSTONE = "lvStone";
    public static string ENDLESSOPEND = "endlessOpend";
    public static string SUPEROPEND = "superOpend";
    //new tickets record
    public static string DARKMODETICKETCOUNT = "darkmodeticketcount";
    /// <summary>
    /// Dark and super mode tickets are counted under separate keys. The last grant is split into a
    /// year key and a day key.
    /// </summary>
    public static string SUPERMODETICKETCOUNT = "supermodeticketcount";
    public static string LASTGETTICKETYEAR = "lastgetticketyear";
    public static string LASTGETTICKETDAY = "lastgetticketday";
    //signweek
    public static string SIGNWEEKUNLOCK = "signweekunlock";
    //daily task
    public static string DAYSHOOTOBS = "dayShootObs";
    /// <summary>
    /// Each daily task has its own progress key. The six DAY…GET keys are separate fields, so
    /// another day would need its own field and string.
    /// </summary>
    public static string DAYTHROUGHLEVEL = "dayThroughLevel";
    public static string DAYLOOKAD = "dayLookAd";
    public static string DAYCOSTSTONE = "dayCostStone";
    public static string DAYSPECIALMODEPLAYTIME = "daySpecialModePlayTime";
    public static string DAYRELIVE = "dayRelive";
    public static string DAYONEGET = "dayOneGet";
    public static string DAYTWOGET = "dayTwoGet";
    public static string DAYTHREEGET = "dayThreeGet";
    public static string DAYFOURGET = "dayFourGet";
    public static string DAYFIVEGET = "dayFiveGet";
    public static string DAYSIXGET = "daySixGet";

    public static string USESKIN = "useSkin";
    public static string USEMOTION = "useMotion";
    public static string CLEANSCREENAMOUNT = "CleanScreenCount";
    public static string LIFEAMOUNT = "TrialCount";
    public static string JEWELAMOUNT = "JewelCount";

    //AB testture
    //14天：控制生命值、幸运大转盘
    public static string FREEWHEEL = "FreeWheel";
    //7天：管理员对话框功能开关
    public static string ADMINISTRATORSWITCH = "AdministratorSwitch";
    //上次连续入会界面大转盘时间
    public static string LASTOPENMAINVIEWDIALTIME = "LastOpenMainViewDialTime";
    //第一次打开大转盘
    public static string FIRSTTIMEOPENMAINVIEWDIAL = "FirstTimeOpenMainViewDial";
    //默认展示商业转化评价
    public static string ISShOWSTOREREVIEW = "isShowStoreReview";
    //主界面打开大转盘转动计数
    public static string MainViewOpenDialRotateAmount = "mainViewOpenDialRotateAmount";

    public static string STAGELISTVERSION = "stagelistversion";//关卡ab测版本号
    public static string ENDLESSLISTVERSION = "endlesslistversion";
    public static string QUAVERSION = "quaversion";
    public static string SKILLTEXTVERSION = "skilltextversion";
    public static string ADABVersion = "adabversion";
    public static string ADChannelABVersion = "adchannelabversion";//广告渠道ab版本

    public static string ISGETABCONFIG = "isGetABConfig";

    /// <summary>
    /// This value repeats the field name in capitals, unlike the camel case of most keys, and
    /// FIRST_LEVELLOSEPASS is a distinct key.
    /// </summary>
    public static string LEVELLOSEPASS = "LEVELLOSEPASS";
    public static string PassLVrecord = "PassLVrecord";
    public static string SumPassLVrecord = "SumPassLVrecord";
    public static string FIRST_LEVELLOSEPASS = "FIRST_LEVELLOSEPASS";
    //boss击败计数
    public static string TuZiBossdefeatCount = "TuZiBossdefeatCount";
    /// <summary>
    /// Boss defeat counts use one key per boss, so a new boss needs its own field and string.
    /// </summary>
    public static string PLaneBossdefeatCount = "PLaneBossdefeatCount";
    public static string TanksBossdefeatCount = "TanksBossdefeatCount";
    public static string PigBossdefeatCount = "PigBossdefeatCount";
    public static string TuZiSuperdefeatCount = "TuZiSuperdefeatCount";
    public static string MonkeyBossdefeatCount = "MonkeyBossdefeatCount";
    public static string YuJingdefeatCount = "YuJingdefeatCount";
    //宝箱掉落计数
    public static string BoxDropJinBi = "BoxDropJinBi";
    public static string BoxDropZuanShi = "BoxDropZuanShi";
    public static string BoxDropShiYong = "BoxDropShiYong";
    public static string BoxDropZhuanPan = "BoxDropZhuanPan";
    public static string BoxDropHeiYe = "BoxDropHeiYe";
    public static string BoxDropChaoJi = "BoxDropChaoJi";

    //连续通关计数
    public static string ContinuousPassLV = "ContinuousPassLV";

    public static string ENDLESSGUIDE = "endlessGuide";
    public static string LEVELGUIDE = "levelGuide";
    public static string LEVELGUIDECOUNT = "levelGuideCount";

    public static string CHARSELECTDONE = "charSelectedDone";
    public static string AMMOSELECTDONE = "AMMOSelectedDone";

    public static string ENDLESSPLAYTIMES = "endlessPlayTimes";
    public static string SUPERPLAYTIMES = "superPlayTimes";

    public static string ENDLESSADDEDTIMES = "endlessAddTimes";
    public static string SUPERADDEDTIMES = "superAddTimes";

    //remote push
    public static string LOCALLASTLOGINTIME = "localLastLoginTime";
    //lose times
    public static string LevelLoseNum = "LevelLoseNum";
    //连续失败 
    public static string CONTINUOUSFAILEDTIMES = "ContinuousFailedTimes";
	//试玩角色
	public static string TRIALCHARID = "TrialCharId";

    //升级角色
    public static string CHARACTERLVUP = "CharacterLvUp";

    //玩家死亡次数
    public static string PLayerDiedCount = "PLayerDiedCount";
    //当前玩家死亡计数
    public static string CurrentLVPLayerDiedCount = "CurrentLVPLayerDiedCount";
    //记录当前boss土匪关是第几个boss
    public static string BossTypeNum = "BossTypeNum";
    //当前失败的关卡数
    public static string LevelNum_Key = "LevelNum_Key";
    //技能引导
    public static string PassSkillGuide = "PassSkillGuide";

    public static string TrialFirst = "TrialFirst";
    //记录界面上宝箱的个数
    public static string HypocrisyBoxNum = "HypocrisyBoxNum";
    //当前boss关落落是否死亡
    public static string StatisticsBossLvDie = "StatisticsBossLvDie";

    public static string IsBossLvPLayDie = "IsBossLvPLayDie";
    //记录被挽救的个数
    public static string SaveFaceNum = "SaveFaceNum";

    public static string FirstGameGift = "FirstGameGift";
    //角色转盘
    //记录转盘次转的次数，次数满足条件则活动结束
    public static string DialNums = "DialNums";
    //已获得转盘角色数
    public static string GetCharDialNum = "GetCharDialNum";
    //转盘概率计数
    public static string DialCharWeightIndex = "DialCharWeightIndex";
    //首次登陆直接显示大礼包
    public static string FirstDayAutoShowSignInTenLevel = "FirstDayAutoShowSignInTenLevel";

    //合成试玩
    //记录当前背包已放置的位置索引和物体
    public static string MERGEPOSOBJ = "MergePosObj";
    //小宝箱的ID，用于合成
    public static int MERGESMALLBOX = -10000;
    //大宝箱的ID，用于合成
    public static int MERGEBIGBOX = -1000;
    //记录合成试玩解锁的最大等级
    public static string MERGEMAXLEVEL = "MergeMaxLevel";
    //购买宝箱次数
    public static string MERGEBUYTIMES = "MergeBuyTimes";
    //额外buff计数
    public static string MERGEBUFFINCOMELEVEL = "MergeBuffIncomeLevel";
    /// <summary>
    /// Income, discount and speed buff levels are three independent keys.
    /// </summary>
    public static string MERGEBUFFDISCOUNTLEVEL = "MergeBuffDiscountLevel";
    public static string MERGEBUFFSPEEDLEVEL = "MergeBuffSpeedLevel";
    //合成试玩用户引导
    public static string USERGUIDESTEP = "UserGuideStep";
    /// <summary>
    /// The guide step and the done flag are separate keys, so a step value stays stored after the
    /// done flag is set.
    /// </summary>
    public static string USERGUIDEDONE = "UserGuideDone";

    //角色试用
    public static string CHARACTERVIDEOADS = "CharacterVideoAds";
    /// <summary>
    /// The character trial keys below are separate from TRIALCHARID and TrialFirst.
    /// </summary>
    public static string CHARACTERDISCOUNTBUYTIMES = "CharacterDiscountBuyTimes";
    public static string CHARACTERTIPSDATETIME = "CharacterTipsDatetime";
    public static string CHARACTERTRIALLIST = "CharacterTrialList";
}
