/*
 * Wraps ad playback behind a lazily created singleton. ShowRewardAd gives its callbacks to the
 * CSJSDKManager scene instance, one per PlayState event, and then asks it to show the slot. Those
 * events fire later, when the native side reports that the ad played, failed, ended, closed or
 * granted its reward. Init sets isInit, and checkInit reports that flag. Until Init has run,
 * ShowFullScreenVideoAd only keeps its completion callback in lastCheckPlaySuccessAction, where it
 * stays until ResetCheckPlayAction clears it.
 */
using UnityEngine;

public class ADManager
{
    private static ADManager instance;

    public bool IsPlayingAD = false;

    #region 初始化 单例
    public static ADManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ADManager();
            }

            return instance;
        }
    }
    #endregion


    bool isInit = false;

    /// <summary>
    /// Only the first call changes state; later calls do nothing.
    /// </summary>
    public void Init()
    {
        if (isInit == false)
        {
            isInit = true;
        }

    }



    /// <summary>
    /// 宽度
    /// </summary>
    int winScreenSizeWidth = 750;
    /// <summary>
    /// 长度
    /// </summary>
    int winScreenSizeHeight = 1334;

    readonly string RewardCodeIDIOS = "YOUR_REWARD_CODE_ID_IOS";
    readonly string RewardCodeIDAndroid = "YOUR_REWARD_CODE_ID_ANDROID";

    readonly string FullScreenCodeIDIOS = "YOUR_FULLSCREEN_CODE_ID_IOS";
    readonly string FullScreenCodeIDAndroid = "YOUR_FULLSCREEN_CODE_ID_ANDROID";

    /// <summary>
    /// 延迟到广告播放完毕再执行之前的回调
    /// </summary>
    private System.Action lastCheckPlaySuccessAction = null;

    /// <summary>
    /// 是否正在加载视频
    /// </summary>
    private bool isCheckPlayVideo = false;


    public void ResetCheckPlayAction()
    {
        lastCheckPlaySuccessAction = null;
    }

    /// <summary>
    /// Marks a video check as started and then returns whether Init has run; nothing here sets
    /// isCheckPlayVideo back to false.
    /// </summary>
    bool checkInit()
    {
        if (isCheckPlayVideo == false)
        {

            isCheckPlayVideo = true;

        }
        return isInit;
    }

    /// <summary>
    /// Each call overwrites the handlers set by the previous call, so only the latest request's
    /// callbacks run. The ADID value is cast to long and sent as the slot id.
    /// </summary>
    public void ShowRewardAd(System.Action reward, System.Action compelte = null, System.Action close = null, System.Action error = null, System.Action show = null, System.Action barClick = null, int rewardAmount = 3, string userName = "User123", string rewardName = "金币", ADID gameSlotId = ADID.Sign)
    {

        CSJSDKManager.instance.PlayStateRewardVerifyEvent = reward;
        CSJSDKManager.instance.PlayStateCloseEvent = close;
        CSJSDKManager.instance.PlayStateSuccessEvent = show;
        CSJSDKManager.instance.PlayStateFailedEvent = error;
        CSJSDKManager.instance.PlayStateEndEvent = compelte;
        CSJSDKManager.instance.showAD((long)gameSlotId);
    }

    void LoadFullScreenVideoAd(System.Action loadSuccess, System.Action<int> loadError = null, System.Action loadInCached = null)
    {

    }

    /// <summary>
    /// 展示全屏视频广告
    /// </summary>
    /// <param name="compelte">观看广告完成事件</param>
    /// <param name="skiped">跳过视频事件</param>
    /// <param name="close">广告播放结束关闭事件</param>
    /// <param name="show">播放成功事件</param>
    /// <param name="barClick">点击广告事件</param>
    /// <param name="error">播放失败事件</param>
    public void ShowFullScreenVideoAd(System.Action compelte, System.Action skiped, System.Action close, System.Action show = null, System.Action barClick = null, System.Action error = null)
    {
        // Before Init, the completion callback is kept instead of run, and a later call replaces
        // it.
        if (!checkInit())
        {
            lastCheckPlaySuccessAction = compelte;
            return;
        }

    }


    //展示原生信息流
    public void ShowNativeNannerAd()
    {
        if (!checkInit())
        {
            return;
        }
    }



  
    
    public void ShowNativeIntersititialAd(System.Action closeCallback)
    {

    }
}
