/*
 * Collects gameplay analytics and sends them all through one reporting point. TTEvent holds the
 * event names as static strings. TTManager, a lazily created singleton, has one method per game
 * action. Each method turns its arguments into two parallel string arrays, parameter keys and
 * their values in the same order, and passes them with an event name to SDKCustomEvent.
 * SDKCustomEvent returns at once unless Init has been called, so events raised before Init are
 * dropped. The revive methods also raise the Relive daily task count through UtilsCtrl, and that
 * count goes up whether or not Init has run.
 */
using UnityEngine;
using System.Numerics;

/// <summary>
/// Event names are public static fields rather than constants, so any code can reassign them at run
/// time and every later report uses the new name.
/// </summary>
public class TTEvent
{
    /// <summary>
    /// LevelSuccessEvent and LevelSuccess below hold the same text, so both LevelSuccess overloads
    /// in TTManager report under one event name even though they send different keys.
    /// </summary>
    public static string LevelSuccessEvent = "levelSuccess";


    public static string LevelStartEvent = "levelStart";

    public static string GoldDoubleEvent = "goldDouble";


    public static string LevelSuccess = "levelSuccess";

    public static string LevelReviveEvent = "levelRevive";



    /// <summary>
    /// The Dark names back the deep-space reports DarkStart, DarkRevive and DarkDouble.
    /// </summary>
    public static string DarkStartEvent = "darkStart";
    public static string DarkReviveEvent = "darkRevive";
    public static string DarkDoubleEvent = "darkDouble";




    public static string CrazyStartEvent = "crazyStart";

    public static string CrazyReviveEvent = "crazyRevive";



    /// <summary>
    /// Skin and Motion are the event names for ChangeSkin and ChangeMotion, whose keys are built
    /// per item rather than fixed.
    /// </summary>
    public static string ChangeSkinEvent = "Skin";

    public static string ChangeMotionEvent = "Motion";



    public static string AchievementRewardGetEvent = "achievementRewardGet";

    public static string SkinUnlockEvent = "skinUnlock";
    public static string ActionUnlockEvent = "actionUnlock";
    public static string CannonUnlockEvent = "cannonUnlock";



    public static string FreeGoldEvent = "freeGold";

    public static string VideoSkinUnlockEvent = "videoSkinUnlock";
    public static string VideoActionUnlockEvent = "videoActionUnlock";
    public static string VideoCannonUnlockEvent = "videoCannonUnlock";

    /// <summary>
    /// Names with the gt_ prefix are used by the TTEvent methods, and most of those methods send
    /// the player level first, under the key 'lev'.
    /// </summary>
    public static string LoginEvent = "gt_log_in";
    public static string ADRequestEvent = "gt_ad_request";
    public static string ADButtonShowEvent = "gt_ad_button_show";
    public static string ADButtonClickEvent = "gt_ad_button_click";
    public static string AdSendEvent = "gt_ad_send";
    public static string AdShowEvent = "gt_ad_show";
    public static string AdShowResultEvent = "gt_ad_show_result";
    public static string CharacterUpgradeEvent = "gt_character_upgrade";
    public static string LevelUpEvent = "gt_levelup";
    public static string GuideEvent = "gt_guide";
    public static string ActivityEvent = "gt_activity";
    public static string StartPlayEvent = "gt_start_play";
    public static string EndPlayEvent = "gt_end_play";
    public static string ReviveEvent = "gt_revive";
    public static string ReviveShowEvent = "gt_revive_show";
    public static string GetCoinsEvent = "gt_get_coins";
    public static string CostCoinsEvent = "gt_cost_coins";
    public static string GetItemEvent = "gt_get_item";
    public static string CostItemEvent = "gt_cost_item";
    public static string ShopTradeEvent = "gt_shoptrade";
    public static string ShareClcikEvent = "gt_share_click";
    public static string ShareResultEvent = "gt_share_result";


    /// <summary>
    /// upgrade_Skin and merge_skin have no gt_ prefix; they are used by TTEventUpgradeCharacter and
    /// TTEventMergeCharacter.
    /// </summary>
    public static string UpgradeShkinEvent = "upgrade_Skin";

    public static string VideoPlayErrorEvent = "gt_video_error";


    public static string MergeShkinEvent = "merge_skin";
}
public class TTManager
{
    private static TTManager instance;

    #region 初始化 单例
    /// <summary>
    /// Creates the manager on first access and returns the same object afterwards; nothing else
    /// assigns instance.
    /// </summary>
    public static TTManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TTManager();
            }

            return instance;
        }
    }
    #endregion


    bool isInit = false;

    /// <summary>
    /// Only the first call changes state, and isInit is the switch that lets SDKCustomEvent report
    /// anything.
    /// </summary>
    public void Init()
    {
        if (isInit == false)
        {
            isInit = true;
        }

    }
    public void InitSDK(string appName,string channel,string appID)
    {
  
    }
    public void TimeStatisticalResume()
    {
 

    }
    public void TimeStatisticalPause()
    {
     
    }
    public void SDKRegister(string method, bool isSuccess)
    {

    }

    public void SDKLogin(string user, bool isLogin)
    {

    }

    public void SDKUpdateLevel(int level)
    {
 

    }

    public void AccessAcount(string user, string isLogin)
    {

    }

    /// <summary>
    /// Every reporting method below ends here. parm1 holds the keys and parm2 the values at
    /// matching indexes; for example, LevelStart(5) passes {"levelID"} and {"5"}. When Init has not
    /// run, the call returns immediately, so the event is lost rather than queued.
    /// </summary>
    public void SDKCustomEvent(string eventName, string[] parm1,  string[] parm2)
    {

        if (isInit == false)
        {
            return;
        }


     

    }

    #region  事件统计
    /// <summary>
    /// 关卡完成
    /// </summary>
    /// <param name="level"></param>
    public void LevelSuccess(int level,int playDay)
    {
        // Sends two keys, levelID and passDay; LevelSuccess(12, 3) gives the values "12" and "3"
        // under the name levelSuccess.
        SDKCustomEvent(TTEvent.LevelSuccessEvent, new string[] {"levelID","passDay" }, new string[] { level.ToString() , playDay.ToString()});
    }
    /// <summary>
    /// 关卡开始
    /// </summary>
    /// <param name="level"></param>
    public void LevelStart(int level)
    {
        SDKCustomEvent(TTEvent.LevelStartEvent, new string[] { "levelID" }, new string[] { level.ToString() });
    }
    /// <summary>
    /// 二倍金币
    /// </summary>
    /// <param name="level"></param>
    public void GoldDouble(int level)
    {
        // Uses the same single levelID key as LevelStart, under the goldDouble name.
        SDKCustomEvent(TTEvent.GoldDoubleEvent, new string[] { "levelID" }, new string[] { level.ToString() });
    }
    /// <summary>
    /// 关卡成功
    /// </summary>
    public void LevelSuccess(int level)
    {
        // This overload sends only levelID, under the same levelSuccess name as the two-argument
        // version.
        SDKCustomEvent(TTEvent.LevelSuccess, new string[] { "levelID" }, new string[] { level.ToString() });
    }

    /// <summary>
    /// 主线关卡复活
    /// </summary>
    /// <param name="level"></param>
    public void LevelRevive(int level)
    {
        // The daily Relive task count goes up by one before reporting, even when Init has not run,
        // because only SDKCustomEvent checks isInit.
        UtilsCtrl.Instance.AddDailyTaskTime(DailyTaskType.Relive, 1);
        SDKCustomEvent(TTEvent.LevelReviveEvent, new string[] { "levelID" }, new string[] { level.ToString() });
    }

    /// <summary>
    /// 深空的距离
    /// </summary>
    public void DarkStart(int distance, int goldReward,int energyReward)
    {
        // The three values are sent in order as distance, goldReward and energyReward;
        // DarkStart(800, 50, 2) sends "800", "50" and "2".
        SDKCustomEvent(TTEvent.DarkStartEvent, new string[] {  "distance" ,"goldReward" ,"energyReward"}, new string[] { distance.ToString() , goldReward.ToString(), energyReward.ToString() });

    }
    /// <summary>
    /// 深空复活
    /// </summary>
    /// <param name="Distance"></param>
    public void DarkRevive(int Distance)
    {
        // As in LevelRevive, the Relive task is counted before the report; the key here is
        // "Distance" with a capital D.
        UtilsCtrl.Instance.AddDailyTaskTime(DailyTaskType.Relive, 1);
        SDKCustomEvent(TTEvent.DarkReviveEvent, new string[] { "Distance" }, new string[] { Distance.ToString() });

    }
    /// <summary>
    /// 深空翻倍
    /// </summary>
    /// <param name="Distance"></param>
    public void DarkDouble(int Distance)
    {
        SDKCustomEvent(TTEvent.DarkDoubleEvent, new string[] { "Distance" }, new string[] { Distance.ToString() });

    }
    /// <summary>
    /// 成就领取
    /// </summary>
    /// <param name="getNum"></param>
    public void AchievementRewardGet(int getNum)
    {
        // getNum is sent under the key rewardGet.
        SDKCustomEvent(TTEvent.AchievementRewardGetEvent, new string[] { "rewardGet" }, new string[] { getNum.ToString() });
    }




    /// <summary>
    /// 皮肤解锁
    /// </summary>
    /// <param name="skinID"></param>
    public void SkinUnlock(int skinID)
    {
        // SkinUnlock, ActionUnlock and CannonUnlock each send one id, under a key named after that
        // id.
        SDKCustomEvent(TTEvent.SkinUnlockEvent, new string[] { "skinID" }, new string[] { skinID.ToString() });

    }

    /// <summary>
    /// 动作解锁
    /// </summary>
    /// <param name="actionID"></param>
    public void ActionUnlock(int actionID)
    {
        SDKCustomEvent(TTEvent.ActionUnlockEvent, new string[] { "actionID" }, new string[] { actionID.ToString() });

    }

    /// <summary>
    /// 炮台解锁
    /// </summary>
    /// <param name="cannonID"></param>
    public void CannonUnlock(int cannonID)
    {

        SDKCustomEvent(TTEvent.CannonUnlockEvent, new string[] { "cannonID" }, new string[] { cannonID.ToString() });

    }

    /// <summary>
    /// 广告收益
    /// </summary>
    /// <param name="num"></param>
    public void FreeGold(int num)
    {
        // The count goes out under the key FreeNums.
        SDKCustomEvent(TTEvent.FreeGoldEvent, new string[] { "FreeNums" }, new string[] { num.ToString() });
    }




    /// <summary>
    /// 广告解锁皮肤
    /// </summary>
    /// <param name="skinID"></param>
    public void VideoSkinUnlock(int skinID)
    {

        // Uses the same skinID key as SkinUnlock but a separate event name, so video unlocks can
        // be told apart from ordinary ones.
        SDKCustomEvent(TTEvent.VideoSkinUnlockEvent, new string[] { "skinID" }, new string[] { skinID.ToString() });
    }

    /// <summary>
    /// 广告解锁动作
    /// </summary>
    /// <param name="actionID"></param>
    public void VideoActionUnlock(int actionID)
    {

        SDKCustomEvent(TTEvent.VideoActionUnlockEvent, new string[] { "actionID" }, new string[] { actionID.ToString() });
    }

    /// <summary>
    /// 广告解锁炮台
    /// </summary>
    /// <param name="cannonID"></param>
    public void VideoCannonUnlock(int cannonID)
    {
        SDKCustomEvent(TTEvent.VideoCannonUnlockEvent, new string[] { "cannonID" }, new string[] { cannonID.ToString() });

    }
    /// <summary>
    /// 疯狂模式
    /// </summary>
    /// <param name="distance"></param>
    /// <param name="goldReward"></param>
    /// <param name="Score"></param>
    public void CrazyStart(int distance, int goldReward, int Score)
    {

        // Sends three keys, distance, goldReward and score; CrazyStart(300, 20, 1500) sends "300",
        // "20" and "1500".
        SDKCustomEvent(TTEvent.CrazyStartEvent, new string[] {"distance" ,"goldReward","score" }, new string[] { distance.ToString() , goldReward.ToString(), Score.ToString() });

    }

    public void CrazyRevive (int num)
    {
        // Counts one Relive daily task and then reports num under the key crazyRevive, the same
        // text as the event name.
        UtilsCtrl.Instance.AddDailyTaskTime(DailyTaskType.Relive, 1);
        SDKCustomEvent(TTEvent.CrazyReviveEvent, new string[] { "crazyRevive" }, new string[] { num.ToString() });

    }


    public void ChangeSkin(int skinID, int useCount)
    {
        {
            // The key is DataObject.USESKIN followed by the skin id, so each skin gets its own key
            // inside the Skin event, with the use count as its value. Skin 4 used twice sends key
            // USESKIN + "4" with value "2". method holds that same key for the log line.
            string method = DataObject.USESKIN + skinID;
            Debug.Log("ChangeSkin " + method + " " + useCount);

            SDKCustomEvent(TTEvent.ChangeSkinEvent, new string[] { DataObject.USESKIN + skinID }, new string[] { useCount.ToString() });

        }


    }
    public void ChangeMotion(int motionID, int useCount)

    {

        {
            // Follows the same scheme as ChangeSkin, with DataObject.USEMOTION as the key prefix
            // and Motion as the event name.
            string method = DataObject.USEMOTION + motionID;
                  Debug.Log("ChangeMotion " + method + " " + useCount);

            SDKCustomEvent(TTEvent.ChangeMotionEvent, new string[] { DataObject.USEMOTION + motionID }, new string[] { useCount.ToString() });

        }
    }

    /// <summary>
    /// 用户登录游戏
    /// </summary>
    public void TTEventLogIn(int lev)
    {

        // The login report carries only the level, under lev.
        SDKCustomEvent(TTEvent.LoginEvent, new string[] { "lev" }, new string[] { lev.ToString() });
    }
    /// <summary>
    /// 广播发送请求
    /// </summary>
    public void TTEventAdRequest(int lev,string adType,string adPositon,string adReason,int adReasonID)
    {

        // The five ad methods share one key list, lev, ad_type, ad_position, ad_reason and
        // ad_reasonid, and differ only in event name. The string arguments are passed through
        // unchanged, while lev and adReasonID are turned into text.
        SDKCustomEvent(TTEvent.ADRequestEvent, new string[] { "lev", "ad_type", "ad_position", "ad_reason", "ad_reasonid" }, new string[] { lev.ToString(),adType,adPositon, adReason, adReasonID.ToString() });

    }
    /// <summary>
    /// 广告按钮显示
    /// </summary>
    public void TTEventAdButtonShow(int lev, string adType, string adPositon, string adReason, int adReasonID)
    {

        SDKCustomEvent(TTEvent.ADButtonShowEvent, new string[] { "lev", "ad_type", "ad_position", "ad_reason", "ad_reasonid" }, new string[] { lev.ToString(), adType, adPositon, adReason, adReasonID.ToString() });

    }
    /// <summary>
    /// 广告按钮点击
    /// </summary>
    /// <param name="lev"></param>
    /// <param name="adType"></param>
    /// <param name="adPositon"></param>
    /// <param name="adReason"></param>
    /// <param name="adReasonID"></param>
    public void TTEventAdButtonClick(int lev, string adType, string adPositon, string adReason, int adReasonID)
    {

        SDKCustomEvent(TTEvent.ADButtonClickEvent, new string[] { "lev", "ad_type", "ad_position", "ad_reason", "ad_reasonid" }, new string[] { lev.ToString(), adType, adPositon, adReason, adReasonID.ToString() });
    }
    /// <summary>
    /// 广告发送
    /// </summary>
    public void TTEventAdSend(int lev, string adType, string adPositon, string adReason, int adReasonID)
    {

        SDKCustomEvent(TTEvent.AdSendEvent, new string[] { "lev", "ad_type", "ad_position", "ad_reason", "ad_reasonid" }, new string[] { lev.ToString(), adType, adPositon, adReason, adReasonID.ToString() });
    }
    /// <summary>
    /// 广告上行
    /// </summary>
    public void TTEventADShow(int lev, string adType, string adPositon, string adReason, int adReasonID)
    {

        // This five-argument TTEventADShow reports gt_ad_show; the two-argument overload further
        // down reports gt_ad_show_result instead.
        SDKCustomEvent(TTEvent.AdShowEvent, new string[] { "lev" , "ad_type", "ad_position", "ad_reason", "ad_reasonid" }, new string[] { lev.ToString(), adType, adPositon, adReason, adReasonID.ToString() });
    }
    /// <summary>
    /// 角色升级
    /// </summary>
    public void TTEventLevelUp(int belev, int get_exp, string method, int aflev)
    {

        // The keys belev, get_exp, method and aflev follow the argument order; TTEventLevelUp(3,
        // 120, "quest", 4) sends "3", "120", "quest" and "4".
        SDKCustomEvent(TTEvent.LevelUpEvent, new string[] { "belev"  , "get_exp","method","aflev" }, new string[] { belev.ToString(), get_exp.ToString(), method, aflev.ToString() });
    }

    public void TTEventGuiDe(int lev,int guide_id,string guide_name)
    {

        // guide_name is sent as given, while lev and guide_id become decimal text.
        SDKCustomEvent(TTEvent.GuideEvent,new string[] {"lev", "guide_id", "guide_name" },  new string[] {lev.ToString() , guide_id.ToString(), guide_name});
    }
    public void TTEventActivity(int lev, string reward_type, string reward_name, string method)
    {

        SDKCustomEvent(TTEvent.ActivityEvent,new string[] {"lev", "reward_type", "reward_name", "method" },  new string[] {lev.ToString() , reward_type, reward_name, method});
    }
    public void TTEventStartPlay(int lev, string ectype_type, int ectype_id, int Skin_id)
    {

        SDKCustomEvent(TTEvent.StartPlayEvent,new string[] { "lev", "ectype_type", "ectype_id", "skin_id" }, new string[] { lev.ToString(), ectype_type, ectype_id.ToString(), Skin_id.ToString() });
    }
    public void TTEventEndPlay(int lev, string ectype_type,int ectype_id,string result,int score,int duration,int kill_num,string passed)
    {

        // The eight keys line up with the arguments in order; result and passed are sent as given,
        // while score, duration and kill_num are converted with ToString.
        SDKCustomEvent(TTEvent.EndPlayEvent, new string[] {"lev", "ectype_type", "ectype_id", "result", "score", "duration", "kill_num", "passed" },  new string[] {lev.ToString() , ectype_type, ectype_id.ToString(), result, score.ToString(), duration.ToString(), kill_num.ToString(), passed });
    }
    public void TTEventRevive(int lev, string ectype_type, int ectype_id, string method)
    {

        SDKCustomEvent(TTEvent.ReviveEvent, new string[] {"lev", "ectype_type","ectype_id","method" }, new string[] { lev.ToString(), ectype_type, ectype_id.ToString(),method });
    }
    public void TTEventReiveShow( string ectype_type, int ectype_id, string result)
    {

        // Has no lev key, only ectype_type, ectype_id and result.
        SDKCustomEvent(TTEvent.ReviveShowEvent, new string[] {  "ectype_type", "ectype_id", "result" }, new string[] {  ectype_type, ectype_id.ToString(), result });
    }
    public void TTEventADShow(string ad_position, string result)
    {

        // This overload takes two strings and reports gt_ad_show_result with ad_position and
        // result, not gt_ad_show.
        SDKCustomEvent(TTEvent.AdShowResultEvent, new string[] { "ad_position", "result" }, new string[] { ad_position, result });
    }
    public void TTEventGetCoins(int lev, string coin_type, string method, BigInteger coin_num, BigInteger coin_left)
    {

        // Coin amounts are System.Numerics BigInteger values, so amounts beyond the range of long
        // are still written out in full as decimal text by ToString.
        SDKCustomEvent(TTEvent.GetCoinsEvent, new string[] {"lev", "coin_type", "method", "coin_num", "coin_left" }, new string[] {lev.ToString() , coin_type, method, coin_num.ToString(), coin_left.ToString()});
    }
    public void TTEventCostCoins(int lev, string coin_type, string method, BigInteger coin_num, BigInteger coin_left)
    {

        SDKCustomEvent(TTEvent.CostCoinsEvent, new string[] { "lev", "coin_type", "method", "coin_num", "coin_left" }, new string[] { lev.ToString(), coin_type, method, coin_num.ToString(), coin_left.ToString() });
    }
    public void TTEventGetItems(int lev, string item_type, string item_name,string method,int item_num)
    {

        SDKCustomEvent(TTEvent.GetItemEvent, new string[] {"lev", "item_type", "item_name", "method", "item_num" }, new string[] {  lev.ToString(), item_type, item_name, method, item_num.ToString() });
    }
    public void TTEventCostItems(int lev, string item_type, string item_name, string method, int item_num)
    {

        SDKCustomEvent(TTEvent.CostItemEvent, new string[] { "lev", "item_type", "item_name", "method", "item_num" }, new string[] { lev.ToString(), item_type, item_name, method, item_num.ToString() });
    }

    public void TTEventShopTrade(int lev, string shop_type, string item_type, string item_name, int item_num, string coin_type, int coin_num )
    {
        // coin_num here is an int, unlike the BigInteger coin amounts in TTEventGetCoins and
        // TTEventCostCoins.
        SDKCustomEvent(TTEvent.ShopTradeEvent, new string[] { "lev", "shop_type", "item_type", "item_name", "item_num", "coin_type", "coin_num" }, new string[] { lev.ToString(), shop_type, item_type, item_name, item_num.ToString(), coin_type, coin_num.ToString() });
    }
    public void TTEventShareClick(int lev, string share_type, string share_media)
    {
        SDKCustomEvent(TTEvent.ShareClcikEvent, new string[] { "lev", "share_type", "share_media" }, new string[] { lev.ToString(), share_type, share_media });
    }

    public void TTEventShareResult(int lev,string share_content,string share_media,string result)
    {
        SDKCustomEvent(TTEvent.ShareResultEvent, new string[] { "lev", "share_content", "share_media","result" }, new string[] { lev.ToString(), share_content, share_media,result });

    }

    public void TTEventCharacterUpgrade(int lev,string name, int upLev,string method)
    {

        // upLev goes out under the key upgradelev.
        SDKCustomEvent(TTEvent.CharacterUpgradeEvent, new string[] { "lev", "name", "upgradelev", "method" }, new string[] { lev.ToString(), name, upLev.ToString(), method });
    }

    public void TTEventUpgradeCharacter(string characterid, string charactername, int  aflev,string method)
    {

        // characterid and charactername are sent under skin_id and skin_name, and the event name
        // is upgrade_Skin rather than a gt_ name.
        SDKCustomEvent(TTEvent.UpgradeShkinEvent, new string[] { "skin_id", "skin_name", "aflev","method" }, new string[] { characterid.ToString(), charactername.ToString(), aflev.ToString(), method });

    }

    public void TTEventMergeCharacter( int skinLev, int afLev)
    {

        // Sends skinLev and afLev as skin_lev and aflev under merge_skin.
        SDKCustomEvent(TTEvent.MergeShkinEvent, new string[] { "skin_lev", "aflev" },new string[] {  skinLev.ToString(),  afLev.ToString() });

    }

    /// <summary>
    /// 视频播放错误
    /// </summary>
    /// <param name="errorCode"></param>
    public void TTEventVideoPlayError(string errorCode)
    {

        // The error code string is passed as given, under the key ErrorCode.
        SDKCustomEvent(TTEvent.VideoPlayErrorEvent, new string[] { "ErrorCode" }, new string[] {  errorCode });
    }
    #endregion
}
