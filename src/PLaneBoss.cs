/*
 * Runs a flying boss fight. Start reads the boss stats from CSV text assets, builds weighted lists
 * of drop prefab ids, and sets the health, shield and health-bar references from the row picked by
 * DataCtrl.Instance.PLaneBossdefeatCount. Update then runs ball bursts, the shield-empty fall,
 * side-to-side sway and distance keeping, and, chosen by health layer, an attack timer that drops
 * prefabs or launches jump objects. Collisions lower health only while the boss has fallen, and
 * they may send it back up through GistBosslayerRecoverNormal. At zero health a chain of tweens
 * and coroutines ends in CarMove._instance.BossDie.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PLaneBoss : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it points at whichever boss ran Awake last; other classes reach this boss
    /// through it.
    /// </summary>
    public static PLaneBoss _instance;

    /// <summary>
    /// Update rewrites this every frame from Bosslayer (3, 2, 1 map to First, Second, Third). It
    /// decides which weighted id list, jump prefab array and Lib array the attack timer uses.
    /// </summary>
    public BossAttackType AttackType;
    /// <summary>
    ///   当前飞机类型
    /// </summary>
    public PLaneBossType NowType;
    ///<summary> 记录boss攻击时间 </summary>
    public float times;

    /// <summary>
    /// The attack timer in Update only advances while this is true. Every death path sets it back
    /// to false.
    /// </summary>
    public bool isAttack;

    /// <summary>
    /// True while a ball burst from ShowJumpBoll is running. The whole attack-timer block in Update
    /// is skipped while it is set, so a second burst or drop cannot start until the burst end
    /// clears it.
    /// </summary>
    public bool SumisAttack;

    /// <summary>
    /// Sway bounds are offsets from StartDic, the local x recorded in Start. With StartDic 0,
    /// LeftDic 4 and RightDic 6, the boss turns right once local x drops below -4 and turns left
    /// once it passes 6.
    /// </summary>
    [Header("向左移多少")]
    public float LeftDic;
    /// <summary>
    /// Right-hand offset from StartDic. Passing StartDic + RightDic sets Num to -1.
    /// </summary>
    [Header("向右移多少")]
    public float RightDic;

    /// <summary>
    /// Sway direction sign, either 1 (right) or -1 (left), multiplied into the Translate step in
    /// Update.
    /// </summary>
    public int Num = 1;

    /// <summary>
    /// Sway speed in units per second; the Translate step is scaled by Time.deltaTime.
    /// </summary>
    public float MoveSpeed;

    public int ReduceHpNum = 1;

    /// <summary>
    /// Centre of the sway range, taken from transform.localPosition.x at the end of Start.
    /// </summary>
    private float StartDic;

    #region 定义boss一层三层血量代码
    //boss的颜色
    public Color[] hpColor = new Color[]
    {
        Color.red,
        Color.yellow,
        Color.green
    };
    /// <summary>
    /// One to Six are the colours HFColor writes back to the Blue boss's named material instances
    /// after a white hit flash. Set them in the inspector to match the model's real colours.
    /// </summary>
    public Color one;
    public Color Two;
    public Color Three;
    public Color Four;
    public Color Five;
    public Color Six;
    /// <summary>
    /// Materials tinted white on every counted hit while fallen and restored 0.1 s later. Because
    /// the tint is set on these Material objects themselves, anything else that shares them flashes
    /// too.
    /// </summary>
    public Material[] bossMaterialSelf;
    /// <summary>
    /// Original colours of bossMaterialSelf. They are captured once, on the first hit flash, so
    /// later flashes never record white as the original. The field stays null until then, which
    /// OnDisable checks.
    /// </summary>
    private Color[] bossMaterialSelfColors;

    //boss的单层血量
    public int singleLayerHP = 30;
    //boss得总血量
    public int totalHP = 90;

    /// <summary>
    /// Start replaces this with the root Image of HpManager._instance.BossHpImage, so an inspector
    /// value is not kept.
    /// </summary>
    public UnityEngine.UI.Image hpBg;
    /// <summary>
    /// Filled bar. It is the first child of BossHpImage, and Start requires that child to exist and
    /// to carry an Image.
    /// </summary>
    public UnityEngine.UI.Image hpCurrent;

    //boss的当前血量
    private int currentHP;
    

    /// <summary>
    /// 记录大于零的层数
    /// </summary>
    public int Bosslayer;

    /// <summary>
    /// 一层的血量
    /// </summary>
    public int OnelayerHp;
    /// <summary>
    /// 二层的血量
    /// </summary>
    public int TwolayerHp;
    /// <summary>
    /// 记录第三层的血量
    /// </summary>
    public int ThreelayerHp;

    #endregion
    #region 定义boss晕眩时间
    /// <summary>
    /// Inspector tuning value, default ten.
    /// </summary>
    public float DizzinessTime = 10f;
    #endregion



    #region 定义boss护盾时间
    public float ShieldTime;
    #endregion

    #region 定义boss得攻击死角距离
    /// <summary>
    /// When true, Update pins the boss's world z ahead of the player every frame, so the player
    /// cannot close the gap.
    /// </summary>
    public bool isKeepDistance = true;

    #endregion

    #region 定义boss得击打是否降低血量
    public bool isBeHitReduceHP;
    #endregion

    #region 定义boss得护盾数量
    /// <summary>
    /// 护盾数量
    /// </summary>
    public float BossShieldSumNum = 10;

    #endregion

    #region 定义boss得护盾是否突破
    /// <summary>
    /// The value of Bosslayer at the moment the shield broke. OnCollisionEnter compares the current
    /// layer with it to tell hits that still deal fall-layer damage from hits that send the boss
    /// back up.
    /// </summary>
    public float LastDizzinessNum;
    /// <summary>
    ///boss是否晕眩 
    /// </summary>
    public bool isDizziness;
    /// <summary>
    /// 晕眩是否
    /// </summary>
    public bool isBossReturn;
    #endregion


    #region 是否关闭特效显示
    public GameObject ShieldEndEff;
    #endregion



    #region 护盾重生子弹
    /// <summary>
    /// While positive, Update lowers this by one per frame, not per second.
    /// </summary>
    public float RebirthBossBullet;
    #endregion

    #region boss子弹
    [Header("boss子弹")]
    public GameObject BOSS_bullet;
    #endregion
    #region 定义boss是否第一次死亡
    /// <summary>
    /// Set by every death path. Once true, the whole behaviour block in Update (shield, sway,
    /// distance keeping and attacks) stops running.
    /// </summary>
    public bool bossIsDie;
    #endregion

    #region 定义boss是否开启护盾模式
    public bool isOpenShield;
    #endregion


    /// <summary>
    /// 击打boss得次数
    /// </summary>
    public int DizzinessNum;


    #region 列车boss子弹
    public GameObject RowBossBullet;
    #endregion


    #region 第一个喷射子弹

    public int FirestFireBullet;


    #endregion

    #region 是否开始练习
    /// <summary>
    /// Master switch for the fight. The behaviour block in Update runs only while this is true and
    /// bossIsDie is false.
    /// </summary>
    public bool isStartExercise;
    #endregion

    #region BOSS漸變血條
    /// <summary>
    /// Second bar image, a grandchild of BossHpImage. UpdateUI gives it the same fill as hpCurrent,
    /// but in the zero-health branch it eases down at half hpCurrent's rate.
    /// </summary>
    public UnityEngine.UI.Image hpGradient;
    #endregion


    /// <summary>
    /// Starting total health, kept fixed after Start as the denominator of the bar fill. totalHP
    /// counts down from it.
    /// </summary>
    public float BloodsStage;


    #region 定义弹力球
    [Header("弹力球")]
    public GameObject boll;
    #endregion


    #region 小关时的定时组

    /// <summary>
    /// Weighted pool of Lib prefab ids for the first stage, built in Start by repeating each libsid
    /// weight1 times. A uniform pick from the list is then a weighted pick.
    /// </summary>
    public List<int> First_stage = new List<int>();

    /// <summary>
    /// Same as First_stage, but built from weight2 and used while Bosslayer is 2.
    /// </summary>
    public List<int> Second_stage = new List<int>();

    /// <summary>
    /// Same as First_stage, but built from weight3 and used while Bosslayer is 1.
    /// </summary>
    public List<int> Third_stage = new List<int>();




    #endregion



    #region 移动为半血时右转

    private float reducetime1;
    private float reducetime2;
    private float reducetime3;


    /// <summary>
    /// Counts hits that land on the fall layer, and is never reset here. Once it reaches 10 and
    /// isBeHitDown is true, Update tilts the boss every frame.
    /// </summary>
    public int ReduceHPNum;

    #endregion


    #region 移动减速设置

    /// <summary>
    /// Together with ReduceHPNum reaching 10, this enables the tilt tween at the end of Update.
    /// </summary>
    public bool isBeHitDown;


    #endregion


    #region 按层摆放Lib预设

    /// <summary>
    /// Prefabs for the Blue boss's first-stage drops, picked with equal odds. SecondLibs and
    /// ThridLibs serve stages two and three. Each array needs at least one entry, because
    /// Random.Range(0, 0) returns 0 and indexing then fails.
    /// </summary>
    public GameObject[] FirestLibs;
    public GameObject[] SecondLibs;
    public GameObject[] ThridLibs;

    #endregion

    #region 预设的弹腾移动

    /// <summary>
    /// Spawned on every third first-stage attack trigger. SecondJump and ThirdJump are arrays
    /// picked at random for the later stages.
    /// </summary>
    public GameObject firstJump;
    public GameObject[] SecondJump;
    public GameObject[] ThirdJump;
    #endregion


    #region 记录boss抛石头得总数

    /// <summary>
    /// Counts attack triggers where the player exists. Values 1 and 2 drop a Lib or start a ball
    /// burst. Reaching 3 spawns a jump object and resets the count to 0, so the cycle runs drop,
    /// drop, jump.
    /// </summary>
    public int GetJumpCount;
    #endregion

    #region 定义boss掉落开启

    public bool isFall;

    #endregion


    #region 定义攻击boss击中的特效
    [Header("定义攻击boss击中的特效")]
    public GameObject Hiteff;

    #endregion


    #region 定义炸毁路段的炸弹
    /// <summary>
    /// Spawned only for PLBPLaneboss when a jump object appears. Its PLaneBossJumpBoom component
    /// must exist, because the spawn code assigns JumpTarget on it straight away.
    /// </summary>
    [Header("定义炸毁路段的炸弹")]
    public GameObject BoomTanHuang;

    #endregion

    #region 定义弹弹球的所有材质
    /// <summary>
    /// Ball materials are picked with Random.Range(0, 4), so the array needs at least four entries.
    /// </summary>
    [Header("定义弹弹球的所有材质")]
    public Material[] JumpBollMaterial;

    #endregion

    #region 定义小飞机预制体
    /// <summary>
    /// Spawned at the boss when the shield breaks. RecordSmallPLane keeps it so that the return or
    /// death can destroy it.
    /// </summary>
    [Header("小飞机")]
    public GameObject SmallPlane;

    #endregion

    #region 记录是否掉落
    /// <summary>
    /// True from the shield break until the return tween completes. While set, the sway stops and
    /// collisions lower health.
    /// </summary>
    public bool BossIsZhuiLuo;

    public GameObject RecordSmallPLane;


    #endregion


    #region 定义球是否叠加第二个
    /// <summary>
    /// Burst flags: TwoJumpBoll runs a burst with AllThrowNum 1, ThreeJumpBoll one with 2 and
    /// ThirdJumpBoll one with 3. ShowJumpBoll sets only one per call, and Update clears it when the
    /// burst ends.
    /// </summary>
    bool TwoJumpBoll;

    bool ThreeJumpBoll;

    bool ThirdJumpBoll;
    #endregion


    #region 定义叠加时间
    /// <summary>
    /// Seconds since the last burst throw. All three burst flags share it, and it is reset after
    /// each throw, so extra balls come 0.8 s apart.
    /// </summary>
    float timesJump;
    #endregion


    #region 定义投掷次数
    /// <summary>
    /// Throws counted in the current burst. It is compared with AllThrowNum, the limit set by
    /// ShowJumpBoll.
    /// </summary>
    int ThrowNum;
    int AllThrowNum;
    #endregion


    #region 记录库的缩放

    /// <summary>
    /// Full scale of the last dropped Lib, captured before it is shrunk to 0.1. DOScale receives
    /// the Vector3 by value, so a later drop overwriting this field does not change a grow tween
    /// already running.
    /// </summary>
    public Vector3 libScale;
    #endregion


    #region 定义Boss死亡的tween

    /// <summary>
    /// Holds the return tween started by GistBosslayerRecoverNormal. Each death path kills it, so a
    /// boss dying mid-return is not pulled back to y 14.5.
    /// </summary>
    public Tween BossDie;
    public Tween BossBack;
    #endregion


    #region 击中时材质的闪烁
    /// <summary>
    /// Swapped onto child 1's SkinnedMeshRenderer for 0.2 s on a PLBPLaneboss hit. CloseAniMaterial
    /// then puts Nowmaterial back.
    /// </summary>
    [Header("击打闪光材质")]
    public Material BeHitmaterial;
    /// <summary>
    /// 自身还原材质
    /// </summary>
    [Header("自身材质")]
    public Material Nowmaterial;

    #endregion

    #region 定义死亡的gameobject

    /// <summary>
    /// Used only by DeadEffect: each needs a DeadEffect component whose Show is called.
    /// </summary>
    public Transform deadBody;
    public Transform deadHand;


    #endregion


    #region 定义破碎特效
    public ParticleSystem effect;
    #endregion


    #region Boss爆炸时生成钞票和钻石

    public GameObject BossDieBoomMoney;
    #endregion


    #region 定义钻石预制体

    public GameObject ZuanShi;

    #endregion


    #region 定义球的阴影
    /// <summary>
    /// Shadow prefab spawned for each thrown ball. Its BollYinYing component's target is set to the
    /// ball.
    /// </summary>
    [Header("定义球的阴影")]
    public GameObject BollYinYing;
    #endregion

    /// <summary>
    /// Registers this boss as the shared instance before any Start runs.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// If the component is disabled during a hit flash, the 0.1 s restore coroutine stops with it.
    /// Writing back the cached colours here keeps the materials from being left white.
    /// </summary>
    void OnDisable()
    {
        // Null means no hit flash has happened yet, so there is nothing to restore.
        if (bossMaterialSelfColors != null)
        {
            for (int i = 0; i < bossMaterialSelf.Length; i++)
            {
                bossMaterialSelf[i].color = bossMaterialSelfColors[i];
            }
        }
    }

    /// <summary>
    /// Caches the material colours only on the first call. The early return keeps a flash that
    /// overlaps an earlier one from recording the white tint as the original.
    /// </summary>
    private void SaveBossMaterialSelf()
    {
        if (bossMaterialSelfColors != null)
        {
            return;
        }
        bossMaterialSelfColors = new Color[bossMaterialSelf.Length];
        for (int i = 0; i < bossMaterialSelf.Length; i++)
        {
            bossMaterialSelfColors[i] = bossMaterialSelf[i].color;
        }
    }

    /// <summary>
    /// Waits 0.1 s, then restores every cached colour. It relies on SaveBossMaterialSelf having run
    /// first, which the shown hit paths always do.
    /// </summary>
    private IEnumerator RestoreBossMaterialSelf()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < bossMaterialSelf.Length; i++)
        {
            bossMaterialSelf[i].color = bossMaterialSelfColors[i];
        }
    }

    /// <summary>
    /// Loads both CSV tables, expands the drop weights into the stage lists, then sets health,
    /// shield and the health-bar UI from the current boss row. Order matters: singleLayerHP must be
    /// set before CurrentHP is assigned, because that assignment computes Bosslayer.
    /// </summary>
    void Start()
    {
        // If either text asset is missing, Start returns early. Health, the stage lists, the UI
        // references and StartDic then keep their inspector or default values.
        TextAsset textAsset = Resources.Load("PLaneBossJson/PLaneBossList") as TextAsset;

        if (!textAsset)
        {
            return;
        }
        // Splitting on both \r and \n with RemoveEmptyEntries accepts Windows or Unix line endings
        // and drops blank lines. Row 0 is a header, which is why the loop starts at 1.
        string[] lineArray = textAsset.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

        // A fresh table object replaces any earlier one, so rows are not appended again on a
        // second load.
        InitData.PlaneBossData = new PLaneBossData();

        for (int i = 1; i < lineArray.Length; i++)
        {
            PLaneBossModle PlaneBossmodle;

            // Each row needs at least six integer columns. int.Parse throws on a non-number, and a
            // short row throws when indexed.
            string[] args = lineArray[i].Split(new char[] { ',' });
            PlaneBossmodle.ID = int.Parse(args[0]);
            PlaneBossmodle.BeHitCount = int.Parse(args[1]);
            PlaneBossmodle.SumHP = int.Parse(args[2]);
            // AttackSpeed is compared in Update with the seconds accumulated in times, so it acts
            // as the attack interval in whole seconds.
            PlaneBossmodle.AttackSpeed = int.Parse(args[3]);
            PlaneBossmodle.ShieldCount = int.Parse(args[4]);
            PlaneBossmodle.ReduceNum = int.Parse(args[5]);
            InitData.PlaneBossData.PLaneBossList.Add(PlaneBossmodle);
        }

        TextAsset textAssetLib1 = Resources.Load("PLaneBossJson/PlaneBossLibJson") as TextAsset;

        if (!textAssetLib1)
        {
            return;
        }
        // The second table uses the same line splitting and header skip as the first. Each row
        // holds a row id, a Lib prefab id and three stage weights.
        string[] lineArrayLibs1 = textAssetLib1.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

        InitData.PLaneBossLibsData = new PLaneBossLibsData();

        for (int i = 1; i < lineArrayLibs1.Length; i++)
        {
            PlaneBossLibsModle PlaneBossLibsmodle;

            string[] args = lineArrayLibs1[i].Split(new char[] { ',' });
            PlaneBossLibsmodle.id = int.Parse(args[0]);
            PlaneBossLibsmodle.libsid = int.Parse(args[1]);
            PlaneBossLibsmodle.weight1 = int.Parse(args[2]);
            PlaneBossLibsmodle.weight2 = int.Parse(args[3]);
            PlaneBossLibsmodle.weight3 = int.Parse(args[4]);
            InitData.PLaneBossLibsData.PLaneBossLibsList.Add(PlaneBossLibsmodle);
        }



        // Expansion example: rows (libsid 7, weight1 3) and (libsid 9, weight1 1) give First_stage
        // = [7, 7, 7, 9], so a uniform pick returns 7 three times in four. A weight of 0 leaves
        // the id out of that stage.
        for (int i = 0; i < InitData.PLaneBossLibsData.PLaneBossLibsList.Count; i++)
        {
            for (int x = 0; x < InitData.PLaneBossLibsData.PLaneBossLibsList[i].weight1; x++)
            {
                First_stage.Add(InitData.PLaneBossLibsData.PLaneBossLibsList[i].libsid);
            }



            for (int x = 0; x < InitData.PLaneBossLibsData.PLaneBossLibsList[i].weight2; x++)
            {
                Second_stage.Add(InitData.PLaneBossLibsData.PLaneBossLibsList[i].libsid);
            }


            for (int x = 0; x < InitData.PLaneBossLibsData.PLaneBossLibsList[i].weight3; x++)
            {
                Third_stage.Add(InitData.PLaneBossLibsData.PLaneBossLibsList[i].libsid);
            }
        }



        // The row is chosen by position, DataCtrl.Instance.PLaneBossdefeatCount, not by its ID
        // column, so the defeat count must be below the row count. The same PlaneBossHp result
        // also seeds BloodsStage, the fixed denominator of the bar.
        totalHP = GameManager._instance.PlaneBossHp(InitData.PlaneBossData.PLaneBossList[DataCtrl.Instance.PLaneBossdefeatCount].SumHP);

        BloodsStage = GameManager._instance.PlaneBossHp(InitData.PlaneBossData.PLaneBossList[DataCtrl.Instance.PLaneBossdefeatCount].SumHP);

        // Also the value the shield is refilled to in GistBosslayerRecoverNormal.
        BossShieldSumNum = InitData.PlaneBossData.PLaneBossList[DataCtrl.Instance.PLaneBossdefeatCount].ShieldCount;
        // Integer third of total health. For 90 it is 30, which gives three even layers. For 100
        // it is 33, so 100 starts at Bosslayer 4 (33 × 3 = 99 plus one left over). The loaded
        // health must be at least 3, or later layer maths divides by zero.
        singleLayerHP = GameManager._instance.PlaneBossHp(InitData.PlaneBossData.PLaneBossList[DataCtrl.Instance.PLaneBossdefeatCount].SumHP) / 3;


        // Hides the normal level progress widgets while the boss fight is on screen.
        UIManager._instance.PassLVrecord.gameObject.SetActive(false);
        UIManager._instance.playerProgress.SetActive(false);

        // Layer thresholds in integer maths. totalHP 90 gives 60, 30 and 0; totalHP 100 gives 66,
        // 33 and 0.
        OnelayerHp = totalHP / 3 * 2;
        TwolayerHp = totalHP / 3;
        ThreelayerHp = 0;
        // Expects BossHpImage to have an Image on itself, on its first child and on that child's
        // first child. A missing level throws here.
        hpBg = HpManager._instance.BossHpImage.transform.GetComponent<UnityEngine.UI.Image>();
        hpCurrent = HpManager._instance.BossHpImage.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
        hpGradient = HpManager._instance.BossHpImage.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>();




        HpManager._instance.BossHpImage.gameObject.SetActive(true);

        UIManager._instance.PlaneBossShield.SetActive(true);

        // Assigned through the property so that ShowHPLayer sets Bosslayer from the full health.
        CurrentHP = totalHP;

        // Recorded last, from the scene position, as the centre of the sway.
        StartDic = (transform.localPosition.x);
    }

    /// <summary>
    /// The setter recomputes Bosslayer on every write, including each ChangeHP call and its clamp
    /// to zero. Writing the currentHP field directly would leave Bosslayer stale.
    /// </summary>
    public int CurrentHP
    {
        get
        {
            return currentHP;
        }
        set
        {
            currentHP = value;
            ShowHPLayer();
        }
    }

    #region 更新UI

    /// <summary>
    /// The bar is driven by totalHP, not CurrentHP. On each hit both images are set to the share of
    /// health left.
    /// </summary>
    void UpdateUI()
    {
        // At zero or below, both bars ease toward empty and HpManager is told the boss died. The
        // code then falls through to the general fill assignment below.
        if (totalHP <= 0)
        {


            if (hpCurrent != null)
            {
                float currentfillAmount = hpCurrent.fillAmount;
                hpCurrent.fillAmount = Mathf.Lerp(currentfillAmount, 0f, Time.deltaTime * 10f);
            }

            if (hpGradient != null)
            {
                float currentfillAmount = hpGradient.fillAmount;
                hpGradient.fillAmount = Mathf.Lerp(currentfillAmount, 0f, Time.deltaTime * 5f);
            }



            HpManager._instance.BossDieUI();
        }

        // An int divided by the float BloodsStage gives float division, so 45 / 90 gives 0.5
        // rather than 0.
        float newFillAmount = totalHP / BloodsStage;

        if (hpCurrent != null)
        {
            hpCurrent.fillAmount = newFillAmount;
        }

        if (hpGradient != null)
        {
            hpGradient.fillAmount = newFillAmount;
        }
    }

    #endregion


    public float NowNums = 1;
    public float lastNums = 1;


    float lastLengths = 1f;

    /// <summary>
    /// Runs the ball bursts, the health text and the End(Clone) hiding every frame, whatever the
    /// fight state. The shield, sway, distance and attack logic run only while isStartExercise is
    /// set and the boss is alive.
    /// </summary>
    void Update()
    {


        // Burst trace with AllThrowNum 1 on a fresh boss. ThrowNum 0 throws and becomes 1; then 1
        // equals the limit, so the burst ends and ThrowNum is reset to 0. The increment that
        // follows leaves it at 1, so the first burst adds two balls and later bursts add one.
        if (TwoJumpBoll)
        {
            timesJump += Time.deltaTime;


            // The 0.8 s threshold spaces each extra throw. ShowJumpBoll already threw the opening
            // ball, so these come on top of it.
            if (ThrowNum <= AllThrowNum && timesJump > 0.8f)
            {
                ShowJump();
                timesJump = 0f;

                if (ThrowNum == AllThrowNum)
                {

                    ThrowNum = 0;
                    SumisAttack = false;
                    TwoJumpBoll = false;
                    timesJump = 0f;
                }
                ThrowNum++;
            }

        }


        // Same counting as the TwoJumpBoll block, for the burst ShowJumpBoll starts with
        // AllThrowNum 2.
        if (ThreeJumpBoll)
        {
            timesJump += Time.deltaTime;


            if (ThrowNum <= AllThrowNum && timesJump > 0.8f)
            {
                ShowJump();
                timesJump = 0f;

                if (ThrowNum == AllThrowNum)
                {

                    ThrowNum = 0;
                    SumisAttack = false;
                    ThreeJumpBoll = false;
                    timesJump = 0f;
                }
                ThrowNum++;
            }

        }


        // Same counting again, for the burst with AllThrowNum 3.
        if (ThirdJumpBoll)
        {
            timesJump += Time.deltaTime;


            if (ThrowNum <= AllThrowNum && timesJump > 0.8f)
            {
                ShowJump();
                timesJump = 0f;

                if (ThrowNum == AllThrowNum)
                {

                    ThrowNum = 0;
                    SumisAttack = false;
                    ThirdJumpBoll = false;
                    timesJump = 0f;
                }
                ThrowNum++;
            }

        }



        // Shows totalHP, not CurrentHP, so the text follows the uncapped total that can go below
        // zero.
        HpManager._instance.ShowBossHpText(totalHP);

        // Searches the scene by name every frame and hides any object named End(Clone) while this
        // boss exists. Only the first match found each frame is hidden.
        if (GameObject.Find("End(Clone)") != null)
        {
            GameObject.Find("End(Clone)").gameObject.SetActive(false);

        }


        if (isStartExercise && !bossIsDie)
        {


            // The switch arms take no action; the counter simply falls by one each frame while
            // positive.
            if (RebirthBossBullet > 0)
            {
                switch (AttackType)
                {
                    case BossAttackType.First_stage:
                        break;
                    case BossAttackType.Second_stage:
                        break;
                    case BossAttackType.Third_stage:

                        break;
                    default:
                        break;
                }

                RebirthBossBullet--;
            }

            // The shield bar treats 10 as full: BossShieldSumNum 5 gives fill 0.5. Counts above 10
            // give a fill above 1.
            UIManager._instance.PlaneBossShield.transform.GetChild(0).GetComponent<Image>().fillAmount = BossShieldSumNum / 10f;

            // Fires once per shield break. Setting isDizziness at the end keeps it from running
            // again each frame until GistBosslayerRecoverNormal clears it.
            if (BossShieldSumNum <= 0 && !isDizziness)
            {

                AudioCtrl.Instance.PlaySfx(AudioSFXType.BossDizziness);

                BossIsZhuiLuo = true;
                // Switches children 2–5 on and child 6 off. GistBosslayerRecoverNormal reverses
                // exactly these indices, so the prefab needs at least seven children in this
                // order.
                transform.GetChild(2).gameObject.SetActive(true);
                transform.GetChild(3).gameObject.SetActive(true);
                transform.GetChild(4).gameObject.SetActive(true);
                transform.GetChild(5).gameObject.SetActive(true);
                transform.GetChild(6).gameObject.SetActive(false);


                // The small plane starts at the boss's position, rises to y 20, settles at y 16
                // and then turns to y-rotation 180. Each step starts only when the previous tween
                // completes.
                GameObject newSmallPlane = GameObject.Instantiate(SmallPlane);

                RecordSmallPLane = newSmallPlane;
                newSmallPlane.transform.rotation = Quaternion.Euler(0,-180,0);
                newSmallPlane.transform.position = transform.position;




                newSmallPlane.transform.DOMoveY(20f, 1f).OnComplete(() =>
                {
                    newSmallPlane.transform.DOMoveY(16f, 1f).OnComplete(() =>
                    {


                        newSmallPlane.transform.DORotate(new Vector3(0f, 180f, 0f), 1f);


                    });
                });
                isFall = true;

                // Recording the current layer here lets OnCollisionEnter notice once fall-time
                // damage has pushed health into a lower layer.
                LastDizzinessNum = Bosslayer;

                this.transform.DORotate(new Vector3(16.709f, 0, 0), 1.4f);

                // Drops the boss to y 4 over one second while it pitches forward, then levels it
                // out.
                transform.DOMoveY(4f, 1f).OnComplete(() =>
                {
                    this.transform.DORotate(new Vector3(0, 0, 0), 1f);


                });
                isDizziness = true;
            }




            //boss左右摆动
            if (!BossIsZhuiLuo)
            {
                // Translate moves along the boss's own right axis, while the bounds check reads
                // local x. Num flips to 1 below the left bound and to -1 above the right bound, so
                // the boss swings inside the range.
                transform.Translate(Vector3.right * Num * MoveSpeed * Time.deltaTime);
                if (transform.localPosition.x < StartDic - LeftDic)
                {
                    Num = 1;
                }

                if (transform.localPosition.x > StartDic + RightDic)
                {
                    Num = -1;
                }
            }



            // Each frame the boss's z is set ahead of the player: by GameManager's
            // cantAttackDistance for PLBPLaneboss and by a fixed 100 for BluePLaneboss. Other
            // types are left where they are.
            if (isKeepDistance)
            {
                if (GameObject.Find("PLayerNow(Clone)") != null)
                {
                    switch (NowType)
                    {
                        case PLaneBossType.PLBPLaneboss:
                            transform.position = new Vector3(transform.position.x, transform.position.y, GameObject.Find("PLayerNow(Clone)").transform.position.z + GameManager._instance.cantAttackDistance);
                            break;
                        case PLaneBossType.BluePLaneboss:
                            transform.position = new Vector3(transform.position.x, transform.position.y, GameObject.Find("PLayerNow(Clone)").transform.position.z + 100);
                            break;
                        default:
                            break;
                    }

                }

            }



            // Only layers 3, 2 and 1 change the stage. At 0, or at 4 when health does not split
            // evenly into three layers, AttackType keeps its previous value.
            switch (Bosslayer)
            {
                case 3:
                    AttackType = BossAttackType.First_stage;

                    break;
                case 2:
                    AttackType = BossAttackType.Second_stage;

                    break;
                case 1:
                    AttackType = BossAttackType.Third_stage;

                    break;

                default:
                    break;
            }

            // A running ball burst pauses the attack timer entirely, so times does not grow during
            // it.
            if (!SumisAttack)
            {
                #region 计时器
                if (isAttack)
                {

                    // Accumulates seconds, then resets to 0 once it passes the boss row's
                    // AttackSpeed.
                    times += Time.deltaTime;


                    switch (AttackType)
                    {
                        case BossAttackType.First_stage:

                            // The row is looked up again by PLaneBossdefeatCount, so changing that
                            // count during the fight changes the interval.
                            if (times > InitData.PlaneBossData.PLaneBossList[DataCtrl.Instance.PLaneBossdefeatCount].AttackSpeed)
                            {

                                // If the player object is absent or UIManager reports
                                // isFireBullet, this turn does nothing. times is still reset
                                // below, so the next try waits a full interval.
                                if (GameObject.Find("PLayerNow(Clone)") && !UIManager._instance.isFireBullet)
                                {
                                    GetJumpCount++;


                                    if (GetJumpCount >= 3)
                                    {
                                        // The jump object is placed on the centre line at ground
                                        // height, level with the boss's z, and gets a LibContorl
                                        // like the drops.
                                        GameObject newJumpBoom = GameObject.Instantiate(firstJump);
                                        newJumpBoom.transform.position = new Vector3(0, 0, transform.position.z);
                                        newJumpBoom.AddComponent<LibContorl>();
                                        GetJumpCount = 0;

                                        switch (NowType)
                                        {
                                            case PLaneBossType.BluePLaneboss:



                                                break;
                                            case PLaneBossType.PLBPLaneboss:
                                                // PLBPLaneboss pulses its PutObj animation and
                                                // launches BoomTanHuang from its own position toward
                                                // the new jump object. BluePLaneboss spawns only the
                                                // jump object.
                                                PLaneBossAni("PutObj", true);
                                                StartCoroutine(CloseAni("PutObj", false));
                                                GameObject newJumpBoomBoom = GameObject.Instantiate(BoomTanHuang);
                                                newJumpBoomBoom.transform.position = this.transform.position;
                                                newJumpBoomBoom.transform.GetComponent<PLaneBossJumpBoom>().JumpTarget = newJumpBoom;
                                            
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (NowType)
                                        {
                                            case PLaneBossType.PLBPLaneboss:
                                                // Random.Range with int bounds excludes the upper
                                                // bound, so this is 0 or 1 with even odds: 0 starts
                                                // a ball burst, 1 drops a Lib.
                                                int randcount0 = UnityEngine.Random.Range(0, 2);
                                                if (randcount0 == 0)
                                                {
                                                    SumisAttack = true;

                                                    ShowJumpBoll();
                                                }
                                                else if (randcount0 == 1)
                                                {
                                                    PLaneBossAni("PutObj", true);
                                                    StartCoroutine(CloseAni("PutObj", false));

                                                    AudioCtrl.Instance.PlaySfx(AudioSFXType.BossAttack);
                                                    // A weighted pick of a prefab id from the stage
                                                    // list. The list must not be empty, or indexing it
                                                    // throws.
                                                    int rand = First_stage[UnityEngine.Random.Range(0, First_stage.Count)];

                                                    // Every id in the stage lists needs a prefab at this
                                                    // Resources path, or Instantiate receives null.
                                                    GameObject LibResources = Resources.Load("CreatPrefab/Library/NewLibrary/" + rand) as GameObject;
                                                    var newLib = GameObject.Instantiate(LibResources);



                                                    // The full scale is kept before shrinking, so the
                                                    // grow tween can restore it.
                                                    libScale = newLib.transform.localScale;

                                                    newLib.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                                                    // The drop starts small at y 14.5 on the centre
                                                    // line, 10 units behind the boss's z, then grows and
                                                    // falls to y 1.
                                                    newLib.transform.position = new Vector3(0, 14.5f, transform.position.z - 10);

                                                    newLib.AddComponent<LibContorl>();

                                                    if (!isDizziness)
                                                    {
                                                        // Places the ground marker from BulletManager under
                                                        // the drop at y 0. This is skipped while the boss is
                                                        // dizzy.
                                                        BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.PutEff).transform.position = new Vector3(newLib.transform.position.x, 0, newLib.transform.position.z);
                                                    }




                                                    var mm = Resources.Load("Materials/Lv" + 6 + "/1") as Material;

                                                    // Only direct children are visited. Enemy-tagged
                                                    // children get the shared material and Discrete
                                                    // collision detection, and every Enemy or Player
                                                    // child with a Rigidbody is made kinematic. This
                                                    // lets the pieces follow the parent's tween instead
                                                    // of falling on their own.
                                                    for (int i = 0; i < newLib.transform.childCount; i++)
                                                    {
                                                        if (newLib.transform.GetChild(i).tag == "Enemy")
                                                        {
                                                            if (newLib.transform.GetChild(i).GetComponent<Renderer>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Renderer>().material = mm;
                                                            }

                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
                                                            }




                                                        }

                                                        if (newLib.transform.GetChild(i).tag == "Enemy" || newLib.transform.GetChild(i).tag == "Player")
                                                        {



                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;


                                                            }
                                                        }


                                                    }



                                                    // The scale and the y move both take one second, so
                                                    // the drop reaches full size as it lands at y 1.
                                                    newLib.transform.DOScale(libScale, 1f);

                                                    // When the fall completes, all child Rigidbodies,
                                                    // whatever their tag, stop being kinematic, and
                                                    // physics takes over from the tween.
                                                    newLib.transform.DOMoveY(1f, 1f).OnComplete(() =>
                                                    {
                                                        for (int i = 0; i < newLib.transform.childCount; i++)
                                                        {
                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;


                                                            }
                                                        }
                                                    }).SetEase(Ease.InOutCirc);
                                                    if (newLib.transform.position.y <= 1)
                                                    {
                                                        for (var i = 0; i < newLib.transform.childCount; i++)
                                                        {

                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
                                                            }
                                                        }
                                                    }

                                                }




                                                break;
                                            default:

                                                break;
                                        }


                                        // BluePLaneboss always takes this path on non-jump turns,
                                        // since the switch above has no arm for it. It picks from
                                        // the FirestLibs prefabs with equal odds instead of the
                                        // weighted id list.
                                        if (NowType == PLaneBossType.BluePLaneboss)
                                        {



                                            AudioCtrl.Instance.PlaySfx(AudioSFXType.BossAttack);
                                            var newLib = GameObject.Instantiate(FirestLibs[UnityEngine.Random.Range(0, FirestLibs.Length)]);



                                            // The copy is created without a parent, so its
                                            // lossyScale matches its localScale.
                                            libScale = newLib.transform.lossyScale;

                                            newLib.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                                            newLib.transform.position = new Vector3(0, 14.5f, transform.position.z - 10);

                                            newLib.AddComponent<LibContorl>();

                                            if (!isDizziness)
                                            {
                                                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.PutEff).transform.position = new Vector3(newLib.transform.position.x, 0, newLib.transform.position.z);
                                            }

                                            var mm = Resources.Load("Materials/Lv" + 6 + "/1") as Material;

                                            for (int i = 0; i < newLib.transform.childCount; i++)
                                            {
                                                if (newLib.transform.GetChild(i).tag == "Enemy")
                                                {
                                                    if (newLib.transform.GetChild(i).GetComponent<Renderer>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Renderer>().material = mm;
                                                    }

                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
                                                    }




                                                }

                                                if (newLib.transform.GetChild(i).tag == "Enemy" || newLib.transform.GetChild(i).tag == "Player")
                                                {



                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;


                                                    }
                                                }


                                            }



                                            newLib.transform.DOScale(libScale, 1f);

                                            newLib.transform.DOMoveY(1f, 1f).OnComplete(() =>
                                            {
                                                for (int i = 0; i < newLib.transform.childCount; i++)
                                                {
                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;


                                                    }
                                                }
                                            }).SetEase(Ease.InOutCirc);
                                            if (newLib.transform.position.y <= 1)
                                            {
                                                for (var i = 0; i < newLib.transform.childCount; i++)
                                                {

                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
                                                    }
                                                }
                                            }


                                        }
                                    }






                                }
                                times = 0;
                            }

                            break;

                        // Second-stage attack: the same flow as the first stage, but with
                        // Second_stage ids, a random SecondJump prefab and SecondLibs for the Blue
                        // boss.
                        case BossAttackType.Second_stage:
                            if (times > InitData.PlaneBossData.PLaneBossList[DataCtrl.Instance.PLaneBossdefeatCount].AttackSpeed)
                            {

                                if (GameObject.Find("PLayerNow(Clone)") && !UIManager._instance.isFireBullet)
                                {
                                    GetJumpCount++;


                                    if (GetJumpCount >= 3)
                                    {
                                        GameObject newJumpBoom = GameObject.Instantiate(SecondJump[UnityEngine.Random.Range(0, SecondJump.Length)]);
                                        newJumpBoom.transform.position = new Vector3(0, 0, transform.position.z);
                                        newJumpBoom.AddComponent<LibContorl>();
                                        GetJumpCount = 0;

                                        switch (NowType)
                                        {
                                            case PLaneBossType.BluePLaneboss:



                                                break;
                                            case PLaneBossType.PLBPLaneboss:
                                                PLaneBossAni("PutObj", true);
                                                StartCoroutine(CloseAni("PutObj", false));
                                                GameObject newJumpBoomBoom = GameObject.Instantiate(BoomTanHuang);
                                                newJumpBoomBoom.transform.position = this.transform.position;
                                                newJumpBoomBoom.transform.GetComponent<PLaneBossJumpBoom>().JumpTarget = newJumpBoom;

                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (NowType)
                                        {
                                            case PLaneBossType.PLBPLaneboss:
                                                int randcount0 = UnityEngine.Random.Range(0, 2);
                                                if (randcount0 == 0)
                                                {
                                                    SumisAttack = true;

                                                    ShowJumpBoll();
                                                }
                                                else if (randcount0 == 1)
                                                {
                                                    PLaneBossAni("PutObj", true);
                                                    StartCoroutine(CloseAni("PutObj", false));
                                                    AudioCtrl.Instance.PlaySfx(AudioSFXType.BossAttack);
                                                    int rand = Second_stage[UnityEngine.Random.Range(0, Second_stage.Count)];

                                                    GameObject LibResources = Resources.Load("CreatPrefab/Library/NewLibrary/" + rand) as GameObject;
                                                    var newLib = GameObject.Instantiate(LibResources);



                                                    libScale = newLib.transform.localScale;

                                                    newLib.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                                                    newLib.transform.position = new Vector3(0, 14.5f, transform.position.z - 10);

                                                    newLib.AddComponent<LibContorl>();

                                                    if (!isDizziness)
                                                    {
                                                        BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.PutEff).transform.position = new Vector3(newLib.transform.position.x, 0, newLib.transform.position.z);
                                                    }




                                                    var mm = Resources.Load("Materials/Lv" + 6 + "/1") as Material;

                                                    for (int i = 0; i < newLib.transform.childCount; i++)
                                                    {


                                                        if (newLib.transform.GetChild(i).tag == "Enemy")
                                                        {
                                                            if (newLib.transform.GetChild(i).GetComponent<Renderer>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Renderer>().material = mm;
                                                            }

                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
                                                            }




                                                        }

                                                        if (newLib.transform.GetChild(i).tag == "Enemy" || newLib.transform.GetChild(i).tag == "Player")
                                                        {



                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;


                                                            }
                                                        }


                                                    }



                                                    newLib.transform.DOScale(libScale, 1f);

                                                    newLib.transform.DOMoveY(1f, 1f).OnComplete(() =>
                                                    {
                                                        for (int i = 0; i < newLib.transform.childCount; i++)
                                                        {
                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;


                                                            }
                                                        }
                                                    }).SetEase(Ease.InOutCirc);
                                                    if (newLib.transform.position.y <= 1)
                                                    {
                                                        for (var i = 0; i < newLib.transform.childCount; i++)
                                                        {

                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
                                                            }
                                                        }
                                                    }

                                                }




                                                break;
                                            default:

                                                break;
                                        }


                                        if (NowType == PLaneBossType.BluePLaneboss)
                                        {


                                            AudioCtrl.Instance.PlaySfx(AudioSFXType.BossAttack);
                                            var newLib = GameObject.Instantiate(SecondLibs[UnityEngine.Random.Range(0, SecondLibs.Length)]);



                                            libScale = newLib.transform.lossyScale;

                                            newLib.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                                            newLib.transform.position = new Vector3(0, 14.5f, transform.position.z - 10);

                                            newLib.AddComponent<LibContorl>();

                                            if (!isDizziness)
                                            {
                                                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.PutEff).transform.position = new Vector3(newLib.transform.position.x, 0, newLib.transform.position.z);
                                            }

                                            var mm = Resources.Load("Materials/Lv" + 6 + "/1") as Material;

                                            for (int i = 0; i < newLib.transform.childCount; i++)
                                            {
                                                if (newLib.transform.GetChild(i).tag == "Enemy")
                                                {
                                                    if (newLib.transform.GetChild(i).GetComponent<Renderer>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Renderer>().material = mm;
                                                    }

                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
                                                    }




                                                }

                                                if (newLib.transform.GetChild(i).tag == "Enemy" || newLib.transform.GetChild(i).tag == "Player")
                                                {



                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;


                                                    }
                                                }


                                            }



                                            newLib.transform.DOScale(libScale, 1f);

                                            newLib.transform.DOMoveY(1f, 1f).OnComplete(() =>
                                            {
                                                for (int i = 0; i < newLib.transform.childCount; i++)
                                                {
                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;


                                                    }
                                                }
                                            }).SetEase(Ease.InOutCirc);
                                            if (newLib.transform.position.y <= 1)
                                            {
                                                for (var i = 0; i < newLib.transform.childCount; i++)
                                                {

                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                times = 0;
                            }
                            break;


                        // Third-stage attack: the same flow with Third_stage ids, ThirdJump and
                        // ThridLibs. Here the PLBPLaneboss drop does not pulse the PutObj
                        // animation.
                        case BossAttackType.Third_stage:
                            if (times > InitData.PlaneBossData.PLaneBossList[DataCtrl.Instance.PLaneBossdefeatCount].AttackSpeed)
                            {

                                if (GameObject.Find("PLayerNow(Clone)") && !UIManager._instance.isFireBullet)
                                {
                                    GetJumpCount++;



                                    if (GetJumpCount >= 3)
                                    {
                                        GameObject newJumpBoom = GameObject.Instantiate(ThirdJump[UnityEngine.Random.Range(0, ThirdJump.Length)]) ;
                                        newJumpBoom.transform.position = new Vector3(0, 0, transform.position.z);
                                        newJumpBoom.AddComponent<LibContorl>();
                                        GetJumpCount = 0;

                                        switch (NowType)
                                        {
                                            case PLaneBossType.BluePLaneboss:



                                                break;
                                            case PLaneBossType.PLBPLaneboss:
                                                PLaneBossAni("PutObj", true);
                                                StartCoroutine(CloseAni("PutObj", false));
                                                GameObject newJumpBoomBoom = GameObject.Instantiate(BoomTanHuang);
                                                newJumpBoomBoom.transform.position = this.transform.position;
                                                newJumpBoomBoom.transform.GetComponent<PLaneBossJumpBoom>().JumpTarget = newJumpBoom;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (NowType)
                                        {
                                            case PLaneBossType.PLBPLaneboss:
                                                int randcount0 = UnityEngine.Random.Range(0, 2);
                                                if (randcount0 == 0)
                                                {
                                                    SumisAttack = true;

                                                    ShowJumpBoll();
                                                }
                                                else if (randcount0 == 1)
                                                {

                                                    AudioCtrl.Instance.PlaySfx(AudioSFXType.BossAttack);
                                                    int rand = Third_stage[UnityEngine.Random.Range(0, Third_stage.Count)];

                                                    GameObject LibResources = Resources.Load("CreatPrefab/Library/NewLibrary/" + rand) as GameObject;
                                                    var newLib = GameObject.Instantiate(LibResources);



                                                    libScale = newLib.transform.localScale;

                                                    newLib.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                                                    newLib.transform.position = new Vector3(0, 14.5f, transform.position.z - 10);

                                                    newLib.AddComponent<LibContorl>();

                                                    if (!isDizziness)
                                                    {
                                                        BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.PutEff).transform.position = new Vector3(newLib.transform.position.x, 0, newLib.transform.position.z);
                                                    }




                                                    var mm = Resources.Load("Materials/Lv" + 6 + "/1") as Material;

                                                    for (int i = 0; i < newLib.transform.childCount; i++)
                                                    {
                                                        if (newLib.transform.GetChild(i).tag == "Enemy")
                                                        {
                                                            if (newLib.transform.GetChild(i).GetComponent<Renderer>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Renderer>().material = mm;
                                                            }

                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
                                                            }




                                                        }

                                                        if (newLib.transform.GetChild(i).tag == "Enemy" || newLib.transform.GetChild(i).tag == "Player")
                                                        {



                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;


                                                            }
                                                        }


                                                    }



                                                    newLib.transform.DOScale(libScale, 1f);

                                                    newLib.transform.DOMoveY(1f, 1f).OnComplete(() =>
                                                    {
                                                        for (int i = 0; i < newLib.transform.childCount; i++)
                                                        {
                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;


                                                            }
                                                        }
                                                    }).SetEase(Ease.InOutCirc);
                                                    if (newLib.transform.position.y <= 1)
                                                    {
                                                        for (var i = 0; i < newLib.transform.childCount; i++)
                                                        {

                                                            if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                            {
                                                                newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
                                                            }
                                                        }
                                                    }

                                                }




                                                break;
                                            default:

                                                break;
                                        }


                                        if (NowType == PLaneBossType.BluePLaneboss)
                                        {



                                            AudioCtrl.Instance.PlaySfx(AudioSFXType.BossAttack);
                                            var newLib = GameObject.Instantiate(ThridLibs[UnityEngine.Random.Range(0, ThridLibs.Length)]);



                                            libScale = newLib.transform.lossyScale;

                                            newLib.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                                            newLib.transform.position = new Vector3(0, 14.5f, transform.position.z - 10);

                                            newLib.AddComponent<LibContorl>();

                                            if (!isDizziness)
                                            {
                                                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.PutEff).transform.position = new Vector3(newLib.transform.position.x, 0, newLib.transform.position.z);
                                            }

                                            var mm = Resources.Load("Materials/Lv" + 6 + "/1") as Material;

                                            for (int i = 0; i < newLib.transform.childCount; i++)
                                            {
                                                if (newLib.transform.GetChild(i).tag == "Enemy")
                                                {
                                                    if (newLib.transform.GetChild(i).GetComponent<Renderer>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Renderer>().material = mm;
                                                    }

                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;
                                                    }




                                                }

                                                if (newLib.transform.GetChild(i).tag == "Enemy" || newLib.transform.GetChild(i).tag == "Player")
                                                {



                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;


                                                    }
                                                }


                                            }



                                            newLib.transform.DOScale(libScale, 1f);

                                            newLib.transform.DOMoveY(1f, 1f).OnComplete(() =>
                                            {
                                                for (int i = 0; i < newLib.transform.childCount; i++)
                                                {
                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;


                                                    }
                                                }
                                            }).SetEase(Ease.InOutCirc);
                                            if (newLib.transform.position.y <= 1)
                                            {
                                                for (var i = 0; i < newLib.transform.childCount; i++)
                                                {

                                                    if (newLib.transform.GetChild(i).GetComponent<Rigidbody>())
                                                    {
                                                        newLib.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }

                                times = 0;
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    isAttack = false;
                }

                #endregion
            }
        }

        #region 攻击范围击打
        // While both conditions hold, a new two-second rotate tween toward the tilted pose starts
        // every frame. This runs outside the isStartExercise gate, so it also runs after death.
        if (ReduceHPNum >= 10 && isBeHitDown)
        {
            transform.DORotate(new Vector3(-26f, 0, 40f), 2f);
        }
        #endregion


    }


    /// <summary>
    /// Clears the BossAttack bool on this object's Animator. It is public and has no caller among
    /// the methods shown.
    /// </summary>
    public void StopAttackAin()
    {
        transform.GetComponent<Animator>().SetBool("BossAttack", false);
    }


    /// <summary>
    /// Collisions lower health only while BossIsZhuiLuo is true. PLBPLaneboss accepts the
    /// HitPLaneBullet and Bullet tags; BluePLaneboss accepts only HitPLaneBullet. UpdateUI runs at
    /// the end for every collision, even one that changed nothing.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        switch (NowType)
        {
            case PLaneBossType.PLBPLaneboss:
                if (collision.transform.tag == "HitPLaneBullet" || collision.transform.tag == "Bullet")
                {
                    if (BossIsZhuiLuo)
                    {
                        // A hit while health is still in the fall layer deals an extra d =
                        // UseSkillReduceBossHp(), on top of the d every fallen hit deals below.
                        // Such a hit therefore lowers totalHP by 2d.
                        if (LastDizzinessNum == Bosslayer)
                        {
                            ReduceHPNum++;
                            ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                            // totalHP is not clamped the way CurrentHP is, so it can go below
                            // zero. That is why every death check tests <= 0.
                            totalHP -= GameManager._instance.UseSkillReduceBossHp();

                            switch (NowType)
                            {
                                case PLaneBossType.PLBPLaneboss:
                                    PLaneBossAni("BeHit", true);
                                    StartCoroutine(CloseAni("BeHit", false));
                                    transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = BeHitmaterial;
                                    StartCoroutine(CloseAniMaterial());
                                    break;
                                case PLaneBossType.BluePLaneboss:
                                    for (int i = 0; i < transform.GetComponent<MeshRenderer>().materials.Length; i++)
                                    {
                                        transform.GetComponent<MeshRenderer>().materials[i].color = new Color(1f, 1f, 1f);
                                    }
                                    StartCoroutine(HFColor());
                                    break;
                                default:
                                    break;
                            }

                            GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), gameObject.transform);
                        }
                        else if (!isBossReturn)
                        {
                            // Runs once health has moved to another layer. For example, with
                            // layers of 30, a fall at 75 (layer 3) followed by damage to 60 (layer
                            // 2) triggers the return. isBossReturn keeps the return from starting
                            // again on later hits in the same fall.
                            GistBosslayerRecoverNormal();
                            isBossReturn = true;
                        }

                        // Every accepted hit while fallen lands here, whatever the layer.
                        // DizzinessNum is reset to 0 when the return tween completes.
                        DizzinessNum++;
                        totalHP -= GameManager._instance.UseSkillReduceBossHp();
                        ChangeHP(-GameManager._instance.UseSkillReduceBossHp());

                        switch (NowType)
                        {
                            case PLaneBossType.PLBPLaneboss:
                                PLaneBossAni("BeHit", true);
                                StartCoroutine(CloseAni("BeHit", false));
                                transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = BeHitmaterial;
                                StartCoroutine(CloseAniMaterial());
                                break;
                            case PLaneBossType.BluePLaneboss:
                                break;
                            default:
                                break;
                        }

                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), gameObject.transform);

                        // The original colours are cached before the first white tint, and each
                        // hit schedules its own restore 0.1 s later.
                        SaveBossMaterialSelf();
                        for (int i = 0; i < bossMaterialSelf.Length; i++)
                        {
                            bossMaterialSelf[i].color = new Color(1f, 1f, 1f);
                        }
                        StartCoroutine(RestoreBossMaterialSelf());

                        // The bullet object is deactivated, not destroyed.
                        collision.transform.gameObject.SetActive(false);

                        // The death sequence: the Died animation pulse, removing the small plane
                        // and the collider, making the player's CarMove invincible, then tweens
                        // that tilt the boss, lift it to y 20, flip it and send it 1000 units past
                        // the player. delayHideEffect starts when the flip ends.
                        if (totalHP <= 0)
                        {
                            switch (NowType)
                            {
                                case PLaneBossType.PLBPLaneboss:
                                    PLaneBossAni("Died", true);
                                    StartCoroutine(CloseAni("Died", false));
                                    break;
                                case PLaneBossType.BluePLaneboss:
                                    break;
                                default:
                                    break;
                            }

                            // RecordSmallPLane may already be destroyed by the return tween or may
                            // never have been set; Destroy is called on it anyway.
                            Destroy(RecordSmallPLane);

                            // With the collider off, no further collisions reach this method after
                            // death.
                            GetComponent<BoxCollider>().enabled = false;

                            if (GameObject.Find("PLayerNow(Clone)") != null)
                            {
                                GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state = CarState.Invincible;
                            }

                            this.transform.DORotate(new Vector3(-23.285f, 15.704f, 17.561f), 1f).OnComplete(() =>
                            {
                                transform.DOMoveY(20f, 3f);


                                transform.DORotate(new Vector3(180f, 0f, 180f), 0.7f).OnComplete(() =>
                                {
                                    StartCoroutine(delayHideEffect());
                                    // The player is looked up again when the flip completes, so
                                    // the player object must still exist then.
                                    transform.DOMoveZ(GameObject.Find("PLayerNow(Clone)").transform.position.z + 1000f, 5f).OnComplete(() =>
                                    {
                                        transform.GetComponent<MeshRenderer>().enabled = false;
                                    });
                                });


                            });

                            // bossIsDie stops the behaviour block in Update, and killing BossDie
                            // stops any return tween still moving the boss.
                            bossIsDie = true;
                            isAttack = false;
                            BossDie.Kill();

                            HpManager._instance.BossDieUI();
                        }
                    }
                }
                break;

            // Same flow as PLBPLaneboss for HitPLaneBullet only. The fall-layer flash tints every
            // MeshRenderer material white and HFColor restores them. The death chain also shrinks
            // the boss to 0.1 and rolls it to x-rotation 135.
            case PLaneBossType.BluePLaneboss:
                if (collision.transform.tag == "HitPLaneBullet" && BossIsZhuiLuo)
                {
                    if (LastDizzinessNum == Bosslayer)
                    {
                        ReduceHPNum++;
                        ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                        totalHP -= GameManager._instance.UseSkillReduceBossHp();

                        switch (NowType)
                        {
                            case PLaneBossType.PLBPLaneboss:
                                PLaneBossAni("BeHit", true);
                                StartCoroutine(CloseAni("BeHit", false));
                                transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = BeHitmaterial;
                                StartCoroutine(CloseAniMaterial());
                                break;
                            case PLaneBossType.BluePLaneboss:
                                for (int i = 0; i < transform.GetComponent<MeshRenderer>().materials.Length; i++)
                                {
                                    transform.GetComponent<MeshRenderer>().materials[i].color = new Color(1f, 1f, 1f);
                                }
                                StartCoroutine(HFColor());
                                break;
                            default:
                                break;
                        }

                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), gameObject.transform);
                    }
                    else if (!isBossReturn)
                    {
                        GistBosslayerRecoverNormal();
                        isBossReturn = true;
                    }

                    DizzinessNum++;
                    totalHP -= GameManager._instance.UseSkillReduceBossHp();
                    ChangeHP(-GameManager._instance.UseSkillReduceBossHp());

                    switch (NowType)
                    {
                        case PLaneBossType.PLBPLaneboss:
                            PLaneBossAni("BeHit", true);
                            StartCoroutine(CloseAni("BeHit", false));
                            transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = BeHitmaterial;
                            StartCoroutine(CloseAniMaterial());
                            break;
                        case PLaneBossType.BluePLaneboss:
                            break;
                        default:
                            break;
                    }

                    GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), gameObject.transform);

                    SaveBossMaterialSelf();
                    for (int i = 0; i < bossMaterialSelf.Length; i++)
                    {
                        bossMaterialSelf[i].color = new Color(1f, 1f, 1f);
                    }
                    StartCoroutine(RestoreBossMaterialSelf());

                    collision.transform.gameObject.SetActive(false);

                    if (totalHP <= 0)
                    {
                        switch (NowType)
                        {
                            case PLaneBossType.PLBPLaneboss:
                                PLaneBossAni("Died", true);
                                StartCoroutine(CloseAni("Died", false));
                                break;
                            case PLaneBossType.BluePLaneboss:
                                break;
                            default:
                                break;
                        }

                        Destroy(RecordSmallPLane);

                        GetComponent<BoxCollider>().enabled = false;

                        if (GameObject.Find("PLayerNow(Clone)") != null)
                        {
                            GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state = CarState.Invincible;
                        }

                        this.transform.DORotate(new Vector3(-23.285f, 15.704f, 17.561f), 1f).OnComplete(() =>
                        {
                            transform.DOMoveY(20f, 3f);


                            transform.DORotate(new Vector3(180f, 0f, 180f), 0.7f).OnComplete(() =>
                            {
                                transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 2f);
                                transform.DORotate(new Vector3(135f, 0f, 180f), 1f);
                                StartCoroutine(delayHideEffect());
                                transform.DOMoveZ(GameObject.Find("PLayerNow(Clone)").transform.position.z + 1000f, 5f).OnComplete(() =>
                                {
                                    transform.GetComponent<MeshRenderer>().enabled = false;
                                });
                            });


                        });

                        bossIsDie = true;
                        isAttack = false;
                        BossDie.Kill();

                        HpManager._instance.BossDieUI();
                    }
                }
                break;

            default:
                break;
        }

        // Refreshes the bar after any collision, including ones from tags this method otherwise
        // ignores.
        UpdateUI();
    }


    /// <summary>
    /// After 0.1 s, restores colours on the MeshRenderer's material instances by name.
    /// Renderer.materials returns per-renderer instances, whose names carry the " (Instance)"
    /// suffix matched here. Materials with other names stay white.
    /// </summary>
    public System.Collections.IEnumerator HFColor()
    {

     
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < transform.GetComponent<MeshRenderer>().materials.Length; i++)
        {
            if (transform.GetComponent<MeshRenderer>().materials[i].name == "3D_Logo (Instance)")
            {
                transform.GetComponent<MeshRenderer>().materials[i].color = one;

            }

            if (transform.GetComponent<MeshRenderer>().materials[i].name == "battery_02 (Instance)")
            {
                transform.GetComponent<MeshRenderer>().materials[i].color = Two;

            }


            if (transform.GetComponent<MeshRenderer>().materials[i].name == "General_10 (Instance)")
            {
                transform.GetComponent<MeshRenderer>().materials[i].color = Three;

            }

            if (transform.GetComponent<MeshRenderer>().materials[i].name == "General_03 (Instance)")
            {
                transform.GetComponent<MeshRenderer>().materials[i].color = Four;

            }

            if (transform.GetComponent<MeshRenderer>().materials[i].name == "Cuk_01 (Instance)")
            {
                transform.GetComponent<MeshRenderer>().materials[i].color = Five;

            }

            if (transform.GetComponent<MeshRenderer>().materials[i].name == "General_02 (Instance)")
            {
                transform.GetComponent<MeshRenderer>().materials[i].color = Six;

            }





        }

    }

    /// <summary>
    /// 改变boss的血量
    /// </summary>
    /// <param name="num"></param>
    public void ChangeHP(int num)
    {
        // Applies a signed change, so negative values deal damage, and clamps at 0. Every write
        // goes through CurrentHP, so Bosslayer is recomputed, twice when the clamp applies.
        CurrentHP += num;
        if (CurrentHP <= 0)
        {
            CurrentHP = 0;
        }


    }

    //显示BOSS的层数
    private void ShowHPLayer()
    {
        // Ceiling division: the layer counts any partial layer as a whole one. With singleLayerHP
        // 30, health 60 gives 2, 45 gives 1 + 1 = 2, 1 gives 1 and 0 gives 0.
        Bosslayer = CurrentHP / singleLayerHP;
        if (CurrentHP % singleLayerHP != 0)
        {
            Bosslayer++;
        }
    }

    /// <summary>
    /// 显示Boss死亡时特效效果
    /// </summary>
    [Sirenix.OdinInspector.Button]
    public void DeadEffect()
    {



        // Inspector button for the break-apart effect. It hides child 0 and calls Show on the
        // DeadEffect components of deadBody and deadHand.
        transform.GetChild(0).gameObject.SetActive(false);
        deadBody.GetComponent<DeadEffect>().Show();
        deadHand.GetComponent<DeadEffect>().Show();

    }




    /// <summary> 
    /// 针对列车boss展开得延迟效果 
    /// /// </summary>
    public System.Collections.IEnumerator delayHideEffect()
    {
        // Waits 1.5 s after the death flip finishes, calls GameManager's ShowBossEnd_PigOrDiamed,
        // then starts EndLast. CarMove's BossDie therefore fires about 9.5 s after the flip.
        yield return new WaitForSeconds(1.5f);

        GameManager._instance.ShowBossEnd_PigOrDiamed();
        StartCoroutine(EndLast());

    }


    /// <summary>
    /// Final step of the death chain: after 8 s, hands control to CarMove._instance.BossDie.
    /// </summary>
    private System.Collections.IEnumerator EndLast()
    {
        yield return new WaitForSeconds(8f);
        CarMove._instance.BossDie();
    }


    /// <summary>
    /// Ends a fall. It swaps children 2–6 back, then over one second moves the boss to y 14.5, 100
    /// units ahead of the player. It needs the player object to exist, since Find's result is used
    /// directly.
    /// </summary>
    public void GistBosslayerRecoverNormal()
    {
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(false);
        transform.GetChild(4).gameObject.SetActive(false);
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(6).gameObject.SetActive(true);

        // The tween is stored in BossDie so a death can kill it. When it completes, it destroys
        // the small plane, refills the shield from the current row's ShieldCount and clears the
        // fall flags, ready for the next shield break.
        BossDie = transform.DOMove(new Vector3(transform.position.x, 14.5f, GameObject.Find("PLayerNow(Clone)").transform.position.z + 100f), 1f).OnComplete(() =>
        {

            Destroy(RecordSmallPLane);
            BossShieldSumNum = InitData.PlaneBossData.PLaneBossList[DataCtrl.Instance.PLaneBossdefeatCount].ShieldCount;
            DizzinessNum = 0;
            isBossReturn = false;
            isDizziness = false;
            BossIsZhuiLuo = false;
        });
    }


    /// <summary>
    /// Removes one whole layer from both totals. With totalHP 90 and singleLayerHP 30, this leaves
    /// 60 and moves Bosslayer from 3 to 2. It runs the Blue-style death chain when totalHP reaches
    /// zero or below, with no Died animation pulse.
    /// </summary>
    public void PLaneBossReduceHp()
    {
        ChangeHP(-singleLayerHP);







        totalHP -= singleLayerHP;

        UpdateUI();


        if (totalHP <= 0)
        {


            Destroy(RecordSmallPLane);

            GetComponent<BoxCollider>().enabled = false;

            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state = CarState.Invincible;
            }

            this.transform.DORotate(new Vector3(-23.285f, 15.704f, 17.561f), 1f).OnComplete(() =>
            {
                transform.DOMoveY(20f, 3f);


                transform.DORotate(new Vector3(180f, 0f, 180f), 0.7f).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 2f);
                    transform.DORotate(new Vector3(135f, 0f, 180f), 1f);
                    StartCoroutine(delayHideEffect());
                    transform.DOMoveZ(GameObject.Find("PLayerNow(Clone)").transform.position.z + 1000f, 5f).OnComplete(() =>
                    {
                        transform.GetComponent<MeshRenderer>().enabled = false;
                    });
                });


            });

            bossIsDie = true;
            isAttack = false;
            BossDie.Kill();

            HpManager._instance.BossDieUI();
        }
    }


    /// <summary>
    /// Changes no health itself. It refreshes the bar from the current totalHP and starts the death
    /// chain if that value is already zero or below.
    /// </summary>
    public void PLaneBossbeHit()
    {
        UpdateUI();


        if (totalHP <= 0)
        {
            Destroy(RecordSmallPLane);
            GetComponent<BoxCollider>().enabled = false;
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state = CarState.Invincible;
            }


            this.transform.DORotate(new Vector3(-23.285f, 15.704f, 17.561f), 1f).OnComplete(() =>
            {
                transform.DOMoveY(20f, 3f);


                transform.DORotate(new Vector3(180f, 0f, 180f), 0.7f).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 2f);
                    transform.DORotate(new Vector3(135f, 0f, 180f), 1f);
                    StartCoroutine(delayHideEffect());
                    transform.DOMoveZ(GameObject.Find("PLayerNow(Clone)").transform.position.z + 1000f, 5f).OnComplete(() =>
                    {
                        transform.GetComponent<MeshRenderer>().enabled = false;
                    });
                });


            });

            bossIsDie = true;
            isAttack = false;
            BossDie.Kill();

            HpManager._instance.BossDieUI();
        }
    }

    //飞机动画
    public void PLaneBossAni(string Type, bool trueOrfalse)
    {
        // Sets a bool on the Animator. With CloseAni this forms a 0.2 s pulse: true now, false
        // after the delay.
        transform.GetComponent<Animator>().SetBool(Type, trueOrfalse);
    }

    /// <summary>
    /// Second half of the animation pulse: writes TrueOrFalse to the same parameter after 0.2 s.
    /// </summary>
    public IEnumerator CloseAni(string Type, bool TrueOrFalse)
    {
        yield return new WaitForSeconds(0.2f);
        GetComponent<Animator>().SetBool(Type, TrueOrFalse);
    }


    /// <summary>
    /// Ends the PLBPLaneboss hit flash by putting Nowmaterial back on child 1's SkinnedMeshRenderer
    /// 0.2 s after BeHitmaterial was set.
    /// </summary>
    public IEnumerator CloseAniMaterial()
    {
        yield return new WaitForSeconds(0.2f);

        transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = (Nowmaterial);
    }




    /// <summary>
    /// 投掷弹弹球
    /// </summary>
    public void  ShowJumpBoll()
    {
        // Picks a burst size with even odds: 0 sets AllThrowNum 1 with TwoJumpBoll, 1 sets 2 with
        // ThreeJumpBoll, 2 sets 3 with ThirdJumpBoll. Each case throws one ball at once, and
        // Update adds the rest. Callers set SumisAttack first, so attacks pause until the burst
        // ends.
        int rand = UnityEngine.Random.Range(0,3);
        switch (rand)
        {
            case 0:

                // The ball comes from BulletManager's BossJumpBoll pool entry. It gets a random
                // material and a shadow, then rises from the boss to y 8 in 0.3 s before being
                // given velocity.
                GameObject q = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.BossJumpBoll);

                int q1 = UnityEngine.Random.Range(0,4);
                q.transform.GetComponent<Renderer>().material = (JumpBollMaterial[q1]);
                GameObject bollYing = Instantiate(BollYinYing);
                bollYing.transform.GetComponent<BollYinYing>().target = q;

                q.transform.position = this.transform.position;

                q.transform.DOMoveY(8f, 0.3f).OnComplete(() =>
                {
                    // Vector3.back is (0, 0, -1), so the ball leaves at 20 units per second toward
                    // negative z, the side where the Lib drops spawn.
                    q.transform.GetComponent<Rigidbody>().velocity = Vector3.back * 20.0f;

                });

                AllThrowNum = 1;
                TwoJumpBoll = true;

                break;
            case 1:

                GameObject w = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.BossJumpBoll);
                int w1 = UnityEngine.Random.Range(0, 4);
                w.transform.GetComponent<Renderer>().material = (JumpBollMaterial[w1]);
                GameObject bollYing1 = Instantiate(BollYinYing);
                bollYing1.transform.GetComponent<BollYinYing>().target = w;

                w.transform.position = this.transform.position;

                w.transform.DOMoveY(8f, 0.3f).OnComplete(() =>
                {
                    w.transform.GetComponent<Rigidbody>().velocity = Vector3.back * 20.0f;

                });
                AllThrowNum = 2;

                ThreeJumpBoll = true;


                break;



            case 2:

                GameObject e = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.BossJumpBoll);
                int e1 = UnityEngine.Random.Range(0, 4);
                e.transform.GetComponent<Renderer>().material = (JumpBollMaterial[e1]);
                GameObject bollYing2 = Instantiate(BollYinYing);
                bollYing2.transform.GetComponent<BollYinYing>().target = e;
                e.transform.position = this.transform.position;

                e.transform.DOMoveY(8f, 0.3f).OnComplete(() =>
                {
                    e.transform.GetComponent<Rigidbody>().velocity = Vector3.back * 20.0f;

                });
                AllThrowNum = 3;

                ThirdJumpBoll = true;
                break;
            default:
                break;


                
        }



    }


    /// <summary>
    /// 显示一号Boss弹弹球
    /// </summary>
    public void ShowJump()
    {
        // Throws a single ball the same way ShowJumpBoll's cases do: pooled ball, random material,
        // shadow, rise to y 8, then 20 units per second toward negative z. It changes no burst
        // counters; Update does that around its calls.
        GameObject q = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.BossJumpBoll);

        int q1 = UnityEngine.Random.Range(0, 4);
        q.transform.GetComponent<Renderer>().material = (JumpBollMaterial[q1]);
        GameObject bollYing1 = Instantiate(BollYinYing);
        bollYing1.transform.GetComponent<BollYinYing>().target = q;
        q.transform.position = this.transform.position;

        q.transform.DOMoveY(8f, 0.3f).OnComplete(() =>
        {
            q.transform.GetComponent<Rigidbody>().velocity = Vector3.back * 20.0f;

        });

    }
}
