/*
 * Runs the boot screen: it asks for privacy consent stored in PlayerPrefs, initializes game data
 * and fetches server time and A/B settings. It then loads build scene 2 asynchronously and holds
 * activation until consent and a start press are in. Start calls init, which starts the time and
 * A/B coroutines; SplitTime bumps isReady, and Update watches isReady, the two timers and IsLogin
 * to begin the load. The flags isAcceptPrivacy, isClickStartButton and isSceneLoaded and the
 * operation field carry state between the button handlers, the coroutines and Update. The first
 * ABConfigFetched call runs init again with the fetched config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using LitJson;
using Sirenix.OdinInspector;//这行代码需要加上 这个插件前 看看文件里是否有这行代码 有则不加了
using Newtonsoft.Json;

public class SdkCtrl : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static SdkCtrl Instance;
    /// <summary>
    /// PlayerPrefs key that holds 1 once the policy is accepted; absent or 0 means not yet
    /// accepted.
    /// </summary>
    string privacyKey = "UserPrivacy";
    string PrivacyURL = "http://privacy.example/post/privacy-policy";
    [HeaderAttribute("加载中 本地化")]
    public Text loadingLocal;
    [HeaderAttribute("提示 本地化")]
    public Text tipsText;
    /// <summary>
    /// Time.time at the last init; Update waits at least one second after it before loading on a
    /// good time reply.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Time.time when the server-time request began; Update starts the load 5 seconds after it even
    /// if no time arrived.
    /// </summary>
    private float startWWWTime;
    /// <summary>
    /// Incremented by SplitTime only while the scene load has not started; Update treats exactly 1
    /// as ready.
    /// </summary>
    private int isReady;
    public bool isSceneLoaded;
    System.Action menuCallback;//GetTime回调
    public GameObject PrivacyTipUI;
    public GameObject LoadingUI;
    public GameObject StartgameButton;
    public GameObject WebViewUIButton;
    public bool ShowPrivacyTip;
    bool isClickStartButton;
    /// <summary>
    /// In-memory copy of the stored consent; StartGameButton and Update only go on when it is 1.
    /// </summary>
    int isAcceptPrivacy = 0;
    private WebViewObject webViewObject;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    // Use this for initialization
    void Start () {
        // Keeps this controller alive across the scene switch that Update triggers.
        DontDestroyOnLoad(gameObject);
        isClickStartButton = false;
        // With the tip disabled, consent is granted and persisted without asking.
        if(ShowPrivacyTip)
        {
            // A stored 1 skips the dialog and shows the start button; 0, the default, opens the
            // dialog.
            if(GetPrivacyLocalData() == 0)
            {
                ShowPrivacyUI();
            }
            else
            {
                ShowStartButton();
            }
        }
        else
        {
            AcceptCheck();
        }
        // Initialization runs whatever the consent state, so data, the time fetch and the scene
        // load proceed while the dialog is open.
        init(null);
    }
    #region 隐私上传
    int GetPrivacyLocalData()
    {
        // The cached value matters because StartGameButton and Update read the field, not
        // PlayerPrefs.
        isAcceptPrivacy = PlayerPrefs.GetInt(privacyKey, 0);
        return isAcceptPrivacy;
    }

    public void StartGameButton()
    {
        // Pressing start without consent reopens the dialog instead of loading.
        if(isAcceptPrivacy == 1)
        {
            StartgameButton.SetActive(false);
            LoadingUI.SetActive(true);
            // Together with isAcceptPrivacy == 1 this lets Update activate the preloaded scene
            // once its progress reaches 0.9.
            isClickStartButton = true;
        }
        else
        {
            ShowPrivacyUI();
        }
    }

    public void ShowPrivacyUI()
    {
        // Update also needs isAcceptPrivacy == 1, so opening the dialog alone never activates the
        // scene.
        isClickStartButton = true;
        StartgameButton.SetActive(false);
        PrivacyTipUI.SetActive(true);
    }

    public void CancelCheck()
    {
        ShowStartButton();
    }

    public void ShowStartButton()
    {
        PrivacyTipUI.SetActive(false);
        StartgameButton.SetActive(true);
    }
    /// <summary>
    /// Opens the policy page in a web view and shows the button set that drives WebViewBack and
    /// WebViewClose.
    /// </summary>
    public void PrivacyCheck()
    {
        StartCoroutine(OpenPrivacyLink());
        WebViewUIButton.SetActive(true);
    }

    public IEnumerator OpenPrivacyLink()
    {
        // Each call creates a new GameObject with this name; WebViewClose finds it by that name to
        // destroy it.
        webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
        webViewObject.Init(
            cb: (msg) =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            },
            err: (msg) =>
            {
                Debug.Log(string.Format("CallOnError[{0}]", msg));
            },
            ld: (msg) =>
            {
                Debug.Log(string.Format("CallOnLoaded[{0}]", msg));
                // After each page load, injected script sends the browser user agent back through
                // the cb handler, which logs it.
                webViewObject.EvaluateJS("Unity.call('ua=' + navigator.userAgent)");
            },
            enableWKWebView: true,
            started: (msg) =>
            {
                Debug.Log(string.Format("CallOnStarted[{0}]", msg));
            });
        // Margins are left, top, right, bottom in pixels; the bottom leaves a quarter of the
        // screen free, e.g. 480 on a 1920-pixel-tall screen.
        webViewObject.SetMargins(15, 130, 15, Screen.height /4);
        webViewObject.SetVisibility(true);

        string Url = PrivacyURL;
        // Web addresses load directly with spaces escaped as %20; any other value is treated as a
        // file name under StreamingAssets.
        if (Url.StartsWith("http"))
        {
            webViewObject.LoadURL(Url.Replace(" ", "%20"));
        }
        else
        {
            // The .jpg and .js companions are copied first, so they exist in persistentDataPath
            // when the .html copy, done last, is loaded and the loop ends.
            var exts = new string[]{
                ".jpg", ".js", ".html"  // should be last
            };
            foreach (var ext in exts)
            {
                var url = Url.Replace(".html", ext);
                var src = System.IO.Path.Combine(Application.streamingAssetsPath, url);
                var dst = System.IO.Path.Combine(Application.persistentDataPath, url);
                byte[] result = null;
                // A path with a scheme, as StreamingAssets has on Android where it sits inside the
                // package, cannot be read with File and is fetched through WWW instead.
                if (src.Contains("://"))
                {
                    
                    var www = new WWW(src);
                    yield return www;
                    result = www.bytes;
                }
                else
                {
                    result = System.IO.File.ReadAllBytes(src);
                }
                System.IO.File.WriteAllBytes(dst, result);
                if (ext == ".html")
                {
                    webViewObject.LoadURL("file://" + dst.Replace(" ", "%20"));
                    break;
                }
            }
        }
    }

    public void WebViewBack()
    {
        if (webViewObject != null)
        {
            webViewObject.GoBack();
        }
    }

    public void WebViewClose()
    {
        if (webViewObject != null)
        {
            Destroy(GameObject.Find("WebViewObject"));
        }
        WebViewUIButton.SetActive(false);
    }
    #endregion
    public void AcceptCheck()
    {
        PrivacyTipUI.gameObject.SetActive(false);
        //进入GameMenu开始加载 执行X秒动画
        LoadingUI.SetActive(true);
        //获取隐私信息回调
        isAcceptPrivacy = 1;
        // Persisting 1 makes the next launch skip the dialog through GetPrivacyLocalData.
        PlayerPrefs.SetInt(privacyKey,isAcceptPrivacy);
        // With consent already set, this lets Update activate the scene as soon as the load
        // reaches 0.9, without a start press.
        isClickStartButton = true;
    }
    void init(Dictionary<string, string> abConfigData)
    {
        // Null means no A/B config; Start passes null, and ABConfigFetched may pass parsed data.
        DataCtrl.Instance.initData(abConfigData);
        SetLocalizeString();
        tipsText.text = DataCtrl.Instance.GetRandomTips();
        startTime = Time.time;
        // Resetting isReady, and isSceneLoaded while no load has started, lets a second call
        // retrigger the time-then-load sequence.
        isReady = 0;
        isSceneLoaded = operation != null;
        GetTimeFormNet();
        GetABtestCoerceAD();
        ELVOFENGameManager.Instance.Authenticate();
        // Low gives the async scene load the least time per frame, favouring the loading screen's
        // frame rate.
        Application.backgroundLoadingPriority = ThreadPriority.Low;
    }


    private void fetchABConfig()
    {
    }

    /// <summary>
    /// Latch so only the first config delivery is applied.
    /// </summary>
    bool isInitAB = false;
    //libra拉取的AB配置
    public void ABConfigFetched(string config)
    {
        if (!isInitAB)
        {
            isInitAB = true;
            Debug.Log("获取到Libra AB配置数据 " + config);
            // The literal "non" means no config: data initializes with defaults and the fetched
            // flag is set in memory only.
            if(config == "non")
            {
                init(null);
                DataCtrl.Instance.isGetABConfig = 1;
                return;
            }
            // The config must be a flat JSON object of string keys to string values.
            Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(config);
            foreach (var pair in data)
            {
                Debug.Log("ABConfigFetched key: " + pair.Key + " value: " + pair.Value);
            }
            // init runs again here, restarting the time fetch and the A/B request with this
            // config.
            init(data);
            // The fetched flag is written to storage only on a run that has not yet stored it.
            if(DataCtrl.Instance.isGetABConfig == 0)
            {
                DataCtrl.Instance.isGetABConfig = 1;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.ISGETABCONFIG,1);//已获取Libra AB配置数据
            }
        }
    }

    public void optimizationQua()
    {
        Application.targetFrameRate = 60;
    }

    //处理一下AD的初始化 和时间拉取 保证时序问题 需要时再说
    public void InitAD(string msg = "")
    {
        Debug.Log("SDKCtrl InitAD " );
        // The ad and TT SDKs are initialized before the login event, which reports the current
        // level.
        ADManager.Instance.Init();
        //抖音
        TTManager.Instance.Init();//SDK初始化
        TTManager.Instance.TTEventLogIn(DataCtrl.Instance.CurrentLevel);
    }

    private void OnEnable()
    {
        // TT time statistics resume whenever this component is enabled and pause when it is
        // destroyed.
        TTManager.Instance.TimeStatisticalResume();
    }

    private void OnDestroy()
    {
        TTManager.Instance.TimeStatisticalPause();
    }

    private void SetLocalizeString()
    {
        loadingLocal.text = DataCtrl.Instance.LocalizationData.loading;
    }

    //获取网络时间
    public void GetTimeFormNet(System.Action callback = null)
    {
        // Cleared first, so readers see no valid time until SplitTime sets it after a good reply.
        DataCtrl.Instance.IsGotTime = false;
        menuCallback = callback;
        startWWWTime = Time.time;
        // Only one callback is held; a second call before the reply replaces the first.
        StartCoroutine(GetTime());
    }

    bool isNumber(string code)
    {
        List<string> stringList = new List<string>();
        stringList.Add("0");
        stringList.Add("1");
        if (stringList.Contains(code))
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    //获取服务器端AB测曝光点
    public void GetABtestCoerceAD()
    {
        StartCoroutine(GetCoerce());
    }

    IEnumerator GetCoerce()
    {
        UnityWebRequest webRequest = UnityWebRequest.Get(DataObject.ABTESTCoerceAD);
        yield return webRequest.SendWebRequest();
        // Any failure falls back to level count 5, method count 5 and the feature switched on.
        if (webRequest.isNetworkError || webRequest.isHttpError)
        {
            //可能是断网了或者服务器炸了
            Debug.Log(webRequest.error+"服务器未发送到合适的值");
            DataCtrl.Instance.CoerceABtestLevelCount = 5;
            DataCtrl.Instance.CoerceABtestMethodCount = 5;
            DataCtrl.Instance.isOpenCoerce = 1;
        }
        else
        {
            Debug.Log("服务器曝光点为：" + webRequest.downloadHandler.text);
            SplitABCoerce(webRequest.downloadHandler.text);
            
        }
    }

    /// <summary>
    /// Expects three comma-separated integers in the order level, method, switch; e.g. "8,2,1" sets
    /// level count 8, method count 2 and isOpenCoerce 1.
    /// </summary>
    void SplitABCoerce(string CoerceText)
    {
        //存储的格式为？1，2，2形式n表示数值 ：关卡，达标方式，开关
        string[] CoerceArray = CoerceText.Split(',');
        DataCtrl.Instance.CoerceABtestLevelCount = int.Parse(CoerceArray[0]);
        DataCtrl.Instance.CoerceABtestMethodCount = int.Parse(CoerceArray[1]);
        DataCtrl.Instance.isOpenCoerce = int.Parse(CoerceArray[2]);
    }

    IEnumerator GetTime()
    {
        // On error IsGotTime stays false and SplitTime is skipped, so isReady stays 0 and only
        // Update's 5-second timeout starts the load.
        UnityWebRequest webRequest = UnityWebRequest.Get(DataObject.NETURL);
        yield return webRequest.SendWebRequest();
        if (webRequest.isNetworkError || webRequest.isHttpError)
        {
            //可能是断网了
            Debug.Log(webRequest.error);
            DataCtrl.Instance.IsGotTime = false;
        }
        else
        {
            Debug.Log("服务器时间为：" + webRequest.downloadHandler.text);
            SplitTime(webRequest.downloadHandler.text);
        }
    }

    private void SplitTime(string dateTime)
    {
        if (dateTime == "" || dateTime.Trim() == "")//可能是时间为空
        {
            //修改返回状态 让弹窗继续失效
            //获取时间的时候要考虑到是否成功获取到了
            Debug.Log("服务器数据为空");
            DataCtrl.Instance.IsGotTime = false;
        }
        else
        {
            //获取 当前真实时间
            DataCtrl.Instance.TimeNow = dateTime;
            // A stored login time shorter than 2 characters counts as never set.
            if(DataCtrl.Instance.LoginTime.Length <2)
            {
                //首次登陆
                DataCtrl.Instance.LoginTime = dateTime;
            }
            // The raw server string is saved on every reply; its first ten characters must be the
            // date part, which DateNow reuses with midnight appended so gaps count whole days.
            DataCtrl.Instance.WriteUserLocalStringData(DataObject.LOGINTIME ,dateTime);
            //获取 真实的日期
            string FormatDate = dateTime.Substring(0, 10);
            //保存日期真实时间 用来看每日排查什么的
            DataCtrl.Instance.DateNow = FormatDate + " 00:00:00";//为方便判断 日期为0点 
            // On first launch the register, sign-in and last-login dates are all set to today, so
            // the day gaps below come out 0.
            if (DataCtrl.Instance.RegisterDate.Length < 2)//首次打开游戏
            {
                DataCtrl.Instance.RegisterDate = DataCtrl.Instance.DateNow;
                DataCtrl.Instance.WriteUserLocalStringData(DataObject.REGISTERDATE,DataCtrl.Instance.DateNow);

                DataCtrl.Instance.LastSignInTime = DataCtrl.Instance.DateNow;
                DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTSIGNINTIME, DataCtrl.Instance.DateNow);
                DataCtrl.Instance.LastLoginTime = DataCtrl.Instance.DateNow;
                DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTLOGINTIME, DataCtrl.Instance.DateNow);
            }
            // E.g. a last login at midnight yesterday gives Days 1 and the streak grows; three
            // days ago gives 3 and the streak resets to 1; the same day gives 0 and nothing
            // changes.
            TimeSpan TSD = Convert.ToDateTime(DataCtrl.Instance.DateNow) - Convert.ToDateTime(DataCtrl.Instance.LastLoginTime);
            int UsedDays = TSD.Days;
            if(UsedDays == 1)
            {
                //如果相差一天 则持续打开
                DataCtrl.Instance.ContinuousLoginDays++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.CONTINUOUSLOGINDAYS, DataCtrl.Instance.ContinuousLoginDays);

                DataCtrl.Instance.LastLoginTime = DataCtrl.Instance.DateNow;
                DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTLOGINTIME, DataCtrl.Instance.DateNow);
            }
            else if(UsedDays >1)
            {
                //如果相差不止一天 则中断  并替换 最后更新时间
                //中断
                DataCtrl.Instance.ContinuousLoginDays = 1;//为了避免为0的情况
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.CONTINUOUSLOGINDAYS, DataCtrl.Instance.ContinuousLoginDays);

                DataCtrl.Instance.LastLoginTime = DataCtrl.Instance.DateNow;
                DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTLOGINTIME, DataCtrl.Instance.DateNow);
            }

            TimeSpan TKDay = Convert.ToDateTime(DataCtrl.Instance.DateNow) - Convert.ToDateTime(DataCtrl.Instance.RegisterDate);
            int KD =TKDay.Days+1;//可能是首次打开 为了避免0天 所以+1
            // E.g. registered four days ago gives 4 + 1 = 5, which is stored; registered today
            // gives 1, which is not written.
            if (KD > 1)
            {
                DataCtrl.Instance.LoginDays = KD;
                PlayerPrefs.SetInt(AllKeyCtrl.All_LoginNum_Key, DataCtrl.Instance.LoginDays);
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.LOGINDAYS, DataCtrl.Instance.LoginDays);
            }
            DataCtrl.Instance.IsGotTime = true;
        }
        // The callback runs for both empty and valid replies, even when IsGotTime ended false.
        if(menuCallback != null)
        {
            menuCallback();
        }
        if(isSceneLoaded == false)//如果场景没加载则去加载
        {
            isReady++;
        }
    }
    /// <summary>
    /// Latch so scene activation is granted only once.
    /// </summary>
    bool ChangeScene;
    /// <summary>
    /// Update will not start the scene load until this is true; this class never sets it.
    /// </summary>
    public bool IsLogin;
    void Update () {
        // && binds before ||, so the load starts one second after init once a time reply has set
        // isReady to 1, or five seconds after the time request whatever its result, and only once
        // IsLogin is true.
        if (isSceneLoaded == false)
        {
            //超出5秒没获取到返回值认为网络不好
            if (Time.time - startTime > 1f && isReady == 1 || Time.time - startWWWTime > 5f)
            {
                //登录SDK 后再调用
                if (IsLogin == true)
                {
                    DataCtrl.Instance.InitGame = true;
                    isReady = 0;
                    isSceneLoaded = true;
                    // Build index 2 loads with activation held, so its progress stops at 0.9 until
                    // the check below releases it.
                    operation = SceneManager.LoadSceneAsync(2);
                    operation.allowSceneActivation = false;
                }
            }
        }

        //背景图片且加载完成
        if(isAcceptPrivacy == 1 && ChangeScene == false && isClickStartButton == true && operation != null && (int)(operation.progress*100) >= 89)
        {
            //按钮点击 且  进度默认显示89 的时候 真实为0.9 这里做判断时直接用89比例
            ChangeScene = true;
            //允许切换场景 
            operation.allowSceneActivation = true;
        }
    }

    /// <summary>
    /// Null until Update starts the load; init reads it to keep isSceneLoaded true once loading has
    /// begun.
    /// </summary>
    AsyncOperation operation;
}
