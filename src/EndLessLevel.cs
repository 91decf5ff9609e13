/*
 * Runs an endless mode with a night material. A ring of road boards and landscape tiles is kept
 * moving ahead of the player. Lib prefabs are taken from per-ID pools and placed at random gaps
 * set by the current phase of the EndLessList data loaded from JSON, with normal or super
 * batteries dropped between some of them. PreInit builds the stage, pools and UI once, and
 * GameStart then sets isGameStart so that Update recycles tiles, drains the battery by one unit
 * per expendBatteryDistance of forward travel, and tracks distance and best distance. The battery
 * level drives the bar colour, the car's spot and point light intensity and an empty warning
 * animation. GameEndUpdateUI fills the result panel once, and the claim and ad-double buttons pay
 * stones based on survival time, save the best distance and restart.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EndLessLevel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake after the data loads, so other scripts can reach this component only from
    /// that point on.
    /// </summary>
    public static EndLessLevel Instance;
    #region 关卡元素
    public GameObject EndLessUI;
    public GameObject RoadPrefab;
    public GameObject[] LandScapePrefabs;
    public Material NightLandScapeMat;
    public GameObject NormalBatteryPrefab;
    public GameObject SuperBatteryPrefab;

    /// <summary>
    /// Number of tracked road boards cycled by dynamicChangeBoard; one extra untracked board is
    /// also placed at z = 0.
    /// </summary>
    public int StartInitBoardNums = 3;
    public int StartInitLandScapeNums = 3;

    /// <summary>
    /// One and a half board lengths (boardLength + boardHalfLength). The first board is recycled
    /// once the player is this far past its z.
    /// </summary>
    private float boardLengthOneDotTwo;
    private float boardLength;
    private float boardHalfLength;
    private float lastBoardPosZ;
    /// <summary>
    /// Ring buffer of road boards. firstBoardIndex is the board furthest behind and lastBoardIndex
    /// the one furthest ahead.
    /// </summary>
    private GameObject[] boards;
    private int lastBoardIndex;
    private int firstBoardIndex;

    private GameObject endLessStage;

    private Transform player;

    /// <summary>
    /// Phase table read from Resources/EndlessList. Each data entry holds one phase's lib count,
    /// gap range, battery interval and probability, and movedistance.
    /// </summary>
    private EndLessList EndLessListData;

    private float LandScapeLength;
    private float LandScapeHalfLength;
    private float LandScapeWidth;
    /// <summary>
    /// Ring buffer of landscape tiles, indexed like boards. It stays null until ChangeLandScape
    /// runs, and Update reads it whenever the game is started.
    /// </summary>
    private GameObject[] landScapes;
    private int lastLandScapeIndex;
    private int firstLandScapeIndex;

    public Text CoinNums;
    public Text BatteryCoinNums;
    public Text BestDistance;
    public Text MoveDistance;
    public Image LightBatteryProgress;
    public Image LightBatteryBG;
    public Text EndDistanceShowText;
    public Text EndDistanceBestShowText;
    public Text EndAddCoinText;
    public Text EndAddBatteryCoinText;
    public Button EndDoubleButton;
    public Button EndGetCoinButton;

    private bool isNewDistance;
    /// <summary>
    /// Count of batteries picked up in this run, shown in BatteryCoinNums.
    /// </summary>
    public int AddStoneThisScene;
    [Header("存活时间")] public Text SurviveTimeText;
    [Header("获得道具")] public Text GetPropText;
    [Header("连续通关")] public Text LianXuPassLvText;
    [Header("总分数")] public Text AllScoreText;

    [Header(" 分数前排显示")] public Text SuperCurrentDicTextTitle;
    [Header("存活时间前排显示")] public Text SurviveTimeTextTitle;
    [Header("获得道具前排显示")] public Text GetPropTextTitle;
    [Header("连续通关前排显示")] public Text LianXuPassLvTextTitle;
    [Header("领取按钮")] public GameObject GetBtn;

    /// <summary>
    /// Seconds survived since isStartEndLessGame was set. It feeds the score and the end reward
    /// (one stone per 4 seconds, with a minimum of 5).
    /// </summary>
    public float TJtime;
    public int PropCount;
    public int AllScoreNum;

    public GameObject FirstBaord;

    public EndLessFullPower EndLessFullPower;
    private bool isStartGame = false;
    #region 灯光
    /// <summary>
    /// Full-charge intensities. UpdateBatteryVolum scales them by the charge fraction, with a floor
    /// of 10 percent.
    /// </summary>
    private float spotLightDefaultVolumn = 4f;
    private float humanPointLightDefaultVolumn = 8.6f;
    private float landscapePointLightDefaultVolumn = 0.79f;
    /// <summary>
    /// UI text and the best-distance record are refreshed only on frames whose frameCount is a
    /// multiple of this value.
    /// </summary>
    private int UpdateFrameInterval = 6;
    #endregion

    #region 开关灯动画
    private Tween openSpoint;
    private Tween openPoint;

    private Tween closeSpoint;
    private Tween closePoint;
    #endregion

    #endregion

    #region 电池参数
    /// <summary>
    /// Charge from 0 to 100. Drain clamps it at 0, pickups clamp it at 100, and relive raises it to
    /// at least 50.
    /// </summary>
    private float batteryAmount = 100;
    private float normalBatteryAddVolum = 30;
    private float batteryExpend = 1;
    /// <summary>
    /// Forward z travel per drain step. It is recomputed from the upgrade levels minus the phase's
    /// movedistance in InitBattery and on each phase change.
    /// </summary>
    private float expendBatteryDistance = 6;
    /// <summary>
    /// The single tween driving the bar fill. It is killed before a new one starts, so two tweens
    /// never fight over fillAmount.
    /// </summary>
    private Tween processTween;
    /// <summary>
    /// While true, drain steps leave batteryAmount unchanged. It is set by a super battery and
    /// cleared after fullPowerTime seconds.
    /// </summary>
    private bool batteryFullPower;
    #endregion

    private int userCoins;
    private bool isShowEndUI = false;
    
    private bool isShowADButton = false;
    private bool isClickADButton = false;
    private readonly int EndGetCoins;
    private float bestMoveDistance;
    /// <summary>
    /// Throttle flag for SaveBestDistance. It blocks new writes for 5 seconds after each write.
    /// </summary>
    private bool saveTimeLessThanFiveSec = false;

    /// <summary>
    /// HumanPoint position during play. pointLightUI sits further back on z and is used while UI is
    /// open.
    /// </summary>
    private Vector3 pointLightGame = new Vector3( 0, 8.87f, -9.48f );
    private Vector3 pointLightUI = new Vector3( 0, 8.87f, -14.5f );



    private bool isPlayingEmptyAnimation = false;

    /// <summary>
    /// Y of a landscape instance right after instantiation, before InitLandScape moves it to the
    /// scene height. GameStartResetPosY tweens the tiles back to this value.
    /// </summary>
    private float originLandScapeY;
    /// <summary>
    /// Height given to landscape tiles when they are recycled ahead of the player.
    /// </summary>
    private readonly float landScapePosY = -150;

    #region 电池

    public int StartInitBatteryNums = 8;
    private readonly float batteryPosY = 1.5f;
    /// <summary>
    /// Inactive battery objects waiting for reuse. CreateLife takes from them and grows them when
    /// empty, and RebackBattery returns objects to them.
    /// </summary>
    private Queue<GameObject> NormalBatteryList = new Queue<GameObject>();
    private Queue<GameObject> SuperBatteryList = new Queue<GameObject>();
    private GameObject EndLessBatteryPool;
    #endregion


    #region 电池颜色
    /// <summary>
    /// RGB in the 0-1 range, filled by InitBatteryColor. The offsets are the differences half minus
    /// full and empty minus half, used for linear blending.
    /// </summary>
    private Vector3 emptyColor = Vector3.zero;
    private Vector3 halfColor = Vector3.zero;
    private Vector3 fullColor = Vector3.zero;
    private Vector3 fullToHalfColorOffset = Vector3.zero;
    private Vector3 halfToEmptyColorOffset = Vector3.zero;
    #endregion

    #region 创建库

    /// <summary>
    /// Lib IDs (1-based, matching LibPrefabsID) that are left out of both the random choice and the
    /// pool prefill.
    /// </summary>
    private int[] banLibsID = new int[] { 21, 40, 49, 50, 51, 52, 55, 56, 57, 58, 59, 60, 73, 78, 79, 105, 106, 168, 169, 170,171,172,163,160,155,153,152,151,147,173,179,180,181};  //屏蔽的库Index   

    public int StartInitLibNums = 4;
    /// <summary>
    /// Gap in front of the first pre-created lib, used instead of a random gap.
    /// </summary>
    private readonly float firstLibInitDistance = 130;
    public int StartInitLibListNumPool = 2;
    /// <summary>
    /// 1-based lib IDs that may be spawned. ID n maps to UIRewads.Instance.Libs[n - 1] and
    /// LibRefListPool[n - 1].
    /// </summary>
    private List<int> LibPrefabsID;

    public int inPhase = 0; //当前阶段
    public int inPhaseLibNums;  //当前阶段要创建的库数量
    public int inPhaseCreatedLibNums;   //当前阶段已创建的库数量
    public int currentPhaseDistanceMax; //当前阶段的库之间最大距离
    public int currentPhaseDistanceMin; //当前阶段的库之间最小距离
    public int createLifeIntervalLib;   //当前阶段每经过多少个库生成一次物品
    public int preCreatedLifeLibNums;   //一次经过的库的计数
    public float currentPhaseCreateProbability; //当前阶段生成电池的概率

    private GameObject libPoolList; //库池父物体
    /// <summary>
    /// One queue per entry of UIRewads.Instance.Libs, in the same order as the libPoolN children of
    /// libPoolList. Queues for excluded IDs start empty.
    /// </summary>
    private List<Queue<GameObject>> LibRefListPool = new List<Queue<GameObject>>(); //库池
    private Queue<int> inSceneLibsIndex = new Queue<int>(); //场景中库的类  前提是堆栈是顺序的，创建一个，加入一个

    #endregion

    #region 电池充足
    /// <summary>
    /// With randType drawn from 0 to 1, values below 2/3 give a normal battery and the rest give a
    /// super battery.
    /// </summary>
    private readonly float normalBatteryCreatePro = (2f / 3f);   //生成普通电池的概率
    private float playerStartPosZ;
    /// <summary>
    /// Z at the last drain step. Update compares the current z with it to decide when to drain
    /// again.
    /// </summary>
    private float playerPrePosZ;
    #endregion

    #region 音效

    private float dirDefaultVolumn = 0f;
    #endregion

    private AsyncOperation MainScene;
    private bool isLoadScene;
    //暂停
    private bool isClick = false;

    private float playerMoveDistance;
    private float fullPowerTime = 3f;
    private bool isHideFirstBoard = false;
    private bool isGameStart = false;
    public bool isStartEndLessGame = false;

    void Awake()
    {
        // DOTween is initialised before anything else can create tweens.
        DOTween.Init();
        // LoadData must run before PreInit, since InitBattery and InitLib index
        // EndLessListData.data.
        LoadData();
        GetUserData();
        Instance = this;

    }

    #region 游戏流程

    /// <summary>
    /// 预加载时初始化
    /// </summary>
    public void PreInit()
    {
        // Guard so that pools, boards and button listeners are built only once, even if PreInit is
        // called again.
        if (!isStartGame)
        {
            isStartGame = true;
            // The stage group must exist before InitLib, which parents each placed lib to it.
            // InitBattery must come before InitLib because CreateLife takes batteries from the
            // pools. InitCreateLibData must fill LibPrefabsID before InitLib picks from it.
            initStageGroup();
            InitBoard();
            InitBattery();
            InitCreateLibData();
            InitLib();
            InitBatteryColor();
            UpdateUI();

            // Both drain tracking and distance tracking start from the player's current z, so
            // distance is measured from this point.
            player = GameObject.FindWithTag("PlayerReal").transform;
            playerPrePosZ = player.transform.position.z;
            playerStartPosZ = player.transform.position.z;
            inPhase = 0;
            // Adds the relive handler, which raises low charge back to 50 after a revive.
            UIManager._instance.ReliveEvent.AddListener(playerRelive);

            // Charge per normal pickup and super-battery duration come from the player's upgrade
            // levels.
            normalBatteryAddVolum = DataCtrl.Instance.SmallBatteryLists[DataCtrl.Instance.LVSmallBattery].power;
            fullPowerTime = DataCtrl.Instance.BigBatteryLists[DataCtrl.Instance.LVBigBattery].power;

        }



    }

    public void GameStart()
    {
        TTManager.Instance.TTEventStartPlay(UIManager._instance.LevelNum, "无尽模式", UIManager._instance.LevelNum,
            DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId);
        // Reports the start, tweens the landscape back to its original height, and enables the
        // per-frame game logic in Update.
        GameStartResetPosY();
        UIManager._instance.SetGameStartState();
        isGameStart = true;
        GameStartStopLight();
    }

    /// <summary>
    /// Stops any light fade that is still running and sets both lights straight to full charge
    /// intensity.
    /// </summary>
    private void GameStartStopLight()
    {
        //杀死开关灯
        if (openSpoint != null)
        {
            // Every running fade is killed and nulled before the intensities are set, so no open
            // or close tween overwrites them afterwards.
            openSpoint.Kill();
            openSpoint = null;
        }

        if (openPoint != null)
        {
            openPoint.Kill();
            openPoint = null;
        }

        if (closeSpoint != null)
        {
            closeSpoint.Kill();
            closeSpoint = null;
        }

        if (closePoint != null)
        {
            closePoint.Kill();
            closePoint = null;
        }

        player.GetComponent<Car>().Spot.intensity = spotLightDefaultVolumn;
        player.GetComponent<Car>().HumanPoint.intensity = humanPointLightDefaultVolumn;

    }

    public void UIOpenMovePointLight()
    {
        // Moves the point light back to the UI position. UICloseMovePointLight restores the
        // in-game position.
        player.GetComponent<Car>().HumanPoint.transform.position = pointLightUI;
    }

    public void UICloseMovePointLight()
    {
        player.GetComponent<Car>().HumanPoint.transform.position = pointLightGame;
    }

    public void LightOpen()
    {

        // The player is looked up again because the object tagged PlayerReal may have been
        // replaced.
        player = GameObject.FindWithTag("PlayerReal").transform;
        //杀死开关灯
        if (openSpoint != null)
        {
            openSpoint.Kill();
            openSpoint = null;
        }

        if (openPoint != null)
        {
            openPoint.Kill();
            openPoint = null;
        }

        if (closeSpoint != null)
        {
            closeSpoint.Kill();
            closeSpoint = null;
        }

        if (closePoint != null)
        {
            closePoint.Kill();
            closePoint = null;
        }

        // The lights start from zero and are switched on, then both fade up to their defaults over
        // 6 seconds.
        player.GetComponent<Car>().Spot.intensity = 0;
        player.GetComponent<Car>().HumanPoint.intensity = 0;

        player.GetComponent<Car>().HumanPoint.gameObject.SetActive(true);
        player.GetComponent<Car>().Spot.gameObject.SetActive(true);

        openSpoint = DOTween.To(() => 0f, x =>
        { player.GetComponent<Car>().Spot.intensity = x; }, spotLightDefaultVolumn, 6f).OnComplete(() =>
        {
        });

        openPoint = DOTween.To(() => 0f, x => { player.GetComponent<Car>().HumanPoint.intensity = x; },
                    humanPointLightDefaultVolumn, 6f);
    }

    public void LightClose()
    {
        player = GameObject.FindWithTag("PlayerReal").transform;

        //杀死开关灯
        if (openSpoint != null)
        {
            openSpoint.Kill();
            openSpoint = null;
        }

        if (openPoint != null)
        {
            openPoint.Kill();
            openPoint = null;
        }

        if (closeSpoint != null)
        {
            closeSpoint.Kill();
            closeSpoint = null;
        }

        if (closePoint != null)
        {
            closePoint.Kill();
            closePoint = null;
        }

        // The close fades start from the current intensity, so a half-finished open fade reverses
        // smoothly. After 2 seconds each light object is switched off.
        closeSpoint = DOTween.To(() => player.GetComponent<Car>().Spot.intensity, x =>
        { player.GetComponent<Car>().Spot.intensity = x; }, 0f, 2f).OnComplete(()=>
        {
            player.GetComponent<Car>().Spot.gameObject.SetActive( false);
        });

        closePoint = DOTween.To(() => player.GetComponent<Car>().HumanPoint.intensity, x => { player.GetComponent<Car>().HumanPoint.intensity = x; },
                    0f, 2f).OnComplete(() =>
                    {
                        player.GetComponent<Car>().HumanPoint.gameObject.SetActive(false);
                    });
    }

    #endregion


    #region 收集电池增加UI

    public void AddStoneUpdateStoneUI()
    {
        AddStoneThisScene += 1;
        // The per-run pickup count is shown, not the stored total.
        BatteryCoinNums.text = AddStoneThisScene.ToString();
    }
    #endregion

    #region UI更新

    private void UpdateUI()
    {
        BestDistance.text = bestMoveDistance.ToString("f0");
        MoveDistance.text = 0.ToString();
        CoinNums.text = userCoins.ToString("f0");
        BatteryCoinNums.text = DataCtrl.Instance.StonesAmount.ToString();
        BatteryCoinNums.text = "0";

        // Listeners are added here, and PreInit's guard keeps them from being added twice.
        EndDoubleButton.onClick.AddListener(DoubleClick);
        EndGetCoinButton.onClick.AddListener(GetClick);
    }

    public void ShowUI()
    {
        EndLessUI.SetActive(true);
    }

    private void DoubleClick()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio);
        isClickADButton = true;
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频",
            "黑夜模式结算金币钻石翻倍", "黑夜模式", UIManager._instance.LevelNum);
        // The reward callback pays three times GetEndBatteryCoins. With TJtime = 30 that is 7 × 3
        // = 21 stones. It then saves and posts the best distance, hides the button and restarts.
        ADManager.Instance.ShowRewardAd(() =>
        {
            UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            UtilsCtrl.Instance.AddStones((GetEndBatteryCoins() * 3));
            TTManager.Instance.TTEventGetCoins(UIManager._instance.LevelNum, "钻石翻倍",
                "黑夜模式结算激励视频", GetEndBatteryCoins() * 3, DataCtrl.Instance.StonesAmount);
            DataCtrl.Instance.BestDistance = (int)bestMoveDistance;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BESTDISTANCE, DataCtrl.Instance.BestDistance);
            ELVOFENGameManager.Instance.PostEndlessDistanceToLeaderboard(DataCtrl.Instance.BestDistance);
            EndDoubleButton.gameObject.SetActive(false);
            TTManager.Instance.DarkDouble((int)playerMoveDistance);

            UIManager._instance.BtnAgainGame();

        }, close: () =>
        {
            // On close only the playing flag is cleared and the send event is reported. No reward
            // is paid in this callback.
            TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频",
                "黑夜模式结算金币钻石翻倍", "黑夜模式", UIManager._instance.LevelNum);
            ADManager.Instance.IsPlayingAD = false;
        }, show: () =>
        {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频",
                "黑夜模式结算金币钻石翻倍", "黑夜模式", UIManager._instance.LevelNum);
            DataCtrl.Instance.AddVideoAdsAmount(ADType.DOUBLE);
            ADManager.Instance.IsPlayingAD = true;
        }, gameSlotId: ADID.SettleDouble);
    }

    private void GetClick()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio_AD);
        // Pays the base reward: 5 stones minimum, or one stone per 4 seconds survived. The best
        // distance is then saved and posted before the restart.
        UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        UtilsCtrl.Instance.AddStones(GetEndBatteryCoins());
        DataCtrl.Instance.BestDistance = (int)bestMoveDistance;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.BESTDISTANCE, DataCtrl.Instance.BestDistance);
        ELVOFENGameManager.Instance.PostEndlessDistanceToLeaderboard(DataCtrl.Instance.BestDistance);
        EndGetCoinButton.gameObject.SetActive(false);
        TTManager.Instance.TTEventGetCoins(UIManager._instance.LevelNum, "钻石",
            "黑夜模式结算", GetEndBatteryCoins(), DataCtrl.Instance.StonesAmount);
        UIManager._instance.BtnAgainGame();

    }

    public void GameEndUpdateUI()
    {
        // Runs once per instance, since nothing in this class clears isShowEndUI. Repeated
        // game-over calls do not repost or refill the panel.
        if (!isShowEndUI)
        {
            isShowEndUI = true;
            
            DataCtrl.Instance.BestDistance = (int)bestMoveDistance;
            ELVOFENGameManager.Instance.PostEndlessDistanceToLeaderboard(DataCtrl.Instance.BestDistance);
            EndDistanceShowText.text = ((int)playerMoveDistance).ToString("f0");
            EndDistanceBestShowText.text = bestMoveDistance.ToString("f0") + " M";
            EndAddBatteryCoinText.text = "X" + GetEndBatteryCoins();
            TTManager.Instance.DarkStart((int)playerMoveDistance, GetEndCoins(), GetEndBatteryCoins());
            TTManager.Instance.TTEventEndPlay(UIManager._instance.LevelNum, "黑夜模式", UIManager._instance.LevelNum,
                "失败", (int)bestMoveDistance, UtilsCtrl.Instance.RecordGameTimeEnd(), 0, "通关");
            TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum, "激励视频",
                "黑夜模式结算金币钻石翻倍", "黑夜模式", UIManager._instance.LevelNum);
            // These flags record whether the double button was shown and pressed. backToMainScene
            // uses them to choose the event it reports.
            isShowADButton = true;
            isClickADButton  = false;
        }

    }
    #endregion

    #region 其他方法

    private int GetEndCoins()
    {
        return EndGetCoins;
    }

    private int GetEndBatteryCoins()
    {
        // One stone per 4 seconds of survival with a floor of 5. For example, TJtime 10 gives 2,
        // which is raised to 5. TJtime 45 gives 11.
        if ((int)(TJtime / 4) < 5)
        {
            return 5;
        }
        return (int)(TJtime / 4);
    }
    #endregion

    #region 获取数据
    private void GetUserData()
    {
        bestMoveDistance = DataCtrl.Instance.BestDistance;
    }
    #endregion

    #region 存储数据
    private void saveUserCoinsToLocal()
    {
        PlayerPrefs.SetInt(AllKeyCtrl.User_MoneyNum_Key, userCoins);
    }

    private void SaveBestDistance()
    {
        // Writes the best distance at most once per 5 seconds. bestMoveDistance still updates
        // every time, and GetClick and DoubleClick write the final value.
        if (!saveTimeLessThanFiveSec)
        {
            saveTimeLessThanFiveSec = true;
            DataCtrl.Instance.BestDistance = (int)bestMoveDistance;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BESTDISTANCE, DataCtrl.Instance.BestDistance);
            StartCoroutine(ResetSaveTime());
        }

    }

    IEnumerator ResetSaveTime()
    {
        yield return new WaitForSeconds(5);
        saveTimeLessThanFiveSec = false;

    }
    #endregion

    #region 载入数据

    private void LoadData()
    {
        // Expects a TextAsset named EndlessList in Resources holding JSON for EndLessList.
        TextAsset txt = Resources.Load("EndlessList") as TextAsset;
        EndLessListData = JsonUtility.FromJson<EndLessList>(txt.text);
    }

    #endregion

    #region 创建组物体
    private void initStageGroup()
    {
        // Root object for placed libs, so each spawned lib is parented here while active.
        endLessStage = new GameObject("EndlessStage");
        endLessStage.transform.position = Vector3.zero;
    }
    #endregion

    #region 关卡元素
    private void InitBoard()
    {
        // Board spacing comes from the road mesh's world bounds along z. The boards are laid end
        // to end at boardLength, 2×boardLength and so on, behind the untracked board at 0.
        boardLength = RoadPrefab.GetComponent<MeshRenderer>().bounds.size.z;
        boardHalfLength = boardLength / 2;
        boardLengthOneDotTwo = boardLength + boardHalfLength;
        boards = new GameObject[StartInitBoardNums];
        var board = GameObject.Instantiate(RoadPrefab);
        board.transform.position = new Vector3(0, 0, 0);

        for (int i = 0; i < StartInitBoardNums; i++)
        {
            boards[i] = GameObject.Instantiate(RoadPrefab);
            boards[i].transform.position = new Vector3(0, 0, boardLength + i * boardLength);
        }
        firstBoardIndex = 0;
        lastBoardIndex = StartInitBoardNums - 1;

    }

    #endregion

    #region 地景
    private void InitLandScape()
    {
        // The prefab and the height below both read the stage entry at LevelNum - 1.
        var prefab = LandScapePrefabs[GameDefaultDataManager.Instance.SceneEnvData[InitData.stageData.StageList[UIManager._instance.LevelNum - 1].combination_id - 1].ID - 1];
        // Tile length and width are measured from the prefab's renderer bounds. Tiles are centred
        // at half length plus i × length, so they sit end to end from z = 0.
        LandScapeLength = prefab.GetComponent<Renderer>().bounds.size.z;
        LandScapeHalfLength = LandScapeLength / 2;
        LandScapeWidth = prefab.GetComponent<Renderer>().bounds.size.x;
        landScapes = new GameObject[StartInitLandScapeNums];
        for (int i = 0; i < StartInitLandScapeNums; i++)
        {
            landScapes[i] = GameObject.Instantiate(prefab);
            // Each tile gets the night material in place of the prefab's own material.
            landScapes[i].transform.GetComponent<Renderer>().material = NightLandScapeMat;
            originLandScapeY = landScapes[i].transform.position.y;
            landScapes[i].transform.position = new Vector3(landScapes[i].transform.position.x,
                GameDefaultDataManager.Instance.SceneEnvData[InitData.stageData.StageList[UIManager._instance.LevelNum - 1].combination_id - 1].hightNum,
                LandScapeHalfLength + i * LandScapeLength);
        }
        firstLandScapeIndex = 0;
        lastLandScapeIndex = StartInitLandScapeNums - 1;

    }

    public void GameStartResetPosY()
    {
        if (landScapes == null)
        {
            return;
        }
        for (int i = 0; i < landScapes.Length; i++)
        {
            // Tweens each tile over 1 second back to the y the prefab had before InitLandScape
            // moved it. Tiles already recycled to landScapePosY are also brought back to this
            // height.
            landScapes[i].transform.DOLocalMoveY(originLandScapeY, 1);
        }
    }

    public void DestoryLandScape()
    {
        if (landScapes != null)
        {
            for (int i = 0; i < landScapes.Length; i++)
            {
                // The tiles are destroyed and the array is nulled, so GameStartResetPosY becomes a
                // no-op until the tiles are rebuilt.
                Destroy(landScapes[i]);
            }
            landScapes = null;
        }
    }

    public void ChangeLandScape()
    {
        // Rebuilds the tiles for the current level. It must run before the game starts, since
        // Update indexes landScapes without a null check.
        if (landScapes == null)
        {
            InitLandScape();
        }
        else
        {
            DestoryLandScape();
            InitLandScape();
        }
    }
    #endregion

    #region 电池
    private void InitBattery()
    {
        EndLessBatteryPool = new GameObject("EndLessBatteryPool");
        // Prefills both battery pools with StartInitBatteryNums inactive objects each, parented
        // under one holder.
        for (int i = 0; i < StartInitBatteryNums; i++)
        {
            var battery = Instantiate(NormalBatteryPrefab);
            battery.transform.position = new Vector3(0, batteryPosY, 0);
            battery.transform.parent = EndLessBatteryPool.transform;
            battery.SetActive(false);
            NormalBatteryList.Enqueue(battery);

            var battery2 = Instantiate(SuperBatteryPrefab);
            battery2.transform.position = new Vector3(0, batteryPosY, 0);
            battery2.transform.parent = EndLessBatteryPool.transform;
            battery2.SetActive(false);
            SuperBatteryList.Enqueue(battery2);
        }
        // Drain distance is the upgrade distances minus the current phase's movedistance. Higher
        // phases with larger movedistance drain the battery over shorter travel.
        expendBatteryDistance = DataCtrl.Instance.SmallBatteryLists[DataCtrl.Instance.LVSmallBattery].distanceone + 
                                DataCtrl.Instance.BigBatteryLists[DataCtrl.Instance.LVBigBattery].distancetwo - 
                                EndLessListData.data[inPhase].movedistance;

    }
    #endregion

    #region 电池颜色
    private void InitBatteryColor()
    {
        // The offsets below equal halfColor minus fullColor and emptyColor minus halfColor. For
        // example, 255 - 62 = 193 on the red channel.
        emptyColor = new Vector3(244 / 255f, 52 / 255f, 74 / 255f);
        halfColor = new Vector3(255 / 255f, 231 / 255f, 68 / 255f);
        fullColor = new Vector3(62 / 255f, 234 / 255f, 44 / 255f);
        fullToHalfColorOffset = new Vector3(193 / 255f, -3 / 255f, 24 / 255f);
        halfToEmptyColorOffset = new Vector3(-11 / 255f, -179 / 255f, 6 / 255f);
    }
    #endregion

    #region 创建库元素

    private void InitCreateLibData()
    {
        LibPrefabsID = new List<int>();
        int i = 1;
        // IDs are 1-based, so ID 1 is Libs[0]. Every ID up to Libs.Length that is not in banLibsID
        // becomes a candidate.
        for (i = 1; i <= UIRewads.Instance.Libs.Length; i++)
        {
            if (!banLibsID.Contains(i))
            {
                LibPrefabsID.Add(i);
            }
        }
    }

    private void InitLib()
    {
        libPoolList = new GameObject("libPoolList");
        // One queue and one libPoolN holder are created for every lib, including excluded ones, so
        // a queue index and a child index both equal ID - 1.
        for (int i = 0; i < UIRewads.Instance.Libs.Length; i++)
        {
            var parentPool = new GameObject("libPool" + (i + 1));
            parentPool.transform.parent = libPoolList.transform;
            Queue<GameObject> pool = new Queue<GameObject>();
            LibRefListPool.Add(pool);
            for (int j = 0; j < StartInitLibListNumPool; j++)
            {
                if (!banLibsID.Contains(i + 1))
                {
                    var lib = Instantiate(UIRewads.Instance.Libs[i]);
                    lib.transform.parent = parentPool.transform;
                    lib.SetActive(false);
                    pool.Enqueue(lib);
                    // LibContorl is added once when the object is pooled. The objects are reused,
                    // so it is not added again.
                    lib.AddComponent<LibContorl>();

                }
            }
        }
        //预创建库
        float lastLibPosZ = 0;
        // Phase 0 values are loaded before pre-creating libs, and updatePhaseProcess advances the
        // phase after each lib.
        inPhase = 0;
        inPhaseLibNums = EndLessListData.data[inPhase].nums;
        createLifeIntervalLib = EndLessListData.data[inPhase].intercalcell;
        currentPhaseDistanceMin = EndLessListData.data[inPhase].intervallow;
        currentPhaseDistanceMax = EndLessListData.data[inPhase].intervalmax;
        currentPhaseCreateProbability = EndLessListData.data[inPhase].initprobability;
        for (int i = 0; i < StartInitLibNums; i++)
        {
            // Random.Range with int bounds excludes the upper bound, so any entry of LibPrefabsID
            // can be chosen here.
            var index = LibPrefabsID[UnityEngine.Random.Range(0, LibPrefabsID.Count)];
            inSceneLibsIndex.Enqueue(index);
            GameObject lib = null;
            // Reuses a pooled instance of this ID when one exists. Otherwise a fresh one is
            // instantiated.
            if ((LibRefListPool[index - 1].Count) > 0)
            {
                lib = LibRefListPool[index - 1].Dequeue();
            }
            else
            {
                lib = Instantiate(UIRewads.Instance.Libs[index - 1]);
            }
            float intervalDistance = 0;
            if (i == 0)
            {
                intervalDistance = firstLibInitDistance;
            }
            else
            {
                // Int range, so the gap runs from intervallow up to intervalmax - 1.
                intervalDistance = UnityEngine.Random.Range(EndLessListData.data[inPhase].intervallow, EndLessListData.data[inPhase].intervalmax);
            }
            // Each lib starts after the previous lib's z plus its measured length plus the gap.
            // For example, a first lib at 0 + 0 + 130 = 130 with length 40, followed by a gap of
            // 20, puts the next lib at 190.
            var posZ = lastLibPosZ + lastLibLength + intervalDistance;
            lib.transform.position = new Vector3(0, 0, posZ);
            lib.SetActive(true);
            lastLibPosZ = lib.transform.position.z;
            lib.transform.parent = endLessStage.transform;

            UpdateColor(lib);
            // Here the battery zone starts at this lib's z plus the previous lib's length.
            // lastLibLength is updated only on the next line.
            CreateLife(lastLibPosZ, lastLibLength, EndLessListData.data[inPhase].intervallow);
            lastLibLength = getLibLength(lib);
            // The member fields carry the last placement over to dynamicCreateLib.
            this.lastLibPosZ = lastLibPosZ;
            updatePhaseProcess();
        }
        Debug.Log(inSceneLibsIndex);
    }

    /// <summary>
    /// 经过一个地景之前判断是否生成电池
    /// </summary>
    private void CreateLife(float posz, float libLength, float distance)
    {
        // Counts placed libs. A battery roll happens only after the count exceeds
        // createLifeIntervalLib. With intercalcell 2, the roll happens on every third lib.
        preCreatedLifeLibNums += 1;
        if (preCreatedLifeLibNums > createLifeIntervalLib)
        {
            var rand = UnityEngine.Random.Range(0f, 1f);
            // The counter resets after every roll, whether or not a battery is spawned.
            if (rand <= currentPhaseCreateProbability)
            {
                //生成
                var addLength = UnityEngine.Random.Range(0, distance);
                var itemPosZ = posz + libLength + addLength;

                var randType = UnityEngine.Random.Range(0f, 1f);
                if (randType < normalBatteryCreatePro)
                {
                    //普通电池
                    if (NormalBatteryList.Count < 1)
                    {
                        //增加
                        var battery2 = Instantiate(NormalBatteryPrefab);
                        battery2.transform.position = new Vector3(0, batteryPosY, 0);
                        battery2.transform.parent = EndLessBatteryPool.transform;
                        battery2.SetActive(false);
                        NormalBatteryList.Enqueue(battery2);
                    }
                    var battery = NormalBatteryList.Dequeue();
                    battery.SetActive(true);
                    // Int Random.Range gives x from -7 to 6.
                    battery.transform.position = new Vector3(UnityEngine.Random.Range(-7, 7), batteryPosY, itemPosZ);
                }
                else
                {
                    //超级电池
                    if (SuperBatteryList.Count < 1)
                    {
                        var battery = Instantiate(SuperBatteryPrefab);
                        battery.transform.position = new Vector3(0, batteryPosY, 0);
                        battery.transform.parent = EndLessBatteryPool.transform;
                        battery.SetActive(false);
                        SuperBatteryList.Enqueue(battery);
                    }
                    var battery2 = SuperBatteryList.Dequeue();
                    battery2.SetActive(true);
                    battery2.transform.position = new Vector3(UnityEngine.Random.Range(-7, 7), batteryPosY, itemPosZ);
                }

            }
            preCreatedLifeLibNums = 0;
        }

    }

    /// <summary>
    /// 回收电池
    /// </summary>
    /// <param name="battery"></param>
    /// <param name="batteryType"></param>
    public void RebackBattery(GameObject battery, BatteryType batteryType)
    {
        // The battery is deactivated before it is queued, so pooled batteries are always inactive.
        // Pickups are expected to pass their correct type.
        battery.SetActive(false);
        switch (batteryType)
        {
            case BatteryType.Normal:
                NormalBatteryList.Enqueue(battery);
                break;
            case BatteryType.Super:
                SuperBatteryList.Enqueue(battery);
                break;
        }
    }


    /// <summary>
    /// 回收库
    /// </summary>
    /// <param name="lib"></param>
    public void RebackLib(GameObject lib)
    {
        Debug.Log("回收库");
        // IDs are dequeued in creation order, so libs must be returned in the same order they were
        // placed. Otherwise the wrong pool receives the object.
        var index = inSceneLibsIndex.Dequeue();
        // Child index ID - 1 of libPoolList is the libPoolN holder created for that ID in InitLib.
        lib.transform.parent = libPoolList.transform.GetChild(index - 1).transform;
        LibRefListPool[index - 1].Enqueue(lib);
    }

    /// <summary>
    /// 更新阶段情况
    /// </summary>
    private void updatePhaseProcess()
    {
        inPhaseCreatedLibNums++;
        // After inPhaseLibNums libs, the phase advances and its gap, battery interval, probability
        // and drain distance are loaded.
        if (inPhaseCreatedLibNums >= inPhaseLibNums)
        {
            if ((inPhase + 1) > (EndLessListData.data.Length - 1))
            {
                // On wrap only inPhase goes back to 0. The cached phase fields keep the last
                // phase's values, while lookups of EndLessListData.data[inPhase] read phase 0.
                inPhase = 0;
                //重新循环
            }
            else
            {
                inPhase = inPhase + 1;
                inPhaseLibNums = EndLessListData.data[inPhase].nums;
                createLifeIntervalLib = EndLessListData.data[inPhase].intercalcell;
                currentPhaseDistanceMin = EndLessListData.data[inPhase].intervallow;
                currentPhaseDistanceMax = EndLessListData.data[inPhase].intervalmax;
                currentPhaseCreateProbability = EndLessListData.data[inPhase].initprobability;
                // The drain distance uses the player's current upgrade levels, as InitBattery does.
                expendBatteryDistance = DataCtrl.Instance.SmallBatteryLists[DataCtrl.Instance.LVSmallBattery].distanceone +
                         DataCtrl.Instance.BigBatteryLists[DataCtrl.Instance.LVBigBattery].distancetwo -
                         EndLessListData.data[inPhase].movedistance;
            }
            // The lib counter restarts for the new phase.
            inPhaseCreatedLibNums = 0;
        }
    }

    #endregion

    #region 场景相关

    void Start()
    {

    }

    /// <summary>
    /// 提前加载场景
    /// </summary>
    public void EndLoadScene()
    {
        if (!isLoadScene)
        {
            isLoadScene = true;
            // isLoadScene makes sure the main scene preload is requested only once.
            UtilsCtrl.Instance.PreLoadScene(SceneID.Main);

        }
    }

    /// <summary>
    /// 退出回到主场景
    /// </summary>
    private void backToMainScene()
    {
        // The reported event differs depending on whether the double button was both shown and
        // pressed.
        if (isShowADButton && isClickADButton)
        {
            TTManager.Instance.TTEventADShow("黑夜模式结算金币钻石翻倍", "拉起广告");
        }
        else
        {
            TTManager.Instance.TTEventADShow("黑夜模式结算金币钻石翻倍", "普通领取");
        }
        isShowADButton = false;
        UtilsCtrl.Instance.ChangeScene(SceneID.Main);
    }

    /// <summary>
    /// 游戏暂停
    /// </summary>
    private void GamePause()
    {
        // Toggles between a frozen time scale and normal time on each call.
        if (isClick == false)
        {
            Time.timeScale = 0;
            isClick = true;
        }
        else
        {
            Time.timeScale = 1;
            isClick = false;
        }
    }
    #endregion

    #region 观看视频复活后的UI

    #region 观看视频复活后的相关操作
    private void playerRelive()
    {

        TTManager.Instance.TTEventRevive(UIManager._instance.LevelNum, "黑夜模式",
    UIManager._instance.LevelNum, "观看激励视频复活");
        TTManager.Instance.DarkRevive((int)playerMoveDistance);

        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        player = GameObject.FindGameObjectWithTag("PlayerReal").transform;
        // A revive guarantees at least half charge. For example, 12 becomes 50, while 70 stays 70.
        if (batteryAmount < 50)
        {
            batteryAmount = 50;
        }
    }
    #endregion

    public IEnumerator ShowBtnGet()
    {
        // Waits 1.3 seconds of scaled time before showing the claim button.
        yield return new WaitForSeconds(1.3f);
        GetBtn.gameObject.SetActive(true);
    }

    #endregion

    // Update is called once per frame
    void Update()
    {
        // The score panel updates whenever isStartEndLessGame is true, even before isGameStart.
        if (isStartEndLessGame)
        {
            TJtime += Time.deltaTime;
            // Score is (distance + seconds + pickups) × 1.2^ContinuousPassLV, truncated. For
            // example, 100 + 50 + 3 = 153 with 2 passes gives 153 × 1.44 = 220.
            AllScoreNum = (int)(((int)playerMoveDistance + (int)TJtime + PropCount) * Mathf.Pow(1.2f, DataCtrl.Instance.ContinuousPassLV));
            SuperCurrentDicTextTitle.text = "前进<color=yellow>" + (int)playerMoveDistance + "</color>米";
            SurviveTimeText.text = "+" + (int)TJtime;
            SurviveTimeTextTitle.text = "存活<color=yellow>" + (int)TJtime + "</color>秒";
            GetPropTextTitle.text = "获得<color=yellow>" + PropCount + "</color>个电池";
            GetPropText.text = "+" + PropCount;
            LianXuPassLvText.text = "×" + Mathf.Pow(1.2f, DataCtrl.Instance.ContinuousPassLV).ToString("f2");
            LianXuPassLvTextTitle.text = "连续通关<color=yellow>" + DataCtrl.Instance.ContinuousPassLV + "</color>关";
            AllScoreText.text = AllScoreNum.ToString();
        }


        // The tile, drain and distance logic below runs only after GameStart.
        if (!isGameStart)
        {
            return;
        }

        if (!UIManager._instance.isGameOver)
        {
            // Recycles at most one board and one tile per frame, so a very fast jump is caught up
            // over several frames.
            if ((boards[firstBoardIndex].transform.position.z + boardLengthOneDotTwo) < player.transform.position.z)
            {
                dynamicChangeBoard();
            }

            if ((landScapes[firstLandScapeIndex].transform.position.z + LandScapeHalfLength) < player.transform.position.z)
            {
                dynamicChangelandScape();

            }

            //设置电池减少量
            if ((player.position.z - playerPrePosZ) > expendBatteryDistance)
            {
                playerPrePosZ = player.position.z;
                if (!batteryFullPower)
                {
                    batteryAmount -= batteryExpend;
                    
                    if (batteryAmount < 0)
                    {
                        batteryAmount = 0;

                    }
                }
                UpdateBatteryVolum();
            }

            var distance = player.position.z - playerStartPosZ;
            playerMoveDistance = distance;
            if (bestMoveDistance < distance)
            {
                // A new best is recorded only on frames that are multiples of UpdateFrameInterval.
                // In between, bestMoveDistance can briefly trail the real distance.
                if (Time.frameCount % UpdateFrameInterval == 0)
                {
                    BestDistance.text = distance.ToString("f0");
                    bestMoveDistance = distance;
                    SaveBestDistance();
                    isNewDistance = true;
                }
            }

            if (Time.frameCount % UpdateFrameInterval == 0)
            {
                MoveDistance.text = distance.ToString("f0");
            }

            // The first board is hidden once, after the player passes z = 300.
            if (!isHideFirstBoard && player.transform.position.z > 300)
            {
                isHideFirstBoard = true;
                FirstBaord.SetActive(false);
            }

        }

        // After game over, the player is found again if the previous object was destroyed and a
        // new PlayerReal exists.
        if (UIManager._instance.isGameOver && player == null && GameObject.FindGameObjectWithTag("PlayerReal"))
        {
            player = GameObject.FindGameObjectWithTag("PlayerReal").transform;
        }

    }

    private void UpdateBatteryVolum()
    {
        // Nothing happens when the bar already shows the current charge, so no tween is restarted.
        if ( LightBatteryProgress.fillAmount * 100 == batteryAmount)
        {
            return;
        }
        var v = 0.35f;
        var toAmount = batteryAmount / 100;
        float uiAmount = LightBatteryProgress.fillAmount;
        processTween.Kill();
        // Tweens the fill from its current value to the charge fraction over 0.35 seconds. The
        // colour is recomputed on each tween update.
        processTween = DOTween.To(() => uiAmount, x =>
        {
            LightBatteryProgress.fillAmount = x;
        }, toAmount, v).OnUpdate(() =>
        {
            //特效
            var amount = LightBatteryProgress.fillAmount;
            // The branch is chosen by the target charge, while the blend uses the animating fill
            // amount.
            if (batteryAmount > 50f)
            {
                stopbatteryEmptyAnimation();
                //黄到绿
                if (batteryAmount == 100)
                {
                    LightBatteryProgress.color = new Color(fullColor.x, fullColor.y, fullColor.z);
                }
                else
                {
                    // The blend goes from full colour at fill 1 to half colour at fill 0.5. For
                    // example, fill 0.75 gives process 0.5, the midpoint between green and yellow.
                    var process = ( 1 - amount) / 0.5f;
                    LightBatteryProgress.color = new Color(fullColor.x + fullToHalfColorOffset.x * process,
                        fullColor.y + fullToHalfColorOffset.y * process,
                        fullColor.z + fullToHalfColorOffset.z * process);
                }

            }
            else if (batteryAmount == 50f)
            {
                LightBatteryProgress.color = new Color( halfColor.x, halfColor.y, halfColor.z);
                stopbatteryEmptyAnimation();
            }
            else if (batteryAmount < 50f)
            {
                if (batteryAmount <= 0)
                {
                    batteryEmptyAnimation();
                }
                else
                {
                    //红到黄
                    var process = (0.5f - amount) / 0.5f;
                    LightBatteryProgress.color = new Color(halfColor.x + halfToEmptyColorOffset.x * process,
                        halfColor.y + halfToEmptyColorOffset.y * process,
                        halfColor.z + halfToEmptyColorOffset.z * process);
                    stopbatteryEmptyAnimation();
                }

            }


        });
        //灯光改变代码
        
        player.GetComponent<Car>().Spot.intensity = toAmount < 0.1f? spotLightDefaultVolumn * 0.1f:spotLightDefaultVolumn * toAmount;
        // Light intensity follows the charge fraction with a 10 percent floor. For example, at 0.6
        // the spot is 4 × 0.6 = 2.4, and at 0.05 it is 4 × 0.1 = 0.4.
        player.GetComponent<Car>().HumanPoint.intensity = toAmount < 0.1f? humanPointLightDefaultVolumn * 0.1f:humanPointLightDefaultVolumn * toAmount;

    }

    private void batteryEmptyAnimation()
    {
        // Only an empty battery triggers the warning, and isPlayingEmptyAnimation keeps the
        // trigger from firing again on every tween update.
        if (batteryAmount > 0)
        {
            return;
        }
        if (!isPlayingEmptyAnimation)
        {
            isPlayingEmptyAnimation = true;
            LightBatteryBG.transform.GetComponent<Animator>().SetTrigger("Empty");
        }
    }

    private void stopbatteryEmptyAnimation()
    {

        // Resets the animator and the background colour only if the warning was playing, so
        // repeated calls are cheap.
        if (isPlayingEmptyAnimation)
        {
            isPlayingEmptyAnimation = false;
            LightBatteryBG.transform.GetComponent<Animator>().SetTrigger("Default");
            LightBatteryBG.color = new Color(1, 1, 1);
        }
    }

    private void EmptyAnimationToRed()
    {
        Debug.LogWarning("EmptyAnimationToRed");
        var currentColor = LightBatteryBG.color;
        // Fades the background to red over 0.5 seconds. EmptyAnimationToWhite follows while the
        // warning flag stays set; otherwise the colour snaps back to white.
        DOTween.To(() => currentColor, x =>
        {
            LightBatteryBG.color = x;
        }, new Color(1, 60/255f, 60/255f), 0.5f).OnComplete(() =>
        {
            if (isPlayingEmptyAnimation)
            {
                EmptyAnimationToWhite();
            }
            else
            {
                LightBatteryBG.color = new Color(1, 1, 1);
            }
        });
    }
    private void EmptyAnimationToWhite()
    {
        Debug.LogWarning("EmptyAnimationToWhite");
        var currentColor = LightBatteryBG.color;
        // The counterpart of EmptyAnimationToRed. The two alternate every 0.5 seconds until
        // isPlayingEmptyAnimation is cleared.
        DOTween.To(() => currentColor, x =>
        {
            LightBatteryBG.color = x;
        }, new Color(1, 1, 1), 0.5f).OnComplete(() =>
        {
            if (isPlayingEmptyAnimation)
            {
                EmptyAnimationToRed();
            }
            else
            {
                LightBatteryBG.color = new Color(1, 1, 1);
            }
        });
    }

    public void AddNormalBatteryVolum()
    {
        //增加电量
        stopbatteryEmptyAnimation();
        // The charge is clamped to 100. For example, 85 + 30 gives 100. The bar and the point
        // light catch up at the next drain step in Update.
        batteryAmount += normalBatteryAddVolum;
        player.GetComponent<Car>().Spot.intensity = spotLightDefaultVolumn;
        if (batteryAmount > 100)
        {
            batteryAmount = 100;
        }
    }

    public void AddSuperBatteryVolum()
    {
        // A super battery always fills to 100 and suspends drain until stopFullPower runs after
        // fullPowerTime seconds.
        batteryFullPower = true;
        stopbatteryEmptyAnimation();
        batteryAmount += 100;
        player.GetComponent<Car>().Spot.intensity = spotLightDefaultVolumn;
        if (batteryAmount > 100)
        {
            batteryAmount = 100;
        }
        playFullPowerUIAnimation();
    }

    IEnumerator stopFullPower()
    {
        // Waits fullPowerTime seconds of scaled time, then clears the full power state and its UI
        // animation together.
        yield return new WaitForSeconds(fullPowerTime);
        stopFullPowerUIAnimation();

    }

    private void playFullPowerUIAnimation()
    {
        EndLessFullPower.ShowFullPowerAnimation = true;
        StartCoroutine(stopFullPower());
    }

    private void stopFullPowerUIAnimation()
    {
        EndLessFullPower.ShowFullPowerAnimation = false;
        batteryFullPower = false;
    }



    #region  动态创建库

    private bool lockChangeBoardPos = false;
    private bool lockChangeLandScapePos = false;

    public float dynamicCreateLibDistance;
    private float lastLibPosZ;
    private float lastLibLength;
    private void dynamicChangeBoard()
    {
        if (lockChangeBoardPos == false)
        {
            lockChangeBoardPos = true;
            var firstBoard = boards[firstBoardIndex].transform;
            var lastBoard = boards[lastBoardIndex].transform;
            // IndexOf returns the positions of the first and last boards, which equal
            // firstBoardIndex and lastBoardIndex while all boards are distinct.
            int firstIndex = boards.ToList().IndexOf(firstBoard.gameObject);
            int lastIndex = boards.ToList().IndexOf(lastBoard.gameObject);
            // The first index advances and wraps to 0 past the end. With 3 boards, first 0 and
            // last 2, board 0 moves ahead of board 2, after which first is 1 and last is 0.
            int newFirstIndex = firstIndex + 1 > (boards.Length - 1) ? 0 : firstBoardIndex + 1;
            // The recycled board is placed one board length beyond the current last board, keeping
            // the road continuous.
            firstBoard.position = new Vector3(0, 0, lastBoard.position.z + boardLength);
            firstBoardIndex = newFirstIndex;
            lastBoardIndex = firstIndex;
            lockChangeBoardPos = false;
        }

    }

    private void dynamicChangelandScape()
    {
        if (lockChangeLandScapePos == false)
        {
            lockChangeLandScapePos = true;
            var firstLandScape = landScapes[firstLandScapeIndex].transform;
            var lastLandScape = landScapes[lastLandScapeIndex].transform;
            int firstIndex = landScapes.ToList().IndexOf(firstLandScape.gameObject);
            int lastIndex = landScapes.ToList().IndexOf(lastLandScape.gameObject);
            int newFirstIndex = firstIndex + 1 > (landScapes.Length - 1) ? 0 : firstLandScapeIndex + 1;
            // The recycled tile is placed at landScapePosY height and x = 0, one tile length
            // beyond the last tile.
            firstLandScape.position = new Vector3(0, landScapePosY, lastLandScape.position.z + LandScapeLength);
            firstLandScapeIndex = newFirstIndex;
            lastLandScapeIndex = firstIndex;
            lockChangeLandScapePos = false;
        }

    }

    #endregion

    private float getLibLength(GameObject lib)
    {
        List<GameObject> childsL = new List<GameObject>();
        GameObject[] childs = null;
        // Only direct children are measured, using their pivot positions rather than their bounds.
        for (int i = 0; i < lib.transform.childCount; i++)
        {
            childsL.Add(lib.transform.GetChild(i).gameObject);
            childs = childsL.ToArray();
        }

        Vector3 minPos = Vector3.zero;
        Vector3 maxPos = Vector3.zero;
        if (childs != null)
        {
            //获取最右边的邻居
            childs = childs.OrderByDescending(child => child.transform.position.x).ToArray();
            minPos.x = childs[childs.Length - 1].transform.position.x;
            maxPos.x = childs[0].transform.position.x;
            //获取最前边的邻居
            childs = childs.OrderByDescending(child => child.transform.position.z).ToArray();
            minPos.z = childs[childs.Length - 1].transform.position.z;
            maxPos.z = childs[0].transform.position.z;
        }

        // Length is the z spread of child pivots. For example, children at z 10, 25 and 60 give
        // 50. A lib with no children measures 0.
        return maxPos.z - minPos.z;
    }

    /// <summary>
    /// 根据条件，动态生成
    /// </summary>
    public void dynamicCreateLib()
    {
        Debug.Log("动态随机库");
        // Picks a lib ID and records it in inSceneLibsIndex, in step with the order RebackLib
        // expects.
        var index = LibPrefabsID[UnityEngine.Random.Range(1, LibPrefabsID.Count)];
        inSceneLibsIndex.Enqueue(index); //添加进场景

        GameObject lib = null;
        if ((LibRefListPool[index - 1].Count) > 0)
        {
            lib = LibRefListPool[index - 1].Dequeue();
        }
        else
        {
            lib = Instantiate(UIRewads.Instance.Libs[index - 1]);
            lib.AddComponent<LibContorl>();
        }
        var intervalDistance = UnityEngine.Random.Range(EndLessListData.data[inPhase].intervallow, EndLessListData.data[inPhase].intervalmax);
        // The gap is applied after the previous lib's end, the same way as in InitLib.
        var posZ = lastLibPosZ + lastLibLength + intervalDistance;

        // The length is measured before the lib is moved. Only relative child positions matter, so
        // the move does not change the result.
        lastLibLength = getLibLength(lib);
        lib.transform.position = new Vector3(0, 0, posZ);
        lib.SetActive(true);
        lib.transform.parent = endLessStage.transform;

        UpdateColor(lib);
        // Here the battery zone starts at the previous lib's z plus the new lib's length, because
        // lastLibPosZ is updated only afterwards.
        CreateLife(lastLibPosZ, lastLibLength, EndLessListData.data[inPhase].intervallow);
        lastLibPosZ = lib.transform.position.z;
        updatePhaseProcess();
    }


    /// <summary>
    /// 随机更换颜色
    /// </summary>
    /// <param name="lib"></param>
    private void UpdateColor(GameObject lib)
    {
        // Int range, so rand is 1 or 2 with equal chance.
        var rand = UnityEngine.Random.Range(1, 3);

        // Both materials are loaded from Resources on every call.
        var mat1 = Resources.Load("Materials/Night/1") as Material;
        var mat2 = Resources.Load("Materials/Night/2") as Material;
        if (rand == 1)
        {
            for (int i = 0; i < lib.transform.childCount; i++)
            {
                if (lib.transform.GetChild(i).transform.tag == "Enemy")
                {
                    lib.transform.GetChild(i).transform.GetComponent<Renderer>().material = mat1;
                }
            }
        }
        else if (rand == 2)
        {
            for (int i = 0; i < lib.transform.childCount; i++)
            {
                if (lib.transform.GetChild(i).transform.tag == "Enemy")
                {
                    lib.transform.GetChild(i).transform.GetComponent<Renderer>().material = mat2;
                    // Variant 2 turns each Enemy child into a CubeBarrier with 10 HP. Retagging it
                    // means a pooled lib no longer matches Enemy on later reuse, so it is not
                    // recoloured or given a second component.
                    lib.transform.GetChild(i).gameObject.AddComponent<CubeBarrier>();
                    lib.transform.GetChild(i).transform.GetComponent<CubeBarrier>().HP = 10;
                    lib.transform.GetChild(i).transform.GetComponent<CubeBarrier>().HPBarrier_Color = mat2;
                    lib.transform.GetChild(i).tag = "CubeBarrier";
                }
            }
        }
    }

    public void HideFristBoard()
    {
        // Hides the first board on demand. Update also hides it once the player passes z = 300.
        FirstBaord.SetActive(false);
    }
}
