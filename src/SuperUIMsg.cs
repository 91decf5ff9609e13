/*
 * Runs the super game mode: it lays out a looping road and backdrop, spawns obstacle libraries and
 * pickup props ahead of the player, tallies a run score, and pays out stones at the end. Start
 * builds the weighted library ID list and a root object for props. GameStart then places the first
 * libraries and the road boards. Each frame, Update raises the score display and moves the board
 * and backdrop segment just passed to the front of the line. The payout buttons add the reward,
 * save it and load scene 2. Library spacing and prop odds come from a list of phases that advances
 * as libraries are placed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SuperUIMsg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the live instance; a later Awake in another
    /// instance replaces it.
    /// </summary>
    public static SuperUIMsg _instance;

    [Header("配置前进所加的分数")]
    public int ForWardNum;
    [Header("配置掉落障碍物所加的分数")]
    public int BarrierNum;
    [Header("配置道具所加的分数")]
    public int PropNum;

    #region 变量定义
    public GameObject SuperUIManager;
    public GameObject[] landScapes;
    public GameObject[] LandScapePrefabs;
    public int StartInitBoardNums = 7;
    public int StartInitLandScapeNums = 2;
    public int StartInitLibNums = 4;
    #endregion 变量定义

    #region 人物道路
    /// <summary>
    /// One pool queue per library type, declared for pooling libraries.
    /// </summary>
    private List<Queue<GameObject>> LibRefListPool = new List<Queue<GameObject>>();
    /// <summary>
    /// Every library spawn enqueues the weighted index it drew from LibPrefabsID, in spawn order.
    /// </summary>
    private Queue<int> inSceneLibsIndex = new Queue<int>();
    /// <summary>
    /// lastLandScapeIndex and firstLandScapeIndex point into landScapes at the backdrop segment
    /// furthest ahead and the one furthest behind; the recycle step swaps these roles.
    /// </summary>
    private int lastLandScapeIndex;
    private int firstLandScapeIndex;
    private float LandScapeLength;
    private float LandScapeHalfLength;
    private float LandScapeWidth;
    private GameObject SuperLessStage;
    /// <summary>
    /// Ring of road segments recycled in front of the player; firstBoardIndex and lastBoardIndex
    /// point at its rear and front.
    /// </summary>
    private GameObject[] boards;
    private int lastBoardIndex;
    private int firstBoardIndex;
    /// <summary>
    /// Holds 1.5 times boardLength: the rear board is moved only once the player is this far past
    /// its position.
    /// </summary>
    private float boardLengthOneDotTwo;
    private float boardLength;
    private float boardHalfLength;
    private float lastBoardPosZ;
    public GameObject FirestBroad;
    public GameObject Bumo_road;
    #endregion 人物道路

    #region 超级动态创建Lib
    private float libHalfLength;
    private float expendBatteryDistance = 6f;
    private int[] banLibsID = new int[] { 163, 160, 155, 153, 152, 151, 147, 168, 169, 170, 171, 172, 173 };
    public float RoadValue = 258;
    //记录场景中库的总长度
    private float CurrentLevelAllLibPrefabLength = 0f;
    //动态扩展库集合
    public int StartInitLibListNumPool = 2;
    /// <summary>
    /// Index into InitData.suprescdata.SuperPropList that sets the current spacing range, prop
    /// distance and prop odds.
    /// </summary>
    public int inPhase;
    /// <summary>
    /// Number of libraries the current phase lasts; inPhaseCreatedLibNums counts toward it in
    /// updatePhaseProcess.
    /// </summary>
    public int inPhaseLibNums;
    public int inPhaseCreatedLibNums;
    public int currentPhaseDistanceMax;
    public int currentPhaseDistanceMin;
    public int createLifeIntervalLib;
    public int preCreatedLifeLibNums;
    /// <summary>
    /// Gap in front of the very first library in InitLib, so the run starts with open road.
    /// </summary>
    private readonly float firstLibInitDistance = 130f;
    #endregion 超级动态创建Lib
    #region 超级模式道具
    public GameObject[] AllSpecialObj;
    public GameObject[] AllSpcialImg;
    public int Score;
    #endregion 超级模式道具
    public GameObject landScapePrefab;
    public GameObject GameOver5;
    private bool isShowADButton;
    private bool isClickADButton;
    public Text DoubleGetText;
    public Text GetText;
    public Button BtnDoubleGet;
    public Button BtnGet;
    #region 超级模式获得金钱
    public Text MaxScoertext;
    public Text CurrntScoretext;
    public float CurrentScore = 0;
    public float MaxScore;
    public Text GameOverMoneyText;

    [Header("历史高分")]
    public Text SuperMaxDicText;

    [Header("分数前排显示")]
    public Text SuperCurrentDicText;

    [Header("存活时间")]
    public Text SurviveTimeText;

    [Header("获得道具")]
    public Text GetPropText;
    [Header("连续通关")]
    public Text LianXuPassLvText;
    [Header("总分数")]
    public Text AllScoreText;
    [Header("历史分数")]
    public Text LastBastScore;
    #endregion 超级模式获得金钱

    [Header(" 分数前排显示")]
    public Text SuperCurrentDicTextTitle;
    [Header("存活时间前排显示")]
    public Text SurviveTimeTextTitle;
    [Header("获得道具前排显示")]
    public Text GetPropTextTitle;
    [Header("连续通关前排显示")]
    public Text LianXuPassLvTextTitle;

    public int PropCount;
    public int AllScoreNum;
    #region 超级模式道具
    public Sprite[] PropNameImg;
    public Sprite[] EnglishPropNameImg;
    public Sprite[] PropBG;
    public GameObject SpecialUIHintParent;
    public GameObject PropHintPrefabs;
    #endregion 超级模式道具
    #region 超级模式金币
    [Header("领取按钮")]
    public GameObject GetBtn;
    /// <summary>
    /// Seconds survived in super mode; it feeds both the score formula in Update and the coin
    /// payout in GetSuperBatteryCoins.
    /// </summary>
    public float TJtime;
    #endregion 超级模式金币

    #region
    /// <summary>
    /// These three position and scale pairs keep the placement and original scale of the first
    /// three backdrop instances, before InitLandScape lowers and rescales them.
    /// </summary>
    public Vector3 NoUpLandScapes1;
    public Vector3 NoUpLandScapesScale1;

    public Vector3 NoUpLandScapes2;
    public Vector3 NoUpLandScapesScale2;

    public Vector3 NoUpLandScapes3;
    public Vector3 NoUpLandScapesScale3;
    #endregion

    private bool lockChangeBoardPos;
    private bool lockChangeLandScapePos;
    /// <summary>
    /// lastLibPosZ and lastLibLength hold the z position and z extent of the newest library; the
    /// next library is placed after them.
    /// </summary>
    public float dynamicCreateLibDistance;
    private float lastLibPosZ;
    private float lastLibLength;


    private Transform player;
    private bool isStartGame;
    public int ReadLevelNum;
    public GameObject BtnStartEffect;
    private bool isGameStart;
    public bool isStartSuperGame;
    private bool isNewScore;
    private void Awake()
    {
        // Each of the five prop images needs a Text on its third child (index 2), which gets the
        // localized name of its prop.
        _instance = this;
        AllSpcialImg[0].transform.GetChild(2).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.sprinttext;
        AllSpcialImg[1].transform.GetChild(2).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.bullettext;
        AllSpcialImg[2].transform.GetChild(2).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.shrinktext;
        AllSpcialImg[3].transform.GetChild(2).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.invincibletext;
        AllSpcialImg[4].transform.GetChild(2).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.firebombtext;
        GetText.text = DataCtrl.Instance.LocalizationData.collect;
        DoubleGetText.text = DataCtrl.Instance.LocalizationData.collect;
    }

    private void Start()
    {
        // LibPrefabsID must be built here before GameStart calls InitLib, and SuperLessStage must
        // exist before props are parented to it.
        BtnDoubleGet.onClick.AddListener(DoubleGetMoney);
        BtnGet.onClick.AddListener(GetMoney);
        InitCreateLibData();
        initStageGroup();
    }

    /// <summary>
    /// Pays the boosted reward only through the ad: the first callback passed to ShowRewardAd runs
    /// DoubleMoneyLV. The other two callbacks send tracking events, and one of them clears
    /// IsPlayingAD while the other sets it.
    /// </summary>
    public void DoubleGetMoney()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio);
        isClickADButton = true;
        //TTSDK上报5 点击激励视频量
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "超级模式金币翻倍", "超级模式", UIManager._instance.LevelNum);
        ADManager.Instance.ShowRewardAd(() =>
        {
            DoubleMoneyLV();
        }, null,
         () =>
         {
             TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "超级模式金币翻倍", "超级模式", UIManager._instance.LevelNum);
             ADManager.Instance.IsPlayingAD = false;
         }, null, () =>
         {
             TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "超级模式金币翻倍", "超级模式", UIManager._instance.LevelNum);
             ADManager.Instance.IsPlayingAD = true;


         }, null, 0, null, null, ADID.SettleDouble);
    }

    /// <summary>
    /// Reports a collect event chosen by the two ad flags and the current mode. Then it adds three
    /// times the base payout to StonesAmount, saves the stones and coin totals, and loads scene 2.
    /// Example: TJtime 40 gives a base of 10, so 30 stones are added.
    /// </summary>
    public void DoubleMoneyLV()
    {
        if (isShowADButton && isClickADButton)
        {
            if (DataCtrl.Instance.CurrentMode == 0)
            {
                TTManager.Instance.TTEventADShow("普通模式结算金币双倍", "拉起广告");
            }
        }
        else
        {
            switch (DataCtrl.Instance.CurrentMode)
            {
                case 0:
                    TTManager.Instance.TTEventADShow("普通模式结算金币双倍", "普通领取");
                    break;
                case 1:
                    TTManager.Instance.TTEventADShow("黑夜模式结算金币双倍", "普通领取");
                    break;
                case 2:
                    TTManager.Instance.TTEventADShow("超级模式结算金币双倍", "普通领取");
                    break;
            }
        }
        isShowADButton = false;
        UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        DataCtrl.Instance.AddVideoAdsAmount(ADType.DOUBLE);
        DataCtrl.Instance.StonesAmount += GetSuperBatteryCoins() * 3;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.STONESAMOUNT, DataCtrl.Instance.StonesAmount);
        TTManager.Instance.TTEventGetCoins(UIManager._instance.LevelNum, "金币双倍", "超级模式距离结算和击碎障碍物数量", GetSuperBatteryCoins() * 3, DataCtrl.Instance.CoinsAmount);
        DataCtrl.Instance.WriteUserLocalStringData(DataObject.COINSAMOUNT, DataCtrl.Instance.CoinsAmount.ToString());
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// The payout is TJtime divided by 4 and truncated, with a floor of 5. For example, 30 s gives
    /// 7.5, which becomes 7, while 12 s gives 3, which is raised to 5.
    /// </summary>
    public int GetSuperBatteryCoins()
    {
        return _instance.TJtime / 4 < 5 ? 5 : (int)(_instance.TJtime / 4);
    }

    /// <summary>
    /// The single-reward path: it reports the same events as DoubleMoneyLV, adds one base payout to
    /// StonesAmount, saves it and loads scene 2 without waiting for an ad.
    /// </summary>
    public void GetMoney()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio_AD);
        if (isShowADButton && isClickADButton)
        {
            if (DataCtrl.Instance.CurrentMode == 0)
            {
                TTManager.Instance.TTEventADShow("普通模式结算金币双倍", "普通领取");
            }
        }
        else
        {
            switch (DataCtrl.Instance.CurrentMode)
            {
                case 0:
                    TTManager.Instance.TTEventADShow("普通模式结算金币双倍", "普通领取");
                    break;
                case 1:
                    TTManager.Instance.TTEventADShow("黑夜模式结算金币双倍", "普通领取");
                    break;
                case 2:
                    TTManager.Instance.TTEventADShow("超级模式结算金币双倍", "普通领取");
                    break;
            }
        }
        isShowADButton = false;
        UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        DataCtrl.Instance.StonesAmount += GetSuperBatteryCoins();
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.STONESAMOUNT, DataCtrl.Instance.StonesAmount);
        TTManager.Instance.TTEventGetCoins(UIManager._instance.LevelNum, "金币", "超级模式距离结算和击碎障碍物数量", GetSuperBatteryCoins(), DataCtrl.Instance.CoinsAmount);
        SceneManager.LoadScene(2);

    }

    public void Init()
    {
        InitBoard();
    }

    /// <summary>
    /// Always ends with a fresh set of backdrop segments, and destroys any earlier set first.
    /// Update reads landScapes once the game starts, so this must run before GameStart.
    /// </summary>
    public void ChoseLandScape()
    {
        if (landScapes == null)
        {
            InitLandScape();
        }
        else
        {
            DesotryLandScape();
            InitLandScape();
        }
    }

    /// <summary>
    /// Safe to call when landScapes is null. An empty array is left in place, while a filled one is
    /// destroyed and set to null.
    /// </summary>
    public void DesotryLandScape()
    {
        if (landScapes == null) return;
        if (landScapes.Length != 0)
        {
            for (int j = 0; j < landScapes.Length; j++)
            {
                Destroy(landScapes[j]);
            }
            landScapes = null;
        }
    }

    private void initStageGroup()
    {
        SuperLessStage = new GameObject("SuperLessStage");
        SuperLessStage.transform.position = Vector3.zero;
    }

    #region 人物道路
    /// <summary>
    /// The board length is read from the road mesh's world bounds along z. One extra road copy
    /// stays fixed at z 0 outside the ring. The ring boards sit at boardLength times 1 to N, so
    /// with 7 boards of length 10 they sit at z 10 through 70.
    /// </summary>
    private void InitBoard()
    {
        boardLength = Bumo_road.GetComponent<MeshRenderer>().bounds.size.z;
        boardHalfLength = boardLength / 2;
        boardLengthOneDotTwo = boardLength + boardHalfLength;
        boards = new GameObject[StartInitBoardNums];
        GameObject.Instantiate(Bumo_road).transform.position = new Vector3(0, 0, 0);
        for (int i = 0; i < StartInitBoardNums; i++)
        {
            boards[i] = GameObject.Instantiate(Bumo_road);
            boards[i].transform.position = new Vector3(0, 0, boardLength + i * boardLength);
        }
        firstBoardIndex = 0;
        lastBoardIndex = StartInitBoardNums - 1;
    }

    /// <summary>
    /// Segments are centred at half a length plus i lengths along z, so with length 100 they sit at
    /// 50 and 150, all at y -250. Their scale, and the mound's position, scale and colour, come
    /// from entry 10 of SceneEnvData, which must exist. The mound settings are written again on
    /// every loop pass with the same values.
    /// </summary>
    private void InitLandScape()
    {
        LandScapeLength = landScapePrefab.GetComponent<Renderer>().bounds.size.z;
        LandScapeHalfLength = LandScapeLength / 2;
        LandScapeWidth = landScapePrefab.GetComponent<Renderer>().bounds.size.x;
        landScapes = new GameObject[StartInitLandScapeNums];
        for (int i = 0; i < StartInitLandScapeNums; i++)
        {
            landScapes[i] = GameObject.Instantiate(landScapePrefab);
            if (i == 0)
            {
                // The z value is the layout position, but x, y and scale are read from the fresh
                // instance before the lines below overwrite them.
                NoUpLandScapes1 = new Vector3(landScapes[i].transform.position.x, landScapes[i].transform.position.y, LandScapeHalfLength + i * LandScapeLength);
                NoUpLandScapesScale1 = new Vector3(landScapes[i].transform.localScale.x, landScapes[i].transform.localScale.y, landScapes[i].transform.localScale.z);
            }
            else if (i == 1)
            {
                NoUpLandScapes2 = new Vector3(landScapes[i].transform.position.x, landScapes[i].transform.position.y, LandScapeHalfLength + i * LandScapeLength);
                NoUpLandScapesScale2 = new Vector3(landScapes[i].transform.localScale.x, landScapes[i].transform.localScale.y, landScapes[i].transform.localScale.z);
            }
            else if (i == 2)
            {
                NoUpLandScapes3 = new Vector3(landScapes[i].transform.position.x, landScapes[i].transform.position.y, LandScapeHalfLength + i * LandScapeLength);
                NoUpLandScapesScale3 = new Vector3(landScapes[i].transform.localScale.x, landScapes[i].transform.localScale.y, landScapes[i].transform.localScale.z);
            }

            landScapes[i].transform.position = new Vector3(landScapes[i].transform.position.x, -250f, LandScapeHalfLength + i * LandScapeLength);
            landScapes[i].transform.localScale = GameDefaultDataManager.Instance.SceneEnvData[10].SceneScale;
            UIManager._instance.mound.transform.localPosition = GameDefaultDataManager.Instance.SceneEnvData[10].MPos;
            UIManager._instance.mound.transform.localScale = GameDefaultDataManager.Instance.SceneEnvData[10].MScale;
            UIManager._instance.mound.transform.GetComponent<Renderer>().material.color = GameDefaultDataManager.Instance.SceneEnvData[10].Mcolor;
        }
        firstLandScapeIndex = 0;
        lastLandScapeIndex = StartInitLandScapeNums - 1;
    }

    /// <summary>
    /// Moves the rear board to one length past the front board and makes it the new front, so the
    /// ring walks forward without creating objects. Example with 7 boards: rear index 0 moves ahead
    /// of index 6, rear becomes 1 and front becomes 0; after index 6 the rear index wraps to 0.
    /// </summary>
    private void dynamicChangeBoard()
    {
        if (!lockChangeBoardPos)
        {
            lockChangeBoardPos = true;
            Transform firstboard = boards[firstBoardIndex].transform;
            Transform lastboard = boards[lastBoardIndex].transform;
            int lastIndex = boards.ToList().IndexOf(lastboard.gameObject);
            int firstIndex = boards.ToList().IndexOf(firstboard.gameObject);
            // The wrap test uses the position found by IndexOf, while the increment uses the
            // stored index; both are the same slot because each board appears once in the array.
            int nextFirstIndex = firstIndex + 1 > boards.Length - 1 ? 0 : firstBoardIndex + 1;
            firstboard.position = new Vector3(0, 0, lastboard.position.z + boardLength);
            firstBoardIndex = nextFirstIndex;
            lastBoardIndex = firstIndex;
            lockChangeBoardPos = false;
        }
    }

    /// <summary>
    /// The same rotation as dynamicChangeBoard, but for backdrop segments. It keeps each segment's
    /// y, so the lowered -250 height stays, and resets x to 0.
    /// </summary>
    private void dynamicChangelandScape()
    {
        if (!lockChangeLandScapePos)
        {
            lockChangeLandScapePos = true;
            Transform firstlandScape = landScapes[firstLandScapeIndex].transform;
            Transform lastlandScape = landScapes[lastLandScapeIndex].transform;

            int lastIndex = landScapes.ToList().IndexOf(lastlandScape.gameObject);
            int firstIndex = landScapes.ToList().IndexOf(firstlandScape.gameObject);

            int nextFirstIndex = firstIndex + 1 > landScapes.Length - 1 ? 0 : firstLandScapeIndex + 1;

            firstlandScape.position = new Vector3(0, landScapes[firstLandScapeIndex].transform.position.y, lastlandScape.position.z + LandScapeLength);

            firstLandScapeIndex = nextFirstIndex;
            lastLandScapeIndex = firstIndex;
            lockChangeLandScapePos = false;
        }
    }
    #endregion 人物道路

    /// <summary>
    /// Runs once per scene because of the isGameStart guard. Setting isStartGame before InitLib is
    /// fine, because InitLib ends by building the boards through Init in the same call, before
    /// Update can index them.
    /// </summary>
    public void GameStart()
    {
        if (isGameStart)
        {
            return;
        }
        isGameStart = true;
        BtnStartGame();
        isStartGame = true;
        InitLib();
        SuperUIManager.SetActive(true);
        UIManager._instance.SetGameStartState();
        MaxScore = DataCtrl.Instance.BestDistanceSuper;
        MaxScoertext.text = "" + (int)(MaxScore);
    }

    /// <summary>
    /// Meant to run as a coroutine; it shows the collect button 1.3 s after it is started.
    /// </summary>
    public IEnumerator ShowBtnGet()
    {
        yield return new WaitForSeconds(1.3f);
        GetBtn.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (isStartSuperGame)
        {
            #region UI
            #region 超级模式获得金钱
            TJtime += Time.deltaTime;
            // The run score is whole meters plus whole seconds plus props, times 1.2 raised to the
            // number of levels cleared in a row, then truncated. Example: 100 m, 30 s and 2 props
            // with 2 levels gives 132 × 1.44 = 190.08, shown as 190.
            AllScoreNum = (int)(((int)CurrentScore + (int)TJtime + PropCount) * Mathf.Pow(1.2f, DataCtrl.Instance.ContinuousPassLV));
            SuperCurrentDicTextTitle.text = "前进<color=yellow>" + (int)CurrentScore + "</color>米";
            SurviveTimeText.text = "+" + (int)TJtime;
            SurviveTimeTextTitle.text = "存活<color=yellow>" + (int)TJtime + "</color>秒";
            GetPropTextTitle.text = "获得<color=yellow>" + PropCount + "</color>个道具";
            GetPropText.text = "+" + PropCount;
            LianXuPassLvText.text = "×" + Mathf.Pow(1.2f, DataCtrl.Instance.ContinuousPassLV).ToString("f2");
            LianXuPassLvTextTitle.text = "连续通关<color=yellow>" + DataCtrl.Instance.ContinuousPassLV + "</color>关";
            AllScoreText.text = AllScoreNum.ToString();
            #endregion 超级模式获得金钱
            #endregion
        }
        if (isStartGame)
        {
            #region
            // The player is found by its clone name each frame. Recycling is skipped while no such
            // object exists, but the score code below still runs.
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                player = GameObject.Find("PLayerNow(Clone)").transform;
                // With a board length of 10, a rear board at z 10 is moved once the player passes
                // z 25. Only one board is moved per frame, so a very fast jump is caught up over
                // several frames.
                if (boards[firstBoardIndex].transform.position.z + boardLengthOneDotTwo < player.transform.position.z)
                {
                    dynamicChangeBoard();
                }
                // A backdrop segment moves as soon as the player passes its centre, because its z
                // is the centre plus half a length, which is its far end.
                if (landScapes[firstLandScapeIndex].transform.position.z + LandScapeHalfLength < player.transform.position.z)
                {
                    dynamicChangelandScape();
                }
            }
            #region
            // While the run beats the stored best, the best is rewritten to local storage on every
            // frame the distance grows.
            if (MaxScore < CurrentScore)
            {
                MaxScoertext.text = ((int)CurrentScore).ToString("f0");
                MaxScore = CurrentScore;
                SaveBestScore();
                isNewScore = true;
            }
            #endregion

            CurrntScoretext.text = ((int)CurrentScore).ToString("f0");
            #endregion
        }
    }
    private void SaveBestScore()
    {
        DataCtrl.Instance.BestDistanceSuper = (int)MaxScore;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.BESTDISTANCESUPER, DataCtrl.Instance.BestDistanceSuper);
    }
    #region 方法一：超级矩阵动态创建障碍库
    /// <summary>
    /// Builds a weighted draw list: weight 2 adds an ID twice and weight 3 adds it three times; any
    /// other weight adds it once. Example: IDs 5 (weight 1) and 9 (weight 3) give [5, 9, 9, 9], so
    /// 9 is drawn three times as often.
    /// </summary>
    private void InitCreateLibData()
    {
        LibCount = InitData.superlibdata.SuperLibraryList.Count;
        LibPrefabsID = new List<int>();

        for (int i = 0; i < LibCount; i++)
        {
            LibPrefabsID.Add(InitData.superlibdata.SuperLibraryList[i].libraryid);
            if (InitData.superlibdata.SuperLibraryList[i].weight == 2)
                LibPrefabsID.Add(InitData.superlibdata.SuperLibraryList[i].libraryid);
            if (InitData.superlibdata.SuperLibraryList[i].weight == 3)
            {
                LibPrefabsID.Add(InitData.superlibdata.SuperLibraryList[i].libraryid);
                LibPrefabsID.Add(InitData.superlibdata.SuperLibraryList[i].libraryid);
            }
        }
    }

    public System.Collections.Generic.List<int> LibPrefabsID;
    private int LibCount;
    private GameObject libPoolList;
    /// <summary>
    /// Places the first StartInitLibNums libraries and one prop after each, then builds the road.
    /// The phase starts at 0, and its spacing and prop settings are read from SuperPropList.
    /// </summary>
    public void InitLib()
    {
        float distanceSum = 0f;
        inPhase = 0;
        inPhaseLibNums = InitData.suprescdata.SuperPropList[inPhase].number;
        createLifeIntervalLib = InitData.suprescdata.SuperPropList[inPhase].prop_distance;
        currentPhaseDistanceMin = InitData.suprescdata.SuperPropList[inPhase].interval_low;
        currentPhaseDistanceMax = InitData.suprescdata.SuperPropList[inPhase].interval_high;
        for (int i = 0; i < StartInitLibNums; i++)
        {
            // The integer overload excludes the upper bound, so this draws from 1 to Count−1 and
            // the entry at index 0 is not picked.
            int randomIndex = UnityEngine.Random.Range(1, LibPrefabsID.Count);
            inSceneLibsIndex.Enqueue(randomIndex);
            GameObject lib = null;
            // Libraries are fetched by the library ID minus one as a string key; an ID of 12 looks
            // up "11".
            lib = LibsManager._instance.GetGameObjectInDic((LibPrefabsID[randomIndex] - 1).ToString());
            lib.AddComponent<LibContorl>();
            // Each library starts after the previous one's end plus a gap. Example: the first goes
            // at 0 + 0 + 130 = 130 with length 40; with a gap of 20 the second goes at 130 + 40 +
            // 20 = 190.
            float distance = i == 0 ? firstLibInitDistance : UnityEngine.Random.Range(InitData.suprescdata.SuperPropList[inPhase].interval_low, InitData.suprescdata.SuperPropList[inPhase].interval_high);
            float z = distanceSum + lastLibLength + distance;
            lib.transform.position = new Vector3(0, 0, z);
            lib.SetActive(true);
            distanceSum = lib.transform.position.z;
            lastLibLength = getLibLength(lib);

            lastLibPosZ = distanceSum;

            // This runs before the prop is placed, so the prop's distance and odds may already
            // come from the next phase.
            updatePhaseProcess();

            GameObject Child = new GameObject();
            GameObject BulletChild = GameObject.Instantiate(Obj());
            // The first prop goes prop_distance past the end of the first library, and later props
            // are chained from LastPropDic. Bullet props span x −11 to 0, shrink props −6 to 5,
            // and all others −5 to 4, because the integer Random.Range excludes its maximum.
            if (i == 0)
            {
                if (BulletChild.transform.tag == "Bulltlargen")
                {
                    BulletChild.transform.localPosition = new Vector3(Random.Range(-11, 1 - 0), 0, distanceSum + lastLibLength + InitData.suprescdata.SuperPropList[inPhase].prop_distance);
                }
                else
                if (BulletChild.transform.tag == "ShrinkProp")
                {
                    BulletChild.transform.localPosition = new Vector3(Random.Range(-6, 6 - 0), 0, distanceSum + lastLibLength + InitData.suprescdata.SuperPropList[inPhase].prop_distance);
                }
                else
                {
                    BulletChild.transform.localPosition = new Vector3(Random.Range(-5, 5 - 0), 0, distanceSum + lastLibLength + InitData.suprescdata.SuperPropList[inPhase].prop_distance);
                }
            }
            else
            {
                if (BulletChild.transform.tag == "Bulltlargen")
                {
                    BulletChild.transform.localPosition = new Vector3(Random.Range(-11, 1 - 0), 0, LastPropDic + InitData.suprescdata.SuperPropList[inPhase].prop_distance);
                }
                else
                if (BulletChild.transform.tag == "ShrinkProp")
                {
                    BulletChild.transform.localPosition = new Vector3(Random.Range(-6, 6 - 0), 0, LastPropDic + InitData.suprescdata.SuperPropList[inPhase].prop_distance);
                }
                else
                {
                    BulletChild.transform.localPosition = new Vector3(Random.Range(-5, 5 - 0), 0, LastPropDic + InitData.suprescdata.SuperPropList[inPhase].prop_distance);
                }
            }

            LastPropDic = BulletChild.transform.localPosition.z;
            BulletChild.transform.parent = SuperLessStage.transform;
            BulletChild.AddComponent<LibContorl>();
        }

        Init();
    }

    public float LastPropDic;
    public float LastP;

    /// <summary>
    /// Adds one more library and prop beyond the current frontier with the same spacing rules as
    /// InitLib. The gap uses the previous library's length, taken before lastLibLength is replaced,
    /// so z is computed from the old end.
    /// </summary>
    public void dynamicCreateLib()
    {
        int randomIndex = UnityEngine.Random.Range(1, LibPrefabsID.Count);
        inSceneLibsIndex.Enqueue(randomIndex);
        GameObject lib = null;
        lib = LibsManager._instance.GetGameObjectInDic((LibPrefabsID[randomIndex] - 1).ToString());
        lib.AddComponent<LibContorl>();
        float distance = UnityEngine.Random.Range(InitData.suprescdata.SuperPropList[inPhase].interval_low, InitData.suprescdata.SuperPropList[inPhase].interval_high);
        float z = lastLibPosZ + lastLibLength + distance;
        lastLibLength = getLibLength(lib);
        lib.transform.position = new Vector3(0, 0, z);
        lastLibPosZ = lib.transform.position.z;
        lib.SetActive(true);

        GameObject BulletChild = new GameObject();
        BulletChild = GameObject.Instantiate(Obj());
        BulletChild.transform.position = new Vector3(Random.Range(-5, 5), 0, LastPropDic + InitData.suprescdata.SuperPropList[inPhase].prop_distance);
        BulletChild.transform.parent = SuperLessStage.transform;
        LastPropDic = BulletChild.transform.position.z;
        updatePhaseProcess();
    }

    /// <summary>
    /// Counts placed libraries and moves to the next phase once the count reaches that phase's
    /// number, loading the new limits. After the last phase the index returns to 0. The counter
    /// restarts either way.
    /// </summary>
    private void updatePhaseProcess()
    {
        inPhaseCreatedLibNums++;
        if (inPhaseCreatedLibNums >= inPhaseLibNums)
        {
            if (inPhase + 1 > InitData.suprescdata.SuperPropList.Count - 1)
            {
                inPhase = 0;
            }
            else
            {
                inPhase += 1;
                inPhaseLibNums = InitData.suprescdata.SuperPropList[inPhase].number;
                createLifeIntervalLib = InitData.suprescdata.SuperPropList[inPhase].prop_distance;
                currentPhaseDistanceMin = InitData.suprescdata.SuperPropList[inPhase].interval_low;
                currentPhaseDistanceMax = InitData.suprescdata.SuperPropList[inPhase].interval_high;
            }
            inPhaseCreatedLibNums = 0;
        }
    }


    /// <summary>
    /// Collects libraries into rebackLibList; destoryRebackLibs destroys everything in that list 10
    /// s after it is started.
    /// </summary>
    public void SuperRebackLib(GameObject lib)
    {
        rebackLibList.Add(lib);
    }

    private List<GameObject> rebackLibList = new List<GameObject>();
    private IEnumerator destoryRebackLibs()
    {
        yield return new WaitForSeconds(10f);
        foreach (var item in rebackLibList)
        {
            Destroy(item);
        }
    }

    /// <summary>
    /// Measures a library as the z distance between its furthest-apart child pivots, not their mesh
    /// bounds. A library with no children leaves childArray null, so the sort below throws. The x
    /// extent is gathered but not returned.
    /// </summary>
    private float getLibLength(GameObject lib)
    {
        List<GameObject> childs = new List<GameObject>();
        GameObject[] childArray = null;
        Vector3 minV = new Vector3();
        Vector3 maxV = new Vector3();

        for (int i = 0; i < lib.transform.childCount; i++)
        {
            childs.Add(lib.transform.GetChild(i).gameObject);
            childArray = childs.ToArray();
        }

        childArray = childArray.OrderByDescending(child => child.transform.position.x).ToArray();
        minV.x = childArray[childArray.Length - 1].transform.position.x;
        maxV.x = childArray[0].transform.position.x;

        childArray = childArray.OrderByDescending(child => child.transform.position.z).ToArray();

        minV.z = childArray[childArray.Length - 1].transform.position.z;
        maxV.z = childArray[0].transform.position.z;

        return maxV.z - minV.z;
    }

    /// <summary>
    /// Places one prop at the end of a library plus a gap, for example 200 + 30 + 15 = 245, and
    /// counts it in preCreatedLifeLibNums.
    /// </summary>
    private void CreateLife(float posz, float libLength, float distance)
    {
        preCreatedLifeLibNums++;
        float z = posz + libLength + distance;

        GameObject Child1 = new GameObject();
        GameObject BulletChild1 = GameObject.Instantiate(Obj());
        BulletChild1.transform.position = new Vector3(Random.Range(-5, 5), 0, z);
        BulletChild1.transform.parent = SuperLessStage.transform;
    }

    /// <summary>
    /// Picks a material folder from Lv1 to Lv6 and one of two looks. Look 1 only recolours the
    /// children tagged Enemy. Look 2 also makes them breakable CubeBarrier blocks with 10 HP and
    /// retags them, so Enemy checks no longer match them.
    /// </summary>
    private void UpdateColor(GameObject lib)
    {
        int indexMat = UnityEngine.Random.Range(1, 7);
        int indexMax = UnityEngine.Random.Range(1, 3);
        Material lv = Resources.Load("Materials/Lv" + indexMat + "/" + 1) as Material;
        Material lv_crump = Resources.Load("Materials/Lv" + indexMat + "/" + 2) as Material;
        if (indexMax == 1)
        {
            for (int i = 0; i < lib.transform.childCount; i++)
            {
                if (lib.transform.GetChild(i).transform.tag == "Enemy")
                {
                    lib.transform.GetChild(i).transform.GetComponent<Renderer>().material = lv;
                }
            }
        }
        else if (indexMax == 2)
        {
            for (int i = 0; i < lib.transform.childCount; i++)
            {
                if (lib.transform.GetChild(i).transform.tag == "Enemy")
                {
                    lib.transform.GetChild(i).transform.GetComponent<Renderer>().material = lv_crump;
                    lib.transform.GetChild(i).gameObject.AddComponent<CubeBarrier>();
                    lib.transform.GetChild(i).transform.GetComponent<CubeBarrier>().HP = 10f;
                    lib.transform.GetChild(i).transform.GetComponent<CubeBarrier>().HPBarrier_Color = lv_crump;
                    lib.transform.GetChild(i).tag = "CubeBarrier";
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// The car starts in the test-invincible state when the super mode invincible flag is 1, and in
    /// the normal run state otherwise.
    /// </summary>
    public void BtnStartGame()
    {
        if (SuperMode.Instance.Invinicible == 1)
        {
            CarMove._instance.state = CarState.TestInvincible;
        }
        else
        {
            CarMove._instance.state = CarState.Run;
        }
        BtnStartEffect.SetActive(false);
    }

    #region 道具
    /// <summary>
    /// Chooses a prop by cumulative percentage. The sample is a whole number from 0 to 99, and it
    /// is checked against running sums of prop_1 to prop_5 for the current phase. Example: with
    /// prop_1 20 and prop_2 30, a sample of 25 returns entry 1. A sample at or above the full sum
    /// returns entry 5, so AllSpecialObj needs six entries.
    /// </summary>
    public GameObject Obj()
    {
        float sample = UnityEngine.Random.Range(0, 100);
        if (sample < InitData.suprescdata.SuperPropList[inPhase].prop_1)
        {
            return AllSpecialObj[0];
        }
        else if (sample < InitData.suprescdata.SuperPropList[inPhase].prop_2 + InitData.suprescdata.SuperPropList[inPhase].prop_1)
        {
            return AllSpecialObj[1];
        }
        else if (sample < InitData.suprescdata.SuperPropList[inPhase].prop_3 + InitData.suprescdata.SuperPropList[inPhase].prop_2 + InitData.suprescdata.SuperPropList[inPhase].prop_1)
        {
            return AllSpecialObj[2];
        }
        else if (sample < InitData.suprescdata.SuperPropList[inPhase].prop_4 + InitData.suprescdata.SuperPropList[inPhase].prop_3 + InitData.suprescdata.SuperPropList[inPhase].prop_2 + InitData.suprescdata.SuperPropList[inPhase].prop_1)
        {
            return AllSpecialObj[3];
        }
        else if (sample < InitData.suprescdata.SuperPropList[inPhase].prop_5 + InitData.suprescdata.SuperPropList[inPhase].prop_4 + InitData.suprescdata.SuperPropList[inPhase].prop_3 + InitData.suprescdata.SuperPropList[inPhase].prop_2 + InitData.suprescdata.SuperPropList[inPhase].prop_1)
        {
            return AllSpecialObj[4];
        }
        return AllSpecialObj[5];
    }
    #endregion


}
