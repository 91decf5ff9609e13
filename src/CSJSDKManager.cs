using UnityEngine;

/// <summary>
/// Bridge to the Android plugin object in _ajc. The parameterless PlayState* actions are reassigned
/// by ADManager.ShowRewardAd for each request.
/// </summary>
public class CSJSDKManager : MonoBehaviour
{
    public static CSJSDKManager instance;

    public AndroidJavaObject _ajc;
    public System.Action<string> LoadStateFailedEvent;

    public System.Action<string> LoadStateLoadingEvent;

    public System.Action<string> LoadStateCachedEvent;

    public System.Action<string> LoadStatePlayingEvent;

    public System.Action PlayStateSuccessEvent;

    public System.Action PlayStateFailedEvent;

    public System.Action PlayStateEndEvent;

    public System.Action PlayStateCloseEvent;

    public System.Action PlayStateRewardVerifyEvent;
    private void Awake()
    {
        instance = this;

        AndroidJavaClass jc = new AndroidJavaClass("com.dornevo.ttrzd.quick.TencentPlug");

        // _ajc can stay null, and every outgoing call checks it first, so those calls then do
        // nothing.
        this._ajc = jc.CallStatic<AndroidJavaObject>("GetInstance");


    }

    // Start is called before the first frame update
    void Start()
    {
      
       
        
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void showAD(long gameSlotId)
    {
        if (this._ajc != null)
        {
            // The slot id crosses to Java as its decimal string, for example slot 2 becomes "2".
            _ajc.Call("ShowSdk", gameSlotId.ToString());
        }
    }

    /// <summary>
    /// 资源正在加载中
    /// </summary>
    /// <param name="gameSlotId"></param>
    void LoadStateLoading(string gameSlotId)
    {
        // The Load* handlers are invoked without a null check. One must be assigned before the
        // plugin reports this state.
        LoadStateLoadingEvent(gameSlotId);
    }
    /// <summary>
    /// 请求特定广告失败
    /// </summary>
    /// <param name="gameSlotId"></param>
    void LoadStateFailed(string gameSlotId)
    {
        LoadStateFailedEvent(gameSlotId);
    }
    /// <summary>
    /// 资源已缓存
    /// </summary>
    /// <param name="gameSlotId"></param>
    void LoadStateCached(string gameSlotId)
    {
        LoadStateCachedEvent(gameSlotId);
    }
    void LoadStatePlaying(string gameSlotId)
    {
        LoadStatePlayingEvent(gameSlotId);
    }
    /// <summary>
    /// 初始化广告
    /// </summary>
    public void initAD()
    {
        if (this._ajc != null)
        {
            _ajc.Call("InitSdkS");
        }
    }
    /// <summary>
    /// 上报自定义事件
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="jsonData">事件数据</param>
    public void SendEvent(string eventName, string jsonData)
    {
        if (this._ajc != null)
        {
            _ajc.Call("SendEvent", eventName, jsonData);
        }
    }
    /// <summary>
    /// 登录成功
    /// </summary>
    public void LoginSuccess()
    {
        // Sets the flag only. Nothing here undoes it.
        SdkCtrl.Instance.IsLogin = true;
    }
    /// <summary>
    /// 登录其他平台
    /// </summary>
    public void LoginGame()
    {
        if (this._ajc != null)
        {
            _ajc.Call("LoginGame");
        }
    }
    /// <summary>
    /// 播放成功
    /// </summary>
    /// <param name="gameSlotId"></param>
    public void PlayStateSuccess(string gameSlotId)
    {

        // The handler passed as show to ShowRewardAd lands here. It must not be null when this
        // report arrives.
        PlayStateSuccessEvent();
    }
    /// <summary>
    /// 播放失败
    /// </summary>
    /// <param name="gameSlotId"></param>
    public void PlayStateFailed(string gameSlotId)
    {
        Debug.Log("广告播放失败 " + gameSlotId);

        PlayStateFailedEvent();

    }
    /// <summary>
    /// 播放结束
    /// </summary>
    /// <param name="gameSlotId"></param>
    public void PlayStateEnd(string gameSlotId)
    {
        Debug.Log("广告播放结束 " + gameSlotId);

        PlayStateEndEvent();
    }
    /// <summary>
    /// 广告关闭
    /// </summary>
    /// <param name="gameSlotId"></param>
    public void PlayStateClose(string gameSlotId)
    {
        Debug.Log("广告关闭 " + gameSlotId);

        // The close handler runs before the daily ad-watch count is added. If the handler throws,
        // the count is not recorded.
        PlayStateCloseEvent();
        UtilsCtrl.Instance.AddDailyTaskTime(DailyTaskType.LookAd, 1);
    }
    /// <summary>
    /// 广告奖励发放
    /// </summary>
    /// <param name="gameSlotId"></param>
    public void PlayStateRewardVerify(string gameSlotId)
    {
        Debug.Log("广告奖励发放 " + gameSlotId);

        // This handler is the reward action passed to ShowRewardAd, the only one that call
        // requires.
        PlayStateRewardVerifyEvent();
    }
}
