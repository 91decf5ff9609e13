using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using LitJson;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;
using Cinemachine;
using System.Linq;
using System.Xml.Schema;

public partial class UIManager : MonoBehaviour
{
    //关卡类型
    public LevelType leveltype;
    public bool isGuideOver { get; set; }
    public bool isCommonLvGuideOver { get; set; }
    public int ReadLevelNum;
    [Header("定义土堆场景")]
    public GameObject mound;
    [Header("Num_1是测试读表   Num_2是打包关卡读表")]
    public Types ReadOrTest;

    /// <summary>
    /// 定义UIManager
    /// </summary>
    public static UIManager _instance;
    /// <summary>
    /// 玩家进度图片定义
    /// </summary>
    public Image progress_bar;
    /// <summary>
    /// 定义玩家小车
    /// </summary>
    public GameObject CarPos;
    /// <summary>
    /// 定义临时检测X
    /// </summary>
    public GameObject Destination;
    /// <summary>
    /// 定义游戏成功的UI面板
    /// </summary>
    public GameObject GameSuccess;
    /// <summary>
    /// 定义游戏失败的UI面板
    /// </summary>
    public GameObject gameover;
    /// <summary>
    /// 定义重玩按钮
    /// </summary>
    public Button BtnAgain;
    public Button BtnNoThank;
    /// <summary>
    /// 定义前一关
    /// </summary>
    public Button BtnLastLevel;

    public float distances;
    /// <summary>
    /// 玩家实时移动距离进度
    /// </summary>
    public float CurrentDistances;

    public bool isSuccess;
    public bool CanStatistics;
    public bool isGameOver;
    public bool isReadSeconds = false;
    /// <summary>
    /// 定义进度条的针头
    /// </summary>
    public GameObject NeedleHead;
    /// <summary>
    /// 读秒动画的文本显示
    /// </summary>
    public Text ReadSecondText;

    /// <summary>
    /// 被追击移动
    /// </summary>
    private float BackValue = 0.03f;

    private float LastBackValue = 0.03f;
    /// <summary>
    /// 记录之前得到的金币
    /// </summary>
    public int GoldNum;

    [Header("复活按钮")]
    public Button BtnResurgence;

    [Header("小心心的UI")]
    public GameObject LittleHeart;

    [Header("看视频的UI")]
    public GameObject LookTvUI;
    /// <summary>
    /// 玩家复活后的位置
    /// </summary>
    public Vector3 ResurgencePos;

    public GameObject BtnStartEffect;

    public Button GameOverBtnBack;

    [Header("定义MeauUI页面")]
    public GameObject MenuUI;

    /// <summary>
    /// 定义玩家口袋图片
    /// </summary>
    public GameObject[] CarPLayer;

    public Text Left;
    public Text right;
    /// <summary>
    /// 是否继续计算DIC
    /// </summary>
    public bool isCalculateDic;

    public bool isInputStartGame;

    public bool CanPLay;
    /// <summary>
    /// 玩家复活次数统计
    /// </summary>
    public int ResurgenceCount = 1;
    /// <summary>
    /// 玩家无敌的特效
    /// </summary>
    public GameObject PLayerInvincibleEff;

    public GameObject RightMoneyImg;
    [Header("定义基础的右边关卡显示信息")]
    public GameObject CommonRightImg;
    [Header("定义基础的左边边关卡显示信息")]
    public GameObject CommonLeftImg;
    public GameObject LeftMoneyImg;

    public GameObject RightImg;
    public GameObject LeftImg;
    public int levelCount;
    public int LevelNum;

    /// <summary>
    /// 烟花特效
    /// </summary>
    public GameObject FHboom;

    /// <summary>
    /// 定义当前背景拉取颜色的
    /// </summary>
    public Camera cameras;

    public int Camera_R;
    public int Camera_G;
    public int Camera_B;

    /// <summary>
    /// 定义Fog
    /// </summary>
    public int Fog_R;
    public int Fog_G;
    public int Fog_B;

    [Header("普通关卡领取的按钮")]
    public Button BtnGetMoney;

    [Header("获取双倍按钮")]
    public Button BtnDoubleGetMoney;
    /// <summary>
    /// 定义玩家使用连击技能的DrOP数量
    /// </summary>
    public float DropCubeNum;

    public Text DropMoneyText;

    public GameObject MoneyLvShowImg;
    /// <summary>
    /// 统计普通关卡的Libs
    /// </summary>
    GameObject CommonLessStage;
    public float zpoint;
    float ObjDic;

    GameObject LandPar;

    Vector3 leftDownPos;

    Vector3 RightUpPos;

    GameObject[] Cells;
    public Material OBJmatil;

    public GameObject StartPos;

    public GameObject EndOBJ;

    [Header("飞机boss的板子")]
    public GameObject PlanebossBumo_road;

    public GameObject Bumo_road;

    [Header("原始板子")]
    public GameObject OldBumo_road;

    public float AllDic;

    public GameObject Endtransform;

    public Image Rotateimage;

    [Header("死亡相机动画")]
    public GameObject GameOverCamera;

    [Header("完美通关相机动画")]
    public GameObject PerfectGameOverCamera;

    public EndLessLevel endlessLevelManager;
    [Header("普通关卡UI")]
    public GameObject CommonUIManager;

    [Header("定义玩家")]
    public GameObject ParentObj;

    #region 无尽模式参数

    public bool isFireBullet;

    public float CollisionTime = 0.2f;

    public Coroutine Cor_0;
    public Coroutine Cor_1;
    public Coroutine Cor_2;

    [Header("金币UI特效")]
    public Animator MoneyAni;

    [Header("穿模距离")]
    public GameObject CanvasPLaneDistance;
    public float MoveDicZ = 95f;
    #endregion

    #region 技能参数
    [Header("所有技能图片")]
    public Sprite[] AllSkillSprite;
    [Header("所有灰色底部技能图片")]
    public Sprite[] AllSkilSpriteBlick;
    /// <summary>
    /// 需要在主界面创建一次，拿到道具的主UI
    /// </summary>
    [Header("技能描述文本提示")]
    public Text SkillDes;
    [Header("定义技能UI")]
    public Image SkillCharge;
    [Header("定义技能UI灰色背景")]
    public Image SkillChargeBGBlick;
    [Header("定义技能图标")]
    public Image SkillIcone;

    [Header("定义技能UI背景")]
    public Image SkillChargeBlick;

    [Header("技能进度条")]
    public Image Skill_bar;

    [Header(" 自身爆炸 物体")]
    public GameObject BoomPos;

    [Header(" 刚体材质")]
    public Material RigibodyMaterial;

    [Header("金币关卡的UI文本动画显示")]
    public Animator MoneyLVTextAni;

    [Header("定义人物充能后的特效")]
    public GameObject SkillPassiveEff;

    [Header("定义冷却CD的UI")]
    public Image CoolingCD;
    /// <summary>
    /// 繁殖
    /// </summary>
    [Header("定义繁殖的蓝色砖块")]
    public GameObject BlueBarrier;
    /// <summary>
    /// 可吹飞的物体列表
    /// </summary>
    [Header("定义可以吹飞的物体")]
    public GameObject BlowFly;
    /// <summary>
    /// 世界坐标下的ui技能提示闪烁
    /// </summary>
    [Header("定义ui技能特效")]
    public GameObject SkillFlicker;
    /// <summary>
    ///  防止道具UI闪烁消失不当
    /// </summary>
    [Header("定义ui技能闪烁提示特效")]
    public GameObject SkillShanShuo;
    /// <summary>
    /// 世界坐标下的ui技能提示闪烁
    /// </summary>
    [Header("定义ui技能特效父物体")]
    public GameObject SkillPropParent;
    /// <summary>
    /// 到达切换场景的条件后切换，场景名字
    /// </summary>

    [Header("定义到达切换场景的条件后切换，场景名字")]
    public GameObject CutSceneText;
    /// <summary>
    /// 生成场景名字的节点
    /// </summary>

    [Header("生成场景的父节点")]
    public GameObject SceneNameParent;

    [Header("定义金币关卡失败的提示语句")]
    public GameObject MoneyLoseHint;

    [Header("定义累计加积分的提示框")]
    public Text PassLVrecord;

    public Camera MainCamera;

    public float BreakCount;

    public int PassLVnum;

    public float libHalfLength;

    /// <summary>
    /// 记录包关卡模型的长度
    /// </summary>
    public float CurrentLevelAllLibPrefabLength;

    [Header(" 统计库模型长度的带脚本的物体")]
    public GameObject AllGameobject;

    public GameObject[] landScapes;

    public GameObject[] LandScapePrefabs;

    int lastLandScapeIndex = 0;

    int firstLandScapeIndex = 0;

    float LandScapeLength;

    float LandScapeHalfLength;

    float LandScapeWidth;

    public GameObject[] boards;

    public int lastBoardIndex;

    public int firstBoardIndex;

    public float boardLengthOneDotTwo;

    public float boardLength;

    public float boardHalfLength;

    public float lastBoardPosZ;

    public int CurrentLvLoseTime;

    public GameObject GameOverLosePassBG;

    public GameObject EndLessGameOverUI;

    public Button LookMVPassLevle;

    public Button No_LookMVPassLevel;

    public Text GameSuccessTipsText;

    public Text GameOver2TipsText;

    #endregion

    [Header("定义玩家残渣生成节点")]
    public GameObject ResidueBoom;

    /// <summary>
    /// 地板材质和特殊的地板材质
    /// </summary>
    Material metialNormal;

    Material metialsSpecial;

    [Header("定义打掉金币后的特效")]
    public GameObject GoldEff;

    [Header("定义打掉金币后的父物体")]
    public GameObject GoldEffParnt;

    [Header("定义飞到金币处的位置的物体")]
    public GameObject GoldFlyEnd;

    [Header("定义小福袋炸裂后散落一地的小金币")]
    public GameObject BoomMoney;

    [Header("定义大福袋炸裂后散落一地的大金币")]
    public GameObject BigBoomMoney;

    [Header("定义人物显示在UI上的位置")]
    public GameObject ShowUIModle;

    [Header("定义透明的物体")]
    public GameObject TouMing;

    #region 闪现
    
    [Header("定义闪现起始特效")]
    public GameObject flashBeforeOneEffect_A;
    
    [Header("定义闪现终点特效")]
    public GameObject flashBeforeOneEffect_B;
    
    #endregion

    #region 强袭 

    
    [Header("定义强袭冲刺特效")]
    public GameObject SprintEffect;



    #endregion

    #region  三排子弹

    
    [Header("定义三排子弹发光材质")]
    public Material ThreeBulletMaterial;
    
    [Header("定义三排子弹自身材质")]
    public Material ThreeBulletMaterialSelf;


    #endregion

    #region  速射
    
    [Header("定义速射子弹特效材质")]
    public Material RapidBulletMaterialSelf;


    #endregion

    #region 念动力技能

    
    [Header("定义念动力的物体")]
    public GameObject PsyesisObj;
    
    [Header("定义念动力的特效")]
    public GameObject PsyesisEff;

    #endregion

    #region 散射技能

    
    [Header("定义散射子弹的材质")]
    public Material ScatteringBullt;


    #endregion

    #region 二级技能特效

    
    [Header("定义UI技能的闪电特效")]
    public GameObject UISkillIcon;
    
    [Header("定义UI技能提示信息")]
    public GameObject PropHintPrefabs;
    
    [Header("定义UI技能预制物背景图")]
    public Sprite[] PropBG;
    
    [Header("定义UI技能中文图片名字")]
    public Sprite[] PropNameImg;
    
    [Header("定义UI技能中文图片名字")]
    public Sprite[] EnglishPropNameImg;
    
    [Header("定义UI技能屏幕闪烁特效")]
    public GameObject[] SkillSkillFlicker;

    #endregion

    #region 游戏成功条件
    
    [Header("定义增值砖块的绿色材质")]
    public Material PBox_02_A;

    #endregion

    #region Boss出生之前

    
    [Header("定义触发boss出来的结界")]
    public GameObject BossEnchantment;

    #endregion

    [Header("普通关卡失败提示")]
    public GameObject NoMalLVLOST;

    /// <summary>
    /// 用来减少敌人总数 到 加经验值高的敌人模型
    /// </summary>
    public int AllEnemyNum;

    public int AllHaveEnemyTagCount;

    public float CurrentLVEnemyCount;

    /// <summary>
    /// 用来判断包关卡boss出来前只要消灭了50%的怪物就可以boss出生 
    /// </summary>
    public float DropEnemyCount = 0;
    public float UseSkillDropEnemyCount = 0;

    float moveRoadDic;

    public bool isArriveBoss;

    public GameObject AllRoad;

    [Header("带血量的物体的爆炸特效")]
    public GameObject HaveHpEffect;

    [Header(" boss护盾")]
    public GameObject BossShield;

    [Header(" 定义每关卡内的金币")]
    public GameObject[] MoneyLV;

    [Header(" 定义关卡进度条")]
    public GameObject playerProgress;

    [Header(" 定义boss出生管道")]
    public GameObject BossPipeline;

    [Header(" 飞机boss护盾条")]
    public GameObject PlaneBossShield;

    [Header("路边随机宝箱")]
    public GameObject RoadSurface;

    public bool isSuccessDrial = false;

    public float Bumo_roadSize;

    int CurrentSceneNum;

    int TwoSceneCount;

    int ThreeSceneCount;

    int FourSceneCount;

    int FiveSceneCount;

    [Header(" 包关卡名字的父物体")]
    public GameObject SceneNamePos;

    [Header(" 自身的名字")]
    public GameObject SceneNameSelf;

    /// <summary>
    /// 统计当前关卡的所有权重
    /// </summary>
    float SumWeight;

      //自适应随机数
    public int randomLibIDIndex;

    public int CurrentSurfaceIndex;

    public GameObject FirestBroad;

    public float CurrentBoard;

    public int boardNum;

    public float EnemyDistance;

    public float board;

    /// <summary>
    /// 统计库的长度
    /// </summary>
    public float LengthSelf;

    /// <summary>
    /// 统计包关卡板子和库的长度
    /// </summary>
    public float road;

    public float ArenaSize;

    public float FlyPlaneSize;

    public GameObject LastEnemy;

    public float LastEnemySize;

    public Vector3 NoUpLandScapes1;

    public Vector3 NoUpLandScapesScale1;

    public Vector3 NoUpLandScapes2;

    public Vector3 NoUpLandScapesScale2;

    public Vector3 NoUpLandScapes3;

    public Vector3 NoUpLandScapesScale3;

    bool lockChangeBoardPos = false;

    bool lockChangeLandScapePos = false;

    public float dynamicCreateLibDistance = -170;
    /// <summary>
    /// 当前动态生成的最后一个库的位置信息
    /// </summary>
    public float lastLibPosZ;//当前动态生成的最后一个库的位置信息

    public float lastLibLength;

    public float LastOBJ_Dic;
    private Transform player;

    bool isStartGame;

    public GameObject MoneyText;

    [Header("试用提示文本框")]
    public GameObject TryUseManText;


    public bool isAddPassLV;


    public GameObject TVsprites;    

    public Text FHtext;

    bool isGameStart;
    Tween DieReadSecond;
    public bool isShowFHtoGameOver;

    /// <summary>
    /// 是否触发过展示任务进度
    /// </summary>
    bool isWinShow;
    /// <summary>
    /// 是否出现过广告按钮
    /// </summary>
    bool isShowADButton;
    /// <summary>
    /// 是否点击了广告按钮
    /// </summary>
    bool isClickADButton;
    /// <summary>
    /// 普通关卡看了广告的次数
    /// </summary>
    public int NoNomrlModleFHnums;
    /// <summary>
    /// 只有当游戏到死亡界面后，进入过过渡模式，才能从开始界面第一关复活
    /// </summary>
    bool isFHUpClick;

    /// <summary>
    /// 只有点击了领取按钮才会播放奖励动画
    /// </summary>
    bool isRewrad;

    public bool isDongDie;

    bool isUpClick;

    bool isUnskip;

    [Header("定义双倍双倍的按钮")]
    public Image DoubleGetBtn;

    [Header("定义双倍领取按钮文本")]
    public Text DoubleBtnGetMoney;
    public ResRefConfig ResRefConfig;


    //无尽模式加载包关卡数选择
    public int easyModeLevelIndex;

    float BigLibLength=0;
    public bool isInstanceBox;
    public bool isRandom = false;


    /// <summary>
    /// 记录是否生成过boss
    /// </summary>
    public bool IsInstanceBoss;

    public bool isRanWanZun;


    float LastRoadLength;
    GameObject LastObj;

    #region 减少boss闪烁bug
#if false // duplicates inSceneLibs and StartNum (= 7) in UIManager.ABTestCourse.cs (those are built)
    public Stack<GameObject> inSceneLibs = new Stack<GameObject>();
    public int StartNum;
#endif
    #endregion

    #region ABTEST对应库ID
#if false // duplicates AllRandomLibPrefabs and AllRandomLibPrefabsDistance in UIManager.ABTestCourse.cs (those are built)
    public List<int> AllRandomLibPrefabs=new List<int>();
    public List<int> AllRandomLibPrefabsDistance=new List<int>();
#endif
 


    #endregion
    private void Awake()
    {
        _instance = this;
        MainCamera = Camera.main;
        AllRoad = GameObject.Find("AllRoad");

        // All three level types look up the spawned player by its clone name. Only endless and
        // super levels turn on distance counting and statistics from the start.
        switch (leveltype)
        {
            case LevelType.CommonLv:
                //定义玩家出生点
                CarPos = GameObject.Find("PLayerNow(Clone)");
                break;
            case LevelType.Endless:
                CarPos = GameObject.Find("PLayerNow(Clone)");
                isCalculateDic = true;
                CanStatistics = true;
                break;
            case LevelType.SuperLevel:
                CarPos = GameObject.Find("PLayerNow(Clone)");
                isCalculateDic = true;
                CanStatistics = true;
                break;
        }

        //统计所有关卡
        if (leveltype == LevelType.CommonLv)
        {
            initStageGroup();
        }

    }

    void Start()
    {
        // Road piece lengths are read from their mesh bounds along z. The renderers must exist
        // when Start runs.
        LastRoadLength = PlanebossBumo_road.transform.GetComponent<MeshRenderer>().bounds.size.z;
        Bumo_roadSize = Bumo_road.GetComponent<MeshRenderer>().bounds.size.z;
    }

    public void ShowSceneAni(string SceneNameNow)
    {
        SceneNameParent.SetActive(true);
        _instance.MenuUI.SetActive(false);
        GameObject SceneText = Instantiate(_instance.CutSceneText);
        SceneText.transform.GetComponent<Text>().text = SceneNameNow;
        // SceneNameParent is found by name at runtime, not through the serialized field. An object
        // with that exact name must exist in the scene.
        SceneText.transform.SetParent(GameObject.Find("SceneNameParent").gameObject.transform);
        SceneText.transform.localPosition = Vector3.zero;
    }

    public void InitLib()
    {
        // The board is set up before LevelNum is read. The stored level number, defaulting to 1,
        // is then overridden by any nonzero debug level.
        InitNewBoard();

        LevelNum = PlayerPrefs.GetInt(DataObject.LevelNum_Key, 1);
        if (UserDataManager.Instance.DebugLevel != 0)
        {
            LevelNum = UserDataManager.Instance.DebugLevel;
        }

        // ReadLevelNum is a zero-based combination index taken from the stage table, using
        // LevelNum as a one-based stage number.
        ReadLevelNum = InitData.stageData.StageList[LevelNum - 1].combination_id - 1;

        // In mode 0 with lives left, revive spends a heart. Otherwise revive goes through the
        // video path. Each call adds another listener to the button, so calling this more than
        // once stacks handlers.
        if (DataCtrl.Instance.CurrentMode == 0)
        {
            if (DataCtrl.Instance.LifeAmount > 0)
            {
                _instance.BtnResurgence.onClick.AddListener(_instance.PLayerResurgence);
                LittleHeart.SetActive(true);
            }
            else
            {
                LookTvUI.SetActive(true);
                _instance.BtnResurgence.onClick.AddListener(_instance.LookTVPLayerResurgence);
            }
        }
        else
        {
            LookTvUI.SetActive(true);
            _instance.BtnResurgence.onClick.AddListener(_instance.LookTVPLayerResurgence);
        }

        // On the final stage there is no next entry, so StageList[LevelNum] would go out of range.
        // The next-level label shows the coming-soon text instead.
        if (LevelNum == InitData.stageData.StageList.Count)
        {
            if (InitData.stageData.StageList[LevelNum - 1].type == 2)
            {
                MoneyText.gameObject.SetActive(true);
                LeftMoneyImg.SetActive(true);
                CommonLeftImg.SetActive(false);

                right.text = DataCtrl.Instance.LocalizationData.comingSoon;
                RightImg.SetActive(true);
                RightMoneyImg.SetActive(false);
                CommonRightImg.SetActive(true);
            }
            else
            {
                LeftImg.SetActive(true);
                LeftMoneyImg.SetActive(false);
                CommonLeftImg.SetActive(true);
                Left.text = InitData.stageData.StageList[LevelNum - 1].stage_id.ToString();
                RightMoneyImg.SetActive(true);
                CommonRightImg.SetActive(false);
            }
        }
        else if (InitData.stageData.StageList[LevelNum].type == 2)
        {
            if (InitData.stageData.StageList[LevelNum - 1].type == 2)
            {
                MoneyText.gameObject.SetActive(true);
                LeftMoneyImg.SetActive(true);
                CommonLeftImg.SetActive(false);

                right.text = InitData.stageData.StageList[LevelNum].stage_id.ToString();
                RightImg.SetActive(true);
                RightMoneyImg.SetActive(false);
                CommonRightImg.SetActive(true);
            }
            else
            {
                LeftImg.SetActive(true);
                LeftMoneyImg.SetActive(false);
                CommonLeftImg.SetActive(true);
                Left.text = InitData.stageData.StageList[LevelNum - 1].stage_id.ToString();
                RightMoneyImg.SetActive(true);
                CommonRightImg.SetActive(false);
            }
        }
        else if (InitData.stageData.StageList[LevelNum - 1].type == 2)
        {
            AudioCtrl.Instance.PlayBgm(AudioBGMType.BGMNORMALGOLD);
            MoneyText.gameObject.SetActive(true);
            LeftMoneyImg.SetActive(true);
            CommonLeftImg.SetActive(false);

            right.text = InitData.stageData.StageList[LevelNum].stage_id.ToString();
            RightImg.SetActive(true);
            RightMoneyImg.SetActive(false);
            CommonRightImg.SetActive(true);
        }
        else
        {
            LeftImg.SetActive(true);
            LeftMoneyImg.SetActive(false);
            CommonLeftImg.SetActive(true);
            Left.text = InitData.stageData.StageList[LevelNum - 1].stage_id.ToString();
            RightImg.SetActive(true);
            RightMoneyImg.SetActive(false);
            CommonRightImg.SetActive(true);

            right.text = InitData.stageData.StageList[LevelNum].stage_id.ToString();
        }

        // Background, fog colour and fog range all come from the scene environment entry at
        // ReadLevelNum, not at LevelNum.
        cameras.backgroundColor = GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].BackGroundColor;
        RenderSettings.fogColor = GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].FogColor;
        RenderSettings.fogStartDistance = GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].FogStart;
        RenderSettings.fogEndDistance = GameDefaultDataManager.Instance.SceneEnvData[ReadLevelNum].FogEnd;

        // The endless list version selects the length passed to CreatLibLevel: 75 for version75New
        // and 133 for every other listed version.
        switch (DataCtrl.Instance.EndlessListVersion)
        {
            case GameLoadEndlessListVersion.versionDefault:
                CreatLibLevel(133);
                break;
            case GameLoadEndlessListVersion.version75New:
                CreatLibLevel(75);
                break;
            case GameLoadEndlessListVersion.version130New:
                CreatLibLevel(133);
                break;
            case GameLoadEndlessListVersion.version130Now:
                CreatLibLevel(133);
                break;
        }

        // Boards are built only for stage_type 2. This check comes after the track has been
        // created.
        if (InitData.stageData.StageList[LevelNum - 1].stage_type == 2)
        {
            InitBoard();
        }
    }

    public void DynamicRandom130ABTEST()
    {
        if (StartNum < InitData.RandomLvABtestData.RandomLvABtestList.Count)
        {
            // Segments are fetched by their id as a string key. StartNum indexes
            // AllRandomLibPrefabs and AllRandomLibPrefabsDistance together, so both lists must be
            // at least RandomLvABtestList.Count long.
            GameObject PrefabLibs = LibsManager._instance.GetGameObjectInDic("" + AllRandomLibPrefabs[StartNum]);

            if (PrefabLibs == null)
            {
                PrefabLibs = LibsManager._instance.GetGameObjectInDic("" + AllRandomLibPrefabs[StartNum]);
            }
            #region 统计所有道具UI
            // Enemies, cube barriers, players and special glass among the direct children are all
            // counted toward CurrentLVEnemyCount. Deeper descendants are not counted.
            for (int i = 0; i < PrefabLibs.transform.childCount; i++)
            {
                if (PrefabLibs.transform.GetChild(i).tag == "Enemy" || PrefabLibs.transform.GetChild(i).tag == "CubeBarrier" ||
                    PrefabLibs.transform.GetChild(i).tag == "Player" || PrefabLibs.transform.GetChild(i).tag == "SpecialGlass")
                {
                    CurrentLVEnemyCount++;
                }
            }
            #endregion
            //动态创建
            if (PrefabLibs.transform.GetComponent<LibContorl>() == null)
            {
                PrefabLibs.AddComponent<LibContorl>();
            }

            float distance = AllRandomLibPrefabsDistance[StartNum];
            // Each new segment is placed after the last one by the previous segment's half length
            // plus the gap from the table. For example, with lastLibPosZ 200, libHalfLength 30 and
            // gap 10, the new segment sits at z 240.
            float zPos = lastLibPosZ + libHalfLength + distance;

            PrefabLibs.transform.position = new Vector3(0, 0, zPos);
            CreateMoney(PrefabLibs);
            // Bosses are placed only for stage type 4, and only while isRanWanZun is false.
            if (isRanWanZun == false)
            {
                if (InitData.stageData.StageList[LevelNum - 1].type == 4)
                {
                    CreatInstanceRandomBossObj(PrefabLibs, StartNum);
                }
            }
            CreatRandomGoldBox(PrefabLibs, StartNum);
            RoadRandomjoint(PrefabLibs, StartNum);
            // lastLibPosZ must hold this segment's z before the coin, chest and joint placement
            // above finishes and before the next segment is placed.
            lastLibPosZ = PrefabLibs.transform.position.z;

            // libHalfLength is recomputed here for the next placement. For arenas it holds the
            // whole z size of the first child, and for fly-plane segments it holds the fly
            // distance, not a half length.
            if (PrefabLibs.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.ArenaForm)
            {
                ArenaSize = PrefabLibs.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.z;
                libHalfLength = ArenaSize;
            }
            else if (PrefabLibs.GetComponent<PrefabLib>().prefabLibType == PrefabLibType.FlyPLane)
            {
                FlyPlaneSize = UIRewads.Instance.Libs[180].transform.GetChild(0).GetComponent<FallObsController>().FlyDistance;
                libHalfLength = FlyPlaneSize;
            }
            else
            {
                libHalfLength = getLibLength(PrefabLibs);
            }

            PrefabLibs.transform.parent = GameObject.Find("LibParents").transform;

            // lastLibLength is twice libHalfLength. For arena and fly-plane segments this is twice
            // their full size.
            lastLibLength = libHalfLength * 2;
            lastLibPosZ = PrefabLibs.transform.position.z;
            inSceneLibs.Push(PrefabLibs);
            // Only the last table entry places the finish object and stretches one extra road
            // piece 50 times along z past the last segment.
            if (StartNum == InitData.RandomLvABtestData.RandomLvABtestList.Count - 1)
            {
                Instantiate(EndOBJ).transform.position = new Vector3(0, 0, PrefabLibs.transform.position.z + 50 + (libHalfLength / 2));
                float RoadSurfaceZ = getLibLength(PrefabLibs);
                GameObject EndRode = Instantiate(Bumo_road);
                EndRode.transform.SetParent(AllRoad.transform);
                EndRode.transform.position = new Vector3(0, 0, PrefabLibs.transform.position.z + RoadSurfaceZ);
                EndRode.transform.localScale = new Vector3(1, 1, 50);
            }
            // StartNum moves forward after each build, so the next call places the next table
            // entry. Once it reaches the table count, calls do nothing.
            StartNum++;
            if (StartNum < InitData.RandomLvABtestData.RandomLvABtestList.Count)
            {
                // Segments whose id is in this list trigger one more build straight away, so the
                // next segment is placed in the same call instead of waiting for the next build
                // trigger.
                if (AllRandomLibPrefabs[StartNum] == 50 || AllRandomLibPrefabs[StartNum] == 49 || AllRandomLibPrefabs[StartNum] == 55 ||
                    AllRandomLibPrefabs[StartNum] == 56 || AllRandomLibPrefabs[StartNum] == 57 || AllRandomLibPrefabs[StartNum] == 59 ||
                    AllRandomLibPrefabs[StartNum] == 60 || AllRandomLibPrefabs[StartNum] == 108 || AllRandomLibPrefabs[StartNum] == 109 ||
                    AllRandomLibPrefabs[StartNum] == 110)
                {
                    dynamicRandomCreateLib();
                }
            }


        }
    }
}
