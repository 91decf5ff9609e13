/*
 * Drives the player in a lane-runner shooter. Each frame, Update reads the mouse or touch drag,
 * moves and clamps the player, and calls FireBullet, which takes bullets from BulletManager by key
 * and gives them a velocity in one of several volley patterns. Trigger and collision handlers turn
 * pickups, jump pads, hazards and boss bullets into state changes, timed prop effects, or HP loss
 * through BossReduceHp, which falls back to PLayerDied outside boss fights. The CarState field
 * gates behaviour, and in the pre scene hazard tags are checked only in Run, which is how the
 * other moving states give invincibility. The end-of-level paths (the EndSuccess trigger, BossDie
 * and PLayerDied) reset shared skill and prop state through DiedAndSuccessPlayerSkill and write
 * progress to DataCtrl and PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
using TestType = GameType;

/// <summary>
/// Component on the player body, reached by other code through _instance. It relies on a fixed
/// child layout: child 0 holds the character models, child 1 holds objects whose first child
/// carries a TrailRenderer, child 3 is shown during jump-stage invincibility, and children 18–20
/// and 24–26 are switched off on reset. Most of its work reads and writes flags on other singletons
/// (UIManager, GameManager, DataCtrl, Test), so the order in which those flags change matters as
/// much as the code here.
/// </summary>
public class CarMove : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently woken instance. Many methods write
    /// through _instance instead of this; with a single player object the two are the same
    /// component.
    /// </summary>
    public static CarMove _instance;
    /// <summary>
    /// Chooses the Update branch and which hits hurt. Awake parks it in stay, which has no case in
    /// Update, so the player neither fires nor moves until other code switches it to Run or an
    /// invincible state. Win only keeps UIManager.isSuccess raised.
    /// </summary>
    public CarState state;
    /// <summary>
    /// Compile-time alias for the running state, for code that wants the normal state by name.
    /// </summary>
    public const CarState CarState_Normal = CarState.Run;

    public float Ypoint;
    public GameObject CXK_Win;
    /// <summary>
    /// times collects Time.deltaTime inside FireBullet and is zeroed when a shot goes out, so it
    /// measures the time since the last shot.
    /// </summary>
    public float times, Stimes;

    /// <summary>
    /// Muzzle anchors. BulletPos serves single shots and boom bullets, BulletPos_1 and _2 serve the
    /// twin volley, _3 to _5 serve the triple volley, and all five _1 to _5 serve the scatter
    /// volley.
    /// </summary>
    public GameObject BulletPos, BulletPos_1, BulletPos_2, BulletPos_3, BulletPos_4, BulletPos_5;
    public float minVSpeed;
    static int count;
    public GameObject particle_;
    public Vector3 touchposition;
    private Vector3 lastMousePosition = Vector3.zero;
    public float BulletSpeed;

    public GameObject boom;
    public bool CanAddSuccessTask;

    public GameObject Fireworks_1, Fireworks_2;
    /// <summary>
    /// Raised by PLayerDied once the debris effect has been spawned.
    /// </summary>
    public bool isCollisonDie;
    /// <summary>
    /// The four sprint settings work together. The sprint lasts SprintCarMoveSpeedTime, and its
    /// last SprintdecreaseTime seconds ease the speed back down. Invincibility then outlasts the
    /// sprint by SprintInvionMoveTime.
    /// </summary>
    [Header("玩家触发冲刺效果的速度")] public float SprintCarMoveSpeed;
    [Header("玩家触发冲刺的时间")] public float SprintCarMoveSpeedTime;
    [Header("玩家冲刺结束后无敌的时间")] public float SprintInvionMoveTime;
    [Header("冲刺结束递减的时间")] public float SprintdecreaseTime;
    /// <summary>
    /// Speed the sprint eases back to. It is fixed at 35 in Start, and it is also the baseline for
    /// the sprint bullet bonus (bonus = SprintCarMoveSpeed − this value).
    /// </summary>
    private float LastCarMoveSpeed;
    /// <summary>
    /// Scale captured in Awake. The shrink prop and DiedAndSuccessPlayerSkill restore it, so
    /// shrinks never compound past one level.
    /// </summary>
    public Vector3 LastLocalSocal;
    /// <summary>
    /// Raised by the Bulltlargen prop and cleared by BulletChange after BulletlargenTime. Other
    /// code reads it to enlarge bullets.
    /// </summary>
    [Header("子弹本身是否变大")] public bool BulletisBig;
    [Header("子弹本身是否变大")] public bool LittleisBig;
    [Header("子弹变大的时间")] public float BulletlargenTime;
    /// <summary>
    /// Divisor for the shrink prop. A value of 2 takes a scale of 1 to 0.5, and a trail width of 3
    /// to 1.5.
    /// </summary>
    [Header("玩家缩小倍数")] public float PLayerShrinkMultiple;
    [Header("玩家缩小的时间")] public float PLayerShrinkMultipleTime;
    [Header("玩家无敌的时间")] public float PLayerInvincibleTime;
    [Header("发射爆炸子弹的时间")] public float BulletBoomTime;
    /// <summary>
    /// While true, FireBullet fires BulletBoom shots on a fixed 0.25 s cadence instead of the
    /// normal pattern. The FireBomb prop sets it, and BackCommonBullt or DiedAndSuccessPlayerSkill
    /// clears it.
    /// </summary>
    public bool isBoomBullet;
    public GameObject SprintEffect;
    public GameObject ShieldEffect;
    /// <summary>
    /// Handles to the running prop coroutines; a non-null handle means the effect is still active.
    /// The code checks a handle for null but stops the coroutine by name, and Unity can only stop a
    /// coroutine by name if it was started through the string overload of StartCoroutine. Every
    /// prop coroutine here must keep being started that way.
    /// </summary>
    Coroutine SprintPropCor_1;
    Coroutine SprintPropCor_2;
    Coroutine BulltlargenCor;
    Coroutine ShrinkPropCor;
    Coroutine InvinciblePropCor;
    Coroutine FireBombPropCor;
    Coroutine SprintTimeCor;
    Coroutine BulletTimeCor;
    Coroutine ShrinkTimeCor;
    Coroutine InvincTimeCor;
    Coroutine FireBombTimeCor;
    /// <summary>
    /// Invincibility sources: _1 is held by the sprint prop and _2 by the invincible prop. When one
    /// timer ends, the state returns to Run (or TestInvincible) only if the other flags are false,
    /// so overlapping props keep the player protected until the last one expires.
    /// </summary>
    public bool isSprintInvin_1, isSprintInvin_2, isSprintInvin_3;
    public bool isAddMoneyValue;
    public float Pausetimes;
    public Coroutine PauseCor;
    /// <summary>
    /// Applied to bullets whose object is named Green24(Clone). This happens only when
    /// DataCtrl.CurrentMode is not 1 and the selected character's secondId − 1 equals 24.
    /// </summary>
    [Header("小绿人跟黑夜模式子弹进行区分")] public Material GreenModleBulletMaterial;
    /// <summary>
    /// Chooses the bullet Rigidbody mass in FireBullet: 900 when set, 450 otherwise.
    /// </summary>
    public bool isAddHeavy;
    /// <summary>
    /// Camera-space depth of the player, computed once in Start. The drag code passes it as z to
    /// ScreenToWorldPoint so the cursor maps onto the player's depth plane instead of the near clip
    /// plane.
    /// </summary>
    public float Zpoint;
    /// <summary>
    /// StartReduce, ReduceTime and isReduce are not read by the methods of this class.
    /// </summary>
    public float StartReduce, ReduceTime;
    public bool isReduce;
    private bool isMouseDown;
    public Material BulletMaterilas;
    /// <summary>
    /// CameraRotate starts the victory spin in Update. isPerfect records whether the win met the
    /// perfect threshold and picks the diamond reward in GameWin.
    /// </summary>
    public bool CameraRotate, isPerfect;
    /// <summary>
    /// Camreanum counts seconds of victory spin; Update ends the spin once it passes 3.
    /// </summary>
    public float Camreanum, JumpTime;
    /// <summary>
    /// Looked up by name one second after Start. RecycleLibs walks its children, so RecycleLibs
    /// (including through BossCome and the EndSuccess path) depends on this lookup having finished.
    /// </summary>
    public GameObject LibParents;
    /// <summary>
    /// Counts ZuanShi pickups during a level. BossDie and HitShowBossWinUIAni add it to the diamond
    /// reward.
    /// </summary>
    public int BossDiamondNum;
    [Header("Boss横批")] public GameObject BossCoupletText;
    [Header("技能提示")] public GameObject SkillHintAni;
    [Header("技能提示ui特效闪电")] public GameObject SkillUIthunder;
    [Header("定义手释放技能特效")] public GameObject GestureSkillEff;
    [Header("定义技能满得特效")] public GameObject SkillFullEff;
    /// <summary>
    /// While true, Update forces Test._instance.PLayerMoveSpeed to 30 every frame, overriding any
    /// other speed write.
    /// </summary>
    public bool isEndBoss = false;
    /// <summary>
    /// While true, Update forces the speed to 0 and raises UIManager.isFireBullet every frame.
    /// BossCome raises it, and each boss branch lowers it once the intro is done.
    /// </summary>
    public bool isBossBridAnimator = false;
    /// <summary>
    /// Current tilt tweens from OnGUI. A drag in one direction kills the opposite tween so two
    /// rotations never drive the same transform at once.
    /// </summary>
    public Tween rightXie, LeftXie;
    /// <summary>
    /// Level score that ShowStar compares with the enemy count to pick stars and to compute
    /// PassLVrecord.
    /// </summary>
    public float CurrentLvScore;
    public bool isNoFHgameover;
    [Header("蜘蛛丝")] public GameObject ZhiZhuSi;
    [Header("地面阴影")] public GameObject YinYing;
    /// <summary>
    /// Raised when a body_mod_37 bullet reaches the top of its arc in FireBullet.
    /// </summary>
    public bool isRomanesque;
    public GameObject SBDSkillbullet;
    /// <summary>
    /// Scatter cadence state: ScatteringFireTime is a warm-up timer, and ScatteringFireNum counts
    /// volleys in the current burst.
    /// </summary>
    private float ScatteringFireTime;
    private int ScatteringFireNum;
    /// <summary>
    /// Boss ids compared with DataCtrl.Instance.BossTypeNum. They are inspector values, so they
    /// must stay equal to the literal ids that BossDie writes back (1, 2, 3, 4, 5, 7, 0). Otherwise
    /// a saved boss type will match no branch.
    /// </summary>
    [Header("金猪出场")] public int GoldPigNum = 1;
    [Header("普通兔子")] public int TuZiNum = 2;
    [Header("痞老板飞机")] public int PLBPLaneNum = 3;
    [Header("加强版兔子")] public int TuZiSuperNum = 5;
    [Header("猴子boss")] public int MonkeyBossNum = 6;
    [Header("鱼精boss")] public int YuJingBossNum = 7;

    /// <summary>
    /// Raised for 0.2 s after every fourth rapid-fire shot. While it is set, pattern 1 fires
    /// nothing.
    /// </summary>
    public bool isRapidFireChuFa;
    /// <summary>
    /// Counts rapid-fire shots from 0 up to 4.
    /// </summary>
    public int RapidFireNum;
    /// <summary>
    /// Base that HitShowBossWinUIAni tweens upward by the boss diamonds before writing the result
    /// to the reward text.
    /// </summary>
    public int HeChengBossDiamondNum = 2;
    /// <summary>
    /// Descent tween from Startdecline. A new JumpStage hit kills it so the player is not pulled
    /// down mid-jump.
    /// </summary>
    private Tween jumpstagetween;

    private GameObject item;

    public Tween Jump1, Jump2, Jump3;
    public Tween Camera1, Camera2, Camera3;
    /// <summary>
    /// Handle checked before restarting RecoverBulletSpeed when a jump pad is hit again.
    /// </summary>
    public Coroutine HFCor;
    /// <summary>
    /// Non-null once a JumpStage sequence has begun; later hits use it to cancel the earlier
    /// sequence's descent and restore.
    /// </summary>
    public Coroutine JumpStageCor;
    /// <summary>
    /// Raised during jump windows when the current skill is flashBeforeOne. CanUseflashBeforeOne,
    /// ReceiveNomal and CloseJumpStageInv clear it.
    /// </summary>
    public bool NoCanRelease;
    public GameObject boss;
    public GameObject superTuZiBoss;
    public GameObject PLaneBoss;
    public GameObject BluePLaneBoss;
    public GameObject TankBoss;
    public GameObject PigBoss;
    public GameObject MonkeyBoss;
    public GameObject YuJingBoss;
    /// <summary>
    /// Camera z saved by BossCome just before the TuZi intro moves the camera.
    /// </summary>
    public float LastCameraPosionZ;
    public GameObject BossPipelinesItem;
    [Header("Boss出生特效")] public GameObject BossEffect;
    /// <summary>
    /// Raised by BossCome. From then on BossReduceHp subtracts HP instead of killing outright, and
    /// Update uses the boss-specific movement for the YuJing fight.
    /// </summary>
    public bool isBossBired;
    public GameObject Bump_Boom;
    public int bossBiredNum;
    public bool isEnterBossLV;
    /// <summary>
    /// Set by the plane-boss branch of BossCome. The Jump1 trigger dereferences it, so Jump1 pads
    /// assume a plane boss has been spawned.
    /// </summary>
    public GameObject PLanebosses;
    public GameObject CXK;
    private float number;
    private bool isShowADButton;
    private bool isClickADButton;
    /// <summary>
    /// Handle for showCor2 from BossDie, used to stop a pending forced ad before starting another.
    /// </summary>
    public Coroutine cor2;
    /// <summary>
    /// Last cursor world point while dragging. Vector3.zero means no drag is in progress, so the
    /// first held frame only records a point and does not move the player.
    /// </summary>
    public Vector3 lastPoint = Vector3.zero;
    /// <summary>
    /// Volley pattern for FireBullet: 1 single, 2 twin, 3 triple, 5 five-way. Any other value fires
    /// nothing in the pre scene. DiedAndSuccessPlayerSkill sets it back to 1.
    /// </summary>
    public int BulletFirePosType = 1;
    public float PauseStimes = 1f;
    /// <summary>
    /// Gates drag movement (and firing in some SprintInvincible branches). BossCome lowers it at
    /// the start of a boss intro and raises it when control returns.
    /// </summary>
    public bool isCanMove = true;
    /// <summary>
    /// Camera height that Startdecline_2 tweens back to.
    /// </summary>
    public float LastCameraY = 21.2f;

    /// <summary>
    /// Registers the singleton, parks the state in stay so nothing happens until a moving state is
    /// set, and stores the starting scale for later restores.
    /// </summary>
    void Awake()
    {
        _instance = this;
        state = CarState.stay;
        LastLocalSocal = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
    }

    /// <summary>
    /// Zpoint is computed here, after every Awake has run, so Camera.main and the player's start
    /// position are in place.
    /// </summary>
    void Start()
    {
        Zpoint = Camera.main.WorldToScreenPoint(this.transform.localPosition).z;
        LastCarMoveSpeed = 35f;
        StartCoroutine(addLibsPrefabs());
    }

    /// <summary>
    /// Waits one second, then finds LibParents, which may be created after this Start. If no object
    /// has that name, Find returns null and the .gameObject access throws.
    /// </summary>
    IEnumerator addLibsPrefabs()
    {
        yield return new WaitForSeconds(1f);
        LibParents = GameObject.Find("LibParents").gameObject;
    }

    /// <summary>
    /// Previous and latest GUI mouse positions during a drag; only their x values are compared.
    /// </summary>
    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;
    float angle = 3f;

    /// <summary>
    /// Tilts the active model toward the drag direction. OnGUI runs once per GUI event, so each
    /// MouseDrag event compares its x with the previous event's x and then advances first. Only the
    /// sign of the change matters, not its size. The whole thing is skipped once the level is won
    /// or lost, or while firing is blocked.
    /// </summary>
    void OnGUI()
    {
        if (GameManager._instance.isStartGames)
        {
            if (!UIManager._instance.isSuccess)
            {
                if (!UIManager._instance.isGameOver)
                {
                    if (!UIManager._instance.isFireBullet)
                    {
                        if (Event.current.type == EventType.MouseDown)
                        {
                            first = Event.current.mousePosition;
                        }

                        if (Event.current.type == EventType.MouseDrag)
                        {
                            second = Event.current.mousePosition;
                            // Leftward drag: kill the leftward tween, then start the rightXie
                            // tween. body_mod_01 and 02 tilt child 3 about z by 25° over 0.4 s;
                            // body_mod_38 turns child 1 to (−50, 90, 0).
                            if (second.x < first.x)
                            {
                                if (GameManager._instance.playerskillMan.name == "body_mod_01")
                                {
                                    LeftXie.Kill();
                                    rightXie = GameManager._instance.playerskillMan.transform.GetChild(3).transform.DORotate(new Vector3(0, 0, 25f), 0.4f);
                                }

                                if (GameManager._instance.playerskillMan.name == "body_mod_02")
                                {
                                    LeftXie.Kill();
                                    rightXie = GameManager._instance.playerskillMan.transform.GetChild(3).transform.DORotate(new Vector3(0, 0, 25f), 0.4f);
                                }

                                if (GameManager._instance.playerskillMan.name == "body_mod_38")
                                {
                                    LeftXie.Kill();
                                    rightXie = GameManager._instance.playerskillMan.transform.GetChild(1).transform.DORotate(new Vector3(-50, 90, 0), 0.4f);
                                }

                                // body_mod_55 does not tilt; it swaps Animator bools so exactly
                                // one run direction is on.
                                if (GameManager._instance.playerskillMan.name == "body_mod_55")
                                {
                                    GameManager._instance.playerskillMan.GetComponent<Animator>().SetBool("PaoPaoRunRight", false);
                                    GameManager._instance.playerskillMan.GetComponent<Animator>().SetBool("PaoPaoRunLeft", true);
                                }
                            }

                            // Rightward drag, mirrored: the angles change sign (−25° about z, or x
                            // = 50 for body_mod_38), and rightXie is killed first.
                            if (second.x > first.x)
                            {
                                if (GameManager._instance.playerskillMan.name == "body_mod_01")
                                {
                                    rightXie.Kill();
                                    LeftXie = GameManager._instance.playerskillMan.transform.GetChild(3).transform.DORotate(new Vector3(0, 0, -25f), 0.4f);
                                }

                                if (GameManager._instance.playerskillMan.name == "body_mod_02")
                                {
                                    rightXie.Kill();
                                    LeftXie = GameManager._instance.playerskillMan.transform.GetChild(3).transform.DORotate(new Vector3(0, 0, -25f), 0.4f);
                                }

                                if (GameManager._instance.playerskillMan.name == "body_mod_38")
                                {
                                    rightXie.Kill();
                                    LeftXie = GameManager._instance.playerskillMan.transform.GetChild(1).transform.DORotate(new Vector3(50, 90, 0), 0.4f);
                                }

                                if (GameManager._instance.playerskillMan.name == "body_mod_55")
                                {
                                    GameManager._instance.playerskillMan.GetComponent<Animator>().SetBool("PaoPaoRunLeft", false);
                                    GameManager._instance.playerskillMan.GetComponent<Animator>().SetBool("PaoPaoRunRight", true);
                                }
                            }

                            // Advance the reference point, so a drag that turns back flips the
                            // tilt on the next event.
                            first = second;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Per-frame driver. In order: a fall-out check, speed locks for the boss intro and end-boss
    /// phases, the victory camera spin, test-scene state forcing, and finally the state switch that
    /// fires and moves the player.
    /// </summary>
    void Update()
    {
        // Falling below local y −50 counts as death. The check repeats on every frame the player
        // stays below.
        if (this.transform.localPosition.y < -50)
        {
            PLayerDied();
        }

        // While the boss intro runs, speed is pinned to 0 and firing is blocked every frame,
        // overriding any coroutine that restores them.
        if (isBossBridAnimator)
        {
            Test._instance.PLayerMoveSpeed = 0;
            UIManager._instance.isFireBullet = true;
        }

        if (isEndBoss)
        {
            Test._instance.PLayerMoveSpeed = 30;
        }

        // Victory spin: 120° per second around the player. After Camreanum passes 3 s (about
        // 360°), the win UI is shown with GameWin as its callback, and CameraRotate is cleared so
        // this happens once.
        if (CameraRotate)
        {
            UIManager._instance.MainCamera.transform.RotateAround(this.transform.position, Vector3.up, 120f * Time.deltaTime);
            Camreanum += Time.deltaTime;
            if (Camreanum > 3)
            {
                UIManager._instance.GameWinCameraAnimationShow(() => GameWin());
                CameraRotate = false;
            }
        }

        // In the test scene, holding the button puts the player in TestInvincible when
        // SuperMode.Invinicible is 1, and in Run otherwise.
        if (TestScene._instance.testtype == Testtype.test)
        {
            if (Input.GetMouseButton(0))
            {
                if (SuperMode.Instance.Invinicible == 1)
                {
                    _instance.state = CarState.TestInvincible;
                }
                else
                {
                    _instance.state = CarState.Run;
                }
            }
        }

        // Run, Invincible, SprintInvincible and TestInvincible share one pattern: fire unless won,
        // lost or blocked; stop on a two-finger touch; handle release; then drag-move while the
        // button is held. The YuJing fight after the boss spawns moves in world X/Y, because
        // BossCome turns gravity off for it. Every other case moves in local X/Z along the road.
        switch (state)
        {
            // Run is the only state in which the pre-scene collision and trigger handlers let
            // hazards hurt.
            case CarState.Run:
                if (!UIManager._instance.isSuccess)
                {
                    if (!UIManager._instance.isGameOver)
                    {
                        if (!UIManager._instance.isFireBullet)
                        {
                            FireBullet();
                            GameManager._instance.AllModMan(true);
                        }
                    }
                }

                // YuJing fight: before isBossBired, the player moves like a normal runner; after
                // it, the player moves freely in the vertical plane.
                if (DataCtrl.Instance.BossTypeNum == YuJingBossNum)
                {
                    if (isBossBired)
                    {
                        // A two-finger touch ends the frame here, so a pinch neither resets tilt
                        // nor drags the player. Firing above has already happened this frame.
                        if (Input.touchCount == 2)
                        {
                            return;
                        }

                        // Release handling runs before the drag code, so the release frame resets
                        // tilt even though the button is no longer held.
                        MoouseUp();
                        if (Input.GetMouseButton(0))
                        {
                            if (!UIManager._instance.isSuccess)
                            {
                                if (!UIManager._instance.isGameOver)
                                {
                                    if (isCanMove)
                                    {
                                        SpecialZhiZhuXia();
                                        // The cursor is converted at the player's depth (Zpoint),
                                        // so offsets between frames are in world units on the
                                        // player's plane.
                                        Vector3 mousePosition = Input.mousePosition;
                                        Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                        // Zero marks the first held frame: it only records the
                                        // point, so a new press does not jump the player by the
                                        // distance from an old one.
                                        if (lastPoint != Vector3.zero)
                                        {
                                            var offset = CurrentMousePos - lastPoint;
                                            if (GameManager._instance.isStartGames)
                                            {
                                                // World-space move: sideways offset × 6, vertical
                                                // offset × 6.5. For example, a cursor shift of 0.5
                                                // world units right moves the player 3 units right,
                                                // before clamping.
                                                this.transform.Translate(new Vector3(offset.x * 6, offset.y * 6.5f), Space.World);
                                            }
                                            else
                                            {
                                                // Before the game starts, vertical drag is damped to
                                                // × 1.2 instead of × 6.5.
                                                this.transform.Translate(new Vector3(offset.x * 6, offset.y * 1.2f), Space.World);
                                            }

                                            lastPoint = CurrentMousePos;
                                        }

                                        lastPoint = CurrentMousePos;

                                        // Clamp in local space to x −7..7 and y −8..18. For
                                        // example, a drag ending at x = 9 puts the player at x =
                                        // 7.
                                        Vector3 limit = transform.localPosition;
                                        limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                        limit.y = Mathf.Clamp(limit.y, -8, 18);
                                        this.transform.localPosition = limit;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Letting go resets the sentinel, so the next press starts a fresh
                            // drag.
                            lastPoint = Vector3.zero;
                        }
                    }
                    else
                    {
                        // YuJing boss not yet spawned: fire and move like an ordinary run.
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (!UIManager._instance.isFireBullet)
                                {
                                    FireBullet();
                                    GameManager._instance.AllModMan(true);
                                }
                            }
                        }

                        if (Input.touchCount == 2)
                        {
                            return;
                        }

                        MoouseUp();
                        if (Input.GetMouseButton(0))
                        {
                            if (!UIManager._instance.isSuccess)
                            {
                                if (!UIManager._instance.isGameOver)
                                {
                                    if (isCanMove)
                                    {
                                        SpecialZhiZhuXia();
                                        Vector3 mousePosition = Input.mousePosition;
                                        Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                        if (lastPoint != Vector3.zero)
                                        {
                                            var offset = CurrentMousePos - lastPoint;
                                            if (GameManager._instance.isStartGames)
                                            {
                                                // Local-space move (Space.Self by default):
                                                // horizontal drag drives x × 6, and vertical screen
                                                // drag drives forward z × 6.5, so dragging up moves
                                                // the player down the lane.
                                                this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 6.5f));
                                            }
                                            else
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 1.2f));
                                            }

                                            lastPoint = CurrentMousePos;
                                        }

                                        lastPoint = CurrentMousePos;

                                        // Clamp to the lane: x −7..7 and local z 0..15. Height is
                                        // left free so jumps and drops still work.
                                        Vector3 limit = transform.localPosition;
                                        limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                        limit.z = Mathf.Clamp(limit.z, 0f, 15f);
                                        this.transform.localPosition = limit;
                                    }
                                }
                            }
                        }
                        else
                        {
                            lastPoint = Vector3.zero;
                        }
                    }
                }
                else
                {
                    // Every other boss type, and ordinary levels: the same fire-and-drag as the
                    // pre-spawn YuJing branch.
                    if (!UIManager._instance.isSuccess)
                    {
                        if (!UIManager._instance.isGameOver)
                        {
                            if (!UIManager._instance.isFireBullet)
                            {
                                FireBullet();
                                GameManager._instance.AllModMan(true);
                            }
                        }
                    }

                    if (Input.touchCount == 2)
                    {
                        return;
                    }

                    MoouseUp();
                    if (Input.GetMouseButton(0))
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (isCanMove)
                                {
                                    SpecialZhiZhuXia();
                                    Vector3 mousePosition = Input.mousePosition;
                                    Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                    if (lastPoint != Vector3.zero)
                                    {
                                        var offset = CurrentMousePos - lastPoint;
                                        if (GameManager._instance.isStartGames)
                                        {
                                            this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 6.5f));
                                        }
                                        else
                                        {
                                            this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 1.2f));
                                        }

                                        lastPoint = CurrentMousePos;
                                    }

                                    lastPoint = CurrentMousePos;

                                    Vector3 limit = transform.localPosition;
                                    limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                    limit.z = Mathf.Clamp(limit.z, 0f, 15f);
                                    this.transform.localPosition = limit;
                                }
                            }
                        }
                    }
                    else
                    {
                        lastPoint = Vector3.zero;
                    }
                }


                break;
            // Same movement and firing as Run. The difference is in the collision and trigger
            // handlers, which skip the Run-only hazard checks.
            case CarState.Invincible:
                if (DataCtrl.Instance.BossTypeNum == YuJingBossNum)
                {
                    if (isBossBired)
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (!UIManager._instance.isFireBullet)
                                {
                                    FireBullet();
                                    GameManager._instance.AllModMan(true);
                                }
                            }
                        }

                        if (Input.touchCount == 2)
                        {
                            return;
                        }

                        MoouseUp();
                        if (Input.GetMouseButton(0))
                        {
                            if (!UIManager._instance.isSuccess)
                            {
                                if (!UIManager._instance.isGameOver)
                                {
                                    if (isCanMove)
                                    {
                                        SpecialZhiZhuXia();
                                        Vector3 mousePosition = Input.mousePosition;
                                        Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                        if (lastPoint != Vector3.zero)
                                        {
                                            var offset = CurrentMousePos - lastPoint;
                                            if (GameManager._instance.isStartGames)
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, offset.y * 6.5f), Space.World);
                                            }
                                            else
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, offset.y * 1.2f), Space.World);
                                            }

                                            lastPoint = CurrentMousePos;
                                        }

                                        lastPoint = CurrentMousePos;

                                        Vector3 limit = transform.localPosition;
                                        limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                        limit.y = Mathf.Clamp(limit.y, -8, 18);
                                        this.transform.localPosition = limit;
                                    }
                                }
                            }
                        }
                        else
                        {
                            lastPoint = Vector3.zero;
                        }
                    }
                    else
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (!UIManager._instance.isFireBullet)
                                {
                                    FireBullet();
                                    GameManager._instance.AllModMan(true);
                                }
                            }
                        }

                        if (Input.touchCount == 2)
                        {
                            return;
                        }

                        MoouseUp();
                        if (Input.GetMouseButton(0))
                        {
                            if (!UIManager._instance.isSuccess)
                            {
                                if (!UIManager._instance.isGameOver)
                                {
                                    if (isCanMove)
                                    {
                                        SpecialZhiZhuXia();
                                        Vector3 mousePosition = Input.mousePosition;
                                        Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                        if (lastPoint != Vector3.zero)
                                        {
                                            var offset = CurrentMousePos - lastPoint;
                                            if (GameManager._instance.isStartGames)
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 6.5f));
                                            }
                                            else
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 1.2f));
                                            }

                                            lastPoint = CurrentMousePos;
                                        }

                                        lastPoint = CurrentMousePos;

                                        Vector3 limit = transform.localPosition;
                                        limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                        limit.z = Mathf.Clamp(limit.z, 0f, 15f);
                                        this.transform.localPosition = limit;
                                    }
                                }
                            }
                        }
                        else
                        {
                            lastPoint = Vector3.zero;
                        }
                    }
                }
                else
                {
                    if (!UIManager._instance.isSuccess)
                    {
                        if (!UIManager._instance.isGameOver)
                        {
                            if (!UIManager._instance.isFireBullet)
                            {
                                FireBullet();
                                GameManager._instance.AllModMan(true);
                            }
                        }
                    }

                    if (Input.touchCount == 2)
                    {
                        return;
                    }

                    MoouseUp();
                    if (Input.GetMouseButton(0))
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (isCanMove)
                                {
                                    SpecialZhiZhuXia();
                                    Vector3 mousePosition = Input.mousePosition;
                                    Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                    if (lastPoint != Vector3.zero)
                                    {
                                        var offset = CurrentMousePos - lastPoint;
                                        if (GameManager._instance.isStartGames)
                                        {
                                            this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 6.5f));
                                        }
                                        else
                                        {
                                            this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 1.2f));
                                        }

                                        lastPoint = CurrentMousePos;
                                    }

                                    lastPoint = CurrentMousePos;

                                    Vector3 limit = transform.localPosition;
                                    limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                    limit.z = Mathf.Clamp(limit.z, 0f, 15f);
                                    this.transform.localPosition = limit;
                                }
                            }
                        }
                    }
                    else
                    {
                        lastPoint = Vector3.zero;
                    }
                }


                break;
            // Win keeps UIManager.isSuccess raised every frame, which stops firing and dragging in
            // the other branches.
            case CarState.Win:

                UIManager._instance.isSuccess = true;

                break;
            // SprintInvincible is set by the sprint prop. Outside the spawned YuJing fight,
            // isCanMove gates firing rather than the drag, so the player can still steer while
            // firing is suspended.
            case CarState.SprintInvincible:
                if (DataCtrl.Instance.BossTypeNum == YuJingBossNum)
                {
                    if (isBossBired)
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (!UIManager._instance.isFireBullet)
                                {
                                    FireBullet();
                                    GameManager._instance.AllModMan(true);
                                }
                            }
                        }

                        if (Input.touchCount == 2)
                        {
                            return;
                        }

                        MoouseUp();

                        if (Input.GetMouseButton(0))
                        {
                            if (!UIManager._instance.isSuccess)
                            {
                                if (!UIManager._instance.isGameOver)
                                {
                                    if (isCanMove)
                                    {
                                        SpecialZhiZhuXia();
                                        Vector3 mousePosition = Input.mousePosition;
                                        Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                        if (lastPoint != Vector3.zero)
                                        {
                                            var offset = CurrentMousePos - lastPoint;
                                            if (GameManager._instance.isStartGames)
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, offset.y * 6.5f), Space.World);
                                            }
                                            else
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, offset.y * 1.2f), Space.World);
                                            }

                                            lastPoint = CurrentMousePos;
                                        }

                                        lastPoint = CurrentMousePos;


                                        Vector3 limit = transform.localPosition;
                                        limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                        limit.y = Mathf.Clamp(limit.y, -8, 18);
                                        this.transform.localPosition = limit;
                                    }
                                }
                            }
                        }
                        else
                        {
                            lastPoint = Vector3.zero;
                        }
                    }
                    else
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (!UIManager._instance.isFireBullet)
                                {
                                    // Here isCanMove blocks firing; the drag below runs without
                                    // checking it.
                                    if (isCanMove)
                                    {
                                        FireBullet();
                                        GameManager._instance.AllModMan(true);
                                    }
                                }
                            }
                        }

                        if (Input.touchCount == 2)
                        {
                            return;
                        }

                        MoouseUp();

                        if (Input.GetMouseButton(0))
                        {
                            if (!UIManager._instance.isSuccess)
                            {
                                if (!UIManager._instance.isGameOver)
                                {
                                    // Unlike the other states, the drag in this branch does not
                                    // check isCanMove.
                                    SpecialZhiZhuXia();
                                    Vector3 mousePosition = Input.mousePosition;
                                    Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                    if (lastPoint != Vector3.zero)
                                    {
                                        var offset = CurrentMousePos - lastPoint;
                                        if (GameManager._instance.isStartGames)
                                        {
                                            this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 6.5f));
                                        }
                                        else
                                        {
                                            this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 1.2f));
                                        }

                                        lastPoint = CurrentMousePos;
                                    }

                                    lastPoint = CurrentMousePos;

                                    Vector3 limit = transform.localPosition;
                                    limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                    limit.z = Mathf.Clamp(limit.z, 0f, 15f);
                                    this.transform.localPosition = limit;
                                }
                            }
                        }
                        else
                        {
                            lastPoint = Vector3.zero;
                        }
                    }
                }
                else
                {
                    if (!UIManager._instance.isSuccess)
                    {
                        if (!UIManager._instance.isGameOver)
                        {
                            if (!UIManager._instance.isFireBullet)
                            {
                                if (isCanMove)
                                {
                                    FireBullet();
                                    GameManager._instance.AllModMan(true);
                                }
                            }
                        }
                    }

                    if (Input.touchCount == 2)
                    {
                        return;
                    }

                    MoouseUp();

                    if (Input.GetMouseButton(0))
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                SpecialZhiZhuXia();
                                Vector3 mousePosition = Input.mousePosition;
                                Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                if (lastPoint != Vector3.zero)
                                {
                                    var offset = CurrentMousePos - lastPoint;
                                    if (GameManager._instance.isStartGames)
                                    {
                                        this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 6.5f));
                                    }
                                    else
                                    {
                                        this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 1.2f));
                                    }

                                    lastPoint = CurrentMousePos;
                                }

                                lastPoint = CurrentMousePos;


                                Vector3 limit = transform.localPosition;
                                limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                limit.z = Mathf.Clamp(limit.z, 0f, 15f);
                                this.transform.localPosition = limit;
                            }
                        }
                    }
                    else
                    {
                        lastPoint = Vector3.zero;
                    }
                }

                break;
            // TestInvincible is entered through test-scene input, or when SuperMode.Invinicible is
            // 1 at a state restore; it moves and fires like Run.
            case CarState.TestInvincible:
                if (DataCtrl.Instance.BossTypeNum == YuJingBossNum)
                {
                    if (isBossBired)
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (!UIManager._instance.isFireBullet)
                                {
                                    FireBullet();
                                    GameManager._instance.AllModMan(true);
                                }
                            }
                        }

                        if (Input.touchCount == 2)
                        {
                            return;
                        }

                        MoouseUp();
                        if (Input.GetMouseButton(0))
                        {
                            if (!UIManager._instance.isSuccess)
                            {
                                if (!UIManager._instance.isGameOver)
                                {
                                    if (isCanMove)
                                    {
                                        SpecialZhiZhuXia();
                                        Vector3 mousePosition = Input.mousePosition;
                                        Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                        if (lastPoint != Vector3.zero)
                                        {
                                            var offset = CurrentMousePos - lastPoint;
                                            if (GameManager._instance.isStartGames)
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, offset.y * 6.5f), Space.World);
                                            }
                                            else
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, offset.y * 1.2f), Space.World);
                                            }

                                            lastPoint = CurrentMousePos;
                                        }

                                        lastPoint = CurrentMousePos;

                                        Vector3 limit = transform.localPosition;
                                        limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                        limit.y = Mathf.Clamp(limit.y, -8, 18);
                                        this.transform.localPosition = limit;
                                    }
                                }
                            }
                        }
                        else
                        {
                            lastPoint = Vector3.zero;
                        }
                    }
                    else
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (!UIManager._instance.isFireBullet)
                                {
                                    FireBullet();
                                    GameManager._instance.AllModMan(true);
                                }
                            }
                        }

                        if (Input.touchCount == 2)
                        {
                            return;
                        }

                        MoouseUp();
                        if (Input.GetMouseButton(0))
                        {
                            if (!UIManager._instance.isSuccess)
                            {
                                if (!UIManager._instance.isGameOver)
                                {
                                    if (isCanMove)
                                    {
                                        SpecialZhiZhuXia();
                                        Vector3 mousePosition = Input.mousePosition;
                                        Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                        if (lastPoint != Vector3.zero)
                                        {
                                            var offset = CurrentMousePos - lastPoint;
                                            if (GameManager._instance.isStartGames)
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 6.5f));
                                            }
                                            else
                                            {
                                                this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 1.2f));
                                            }


                                            lastPoint = CurrentMousePos;
                                        }

                                        lastPoint = CurrentMousePos;

                                        Vector3 limit = transform.localPosition;
                                        limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                        limit.z = Mathf.Clamp(limit.z, 0f, 15f);
                                        this.transform.localPosition = limit;
                                    }
                                }
                            }
                        }
                        else
                        {
                            lastPoint = Vector3.zero;
                        }
                    }
                }
                else
                {
                    if (!UIManager._instance.isSuccess)
                    {
                        if (!UIManager._instance.isGameOver)
                        {
                            if (!UIManager._instance.isFireBullet)
                            {
                                FireBullet();
                                GameManager._instance.AllModMan(true);
                            }
                        }
                    }

                    if (Input.touchCount == 2)
                    {
                        return;
                    }

                    MoouseUp();
                    if (Input.GetMouseButton(0))
                    {
                        if (!UIManager._instance.isSuccess)
                        {
                            if (!UIManager._instance.isGameOver)
                            {
                                if (isCanMove)
                                {
                                    SpecialZhiZhuXia();
                                    Vector3 mousePosition = Input.mousePosition;
                                    Vector3 CurrentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, Zpoint));
                                    if (lastPoint != Vector3.zero)
                                    {
                                        var offset = CurrentMousePos - lastPoint;
                                        if (GameManager._instance.isStartGames)
                                        {
                                            this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 6.5f));
                                        }
                                        else
                                        {
                                            this.transform.Translate(new Vector3(offset.x * 6, 0, offset.y * 1.2f));
                                        }


                                        lastPoint = CurrentMousePos;
                                    }

                                    lastPoint = CurrentMousePos;

                                    Vector3 limit = transform.localPosition;
                                    limit.x = Mathf.Clamp(limit.x, -7f, 7f);
                                    limit.z = Mathf.Clamp(limit.z, 0f, 15f);
                                    this.transform.localPosition = limit;
                                }
                            }
                        }
                    }
                    else
                    {
                        lastPoint = Vector3.zero;
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Called before each drag step. For the model named body_mod_39, it sets ZhiZhuSi's local
    /// scale to (1, 1, 1.45); other models are left alone.
    /// </summary>
    public void SpecialZhiZhuXia()
    {
        if (GameManager._instance.playerskillMan.name == "body_mod_39")
        {
            if (this.transform.localPosition.z >= 8)
            {
                ZhiZhuSi.transform.localScale = new Vector3(1, 1, 1.45f);
            }
            else
            {
                ZhiZhuSi.transform.localScale = new Vector3(1, 1, 1.45f);
            }
        }
    }

    /// <summary>
    /// Acts only on the frame the button is released (GetMouseButtonUp). It kills both tilt tweens
    /// and rotates the tilted child back to neutral over 0.4 s. For body_mod_38, neutral is (0, 90,
    /// 0), matching the y = 90 its tilts keep. For body_mod_55, both run bools are cleared.
    /// </summary>
    public void MoouseUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (!UIManager._instance.isFireBullet)
            {
                if (!UIManager._instance.isSuccess)
                {
                    if (!UIManager._instance.isGameOver)
                    {
                        if (GameManager._instance.playerskillMan.name == "body_mod_01")
                        {
                            LeftXie.Kill();
                            rightXie.Kill();
                            GameManager._instance.playerskillMan.transform.GetChild(3).transform.DORotate(new Vector3(0, 0, 0), 0.4f);
                        }

                        if (GameManager._instance.playerskillMan.name == "body_mod_02")
                        {
                            LeftXie.Kill();
                            rightXie.Kill();
                            GameManager._instance.playerskillMan.transform.GetChild(3).transform.DORotate(new Vector3(0, 0, 0), 0.4f);
                        }

                        if (GameManager._instance.playerskillMan.name == "body_mod_38")
                        {
                            LeftXie.Kill();
                            rightXie.Kill();
                            GameManager._instance.playerskillMan.transform.GetChild(1).transform.DORotate(new Vector3(0, 90f, 0), 0.4f);
                        }

                        if (GameManager._instance.playerskillMan.name == "body_mod_55")
                        {
                            GameManager._instance.playerskillMan.GetComponent<Animator>().SetBool("PaoPaoRunRight", false);
                            GameManager._instance.playerskillMan.GetComponent<Animator>().SetBool("PaoPaoRunLeft", false);
                        }
                    }
                }
            }
        }
    }

    private IEnumerator PauseTimes()
    {
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Pause after every fourth rapid-fire shot. It is started by name from FireBullet; clearing
    /// the flag after 0.2 s lets pattern 1 fire again.
    /// </summary>
    private IEnumerator FireRapidFireBullet()
    {
        yield return new WaitForSeconds(0.2f);
        isRapidFireChuFa = false;
    }

    /// <summary>
    /// Called every frame from Update. Only the pre (formal) scene uses the fire patterns and props.
    /// Other scenes fire single bullets.
    /// </summary>
    public void FireBullet()
    {
        // Once the rapid-bullet effect ends, any pending rapid pause is dropped so normal firing
        // is not held back.
        if (GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().isRapidBulletEff == false)
        {
            isRapidFireChuFa = false;
        }

        // Fire cadence: a shot goes out once times exceeds Test._instance.BulletInstance. For
        // example, at 60 fps (about 0.0167 s per frame) and BulletInstance 0.1, the seventh frame
        // passes the threshold, so roughly one shot every 0.117 s.
        times += Time.deltaTime;
        if (TestScene._instance.testtype == Testtype.pre)
        {
            if (Test._instance.type == TestType.test)
            {
                if (isBoomBullet == false)
                {
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.SHOOT);
                    // Patterns 1, 2, 3 and 5 are handled; any other value of BulletFirePosType
                    // fires nothing in the pre scene.
                    switch (BulletFirePosType)
                    {
                        case 1:
                            if (!isRapidFireChuFa)
                            {
                                // times is not reset while the rapid pause is on, so when the
                                // pause ends the first frame can shoot at once.
                                if (times > Test._instance.BulletInstance)
                                {
                                    if (GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().CurrentSkill == SkillType.RapidFire)
                                    {
                                        if (GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().isRapidBulletEff == true)
                                        {
                                            // Rapid-fire rhythm for characters with skill_se 2:
                                            // shots 1–3 fire, and the 4th eligible tick resets the
                                            // counter and starts a 0.2 s pause instead of
                                            // shooting. The result is bursts of three.
                                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                                            {
                                                RapidFireNum = RapidFireNum + 1;
                                                if (RapidFireNum == 4)
                                                {
                                                    RapidFireNum = 0;
                                                    isRapidFireChuFa = true;
                                                    StartCoroutine("FireRapidFireBullet");
                                                    return;
                                                }
                                            }
                                        }
                                    }


                                    // The cadence timer resets before the bullet lookup, so a
                                    // failed lookup still costs a full interval before the next
                                    // try.
                                    times = 0;
                                    // Pool key: four models use a fixed key; every other model
                                    // uses "Green" plus the ammo's secondId minus one. For
                                    // example, secondId 3 gives "Green2".
                                    if (GameManager._instance.playerskill.name == "body_mod_16")
                                    {
                                        BulletManager._Instance.g_ButtleName = "GreenSunWuKong";
                                    }
                                    else if (GameManager._instance.playerskill.name == "body_mod_08")
                                    {
                                        BulletManager._Instance.g_ButtleName = "GreenJieBa";
                                    }
                                    else if (GameManager._instance.playerskill.name == "body_mod_37")
                                    {
                                        BulletManager._Instance.g_ButtleName = "GreenSBD";
                                    }
                                    else if (GameManager._instance.playerskill.name == "body_mod_21")
                                    {
                                        BulletManager._Instance.g_ButtleName = "GreenLuFei";
                                    }
                                    else
                                    {
                                        BulletManager._Instance.g_ButtleName = "Green" + (DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].secondId - 1);
                                    }

                                    GameObject buttle;
                                    // body_mod_37 fires a fresh SBDSkillbullet instance during the
                                    // rapid-bullet effect, and a pooled bullet otherwise.
                                    if (GameManager._instance.playerskillMan.name == "body_mod_37")
                                    {
                                        if (GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().isRapidBulletEff == false)
                                        {
                                            buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                        }
                                        else
                                        {
                                            buttle = Instantiate(SBDSkillbullet);
                                        }
                                    }
                                    else
                                    {
                                        buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                    }

                                    // A null lookup abandons the shot for this interval.
                                    if (buttle != null)
                                    {
                                        // Mass is set on every shot because pooled bullets keep
                                        // whatever mass they had last time.
                                        if (isAddHeavy)
                                        {
                                            buttle.GetComponent<Rigidbody>().mass = 900;
                                        }
                                        else
                                        {
                                            buttle.GetComponent<Rigidbody>().mass = 450;
                                        }

                                        // The green material is swapped onto Green24 bullets
                                        // outside mode 1 for the character whose secondId − 1 is
                                        // 24.
                                        if (DataCtrl.Instance.CurrentMode != 1)
                                        {
                                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1 == 24)
                                            {
                                                if (buttle.name == "Green24(Clone)")
                                                {
                                                    Material temp = GreenModleBulletMaterial;
                                                    buttle.GetComponent<Renderer>().material = temp;
                                                }
                                            }
                                        }


                                        // body_mod_37 bullets start above the muzzle and arc down
                                        // (10 units up normally, 100 units up and scaled to 50
                                        // during the rapid effect). Once the boss has spawned,
                                        // they start 1 unit up and fly straight with gravity off.
                                        if (GameManager._instance.playerskillMan.name == "body_mod_37")
                                        {
                                            if (isBossBired == false)
                                            {
                                                if (GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().isRapidBulletEff == false)
                                                {
                                                    buttle.transform.position = new Vector3(BulletPos.transform.position.x, BulletPos.transform.position.y + 10, BulletPos.transform.position.z + 5);
                                                }
                                                else
                                                {
                                                    buttle.transform.localScale = new Vector3(50, 50, 50);
                                                    buttle.transform.position = new Vector3(BulletPos.transform.position.x, BulletPos.transform.position.y + 100, BulletPos.transform.position.z + 5);
                                                }
                                            }
                                            else
                                            {
                                                buttle.transform.position = new Vector3(BulletPos.transform.position.x, BulletPos.transform.position.y + 1, BulletPos.transform.position.z);
                                                buttle.transform.GetComponent<Rigidbody>().useGravity = false;
                                            }
                                        }
                                        else
                                        {
                                            buttle.transform.position = new Vector3(BulletPos.transform.position.x, BulletPos.transform.position.y, BulletPos.transform.position.z);
                                        }

                                        // Marks the bullet as the player's own rather than a
                                        // wingman's; the flags are written again after the
                                        // velocity is set.
                                        buttle.transform.GetComponent<bullet>().isWingMan = false;
                                        buttle.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                    }
                                    else
                                    {
                                        return;
                                    }

                                    Rigidbody rid = buttle.GetComponent<Rigidbody>();
                                    // Velocity is set only when Test._instance.type is test; in
                                    // other game types the bullet keeps whatever velocity it had.
                                    if (Test._instance.type == TestType.test)
                                    {
                                        if (GameManager._instance.playerskillMan.name == "body_mod_37")
                                        {
                                            if (isBossBired == false)
                                            {
                                                // The bullet is turned to face down, then raised to
                                                // y = 30 in 0.5 s and dropped to y = 3 in 0.5 s. The
                                                // apex also sets isRomanesque. The lifetime is taken
                                                // from the ammo's Bullet_fadetime.
                                                buttle.transform.localRotation = Quaternion.Euler(90, 0, 0);
                                                if (GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().isRapidBulletEff == false)
                                                {
                                                    Test._instance.BulletDestroyTime = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
                                                    buttle.transform.GetComponent<BoxCollider>().isTrigger = false;
                                                    buttle.transform.DOMoveY(30f, 0.5f).OnComplete(() =>
                                                    {
                                                        isRomanesque = true;
                                                        buttle.transform.DOMoveY(3f, 0.5f);
                                                    });
                                                }
                                                else
                                                {
                                                    // Rapid-effect arc: up to y = 100 in 0.1 s, then
                                                    // down to y = −90 in 1 s, with a 10 s lifetime so
                                                    // the bullet lasts through the fall.
                                                    Test._instance.BulletDestroyTime = 10;
                                                    buttle.transform.DOMoveY(100f, 0.1f).OnComplete(() =>
                                                    {
                                                        isRomanesque = true;
                                                        buttle.transform.DOMoveY(-90f, 1f);
                                                    });
                                                }
                                            }
                                            else
                                            {
                                                // During a boss fight, body_mod_37 shoots straight
                                                // along world +z at BulletSpeed + 30.
                                                buttle.transform.localRotation = Quaternion.Euler(0, 0, 0);
                                                rid.velocity = new Vector3(0, 0, 1) * (Test._instance.BulletSpeed + 30);
                                            }
                                        }
                                        else if (DataCtrl.Instance.BossTypeNum == YuJingBossNum && isBossBired)
                                        {
                                            // In the YuJing fight, the muzzle's facing sets the
                                            // direction because the player moves in the vertical
                                            // plane.
                                            rid.velocity = BulletPos.transform.forward * Test._instance.BulletSpeed;
                                        }
                                        else
                                        {
                                            rid.velocity = transform.forward * Test._instance.BulletSpeed;
                                        }
                                    }

                                    buttle.transform.GetComponent<bullet>().isWingMan = false;
                                    buttle.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                }
                            }

                            break;
                        // Twin volley from BulletPos_1 and _2, both straight ahead. Both bullets
                        // must be available or neither is fired.
                        case 2:
                            if (times > Test._instance.BulletInstance)
                            {
                                times = 0;
                                if (GameManager._instance.playerskill.name == "body_mod_16")
                                {
                                    BulletManager._Instance.g_ButtleName = "GreenSunWuKong";
                                }
                                else if (GameManager._instance.playerskill.name == "body_mod_08")
                                {
                                    BulletManager._Instance.g_ButtleName = "GreenJieBa";
                                }
                                else if (GameManager._instance.playerskill.name == "body_mod_37")
                                {
                                    BulletManager._Instance.g_ButtleName = "GreenSBD";
                                }
                                else if (GameManager._instance.playerskill.name == "body_mod_21")
                                {
                                    BulletManager._Instance.g_ButtleName = "GreenLuFei";
                                }
                                else
                                {
                                    BulletManager._Instance.g_ButtleName = "Green" + (DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].secondId - 1);
                                }

                                GameObject Buttle1 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                GameObject Buttle2 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                if (Buttle1 != null && Buttle2 != null)
                                {
                                    if (DataCtrl.Instance.CurrentMode != 1)
                                    {
                                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1 == 24)
                                        {
                                            if (Buttle1.name == "Green24(Clone)")
                                            {
                                                Material temp = GreenModleBulletMaterial;
                                                Buttle1.GetComponent<Renderer>().material = temp;
                                                Buttle2.GetComponent<Renderer>().material = temp;
                                            }
                                        }
                                    }

                                    Buttle1.transform.position = BulletPos_1.transform.position;
                                    Buttle2.transform.position = BulletPos_2.transform.position;
                                }
                                else
                                {
                                    return;
                                }

                                var bulletRig1 = Buttle1.GetComponent<Rigidbody>();
                                var bulletRig2 = Buttle2.GetComponent<Rigidbody>();
                                if (Test._instance.type == TestType.test)
                                {
                                    bulletRig1.velocity = transform.forward * Test._instance.BulletSpeed;
                                    bulletRig2.velocity = transform.forward * Test._instance.BulletSpeed;
                                }

                                Buttle1.transform.GetComponent<bullet>().isWingMan = false;
                                Buttle2.transform.GetComponent<bullet>().isWingMan = false;
                                Buttle1.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                Buttle2.transform.GetComponent<bullet>().isWingManRomanesque = false;
                            }

                            break;
                        // Triple volley from BulletPos_3 to _5, all straight ahead, using the same
                        // mass and material rules as the single shot.
                        case 3:
                            if (times > Test._instance.BulletInstance)
                            {
                                times = 0;
                                if (GameManager._instance.playerskill.name == "body_mod_16")
                                {
                                    BulletManager._Instance.g_ButtleName = "GreenSunWuKong";
                                }
                                else if (GameManager._instance.playerskill.name == "body_mod_08")
                                {
                                    BulletManager._Instance.g_ButtleName = "GreenJieBa";
                                }
                                else if (GameManager._instance.playerskill.name == "body_mod_37")
                                {
                                    BulletManager._Instance.g_ButtleName = "GreenSBD";
                                }
                                else if (GameManager._instance.playerskill.name == "body_mod_21")
                                {
                                    BulletManager._Instance.g_ButtleName = "GreenLuFei";
                                }
                                else
                                {
                                    BulletManager._Instance.g_ButtleName = "Green" + (DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].secondId - 1);
                                }

                                GameObject Buttle1 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                GameObject Buttle2 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                GameObject Buttle3 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                if (Buttle1 != null && Buttle2 != null && Buttle3 != null)
                                {
                                    if (isAddHeavy)
                                    {
                                        Buttle1.GetComponent<Rigidbody>().mass = 900;
                                        Buttle2.GetComponent<Rigidbody>().mass = 900;
                                        Buttle3.GetComponent<Rigidbody>().mass = 900;
                                    }
                                    else
                                    {
                                        Buttle1.GetComponent<Rigidbody>().mass = 450;
                                        Buttle2.GetComponent<Rigidbody>().mass = 450;
                                        Buttle3.GetComponent<Rigidbody>().mass = 450;
                                    }

                                    if (DataCtrl.Instance.CurrentMode != 1)
                                    {
                                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1 == 24)
                                        {
                                            if (Buttle1.name == "Green24(Clone)")
                                            {
                                                Material temp = GreenModleBulletMaterial;
                                                Buttle1.GetComponent<Renderer>().material = temp;
                                                Buttle2.GetComponent<Renderer>().material = temp;
                                                Buttle3.GetComponent<Renderer>().material = temp;
                                            }
                                        }
                                    }


                                    Buttle1.transform.position = BulletPos_3.transform.position;
                                    Buttle2.transform.position = BulletPos_4.transform.position;
                                    Buttle3.transform.position = BulletPos_5.transform.position;
                                    Buttle1.transform.GetComponent<bullet>().isWingMan = false;
                                    Buttle2.transform.GetComponent<bullet>().isWingMan = false;
                                    Buttle3.transform.GetComponent<bullet>().isWingMan = false;
                                    Buttle1.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                    Buttle2.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                    Buttle3.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                }
                                else
                                {
                                    return;
                                }

                                var bulletRig1 = Buttle1.GetComponent<Rigidbody>();
                                var bulletRig2 = Buttle2.GetComponent<Rigidbody>();
                                var bulletRig3 = Buttle3.GetComponent<Rigidbody>();
                                if (Test._instance.type == TestType.test)
                                {
                                    bulletRig1.velocity = transform.forward * Test._instance.BulletSpeed;
                                    bulletRig2.velocity = transform.forward * Test._instance.BulletSpeed;
                                    bulletRig3.velocity = transform.forward * Test._instance.BulletSpeed;
                                }

                                // For skill_se 2 or 3, the first bullet of the triple volley is
                                // locked upright (rotation frozen, animator off, zero rotation)
                                // and has child 7 or child 8 switched on.
                                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                                {
                                    Buttle1.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                                    if (Buttle1.transform.GetComponent<Animator>())
                                    {
                                        Buttle1.transform.GetComponent<Animator>().enabled = false;
                                    }

                                    Buttle1.transform.localRotation = Quaternion.Euler(0, 0, 0);
                                    Buttle1.transform.GetChild(7).gameObject.SetActive(true);
                                }

                                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                                {
                                    Buttle1.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                                    if (Buttle1.transform.GetComponent<Animator>())
                                    {
                                        Buttle1.transform.GetComponent<Animator>().enabled = false;
                                    }

                                    Buttle1.transform.localRotation = Quaternion.Euler(0, 0, 0);
                                    Buttle1.transform.GetChild(8).gameObject.SetActive(true);
                                }


                                Buttle1.transform.GetComponent<bullet>().isWingMan = false;
                                Buttle2.transform.GetComponent<bullet>().isWingMan = false;
                                Buttle3.transform.GetComponent<bullet>().isWingMan = false;
                                Buttle1.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                Buttle2.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                Buttle3.transform.GetComponent<bullet>().isWingManRomanesque = false;
                            }

                            break;
                        // Scatter burst: the first 0.7 s of each cycle fires nothing. After that,
                        // a five-way volley fires on each BulletInstance tick until three have
                        // gone out, and then both counters reset. For example, with BulletInstance
                        // 0.1 the cycle is a 0.7 s wait followed by three volleys about 0.1 s
                        // apart.
                        case 5:
                            ScatteringFireTime += Time.deltaTime;
                            if (ScatteringFireTime > 0.7f)
                            {
                                if (times > Test._instance.BulletInstance)
                                {
                                    times = 0;
                                    ScatteringFireNum++;
                                    if (ScatteringFireNum >= 3)
                                    {
                                        ScatteringFireTime = 0;
                                        ScatteringFireNum = 0;
                                    }

                                    if (GameManager._instance.playerskill.name == "body_mod_16")
                                    {
                                        BulletManager._Instance.g_ButtleName = "GreenSunWuKong";
                                    }
                                    else if (GameManager._instance.playerskill.name == "body_mod_08")
                                    {
                                        BulletManager._Instance.g_ButtleName = "GreenJieBa";
                                    }
                                    else if (GameManager._instance.playerskill.name == "body_mod_37")
                                    {
                                        BulletManager._Instance.g_ButtleName = "GreenSBD";
                                    }
                                    else if (GameManager._instance.playerskill.name == "body_mod_21")
                                    {
                                        BulletManager._Instance.g_ButtleName = "GreenLuFei";
                                    }
                                    else
                                    {
                                        BulletManager._Instance.g_ButtleName = "Green" + (DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].secondId - 1);
                                    }

                                    GameObject Buttle1 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                    GameObject Buttle2 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                    GameObject Buttle3 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                    GameObject Buttle4 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                    GameObject Buttle5 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                                    // All five bullets must come back from the pool, or the whole
                                    // volley is dropped for this tick.
                                    if (Buttle1 != null && Buttle2 != null && Buttle3 != null && Buttle4 != null && Buttle5 != null)
                                    {
                                        if (isAddHeavy)
                                        {
                                            Buttle1.GetComponent<Rigidbody>().mass = 900;
                                            Buttle2.GetComponent<Rigidbody>().mass = 900;
                                            Buttle3.GetComponent<Rigidbody>().mass = 900;
                                            Buttle4.GetComponent<Rigidbody>().mass = 900;
                                            Buttle5.GetComponent<Rigidbody>().mass = 900;
                                        }
                                        else
                                        {
                                            Buttle1.GetComponent<Rigidbody>().mass = 450;
                                            Buttle2.GetComponent<Rigidbody>().mass = 450;
                                            Buttle3.GetComponent<Rigidbody>().mass = 450;
                                            Buttle4.GetComponent<Rigidbody>().mass = 450;
                                            Buttle5.GetComponent<Rigidbody>().mass = 450;
                                        }

                                        if (DataCtrl.Instance.CurrentMode != 1)
                                        {
                                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1 == 24)
                                            {
                                                if (Buttle1.name == "Green24(Clone)")
                                                {
                                                    Material temp = GreenModleBulletMaterial;
                                                    Buttle1.GetComponent<Renderer>().material = temp;
                                                    Buttle2.GetComponent<Renderer>().material = temp;
                                                    Buttle3.GetComponent<Renderer>().material = temp;
                                                    Buttle4.GetComponent<Renderer>().material = temp;
                                                    Buttle5.GetComponent<Renderer>().material = temp;
                                                }
                                            }
                                        }

                                        Buttle1.transform.position = BulletPos_1.transform.position;
                                        Buttle2.transform.position = BulletPos_2.transform.position;
                                        Buttle3.transform.position = BulletPos_3.transform.position;
                                        Buttle4.transform.position = BulletPos_4.transform.position;
                                        Buttle5.transform.position = BulletPos_5.transform.position;
                                        Buttle1.transform.GetComponent<bullet>().isWingMan = false;
                                        Buttle2.transform.GetComponent<bullet>().isWingMan = false;
                                        Buttle3.transform.GetComponent<bullet>().isWingMan = false;
                                        Buttle4.transform.GetComponent<bullet>().isWingMan = false;
                                        Buttle5.transform.GetComponent<bullet>().isWingMan = false;
                                        Buttle1.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                        Buttle2.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                        Buttle3.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                        Buttle4.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                        Buttle5.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                    }
                                    else
                                    {
                                        return;
                                    }

                                    var bulletRig1 = Buttle1.GetComponent<Rigidbody>();
                                    var bulletRig2 = Buttle2.GetComponent<Rigidbody>();
                                    var bulletRig3 = Buttle3.GetComponent<Rigidbody>();
                                    var bulletRig4 = Buttle4.GetComponent<Rigidbody>();
                                    var bulletRig5 = Buttle5.GetComponent<Rigidbody>();
                                    if (Test._instance.type == TestType.test)
                                    {
                                        // With the ScatBullet skill and its rapid effect active,
                                        // skill_se 3 sends all five bullets straight ahead.
                                        if (GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().CurrentSkill == SkillType.ScatBullet)
                                        {
                                            if (GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().isRapidBulletEff == true)
                                            {
                                                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                                                {
                                                    bulletRig1.velocity = transform.forward * Test._instance.BulletSpeed;
                                                    bulletRig2.velocity = transform.forward * Test._instance.BulletSpeed;
                                                    bulletRig3.velocity = transform.forward * Test._instance.BulletSpeed;
                                                    bulletRig4.velocity = transform.forward * Test._instance.BulletSpeed;
                                                    bulletRig5.velocity = transform.forward * Test._instance.BulletSpeed;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Fan spread: x components of ±0.05 and ±0.12 against
                                            // a z of 1 give angles of about 2.9° and 6.8° either
                                            // side of the middle bullet.
                                            bulletRig1.velocity = new Vector3(0.05f, 0, 1) * Test._instance.BulletSpeed;
                                            bulletRig2.velocity = new Vector3(-0.05f, 0, 1) * Test._instance.BulletSpeed;
                                            bulletRig3.velocity = transform.forward * Test._instance.BulletSpeed;
                                            bulletRig4.velocity = new Vector3(0.12f, 0, 1) * Test._instance.BulletSpeed;
                                            bulletRig5.velocity = new Vector3(-0.12f, 0, 1) * Test._instance.BulletSpeed;
                                        }
                                    }

                                    Buttle1.transform.GetComponent<bullet>().isWingMan = false;
                                    Buttle2.transform.GetComponent<bullet>().isWingMan = false;
                                    Buttle3.transform.GetComponent<bullet>().isWingMan = false;
                                    Buttle4.transform.GetComponent<bullet>().isWingMan = false;
                                    Buttle5.transform.GetComponent<bullet>().isWingMan = false;
                                    Buttle1.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                    Buttle2.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                    Buttle3.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                    Buttle4.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                    Buttle5.transform.GetComponent<bullet>().isWingManRomanesque = false;
                                }
                            }

                            break;
                    }
                }
                else
                {
                    // Boom bullets ignore BulletInstance and the volley pattern: one shot every
                    // 0.25 s (four per second) from BulletPos.
                    if (times > 0.25f)
                    {
                        times = 0;
                        BulletManager._Instance.g_ButtleName = "BulletBoom";
                        GameObject buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);

                        if (buttle == null)
                        {
                            buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                        }

                        buttle.transform.position = BulletPos.transform.position;
                        var bulletRig1 = buttle.GetComponent<Rigidbody>();
                        if (Test._instance.type == TestType.test)
                        {
                            bulletRig1.velocity = transform.forward * Test._instance.BulletSpeed;
                        }
                    }
                }
            }
        }
        else if (Test._instance.type == TestType.test)
        {
            // Outside the pre (formal) scene the key comes from the selected character's secondId, not
            // the ammo's.
            if (isBoomBullet == false)
            {
                // Single shots on the BulletInstance cadence. Here times resets only after a
                // bullet is actually fired, so a failed lookup retries on the next frame.
                if (times > Test._instance.BulletInstance)
                {
                    // For example, a character with secondId 5 gives the key "Green4".
                    BulletManager._Instance.g_ButtleName = "Green" + (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1);

                    GameObject buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                    if (buttle == null)
                    {
                        return;
                    }

                    buttle.transform.position = BulletPos.transform.position;
                    var bulletRig1 = buttle.GetComponent<Rigidbody>();
                    if (Test._instance.type == TestType.test)
                    {
                        bulletRig1.velocity = transform.forward * Test._instance.BulletSpeed;
                    }

                    times = 0;
                }
            }
            else
            {
                // Boom bullets on the 0.25 s cadence, with the same retry-next-frame behaviour on
                // a failed lookup.
                if (times > 0.25f)
                {
                    BulletManager._Instance.g_ButtleName = "BulletBoom";
                    GameObject buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                    if (buttle == null)
                    {
                        return;
                    }

                    buttle.transform.position = BulletPos.transform.position;
                    var bulletRig1 = buttle.GetComponent<Rigidbody>();
                    if (Test._instance.type == TestType.test)
                    {
                        bulletRig1.velocity = transform.forward * Test._instance.BulletSpeed;
                    }

                    times = 0;
                }
            }
        }
    }

    /// <summary>
    /// Second stage of a JumpStage jump: after 0.2 s, the models resume running and the player
    /// drops to y = 0 over 0.5 s. Firing is then unblocked and ReceiveNomal starts by name so a
    /// later jump can stop it.
    /// </summary>
    IEnumerator Startdecline()
    {
        yield return new WaitForSeconds(0.2f);
        GameManager._instance.AllPLayerModleRun();
        jumpstagetween = transform.DOMoveY(0, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            UIManager._instance.isFireBullet = false;
            StartCoroutine("ReceiveNomal");
        }).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Cancels jump-stage invincibility early: it hides child 3, clears NoCanRelease and stops the
    /// pending ReceiveNomal. The current state is left as it is.
    /// </summary>
    public void CloseJumpStageInv()
    {
        NoCanRelease = false;
        this.transform.GetChild(3).gameObject.SetActive(false);
        StopCoroutine("ReceiveNomal");
    }

    /// <summary>
    /// Ends jump-stage invincibility 2 s after landing by restoring Run (or TestInvincible) and
    /// hiding child 3. With the 0.3 s rise and the Startdecline delays, a jump stage keeps the
    /// player invincible for about 0.3 + 0.2 + 0.5 + 2 = 3 s.
    /// </summary>
    IEnumerator ReceiveNomal()
    {
        yield return new WaitForSeconds(2f);
        if (SuperMode.Instance.Invinicible == 1)
        {
            _instance.state = CarState.TestInvincible;
        }
        else
        {
            _instance.state = CarState.Run;
        }

        this.transform.GetChild(3).gameObject.SetActive(false);
        NoCanRelease = false;
    }


    public bool IsArriveEndPos;

    /// <summary>
    /// After 0.75 s, eases the camera back to LastCameraY over 1.5 s; the tween is kept in Camera2.
    /// </summary>
    IEnumerator Startdecline_2()
    {
        yield return new WaitForSeconds(0.75f);
        Camera2 = Camera.main.transform.DOMoveY(LastCameraY, 1.5f);
    }

    /// <summary>
    /// Four seconds later, freezes the body's Rigidbody and restores the bullet lifetime the same
    /// way RecoverBulletSpeed does.
    /// </summary>
    IEnumerator HFnomaril()
    {
        yield return new WaitForSeconds(4f);
        transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        if (GameManager._instance.playerskillMan.name == "body_mod_21")
        {
            Test._instance.BulletDestroyTime = 0.05f;
        }
        else
        {
            Test._instance.BulletDestroyTime = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
        }
    }

    /// <summary>
    /// Restores the bullet lifetime 4 s after a jump pad shortened it: 0.05 s for body_mod_21, and
    /// the ammo's Bullet_fadetime otherwise.
    /// </summary>
    IEnumerator RecoverBulletSpeed()
    {
        yield return new WaitForSeconds(4f);
        if (GameManager._instance.playerskillMan.name == "body_mod_21")
        {
            Test._instance.BulletDestroyTime = 0.05f;
        }
        else
        {
            Test._instance.BulletDestroyTime = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
        }
    }

    /// <summary>
    /// Handle for the sprint speed ease-out. A new sprint kills it so a finishing ease does not
    /// pull the speed down during the new sprint.
    /// </summary>
    public Tween TweenSpeed;

    /// <summary>
    /// In the pre (formal) scene, hits go to BossReduceHp (death outside boss fights, HP loss inside).
    /// In other scenes, hits destroy the player's parent.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (TestScene._instance.testtype == Testtype.pre)
        {
            // Diamond pickup: a pooled pickup effect is placed at the player, then sound and
            // vibration play. The diamond is hidden rather than destroyed, and BossDiamondNum
            // rises by one.
            if (collision.transform.name == "ZuanShi")
            {
                GameObject PickMoney = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.PickUpMoney);
                if (PickMoney != null)
                {
                    PickMoney.transform.position = transform.position;
                }

                AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
                UtilsCtrl.Instance.Vibrate(0);
                collision.transform.gameObject.SetActive(false);
                BossDiamondNum++;
            }

            // JumpStage pad: cancels every other temporary invincibility so its own timers take
            // over. It triggers the pad's animation, makes the player Invincible with child 3
            // shown, and lifts the player to y = 15 in 0.3 s before the descent.
            if (collision.transform.tag == "JumpStage")
            {
                GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().CloseSpriteInv();
                GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().CloseShanXianInv();
                CleanScreen._instance.CloseCleanInv();
                _instance.CloseInv();
                UIManager._instance.CloseInv();

                collision.transform.GetComponent<Animator>().SetBool("ToJump", true);
                StartCoroutine(RecoverJump(collision.gameObject));
                AudioCtrl.Instance.PlaySfx(AudioSFXType.TianHuang);
                if (GameManager._instance.playerskill.CurrentSkill == SkillType.flashBeforeOne)
                {
                    NoCanRelease = true;
                }

                this.transform.GetChild(3).gameObject.SetActive(true);
                // GetComponent returns this same component, so this is a plain write to state.
                this.transform.GetComponent<CarMove>().state = CarState.Invincible;
                this.transform.DOMoveY(15f, 0.3f).OnComplete(() =>
                {
                    // A repeat hit during an earlier jump kills that jump's descent and stops its
                    // pending coroutines by name, so the new jump's timings start from scratch.
                    if (JumpStageCor != null)
                    {
                        jumpstagetween.Kill();
                        StopCoroutine("Startdecline");
                        StopCoroutine("ReceiveNomal");
                    }

                    JumpStageCor = StartCoroutine("Startdecline");
                });
            }

            // Hazards are checked only in Run. Invincible, SprintInvincible and TestInvincible
            // pass through them, which is what makes those states invincible.
            if (state == CarState.Run)
            {
                // An object named Test bursts nearby blocks: every Rigidbody on the cubes layer
                // within radius 8 gets an explosion force of 100000, with radius 16 and upward
                // modifier 10.
                if (collision.transform.name == "Test")
                {
                    Vector3 explosionPos = transform.position;
                    var colliders = Physics.OverlapSphere(explosionPos, 8, LayerMask.GetMask("cubes"));
                    foreach (var hit in colliders)
                    {
                        if (hit.GetComponent<Rigidbody>())
                        {
                            hit.GetComponent<Rigidbody>().AddExplosionForce(100000, explosionPos, 16, 10);
                        }
                    }
                }


                {
                    // All these tags go through BossReduceHp. Outside a boss fight that means
                    // immediate death; inside, HP is subtracted according to the boss and the tag.
                    if (collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "CubeBarrier" || collision.gameObject.tag == "DropBarrier" || collision.gameObject.tag == "Wall")
                    {
                        BossReduceHp(collision.gameObject);
                    }

                    if (collision.gameObject.tag == "SideBob" || collision.transform.tag == "SpecialGlass" || collision.transform.tag == "FuDai" || collision.gameObject.tag == "Lucency")
                    {
                        BossReduceHp(collision.gameObject);
                    }

                    if (collision.gameObject.tag == "ProliferationBarrier" || collision.gameObject.tag == "BlowFly" || collision.gameObject.tag == "SpecialHaveHpEnemy"
                        || collision.transform.tag == "BossBullet"
                        || collision.transform.tag == "BossTankBullet"
                        || collision.transform.tag == "BossJumpBullet")
                    {
                        BossReduceHp(collision.gameObject);
                    }

                    if (collision.transform.tag == "bossEndBullet" || collision.transform.tag == "BossSuperTuZibulletRig"
                        || collision.transform.tag == "BossYuJingBullet")
                    {
                        BossReduceHp(collision.gameObject);
                    }
                }
            }
        }
        else
        {
            // Outside the pre (formal) scene, a sprinting player dies only to walls.
            if (state == CarState.Run)
            {
                // Destroys the parent object, which removes this component along with the rest of
                // the player.
                if (collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "CubeBarrier" || collision.gameObject.tag == "DropBarrier" || collision.gameObject.tag == "Wall" || collision.gameObject.tag == "SideBob")
                {
                    Destroy(transform.parent.gameObject);
                }
            }

            if (state == CarState.SprintInvincible)
            {
                if (collision.gameObject.tag == "Wall")
                {
                    Destroy(transform.parent.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Turns the money animation flag off 0.05 s after it was raised. DiedAndSuccessPlayerSkill
    /// stops it by name, so it must be started by name.
    /// </summary>
    IEnumerator CloseMoneyAni()
    {
        yield return new WaitForSeconds(0.05f);
        UIManager._instance.MoneyAni.SetBool("IsPLayer", false);
    }

    /// <summary>
    /// Same pattern as CloseMoneyAni, for the level-money text animation.
    /// </summary>
    IEnumerator CloseMoneyTextAni()
    {
        yield return new WaitForSeconds(0.05f);
        UIManager._instance.MoneyLVTextAni.SetBool("Move", false);
    }

    Coroutine flashBeforeOneCor;

    /// <summary>
    /// Blocks flashBeforeOne for 2 s after a jump pad; restarting it resets the 2 s window.
    /// </summary>
    IEnumerator CanUseflashBeforeOne()
    {
        yield return new WaitForSeconds(2f);
        NoCanRelease = false;
    }

    /// <summary>
    /// Clears the pad's ToJump bool after 1 s so its animation can play again on the next hit.
    /// </summary>
    IEnumerator RecoverJump(GameObject item)
    {
        yield return new WaitForSeconds(1f);
        item.transform.GetComponent<Animator>().SetBool("ToJump", false);
    }

    /// <summary>
    /// Drop recovery, part one: 0.3 s after a Dong hit, the model is teleported 40 units beyond the
    /// hole (DropPos.z + 40). The camera is placed 25 units behind it at height 21.2, and the model
    /// child is offset forward, before StartRun continues.
    /// </summary>
    IEnumerator HFplayerSpeed()
    {
        yield return new WaitForSeconds(0.3f);
        GameManager._instance.PLayerModle.transform.position = new Vector3(0, 0, DropPos.z + 40f);


        Camera.main.transform.position = new Vector3(GameManager._instance.PLayerModle.transform.position.x, 21.2f, GameManager._instance.PLayerModle.transform.position.z - 25f);
        GameManager._instance.PLayerModle.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, 10f); //模型向上偏移
        StartCoroutine(StartRun());
    }

    /// <summary>
    /// Drop recovery, part two: 0.5 s later, the base speed is restored, a new Dong hit is allowed
    /// again, and isEndBoss is raised so Update keeps the speed at 30.
    /// </summary>
    IEnumerator StartRun()
    {
        yield return new WaitForSeconds(0.5f);
        Test._instance.PLayerMoveSpeed = GameManager._instance.speed;
        isDrop = false;
        isEndBoss = true;
    }

    public Vector3 DropPos;
    public bool isDrop;

    /// <summary>
    /// Handles every trigger the player enters by checking the other collider's name or tag. The
    /// checks run one after another rather than as a chain of else branches, so one collider can
    /// match more than one block. The pre-scene block near the end holds the hazards, the level end
    /// and the props.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Records that the first Dong block already charged this hit, so the pre-scene Dong check
        // below does not charge it a second time.
        bool dongHandled = false;
        if (other.name == "Dong")
        {
            // isDrop stays true from a Dong hit until StartRun, so repeated Dong triggers during
            // the teleport do not restart the drop.
            if (isDrop == false)
            {
                dongHandled = true;
                BossReduceHp(other.gameObject);

                // Survivors are stopped and teleported past the hole; otherwise
                // UIManager.isDongDie is raised for the death path.
                if (HpManager._instance.totalHP > 0)
                {
                    isDrop = true;
                    isEndBoss = false;
                    Test._instance.PLayerMoveSpeed = 0;
                    StartCoroutine(HFplayerSpeed());
                }
                else
                {
                    UIManager._instance.isDongDie = true;
                }

                // DropPos is written after HFplayerSpeed has started, but that coroutine waits 0.3
                // s before reading it, so the value is ready in time.
                DropPos = new Vector3(GameManager._instance.PLayerModle.transform.position.x, 2, other.transform.parent.transform.position.z);
            }
        }


        // A collider named Die kills the player in any state.
        if (other.name == "Die")
        {
            PLayerDied();
        }


        // Raises the BroadUp object's parent to y = 15 over 1 s.
        if (other.tag == "BroadUp")
        {
            other.transform.parent.transform.DOMoveY(15, 1f);
        }

        // Jump pads launch with an upward velocity of 41 (Jump1), 43 (Jump2) or 50 (Jump3). Each
        // pad animates, sets the bullet lifetime to 1.2 s for the airtime, and restarts the 4 s
        // RecoverBulletSpeed timer.
        if (other.transform.name == "Jump1")
        {
            other.transform.GetComponent<Animator>().SetBool("ToJump", true);
            StartCoroutine(RecoverJump(other.gameObject));
            // With the flashBeforeOne skill, the pad blocks that skill for 2 s by restarting
            // CanUseflashBeforeOne by name and raising NoCanRelease.
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.flashBeforeOne)
            {
                if (flashBeforeOneCor != null)
                {
                    StopCoroutine("CanUseflashBeforeOne");
                }

                StartCoroutine("CanUseflashBeforeOne");
                NoCanRelease = true;
            }

            AudioCtrl.Instance.PlaySfx(AudioSFXType.TianHuang);
            // Jump1 also recovers the plane boss when it is in its falling phase; this
            // dereferences PLanebosses, which BossCome sets.
            if (PLanebosses.GetComponent<PLaneBoss>().BossIsZhuiLuo)
            {
                PLanebosses.GetComponent<PLaneBoss>().GistBosslayerRecoverNormal();
            }

            Test._instance.BulletDestroyTime = 1.2f;
            transform.GetComponent<Rigidbody>().velocity = Vector3.up * 41;
            // The timer is stopped by name and restarted, so only the latest pad hit decides when
            // the lifetime returns to normal.
            if (HFCor != null)
            {
                StopCoroutine("RecoverBulletSpeed");
            }

            HFCor = StartCoroutine("RecoverBulletSpeed");
        }

        if (other.transform.name == "Jump2")
        {
            other.transform.GetComponent<Animator>().SetBool("ToJump", true);
            StartCoroutine(RecoverJump(other.gameObject));
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.flashBeforeOne)
            {
                if (flashBeforeOneCor != null)
                {
                    StopCoroutine("CanUseflashBeforeOne");
                }

                StartCoroutine("CanUseflashBeforeOne");
                NoCanRelease = true;
            }

            AudioCtrl.Instance.PlaySfx(AudioSFXType.TianHuang);
            Test._instance.BulletDestroyTime = 1.2f;
            transform.GetComponent<Rigidbody>().velocity = Vector3.up * 43f;
            if (HFCor != null)
            {
                StopCoroutine("RecoverBulletSpeed");
            }

            HFCor = StartCoroutine("RecoverBulletSpeed");
        }

        if (other.transform.name == "Jump3")
        {
            other.transform.GetComponent<Animator>().SetBool("ToJump", true);
            StartCoroutine(RecoverJump(other.gameObject));
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.flashBeforeOne)
            {
                if (flashBeforeOneCor != null)
                {
                    StopCoroutine("CanUseflashBeforeOne");
                }

                StartCoroutine("CanUseflashBeforeOne");
                NoCanRelease = true;
            }

            AudioCtrl.Instance.PlaySfx(AudioSFXType.TianHuang);
            Test._instance.BulletDestroyTime = 1.2f;
            transform.GetComponent<Rigidbody>().velocity = Vector3.up * 50;
            if (HFCor != null)
            {
                StopCoroutine("RecoverBulletSpeed");
            }

            HFCor = StartCoroutine("RecoverBulletSpeed");
        }

        if (other.tag == "MoveRoad")
        {
            // The bitwise complement sets every constraint flag except FreezePositionY, so the
            // body can only move up and down while on a MoveRoad. BackMoveRoad freezes everything
            // again.
            transform.GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
        }


        if (other.tag == "BackMoveRoad")
        {
            transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }


        if (UIManager._instance.isRanWanZun == false)
        {
            // Boss arena entry, ignored while UIManager.isRanWanZun is set. It hides the pig
            // group, plays the warning, freezes the body, makes the player Invincible and consumes
            // the trigger. For the plane boss, the normal road is swapped for the plane-boss road.
            if (other.tag == "BossOrigin")
            {
                GameManager._instance.PigParent.gameObject.SetActive(false);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.BossWaring);
                BossComeWarming.SetActive(true);
                transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                state = CarState.Invincible;
                other.gameObject.SetActive(false);
                if (DataCtrl.Instance.BossTypeNum == PLBPLaneNum)
                {
                    if (GameObject.Find("AllRoad"))
                    {
                        GameObject.Find("AllRoad").gameObject.SetActive(false);
                    }

                    UIManager._instance.CreatPlanebossRoad();
                }
            }
        }


        if (TestScene._instance.testtype == Testtype.pre)
        {
            // In Run only, hammers, side bobs, missiles, and tank and monkey bullets charge HP (or
            // kill outside a boss fight).
            if (state == CarState.Run)
            {
                if (other.tag == "hammer")
                {
                    BossReduceHp(other.gameObject);
                }

                if (other.transform.tag == "SideBob" || other.transform.tag == "MissileBarrier" || other.transform.tag == "BossTankBullet" || other.transform.tag == "BossMonkeyBullet")
                {
                    BossReduceHp(other.gameObject);
                }
            }

            // In the pre scene, a Dong hit while isDrop is set still goes to BossReduceHp. The
            // dongHandled flag only stops the first block's hit from being counted twice.
            if (other.name == "Dong" && !dongHandled)
            {
                BossReduceHp(other.gameObject);
            }

            // Level end. It stops the wingmen, resets skills, props and the level, records death
            // statistics, plays the win effects and chooses between the perfect camera spin and
            // the plain win animation. Both routes end in GameWin.
            if (other.tag == "EndSuccess")
            {
                if (GameManager._instance.LJman_One != null)
                {
                    GameManager._instance.LJman_One.transform.GetComponent<WingMan>().isFollowPLayer = false;
                    GameManager._instance.LJman_One.transform.GetComponent<WingMan>().GameIsSuccess = true;
                    GameManager._instance.LJman_One.transform.GetComponent<WingMan>().isArriveMove = false;
                }

                if (GameManager._instance.LJman_Two != null)
                {
                    GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().isFollowPLayer = false;
                    GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().GameIsSuccess = true;
                    GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().isArriveMove = false;
                }

                // Marks the end position as reached for other code that reads IsArriveEndPos.
                IsArriveEndPos = true;
                GameManager._instance.AllModMan(false);
                if (GameManager._instance.playerskillMan.name == "body_mod_16")
                {
                    GameManager._instance.playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                }

                if (GameManager._instance.playerskillMan.name == "body_mod_38")
                {
                    LeftXie.Kill();
                    rightXie.Kill();
                    GameManager._instance.playerskillMan.transform.GetChild(1).transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
                }

                GameManager._instance.ResetVision();
                // The body is made kinematic so physics does not move it during the win animation.
                transform.GetComponent<Rigidbody>().isKinematic = true;
                // Death counter resets. It resets on every level where LevelNum + 1 is a multiple
                // of 5 (LevelNum 4, 9, 14 …), again once it reaches 3, or when the current level
                // alone had 2 or more deaths. The per-level counter then always returns to 0.
                if (((UIManager._instance.LevelNum + 1) % 5) == 0)
                {
                    DataCtrl.Instance.PLayerDiedCount = 0;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.PLayerDiedCount, DataCtrl.Instance.PLayerDiedCount);
                }

                if (DataCtrl.Instance.PLayerDiedCount >= 3)
                {
                    DataCtrl.Instance.PLayerDiedCount = 0;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.PLayerDiedCount, DataCtrl.Instance.PLayerDiedCount);
                }
                else if (DataCtrl.Instance.CurrentLVPLayerDiedCount >= 2)
                {
                    DataCtrl.Instance.PLayerDiedCount = 0;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.PLayerDiedCount, DataCtrl.Instance.PLayerDiedCount);
                }

                DataCtrl.Instance.CurrentLVPLayerDiedCount = 0;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.CurrentLVPLayerDiedCount, DataCtrl.Instance.CurrentLVPLayerDiedCount);
                UtilsCtrl.Instance.AddDailyTaskTime(DailyTaskType.ThroughLevel, 1);
                // Skill and prop state is reset before RecycleLibs returns the level pieces, so no
                // timed effect fires into a half-reset level.
                DiedAndSuccessPlayerSkill();
                RecycleLibs();
                UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
                UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().planeDistance = 0.5f;
                Vector3 explosionPos = transform.position;
                // End-cube burst: every Rigidbody on the EndCube layer within radius 8 gets an
                // explosion force of 400000.
                var colliders = Physics.OverlapSphere(explosionPos, 8, LayerMask.GetMask("EndCube"));
                foreach (var hit in colliders)
                {
                    if (hit.GetComponent<Rigidbody>())
                    {
                        hit.GetComponent<Rigidbody>().AddExplosionForce(400000, explosionPos, 8, 10);
                    }
                }

                // Each active character model gets the selected character's win animator, except
                // CXK and body_mod_38. That model's child 2 is hidden.
                for (int i = 0; i < transform.GetChild(0).childCount; i++)
                {
                    if (transform.GetChild(0).GetChild(i).gameObject.activeInHierarchy)
                    {
                        // motion_bangding is 1-based, so a value of 1 selects
                        // runtimeAnimatorControllers[0].
                        RuntimeAnimatorController CurrentSelectedCharacterAni = UIRewads.Instance.runtimeAnimatorControllers[DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].motion_bangding - 1];
                        if (transform.GetChild(0).GetChild(i).gameObject.name != "CXK" && transform.GetChild(0).GetChild(i).gameObject.name != "body_mod_38")
                        {
                            transform.GetChild(0).GetChild(i).GetComponent<Animator>().runtimeAnimatorController = CurrentSelectedCharacterAni;
                            transform.GetChild(0).GetChild(i).transform.localPosition = new Vector3(0, 0, 0.8f);
                        }

                        transform.GetChild(0).GetChild(i).GetChild(2).gameObject.SetActive(false);
                    }
                }

                // Winning clears the stored lose-pass counters both in UIManager and in saved
                // data.
                UIManager._instance.PassLVnum = 0;
                DataCtrl.Instance.First_LevelLosePass = UIManager._instance.PassLVnum;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.FIRST_LEVELLOSEPASS, DataCtrl.Instance.First_LevelLosePass);
                UIManager._instance.CurrentLvLoseTime = 0;
                DataCtrl.Instance.LevelLosePass = UIManager._instance.CurrentLvLoseTime;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.LEVELLOSEPASS, DataCtrl.Instance.LevelLosePass);
                state = CarState.Win;
                Fireworks_1.SetActive(true);
                Fireworks_2.SetActive(true);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.GAMEWIN);
                UIManager._instance.isSuccess = true;
                UIManager._instance.isSuccessDrial = true;
                // Perfect win: with 200 enemies, dropping at least 150 (200 − 50) starts the
                // camera spin and sets isPerfect, and Update then calls GameWin after about 3 s.
                // Otherwise the win animation runs at once with GameWin as its callback.
                if (UIManager._instance.DropEnemyCount >= UIManager._instance.CurrentLVEnemyCount - 50)
                {
                    CameraRotate = true;
                    isPerfect = true;
                }
                else
                {
                    isPerfect = false;
                    UIManager._instance.GameWinCameraAnimationShow(() => GameWin());
                }


                transform.GetComponent<BoxCollider>().enabled = false;
                // CXK is replaced by a win prefab facing 180°, with the live model hidden and kept
                // in CXK. Other models are offset and turned to face the camera.
                switch (GameManager._instance.playerskillMan.transform.GetComponent<PLayerModleAnimator>().modletype)
                {
                    case ModleType.CXK:
                        var CXK_Winner = Instantiate(CXK_Win);
                        CXK_Winner.transform.localEulerAngles = new Vector3(0, 180, 0);
                        CXK_Winner.transform.position = transform.position;
                        CXK = GameManager._instance.playerskillMan;
                        GameManager._instance.playerskillMan.SetActive(false);
                        break;
                    case ModleType.Ohter:
                        transform.GetChild(0).GetChild(0).transform.localPosition = new Vector3(0, 0, 1); //模型向上偏移
                        transform.GetChild(0).transform.localEulerAngles = new Vector3(0, 180, 0);
                        break;
                }

                UIManager._instance.CanPLay = false;
            }

            // Props share one sequence: count the pickup and show its hint (PropUI), add PropNum
            // to the score, restart the countdown icon, restart the effect timer, hide the prop,
            // and place the pickup effect.
            if (other.tag == "SprintProp")
            {
                SuperUIMsg._instance.PropCount = SuperUIMsg._instance.PropCount + 1;

                PropUI(0, 0);

                // The collider is off during the sprint and is turned back on by RecoverMoveSpeed.
                transform.GetComponent<BoxCollider>().enabled = false;
                if (TweenSpeed != null)
                {
                    TweenSpeed.Kill();
                };
                AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);
                isSprintInvin_1 = true;
                SuperUIMsg._instance.Score = SuperUIMsg._instance.Score + SuperUIMsg._instance.PropNum;
                if (SprintTimeCor != null)
                {
                    StopCoroutine("SprintCD");
                }

                SuperUIMsg._instance.AllSpcialImg[0].SetActive(true);
                SuperUIMsg._instance.AllSpcialImg[0].transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
                SprintTimeCor = StartCoroutine("SprintCD");
                // Before a repeat sprint adds its bonus again, the bullet speed goes back to 140,
                // so repeated pickups do not stack the bonus.
                if (SprintPropCor_1 != null)
                {
                    StopCoroutine("RecoverMoveSpeed");
                    Test._instance.BulletSpeed = 140f;
                }

                if (SprintPropCor_2 != null)
                {
                    StopCoroutine("RecoverMoveSpeedInvi");
                }

                // The bullet bonus equals the speed gain. For example, SprintCarMoveSpeed 60
                // against the base 35 adds 25, taking a bullet speed of 140 to 165.
                float temp = SprintCarMoveSpeed - LastCarMoveSpeed;
                Test._instance.BulletSpeed = temp + Test._instance.BulletSpeed;

                Test._instance.PLayerMoveSpeed = SprintCarMoveSpeed;
                state = CarState.SprintInvincible;
                other.gameObject.SetActive(false);
                SprintEffect.SetActive(true);
                // Two timers: RecoverMoveSpeed ends the speed boost, and RecoverMoveSpeedInvi
                // later ends the invincibility.
                SprintPropCor_1 = StartCoroutine("RecoverMoveSpeed");
                SprintPropCor_2 = StartCoroutine("RecoverMoveSpeedInvi");
                GameObject eff = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.GetProp_Eff);
                if (eff != null)
                {
                    eff.transform.position = transform.position;
                }

                UtilsCtrl.Instance.Vibrate(0);
            }

            // Bullet enlargement: BulletisBig is raised for BulletlargenTime, and restarting
            // BulletChange extends a running effect instead of stacking it.
            if (other.tag == "Bulltlargen")
            {
                SuperUIMsg._instance.PropCount = SuperUIMsg._instance.PropCount + 1;

                PropUI(1, 1);

                AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);
                SuperUIMsg._instance.Score = SuperUIMsg._instance.Score + SuperUIMsg._instance.PropNum;
                if (BulletTimeCor != null)
                {
                    StopCoroutine("BulletCD");
                }

                SuperUIMsg._instance.AllSpcialImg[1].SetActive(true);
                SuperUIMsg._instance.AllSpcialImg[1].transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
                BulletTimeCor = StartCoroutine("BulletCD");
                if (BulltlargenCor != null)
                {
                    StopCoroutine("BulletChange");
                }

                BulletisBig = true;
                other.gameObject.SetActive(false);
                BulltlargenCor = StartCoroutine("BulletChange");
                GameObject eff = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.GetProp_Eff);
                if (eff != null)
                {
                    eff.transform.position = transform.position;
                }

                UtilsCtrl.Instance.Vibrate(0);
            }

            if (other.tag == "ShrinkProp")
            {
                SuperUIMsg._instance.PropCount = SuperUIMsg._instance.PropCount + 1;

                PropUI(0, 2);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);
                SuperUIMsg._instance.Score = SuperUIMsg._instance.Score + SuperUIMsg._instance.PropNum;
                if (ShrinkTimeCor != null)
                {
                    StopCoroutine("ShriklCD");
                }

                SuperUIMsg._instance.AllSpcialImg[2].SetActive(true);
                SuperUIMsg._instance.AllSpcialImg[2].transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
                ShrinkTimeCor = StartCoroutine("ShriklCD");
                other.gameObject.SetActive(false);

                // A repeat shrink first undoes the current one (scale back to LastLocalSocal,
                // trail widths back to 3) so the division below applies to full size.
                if (ShrinkPropCor != null)
                {
                    StopCoroutine("PLayerChangeSize");
                    transform.localScale = LastLocalSocal;
                    for (int i = 0; i < transform.GetChild(1).childCount; i++)
                    {
                        if (transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy)
                        {
                            transform.GetChild(1).GetChild(i).GetChild(0).GetComponent<TrailRenderer>().widthMultiplier = 3f;
                        }
                    }
                }


                // For example, a multiple of 2 takes a scale of 1 to 0.5 and a trail width of 3 to
                // 1.5. PLayerChangeSize multiplies the scale back after PLayerShrinkMultipleTime.
                transform.localScale = new Vector3(transform.localScale.x / this.PLayerShrinkMultiple, transform.localScale.y / this.PLayerShrinkMultiple, transform.localScale.z / this.PLayerShrinkMultiple);
                for (int i = 0; i < transform.GetChild(1).childCount; i++)
                {
                    if (transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy)
                    {
                        transform.GetChild(1).GetChild(i).GetChild(0).GetComponent<TrailRenderer>().widthMultiplier = transform.GetChild(1).GetChild(i).GetChild(0).GetComponent<TrailRenderer>().widthMultiplier / this.PLayerShrinkMultiple;
                    }
                }

                ShrinkPropCor = StartCoroutine("PLayerChangeSize");
                GameObject eff = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.GetProp_Eff);
                if (eff != null)
                {
                    eff.transform.position = transform.position;
                }

                UtilsCtrl.Instance.Vibrate(0);
            }

            // Invincible prop: raises isSprintInvin_2, switches to Invincible with the shield
            // shown, and restarts PLayerInvi so a second pickup extends rather than stacks the
            // effect.
            if (other.tag == "InvincibleProp")
            {
                SuperUIMsg._instance.PropCount = SuperUIMsg._instance.PropCount + 1;

                PropUI(2, 3);

                AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);
                isSprintInvin_2 = true;
                SuperUIMsg._instance.Score = SuperUIMsg._instance.Score + SuperUIMsg._instance.PropNum;
                if (InvincTimeCor != null)
                {
                    StopCoroutine("InvionCD");
                }

                SuperUIMsg._instance.AllSpcialImg[3].SetActive(true);
                SuperUIMsg._instance.AllSpcialImg[3].transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
                InvincTimeCor = StartCoroutine("InvionCD");
                if (InvinciblePropCor != null)
                {
                    StopCoroutine("PLayerInvi");
                }

                other.gameObject.SetActive(false);
                state = CarState.Invincible;
                ShieldEffect.SetActive(true);

                InvinciblePropCor = StartCoroutine("PLayerInvi");
                GameObject eff = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.GetProp_Eff);
                if (eff != null)
                {
                    eff.transform.position = transform.position;
                }

                UtilsCtrl.Instance.Vibrate(0);
            }

            // Fire bomb prop: switches firing to BulletBoom shots for BulletBoomTime.
            // BackCommonBullt restores the normal bullet key and clears isBoomBullet.
            if (other.tag == "FireBombProp")
            {
                SuperUIMsg._instance.PropCount = SuperUIMsg._instance.PropCount + 1;

                PropUI(1, 4);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);
                SuperUIMsg._instance.Score = SuperUIMsg._instance.Score + SuperUIMsg._instance.PropNum;
                if (FireBombTimeCor != null)
                {
                    StopCoroutine("BulletBoomCD");
                }

                SuperUIMsg._instance.AllSpcialImg[4].SetActive(true);
                SuperUIMsg._instance.AllSpcialImg[4].transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
                FireBombTimeCor = StartCoroutine("BulletBoomCD");
                if (FireBombPropCor != null)
                {
                    StopCoroutine("BackCommonBullt");
                }

                other.gameObject.SetActive(false);
                BulletManager._Instance.g_ButtleName = "BulletBoom";
                isBoomBullet = true;
                FireBombPropCor = StartCoroutine("BackCommonBullt");
                GameObject eff = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.GetProp_Eff);
                if (eff != null)
                {
                    eff.transform.position = transform.position;
                }

                UtilsCtrl.Instance.Vibrate(0);
            }
        }
        else
        {
            // Outside the pre (formal) scene these hits destroy the player only in Run.
            if (state == CarState.Run)
            {
                if (other.tag == "hammer" || other.transform.tag == "SideBob" || other.transform.tag == "MissileBarrier")
                {
                    Destroy(transform.parent.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// After 0.03 s, restores the base run speed and unblocks firing.
    /// </summary>
    IEnumerator BackJump()
    {
        yield return new WaitForSeconds(0.03f);
        Test._instance.PLayerMoveSpeed = GameManager._instance.speed;
        UIManager._instance.isFireBullet = false;
    }

    /// <summary>
    /// Sprint speed end. It waits SprintCarMoveSpeedTime − SprintdecreaseTime, then eases the speed
    /// back to LastCarMoveSpeed over SprintdecreaseTime; for example, 5 − 1 = 4 s of full speed and
    /// then a 1 s ease. The bullet speed returns to 140 and the collider is switched back on.
    /// </summary>
    IEnumerator RecoverMoveSpeed()
    {
        yield return new WaitForSeconds(SprintCarMoveSpeedTime - SprintdecreaseTime);
        TweenSpeed = DOTween.To(() => Test._instance.PLayerMoveSpeed, x => Test._instance.PLayerMoveSpeed = x, LastCarMoveSpeed, SprintdecreaseTime);
        SprintPropCor_1 = null;
        Test._instance.BulletSpeed = 140f;
        transform.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Countdown icon: the fill drops by 0.1 / SprintCarMoveSpeedTime every 0.1 s. For example,
    /// with a 5 s sprint the fill goes 0.98, 0.96 … and reaches 0.8 after 1 s. The icon is hidden
    /// once the time runs out.
    /// </summary>
    IEnumerator SprintCD()
    {
        float time = SprintCarMoveSpeedTime;
        while (time > 0)
        {
            time -= 0.1f;

            SuperUIMsg._instance.AllSpcialImg[0].transform.GetChild(1).GetComponent<Image>().fillAmount = time * 1f / (SprintCarMoveSpeedTime);
            yield return new WaitForSeconds(0.1f);
        }

        if (time <= 0.05)
        {
            SuperUIMsg._instance.AllSpcialImg[0].SetActive(false);
            SprintTimeCor = null;
        }
    }

    /// <summary>
    /// Same countdown as SprintCD, for icon slot 1 and BulletlargenTime.
    /// </summary>
    IEnumerator BulletCD()
    {
        float time = BulletlargenTime;
        while (time > 0)
        {
            time -= 0.1f;

            SuperUIMsg._instance.AllSpcialImg[1].transform.GetChild(1).GetComponent<Image>().fillAmount = time * 1f / BulletlargenTime;
            yield return new WaitForSeconds(0.1f);
        }

        if (time <= 0.05)
        {
            SuperUIMsg._instance.AllSpcialImg[1].SetActive(false);
            BulletTimeCor = null;
        }
    }

    /// <summary>
    /// Same countdown as SprintCD, for icon slot 2 and PLayerShrinkMultipleTime.
    /// </summary>
    IEnumerator ShriklCD()
    {
        float time = PLayerShrinkMultipleTime;
        while (time > 0)
        {
            time -= 0.1f;

            SuperUIMsg._instance.AllSpcialImg[2].transform.GetChild(1).GetComponent<Image>().fillAmount = time * 1f / PLayerShrinkMultipleTime;
            yield return new WaitForSeconds(0.1f);
        }

        if (time <= 0.05)
        {
            SuperUIMsg._instance.AllSpcialImg[2].SetActive(false);
            ShrinkTimeCor = null;
        }
    }

    /// <summary>
    /// Same countdown as SprintCD, for icon slot 3 and PLayerInvincibleTime.
    /// </summary>
    IEnumerator InvionCD()
    {
        float time = PLayerInvincibleTime;
        while (time > 0)
        {
            time -= 0.1f;

            SuperUIMsg._instance.AllSpcialImg[3].transform.GetChild(1).GetComponent<Image>().fillAmount = time * 1f / PLayerInvincibleTime;
            yield return new WaitForSeconds(0.1f);
        }

        if (time <= 0.05)
        {
            SuperUIMsg._instance.AllSpcialImg[3].SetActive(false);
            InvincTimeCor = null;
        }
    }

    /// <summary>
    /// Same countdown as SprintCD, for icon slot 4 and BulletBoomTime.
    /// </summary>
    private IEnumerator BulletBoomCD()
    {
        float time = BulletBoomTime;
        while (time > 0)
        {
            time -= 0.1f;

            SuperUIMsg._instance.AllSpcialImg[4].transform.GetChild(1).GetComponent<Image>().fillAmount = time * 1f / BulletBoomTime;
            yield return new WaitForSeconds(0.1f);
        }

        if (time <= 0.05)
        {
            SuperUIMsg._instance.AllSpcialImg[4].SetActive(false);
            FireBombTimeCor = null;
        }
    }

    /// <summary>
    /// Sprint invincibility ends SprintInvionMoveTime after the sprint; for example, 5 + 2 = 7 s
    /// after pickup. The state returns to Run only if no other invincibility flag is still set.
    /// </summary>
    IEnumerator RecoverMoveSpeedInvi()
    {
        yield return new WaitForSeconds(SprintCarMoveSpeedTime + SprintInvionMoveTime);
        isSprintInvin_1 = false;
        SprintEffect.SetActive(false);
        if (!isSprintInvin_2 && !isSprintInvin_3)
        {
            if (SuperMode.Instance.Invinicible == 1)
            {
                _instance.state = CarState.TestInvincible;
            }
            else
            {
                _instance.state = CarState.Run;
            }
        }

        SprintPropCor_2 = null;
    }

    /// <summary>
    /// Ends bullet enlargement after BulletlargenTime.
    /// </summary>
    IEnumerator BulletChange()
    {
        yield return new WaitForSeconds(BulletlargenTime);
        BulletisBig = false;
        BulltlargenCor = null;
    }

    /// <summary>
    /// Ends the shrink: it multiplies the scale back by PLayerShrinkMultiple, undoing the division
    /// in OnTriggerEnter, and sets the active trail widths back to 3.
    /// </summary>
    IEnumerator PLayerChangeSize()
    {
        yield return new WaitForSeconds(PLayerShrinkMultipleTime);
        ShrinkPropCor = null;
        transform.localScale = new Vector3(transform.localScale.x * this.PLayerShrinkMultiple, transform.localScale.y * this.PLayerShrinkMultiple, transform.localScale.z * this.PLayerShrinkMultiple);
        for (int i = 0; i < transform.GetChild(1).childCount; i++)
        {
            if (transform.GetChild(1).GetChild(i).gameObject.activeInHierarchy)
            {
                transform.GetChild(1).GetChild(i).GetChild(0).GetComponent<TrailRenderer>().widthMultiplier = 3f;
            }
        }
    }

    /// <summary>
    /// Ends the invincible prop. The state is restored only when no sprint invincibility remains,
    /// and the shield stays on while isSprintInvin_3 is set.
    /// </summary>
    IEnumerator PLayerInvi()
    {
        yield return new WaitForSeconds(PLayerInvincibleTime);
        InvinciblePropCor = null;
        isSprintInvin_2 = false;
        if (!isSprintInvin_1 && !isSprintInvin_3)
        {
            if (SuperMode.Instance.Invinicible == 1)
            {
                _instance.state = CarState.TestInvincible;
            }
            else
            {
                _instance.state = CarState.Run;
            }
        }

        if (isSprintInvin_3 == false)
        {
            ShieldEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Ends boom bullets after BulletBoomTime, restoring the key from the selected character's
    /// secondId. For example, secondId 5 gives "Green4".
    /// </summary>
    IEnumerator BackCommonBullt()
    {
        yield return new WaitForSeconds(BulletBoomTime);
        FireBombPropCor = null;
        BulletManager._Instance.g_ButtleName = "Green" + (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).ToString();
        isBoomBullet = false;
    }


    /// <summary>
    /// Returns every level piece under LibParents to a reusable start condition. For each piece, it
    /// hands the object to LibsManager under a key matched from the piece's name, restores recorded
    /// child transforms, hides the extra meshes, reactivates the children, resets LibContorl
    /// pieces, and finally deactivates the piece. It depends on LibParents having been found.
    /// </summary>
    public void RecycleLibs()
    {
        // BulletManager.DeleteCubeHp is called before the pieces are reset.
        BulletManager._Instance.DeleteCubeHp();
        for (int j = 0; j < LibParents.transform.childCount; j++)
        {
            // Keys are matched by substring of the object name, and several independent checks run
            // per piece.
            if (LibParents.transform.GetChild(j).name.Contains("180"))
            {
                LibsManager._instance.Delete("180", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("181"))
            {
                LibsManager._instance.Delete("181", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("4"))
            {
                LibsManager._instance.Delete("4", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("165"))
            {
                LibsManager._instance.Delete("165", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("166"))
            {
                LibsManager._instance.Delete("166", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("167"))
            {
                LibsManager._instance.Delete("167", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("182"))
            {
                LibsManager._instance.Delete("182", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("106"))
            {
                LibsManager._instance.Delete("106", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("111"))
            {
                LibsManager._instance.Delete("111", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("112"))
            {
                LibsManager._instance.Delete("112", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("113"))
            {
                LibsManager._instance.Delete("113", LibParents.transform.GetChild(j).gameObject);
            }

            if (LibParents.transform.GetChild(j).name.Contains("114"))
            {
                LibsManager._instance.Delete("114", LibParents.transform.GetChild(j).gameObject);
            }

            // AllChilds, AllChildsOriginPos, AllChildsOriginRotate and AllChildsOriginScale are
            // parallel arrays, so index i of each must refer to the same child.
            for (int i = 0; i < LibParents.transform.GetChild(j).GetComponent<PrefabLib>().AllChilds.Length; i++)
            {
                LibParents.transform.GetChild(j).GetComponent<PrefabLib>().AllChilds[i].transform.localPosition = LibParents.transform.GetChild(j).GetComponent<PrefabLib>().AllChildsOriginPos[i];
                LibParents.transform.GetChild(j).GetComponent<PrefabLib>().AllChilds[i].transform.localRotation = LibParents.transform.GetChild(j).GetComponent<PrefabLib>().AllChildsOriginRotate[i];
                LibParents.transform.GetChild(j).GetComponent<PrefabLib>().AllChilds[i].transform.localScale = LibParents.transform.GetChild(j).GetComponent<PrefabLib>().AllChildsOriginScale[i];
            }

            for (int i = 0; i < LibParents.transform.GetChild(j).GetComponent<PrefabLib>().childMeshRenderArray.Length; i++)
            {
                LibParents.transform.GetChild(j).GetComponent<PrefabLib>().childMeshRenderArray[i].GetComponent<MeshRenderer>().enabled = false;
            }

            // isFit is cleared so the piece is treated as not yet fitted when reused.
            LibParents.transform.GetChild(j).GetComponent<PrefabLib>().isFit = false;
            if (LibParents.transform.GetChild(j).GetComponent<MeshRenderer>() != null)
            {
                LibParents.transform.GetChild(j).GetComponent<MeshRenderer>().enabled = true;
            }

            // Children are reactivated. Enemies that have a Rigidbody are made non-kinematic with
            // all constraints cleared, so they react to hits again.
            for (int i = 0; i < LibParents.transform.GetChild(j).childCount; i++)
            {
                LibParents.transform.GetChild(j).GetChild(i).gameObject.SetActive(true);
                if (LibParents.transform.GetChild(j).GetChild(i).gameObject.tag == "Enemy")
                {
                    if (LibParents.transform.GetChild(j).GetChild(i).transform.GetComponent<Rigidbody>())
                    {
                        LibParents.transform.GetChild(j).GetChild(i).transform.GetComponent<Rigidbody>().isKinematic = false;
                        LibParents.transform.GetChild(j).GetChild(i).transform.GetComponent<Rigidbody>().constraints = 0;
                    }
                }
            }

            if (LibParents.transform.GetChild(j).GetComponent<LibContorl>() != null)
            {
                LibParents.transform.GetChild(j).GetComponent<LibContorl>().isBack = false;
                LibParents.transform.GetChild(j).GetComponent<LibContorl>().ResetChild();
            }

            // The piece is deactivated last, after its children were reactivated, so it comes back
            // whole when reused.
            LibParents.transform.GetChild(j).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets skill charge, skill UI, prop effects, bullet settings and speed to the GameManager
    /// base values. Both the win path and the death path use it, so a new attempt starts without
    /// leftover boosts.
    /// </summary>
    public void DiedAndSuccessPlayerSkill()
    {
        GameManager._instance.AllModMan(false);
        if (GameManager._instance.playerskillMan.name == "body_mod_16")
        {
            GameManager._instance.playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
        }

        // The money animation coroutines are stopped by name, matching how they are started.
        StopCoroutine("CloseMoneyAni");
        StopCoroutine("CloseMoneyTextAni");
        GameManager._instance.playerskill.CancelInvoke("ShowShake");
        UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(false);
        UIManager._instance.SkillIcone.gameObject.SetActive(false);
        GameManager._instance.playerskill.IsFull = false;
        UIManager._instance.Skill_bar.fillAmount = 0;
        GameManager._instance.playerskill.AddEnergyNum = 0;
        SkillFullEff.SetActive(false);
        SkillHintAni.SetActive(false);
        SkillUIthunder.SetActive(false);
        UIManager._instance.SkillShanShuo.SetActive(false);
        GestureSkillEff.gameObject.SetActive(false);
        UIManager._instance.SkillFlicker.SetActive(false);
        // After the reset above, the bar is recomputed from AddEnergyNum, which was just set to 0.
        if (!(GameManager._instance.playerskill.IsFull))
        {
            UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
        }

        SprintEffect.SetActive(false);
        ShieldEffect.SetActive(false);
        // Base values come from GameManager: throwFoce for bullet speed, generation for the fire
        // interval, and speed for movement. The lifetime comes from the selected ammo.
        Test._instance.BulletSpeed = GameManager._instance.throwFoce;
        Test._instance.BulletDestroyTime = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
        Test._instance.BulletInstance = GameManager._instance.generation;
        Test._instance.PLayerMoveSpeed = GameManager._instance.speed;
        BulletisBig = false;
        BulletManager._Instance.g_ButtleName = "Green1" + (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId - 1).ToString();
        BulletFirePosType = 1;
        isBoomBullet = false;
        // These children are switched off by index, so the player prefab must keep them in these
        // positions.
        transform.GetChild(18).gameObject.SetActive(false);
        transform.GetChild(19).gameObject.SetActive(false);
        transform.GetChild(20).gameObject.SetActive(false);
        transform.GetChild(24).gameObject.SetActive(false);
        transform.GetChild(25).gameObject.SetActive(false);
        transform.GetChild(26).gameObject.SetActive(false);
        UIManager._instance.SkillSkillFlicker[0].SetActive(false);
        UIManager._instance.SkillSkillFlicker[1].SetActive(false);
        transform.localScale = LastLocalSocal;
        GameManager._instance.playerskill.isRapidBulletEff = false;
        UIManager._instance.SkillChargeBGBlick.gameObject.SetActive(false);
        UIManager._instance.UISkillIcon.gameObject.SetActive(false);
        GameManager._instance.playerskill.DieReadSecond.Kill();
        WingWanManager._instance.WingManHudun.gameObject.SetActive(false);
        UIManager._instance.SkillFlicker.SetActive(false);
        SkillFullEff.SetActive(false);
        // Super levels also hide every prop countdown icon and refill it.
        if (UIManager._instance.leveltype == LevelType.SuperLevel)
        {
            for (int i = 0; i < SuperUIMsg._instance.AllSpcialImg.Length; i++)
            {
                SuperUIMsg._instance.AllSpcialImg[i].SetActive(false);
                SuperUIMsg._instance.AllSpcialImg[i].transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
            }

            StopCoroutine("SprintCD");
        }

        // Every prop timer is stopped by name, so a timer finishing later cannot change state
        // after the reset.
        StopCoroutine("RecoverMoveSpeed");
        StopCoroutine("RecoverMoveSpeedInvi");
        StopCoroutine("BulletCD");
        StopCoroutine("BulletChange");
        StopCoroutine("ShriklCD");
        StopCoroutine("PLayerChangeSize");
        StopCoroutine("InvionCD");
        StopCoroutine("PLayerInvi");
        StopCoroutine("BulletBoomCD");
        StopCoroutine("BackCommonBullt");
    }

    /// <summary>
    /// Spawns a prop hint under SpecialUIHintParent. BG indexes PropBG, and Name indexes the name
    /// images: the Chinese set when the system language is Simplified Chinese, the English set
    /// otherwise. The calls here use pairs (0,0), (1,1), (0,2), (2,3) and (1,4).
    /// </summary>
    public void PropUI(int BG, int Name)
    {
        GameObject Dachshunds = Object.Instantiate(SuperUIMsg._instance.PropHintPrefabs);
        Dachshunds.transform.SetParent(SuperUIMsg._instance.SpecialUIHintParent.transform);
        Dachshunds.transform.localScale = new Vector3(1, 1, 1);
        Dachshunds.transform.localPosition = new Vector3(Dachshunds.transform.localPosition.x, Dachshunds.transform.localPosition.y, 0);
        Dachshunds.transform.GetComponent<Image>().sprite = SuperUIMsg._instance.PropBG[BG];
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            Dachshunds.transform.GetChild(0).GetComponent<Image>().sprite = SuperUIMsg._instance.PropNameImg[Name];
            Dachshunds.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
        }
        else
        {
            Dachshunds.transform.GetChild(0).GetComponent<Image>().sprite = SuperUIMsg._instance.EnglishPropNameImg[Name];
            Dachshunds.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
        }
    }

    /// <summary>
    /// Clears the wingman shield after 2 s and restores Run (or TestInvincible); CloseInv stops it
    /// by name.
    /// </summary>
    IEnumerator Recover()
    {
        yield return new WaitForSeconds(2f);
        WingWanManager._instance.WingManHudun.gameObject.SetActive(false);
        if (SuperMode.Instance.Invinicible == 1)
        {
            state = CarState.TestInvincible;
        }
        else
        {
            state = CarState.Run;
        }
    }

    /// <summary>
    /// Hides the wingman shield and cancels a pending Recover; the JumpStage hit calls it.
    /// </summary>
    public void CloseInv()
    {
        WingWanManager._instance.WingManHudun.gameObject.SetActive(false);
        StopCoroutine("Recover");
    }

    /// <summary>
    /// CloseOneWingMan and CloseTwoWingMan hide a wingman, and PLayerDied uses them.
    /// </summary>
    public void CloseOneWingMan()
    {
        GameManager._instance.LJman_One.gameObject.SetActive(false);
    }

    public void CloseTwoWingMan()
    {
        GameManager._instance.LJman_Two.gameObject.SetActive(false);
    }

    /// <summary>
    /// Death handling: it shows the end animation in mode 0, hides the wingmen and spawns tinted
    /// debris. On a first death (ResurgenceCount 0) it sets up the revive offer, unless this is a
    /// special mode that has used its revives. On a second death (ResurgenceCount 1) it ends the
    /// game. The game-over sound and vibration always follow.
    /// </summary>
    public void PLayerDied()
    {
        if (DataCtrl.Instance.CurrentMode == 0)
        {
            CommonEndManager._instance.showEndAnimator();
            CommonEndManager._instance.QianJinDistance = UIManager._instance.distances;
        }

        WingWanManager._instance.WingManHudun.transform.GetComponent<Animator>().enabled = true;
        // A wingman is hidden only when its deadeff list has entries, because the hiding happens
        // inside that loop.
        if (GameManager._instance.LJman_One != null)
        {
            for (int i = 0; i < GameManager._instance.LJman_One.transform.GetComponent<WingMan>().deadeff.Count; i++)
            {
                GameManager._instance.LJman_One.transform.GetComponent<WingMan>().isArriveMove = false;
                CloseOneWingMan();
            }
        }

        if (GameManager._instance.LJman_Two != null)
        {
            for (int i = 0; i < GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().deadeff.Count; i++)
            {
                GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().isArriveMove = false;
                CloseTwoWingMan();
            }
        }

        isNoFHgameover = true;
        GameManager._instance.AllModMan(false);
        if (GameManager._instance.playerskillMan.name == "body_mod_16")
        {
            GameManager._instance.playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
        }

        UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        UIManager._instance.ParentObj.SetActive(false);
        // Debris prefab: every child is tinted with the active character's material so the burst
        // matches the model.
        var J = Instantiate(boom);
        BulletMaterilas = GameManager._instance.playerskill.gameObject.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material;
        for (int i = 0; i < J.transform.childCount; i++)
        {
            J.transform.GetChild(i).GetComponent<Renderer>().material = BulletMaterilas;
        }

        J.transform.position = transform.position;
        isCollisonDie = true;
        J.transform.SetParent(UIManager._instance.ResidueBoom.transform);
        // Other ResurgenceCount values do nothing in this switch; only the sound and vibration
        // below run.
        switch (UIManager._instance.ResurgenceCount)
        {
            case 0:
                // Modes 1 and 2 end the game on the first death once NoNomrlModleFHnums reaches 3,
                // using the same steps as a second death.
                if (UIManager._instance.NoNomrlModleFHnums >= 3)
                {
                    if ((DataCtrl.Instance.CurrentMode == 2) || (DataCtrl.Instance.CurrentMode == 1)) //金猪跟脑壳关
                    {
                        AudioCtrl.Instance.ResumeBgm();
                        DiedAndSuccessPlayerSkill();
                        RecycleLibs();
                        UIManager._instance.isGameOver = true;
                        UIManager._instance.CanPLay = false;
                        UIManager._instance.StartCoroutine(UIManager._instance.TwoDied());
                        UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
                        UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().planeDistance = 0.5f;
                    }
                }
                else
                {
                    // Level 1 offers a free revive: the button goes straight to PLayerResurgence,
                    // and the free-revive label replaces the normal one.
                    if (UIManager._instance.LevelNum == 1)
                    {
                        UIManager._instance.BtnResurgence.onClick.RemoveAllListeners();
                        UIManager._instance.BtnResurgence.onClick.AddListener(UIManager._instance.PLayerResurgence);
                        UIManager._instance.LittleHeart.SetActive(false);
                        UIManager._instance.LookTvUI.SetActive(false);
                        UILanguage._instance.MFrevive.gameObject.SetActive(true);
                        UILanguage._instance.revive.gameObject.SetActive(false);
                    }
                    else if (DataCtrl.Instance.LifeAmount > 0)
                    {
                        // With lives left, the revive button spends a heart through
                        // PLayerResurgence.
                        UIManager._instance.BtnResurgence.onClick.RemoveAllListeners();
                        UIManager._instance.BtnResurgence.onClick.AddListener(UIManager._instance.PLayerResurgence);
                        UIManager._instance.LittleHeart.SetActive(true);
                        UIManager._instance.LookTvUI.SetActive(false);
                    }
                    else
                    {
                        // Without lives, the button is rewired to LookTVPLayerResurgence and the
                        // ad label is shown.
                        UIManager._instance.BtnResurgence.onClick.RemoveAllListeners();
                        UIManager._instance.LookTvUI.SetActive(true);
                        UIManager._instance.LittleHeart.SetActive(false);
                        UIManager._instance.BtnResurgence.onClick.AddListener(UIManager._instance.LookTVPLayerResurgence);
                        // The forced ad pops 0.5 s after the ad button if isOpenCoerce is 1.
                        // The player is hidden by now, so the timer runs on UIManager.
                        if (cor1 != null)
                        {
                            UIManager._instance.StopCoroutine(cor1);
                        }

                        cor1 = UIManager._instance.StartCoroutine(showCor1());
                    }

                    // Skills are reset but the level pieces are not recycled, so a revive can
                    // continue the same level.
                    DiedAndSuccessPlayerSkill();
                    if (DataCtrl.Instance.CurrentMode == 0)
                    {
                        // stage_type 4 on the current stage (LevelNum is 1-based, so index
                        // LevelNum − 1) also shows the value-lose text.
                        if ((InitData.stageData.StageList[UIManager._instance.LevelNum - 1].stage_type) == 4)
                        {
                            CommonEndManager._instance.ValueLoseText.SetActive(true);
                        }

                        UIManager._instance.NoMalLVLOST.SetActive(true);
                    }

                    // The game is marked over and input is disabled, and UIManager runs OneDied,
                    // which presents the revive choice.
                    AudioCtrl.Instance.PauseBgm();
                    UIManager._instance.isGameOver = true;
                    UIManager._instance.CanPLay = false;
                    UIManager._instance.StartCoroutine(UIManager._instance.OneDied());
                    // Reports the revive ad button event to TTManager, and marks the button as
                    // shown but not yet clicked.
                    TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum, "激励视频", UIManager._instance.GetMode() + "复活", UIManager._instance.GetMode(), UIManager._instance.LevelNum);
                    isShowADButton = true;
                    isClickADButton = false;
                }

                break;
            // Second death: final game over. Music resumes, skills reset, the level is recycled,
            // and UIManager runs TwoDied.
            case 1:
                AudioCtrl.Instance.ResumeBgm();
                DiedAndSuccessPlayerSkill();
                RecycleLibs();
                UIManager._instance.isGameOver = true;
                UIManager._instance.CanPLay = false;
                UIManager._instance.StartCoroutine(UIManager._instance.TwoDied());
                UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
                UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().planeDistance = 0.5f;
                break;
        }

        AudioCtrl.Instance.PlaySfx(AudioSFXType.GAMEOVER);
        UtilsCtrl.Instance.Vibrate(1);
    }

    public Coroutine cor1;

    IEnumerator showCor1()
    {
        yield return new WaitForSeconds(0.5f);
        if (DataCtrl.Instance.isOpenCoerce == 1) UIManager._instance.FHCoerceAD();
    }

    /// <summary>
    /// Shows the perfect-win title.
    /// </summary>
    public void showTilet_super()
    {
        GameWin_Title_prefae.gameObject.SetActive(true);
    }

    [Header("定义完美通关的title")] public GameObject GameWin_Title_prefae;
    [Header("定义普通通关的title")] public GameObject GameWin_Title_normal;

    /// <summary>
    /// Shows the normal-win title.
    /// </summary>
    public void showTilet_Nomail()
    {
        GameWin_Title_normal.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stars from the score against the enemy count. With 100 enemies, a score above 130 shows
    /// three stars, above 80 shows two, and below 80 shows one. It then saves PassLVrecord.
    /// </summary>
    public void ShowStar()
    {
        if (CurrentLvScore > UIManager._instance.CurrentLVEnemyCount * 1.3f)
        {
            CommonEndManager._instance.AllStar[0].gameObject.SetActive(true);
            CommonEndManager._instance.AllStar[1].gameObject.SetActive(true);
            CommonEndManager._instance.AllStar[2].gameObject.SetActive(true);
        }
        else if (CurrentLvScore > UIManager._instance.CurrentLVEnemyCount * 0.8f)
        {
            CommonEndManager._instance.AllStar[0].gameObject.SetActive(true);
            CommonEndManager._instance.AllStar[1].gameObject.SetActive(true);
        }
        else if (CurrentLvScore < UIManager._instance.CurrentLVEnemyCount * 0.8f)
        {
            CommonEndManager._instance.AllStar[0].gameObject.SetActive(true);
        }

        // The record grows with the win streak. For example, a score of 100 with ContinuousPassLV
        // 2 adds (int)(100 × 1.44) = 144 to buduanfenshu. GameWin and BossDie raise the streak
        // before calling here, so the current win counts.
        DataCtrl.Instance.PassLVrecord = CommonEndManager._instance.buduanfenshu + (int)(CarMove._instance.CurrentLvScore * Mathf.Pow(1.2f, DataCtrl.Instance.ContinuousPassLV));
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.PassLVrecord, DataCtrl.Instance.PassLVrecord);
    }

    /// <summary>
    /// Finishes a normal level win: it shows scores and rewards, advances the box counter and
    /// level, reports the result, saves progress, and shows stars. The reward numbers depend on
    /// whether the current stage has type 2.
    /// </summary>
    public void GameWin()
    {
        CommonEndManager._instance.ShowScore();
        if (UIManager._instance.LevelNum >= 5)
        {
            //隐伪盒
            if (DataCtrl.Instance.HypocrisyBoxNum < InitData.HypocrisyBoxData.HypocrisyBoxList.Count - 1)
            {
                // From level 5 on, the box index cycles through the list. With 4 entries it goes
                // 0, 1, 2, 3, then back to 0.
                DataCtrl.Instance.HypocrisyBoxNum++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
            }
            else
            {
                DataCtrl.Instance.HypocrisyBoxNum = 0;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
            }
        }

        UIManager._instance.ShowSumScore();
        UIManager._instance.ShowUIModle.SetActive(true);
        // LevelNum is still the 1-based current level here, so StageList[LevelNum − 1] is the
        // stage just won.
        if (InitData.stageData.StageList[UIManager._instance.LevelNum - 1].type == 2)
        {
            TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum, "激励视频", "普通模式金币关结算金币翻倍", "普通模式金币关结束页面", UIManager._instance.LevelNum);
            isShowADButton = true;
            isClickADButton = false;
            TTManager.Instance.TTEventEndPlay(UIManager._instance.LevelNum, "普通模式", UIManager._instance.LevelNum, "成功", int.Parse(UIManager._instance.DropMoneyText.text), UtilsCtrl.Instance.RecordGameTimeEnd(), 0, "通关");
            StartCoroutine("showCor2");
            UIManager._instance.GameSuccess.SetActive(true);
            UIManager._instance.gameover.SetActive(false);
            // A "0" drop is shown as is; otherwise the displayed coins are the merge income times
            // the dropped amount, formatted by MergeUtils.
            if (UIManager._instance.DropMoneyText.text == "0")
            {
                CommonEndManager._instance.Money.text = UIManager._instance.DropMoneyText.text;
            }
            else if (GameManager._instance.JinBiTicket > 0)
            {
                CommonEndManager._instance.Money.text = "+" + MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.GetMergeCoinIncome() * System.Numerics.BigInteger.Parse(UIManager._instance.DropMoneyText.text));
            }
            else
            {
                CommonEndManager._instance.Money.text = "+" + MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.GetMergeCoinIncome() * System.Numerics.BigInteger.Parse(UIManager._instance.DropMoneyText.text));
            }

            // Diamond text on this branch: 2, or 3 for a perfect win; with a diamond ticket, 5, or
            // 6 for a perfect win.
            if (!isPerfect)
            {
                if (GameManager._instance.ZuanShiTicket > 0)
                {
                    CommonEndManager._instance.ZuanShi.text = "+" + 5;
                }
                else
                {
                    CommonEndManager._instance.ZuanShi.text = "+" + 2;
                }
            }
            else
            {
                if (GameManager._instance.ZuanShiTicket > 0)
                {
                    CommonEndManager._instance.ZuanShi.text = "+" + 6;
                }
                else
                {
                    CommonEndManager._instance.ZuanShi.text = "+" + 3;
                }
            }

            ShowDoubleGetText();
            UILanguage._instance.MoneyDoubleGetMoney.text = "领取×4";
            UIManager._instance.GameSuccessTipsText.text = DataCtrl.Instance.GetRandomTips();
            // Before LevelNum is incremented, StageList[LevelNum] is the next stage, so this saves
            // the next stage's id as the current level.
            DataCtrl.Instance.CurrentLevel = InitData.stageData.StageList[UIManager._instance.LevelNum].stage_id;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTLEVEL, DataCtrl.Instance.CurrentLevel);
            GameManager._instance.ShowPrizeWheelRewardView();
        }
        else
        {
            GameManager._instance.ShowPrizeWheelRewardView();
            UIManager._instance.GameSuccessTipsText.text = DataCtrl.Instance.GetRandomTips();
            TTManager.Instance.TTEventEndPlay(UIManager._instance.LevelNum, "普通模式", UIManager._instance.LevelNum, "成功", int.Parse(UIManager._instance.DropMoneyText.text), UtilsCtrl.Instance.RecordGameTimeEnd(), 0, "通关");
            StartCoroutine("showCor2");
            UIManager._instance.GameSuccess.SetActive(true);
            UIManager._instance.gameover.SetActive(false);
            if (UIManager._instance.DropMoneyText.text == "0")
            {
                CommonEndManager._instance.Money.text = UIManager._instance.DropMoneyText.text;
            }
            else if (GameManager._instance.JinBiTicket > 0)
            {
                CommonEndManager._instance.Money.text = "+" + MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.GetMergeCoinIncome() * System.Numerics.BigInteger.Parse(UIManager._instance.DropMoneyText.text));
            }
            else
            {
                CommonEndManager._instance.Money.text = "+" + MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.GetMergeCoinIncome() * System.Numerics.BigInteger.Parse(UIManager._instance.DropMoneyText.text));
            }

            // Diamond text on this branch: 2, or 3 for a perfect win; with a ticket, 7, or 8 for a
            // perfect win.
            if (!isPerfect)
            {
                if (GameManager._instance.ZuanShiTicket > 0)
                {
                    CommonEndManager._instance.ZuanShi.text = "+" + 7;
                }
                else
                {
                    CommonEndManager._instance.ZuanShi.text = "+" + 2;
                }
            }
            else
            {
                if (GameManager._instance.ZuanShiTicket > 0)
                {
                    CommonEndManager._instance.ZuanShi.text = "+" + 8;
                }
                else
                {
                    CommonEndManager._instance.ZuanShi.text = "+" + 3;
                }
            }

            ShowDoubleGetText();
            UILanguage._instance.MoneyDoubleGetMoney.text = "领取×4";
            AudioCtrl.Instance.ResumeBgm();
            DataCtrl.Instance.CurrentLevel = InitData.stageData.StageList[UIManager._instance.LevelNum].stage_id;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTLEVEL, DataCtrl.Instance.CurrentLevel);
        }

        // The next stage's type decides CurrentLevelMode: type 2 sets 1 and shows the coin-level
        // notice, anything else sets 0.
        if (InitData.stageData.StageList[UIManager._instance.LevelNum].type == 2)
        {
            print("下一关是金币关卡");
            DataCtrl.Instance.CurrentLevelMode = 1;
            Msg.Instance.ShowMsg("获得金币关机会！失败会失去这次机会，不要错失机会噢！", true);
        }
        else
        {
            print("下一关不是是金币关卡");
            DataCtrl.Instance.CurrentLevelMode = 0;
        }

        TTManager.Instance.LevelSuccess(UIManager._instance.LevelNum, DataCtrl.Instance.LoginDays);
        TTManager.Instance.LevelSuccess(UIManager._instance.LevelNum);
        // The level advances only after every lookup above has used the old number.
        UIManager._instance.LevelNum++;
        DataCtrl.Instance.ContinuousPassLV++;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.ContinuousPassLV, DataCtrl.Instance.ContinuousPassLV);
        ELVOFENGameManager.Instance.PostLevelToLeaderboard();
        // Saves the new level, and LevelNum − 1 as the last finished level; for example, after
        // winning level 6 these are 7 and 6.
        PlayerPrefs.SetInt(DataObject.LevelNum_Key, UIManager._instance.LevelNum);
        PlayerPrefs.SetInt(AllKeyCtrl.Finish_LevelNum_Key, UIManager._instance.LevelNum - 1);
        Fireworks_1.SetActive(false);
        Fireworks_2.SetActive(false);
        ShowStar();
    }

    public GameObject BossDiamond;

    /// <summary>
    /// Hides the boss diamond and counts HeChengBossDiamondNum up over 1.3 s, writing the final
    /// value to the reward text. With a ticket it adds BossDiamondNum; without one it adds
    /// BossDiamondNum + 5. For example, a base of 2 with 3 diamonds shows 5 or 10.
    /// </summary>
    public void HitShowBossWinUIAni()
    {
        BossDiamond.gameObject.SetActive(false);
        if (GameManager._instance.ZuanShiTicket > 0)
        {
            DOTween.To(() => HeChengBossDiamondNum, x => HeChengBossDiamondNum = x, HeChengBossDiamondNum + BossDiamondNum, 1.3f).OnComplete(() =>
            {
                CommonEndManager._instance.ZuanShi.text = HeChengBossDiamondNum.ToString();
            });
        }
        else
        {
            DOTween.To(() => HeChengBossDiamondNum, x => HeChengBossDiamondNum = x, HeChengBossDiamondNum + (BossDiamondNum + 5), 1.3f).OnComplete(() =>
            {
                CommonEndManager._instance.ZuanShi.text = HeChengBossDiamondNum.ToString();
            });
        }
    }

    [Header("定义boss关卡多钻石")] public GameObject UIbossDiamond;
    [Header("boss出场警告")] public GameObject BossComeWarming;
    [Header("非boss关卡金币UI")] public GameObject CoinsImage;
    [Header("非boss关卡钻石UI")] public GameObject DiamondImage;
    [Header("boss关卡金币UI")] public GameObject BossCoinsImage;

    [Header("boss关卡通关后的标题")] public GameObject BossTitleImage;

    [Header("坦克出场")] public int TankNum;

    /// <summary>
    /// Shows the boss win title 0.2 s after the win.
    /// </summary>
    IEnumerator ShowBossTitle()
    {
        yield return new WaitForSeconds(0.2f);
        BossTitleImage.SetActive(true);
    }

    /// <summary>
    /// Boss defeat: it restores gravity, clears boss death statistics, advances the box counter and
    /// this boss's difficulty level, picks the next boss type, shows rewards, stops the player, and
    /// advances and saves the level.
    /// </summary>
    public void BossDie()
    {
        // Gravity is set back to (0, −60, 0), undoing the zero gravity of the YuJing fight.
        Physics.gravity = new Vector3(0, -60, 0);
        DataCtrl.Instance.IsBossLvPLayDie = 0;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.IsBossLvPLayDie, DataCtrl.Instance.IsBossLvPLayDie);
        DataCtrl.Instance.StatisticsBossLvDie = 0;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.StatisticsBossLvDie, DataCtrl.Instance.StatisticsBossLvDie);
        if (UIManager._instance.LevelNum >= 5)
        {
            //隐伪盒
            if (DataCtrl.Instance.HypocrisyBoxNum < InitData.HypocrisyBoxData.HypocrisyBoxList.Count - 1)
            {
                DataCtrl.Instance.HypocrisyBoxNum++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
            }
            else
            {
                DataCtrl.Instance.HypocrisyBoxNum = 0;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.HypocrisyBoxNum, DataCtrl.Instance.HypocrisyBoxNum);
            }
        }

        UIManager._instance.isSuccess = true;
        UIManager._instance.isSuccessDrial = true;
        CommonEndManager._instance.ShowScore();
        GameManager._instance.AllModMan(false);
        BulletManager._Instance.DeleteCubeHp();
        TTManager.Instance.TTEventEndPlay(UIManager._instance.LevelNum, "普通模式", UIManager._instance.LevelNum, "成功", int.Parse(UIManager._instance.DropMoneyText.text), UtilsCtrl.Instance.RecordGameTimeEnd(), 0, "通关");
        // Each boss raises its own defeat count and then writes the next boss id. With the default
        // fields, 3 leads to 4, 6 to 7 and 7 to 0, while 2, 1 and 5 write their own ids back.
        // TankNum writes 3.
        if (DataCtrl.Instance.BossTypeNum == TuZiNum)
        {
            // Each defeat count stops at the list length minus one, because BossReduceHp uses it
            // as an index. With 5 entries it stops at 4.
            if (DataCtrl.Instance.TuZiBossdefeatCount < InitData.TUZIBossData.TuZiBossList.Count - 1)
            {
                DataCtrl.Instance.TuZiBossdefeatCount++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.TuZiBossdefeatCount, DataCtrl.Instance.TuZiBossdefeatCount);
            }

            DataCtrl.Instance.BossTypeNum = 2;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
        }
        else if (DataCtrl.Instance.BossTypeNum == PLBPLaneNum)
        {
            if (DataCtrl.Instance.PLaneBossdefeatCount < InitData.PlaneBossData.PLaneBossList.Count - 1)
            {
                DataCtrl.Instance.PLaneBossdefeatCount++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.PLaneBossdefeatCount, DataCtrl.Instance.PLaneBossdefeatCount);
            }

            DataCtrl.Instance.BossTypeNum = 4;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
        }
        else if (DataCtrl.Instance.BossTypeNum == YuJingBossNum)
        {
            if (DataCtrl.Instance.YuJingdefeatCount < InitData.YuJingBossData.YuJingBossList.Count - 1)
            {
                DataCtrl.Instance.YuJingdefeatCount++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.YuJingdefeatCount, DataCtrl.Instance.YuJingdefeatCount);
            }

            DataCtrl.Instance.BossTypeNum = 0;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
        }
        else if (DataCtrl.Instance.BossTypeNum == TankNum)
        {
            if (DataCtrl.Instance.TanksBossdefeatCount < DataCtrl.Instance.TankBossData.Count - 1)
            {
                DataCtrl.Instance.TanksBossdefeatCount++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.TanksBossdefeatCount, DataCtrl.Instance.TanksBossdefeatCount);
            }

            DataCtrl.Instance.BossTypeNum = 3;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
        }
        else if (DataCtrl.Instance.BossTypeNum == GoldPigNum)
        {
            if (DataCtrl.Instance.PigBossdefeatCount < DataCtrl.Instance.PigBossData.Count - 1)
            {
                DataCtrl.Instance.PigBossdefeatCount++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.PigBossdefeatCount, DataCtrl.Instance.PigBossdefeatCount);
            }

            DataCtrl.Instance.BossTypeNum = 1;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
        }
        else if (DataCtrl.Instance.BossTypeNum == TuZiSuperNum)
        {
            if (DataCtrl.Instance.TuZiSuperdefeatCount < InitData.TuZiSuperBossData.TuZiSuperBossList.Count - 1)
            {
                DataCtrl.Instance.TuZiSuperdefeatCount++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.TuZiSuperdefeatCount, DataCtrl.Instance.TuZiSuperdefeatCount);
            }

            DataCtrl.Instance.BossTypeNum = 5;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
        }
        else if (DataCtrl.Instance.BossTypeNum == MonkeyBossNum)
        {
            if (DataCtrl.Instance.MonkeyBossdefeatCount < DataCtrl.Instance.MonkeyBossData.Count - 1)
            {
                DataCtrl.Instance.MonkeyBossdefeatCount++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.MonkeyBossdefeatCount, DataCtrl.Instance.MonkeyBossdefeatCount);
            }

            DataCtrl.Instance.BossTypeNum = 7;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BossTypeNum, DataCtrl.Instance.BossTypeNum);
        }

        StartCoroutine(ShowBossTitle());
        UIManager._instance.GameSuccess.transform.GetChild(2).gameObject.SetActive(true);
        if (UIManager._instance.DropMoneyText.text == "0")
        {
            CommonEndManager._instance.Money.text = UIManager._instance.DropMoneyText.text;
        }
        else if (GameManager._instance.JinBiTicket > 0)
        {
            CommonEndManager._instance.Money.text = "+" + MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.GetMergeCoinIncome() * System.Numerics.BigInteger.Parse(UIManager._instance.DropMoneyText.text));
        }
        else
        {
            CommonEndManager._instance.Money.text = "+" + MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.GetMergeCoinIncome() * System.Numerics.BigInteger.Parse(UIManager._instance.DropMoneyText.text));
        }

        // Diamond text: 7 plus the diamonds collected with a ticket, 2 plus them without. For
        // example, with 3 diamonds, "+10" or "+5".
        if (GameManager._instance.ZuanShiTicket > 0)
        {
            CommonEndManager._instance.ZuanShi.text = "+" + (7 + BossDiamondNum);
        }
        else
        {
            CommonEndManager._instance.ZuanShi.text = "+" + (2 + BossDiamondNum);
        }

        UILanguage._instance.MoneyDoubleGetMoney.text = "领取×2";
        TTManager.Instance.LevelSuccess(UIManager._instance.LevelNum, DataCtrl.Instance.LoginDays);
        TTManager.Instance.LevelSuccess(UIManager._instance.LevelNum);
        ELVOFENGameManager.Instance.PostLevelToLeaderboard();
        PlayerPrefs.SetInt(DataObject.LevelNum_Key, UIManager._instance.LevelNum);
        if (GameObject.Find("BOSS_TuZ(Clone)") != null)
        {
            GameObject.Find("BOSS_TuZ(Clone)").gameObject.SetActive(false);
        }

        // The player is put in Win, firing is blocked and speed goes to 0; the model's child body
        // is made kinematic so the win screen stays still.
        state = CarState.Win;
        UIManager._instance.isFireBullet = true;
        GameManager._instance.PLayerModle.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = true;
        UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        UIManager._instance.CanvasPLaneDistance.GetComponent<Canvas>().planeDistance = 0.5f;
        GameManager._instance.PLayerModle.SetActive(true);
        Test._instance.PLayerMoveSpeed = 0;
        GameManager._instance.ShowPrizeWheelRewardView();
        // The current stage is indexed with LevelNum − 1 because the level has not advanced yet.
        if ((InitData.stageData.StageList[UIManager._instance.LevelNum - 1].type) == 2)
        {
            if (GameManager._instance.ZuanShiTicket > 0)
            {
                CommonEndManager._instance.ZuanShi.text = "+" + (7 + BossDiamondNum);
            }
            else
            {
                CommonEndManager._instance.ZuanShi.text = "+" + (2 + BossDiamondNum);
            }

            UILanguage._instance.MoneyDoubleGetMoney.text = "领取×2";
            StartCoroutine("showCor2");
            UIManager._instance.GameSuccess.SetActive(true);
            UIManager._instance.GameSuccessTipsText.text = DataCtrl.Instance.GetRandomTips();
            DataCtrl.Instance.CurrentLevel = InitData.stageData.StageList[UIManager._instance.LevelNum].stage_id;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTLEVEL, DataCtrl.Instance.CurrentLevel);
        }
        else
        {
            if (GameManager._instance.ZuanShiTicket > 0)
            {
                CommonEndManager._instance.ZuanShi.text = "+" + (7 + BossDiamondNum);
            }
            else
            {
                CommonEndManager._instance.ZuanShi.text = "+" + (2 + BossDiamondNum);
            }

            UILanguage._instance.MoneyDoubleGetMoney.text = "领取×2";
            UIManager._instance.GameSuccessTipsText.text = DataCtrl.Instance.GetRandomTips();
            // A pending showCor2 is stopped by name before a new one starts, so only one forced ad
            // can follow.
            if (cor2 != null)
            {
                StopCoroutine("showCor2");
            }

            cor2 = StartCoroutine("showCor2");
            UIManager._instance.GameSuccess.SetActive(true);
            DataCtrl.Instance.CurrentLevel = InitData.stageData.StageList[UIManager._instance.LevelNum].stage_id;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTLEVEL, DataCtrl.Instance.CurrentLevel);
        }

        // Advances and saves the level after the stage lookups above, the same order GameWin uses.
        UIManager._instance.LevelNum++;
        PlayerPrefs.SetInt(DataObject.LevelNum_Key, UIManager._instance.LevelNum);
        PlayerPrefs.SetInt(AllKeyCtrl.Finish_LevelNum_Key, UIManager._instance.LevelNum - 1);

        DataCtrl.Instance.ContinuousPassLV++;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.ContinuousPassLV, DataCtrl.Instance.ContinuousPassLV);
        ShowStar();
    }

    /// <summary>
    /// After 0.5 s, shows the forced ad when DataCtrl.isOpenCoerce is 1.
    /// </summary>
    IEnumerator showCor2()
    {
        yield return new WaitForSeconds(0.5f);
        if (DataCtrl.Instance.isOpenCoerce == 1) UIManager._instance.CoerceAD();
    }

    /// <summary>
    /// Starts a boss fight. It switches the HUD to HP bars, recycles the level, stops the player
    /// and blocks movement, marks the boss as spawned for BossReduceHp, and trims the road. It then
    /// runs one intro per boss type; each intro ends by restoring Run (or TestInvincible) and
    /// control.
    /// </summary>
    public void BossCome()
    {
        HpManager._instance.BossHpImage.transform.gameObject.SetActive(true);
        HpManager._instance.PLayerHpImage.transform.gameObject.SetActive(true);
        HpManager._instance.VStip.transform.gameObject.SetActive(true);
        HpManager._instance.MoneyIcon.transform.gameObject.SetActive(false);
        GameManager._instance.ResetVision();
        UIManager._instance.PassLVrecord.gameObject.SetActive(false);
        UIManager._instance.playerProgress.SetActive(false);
        // RecycleLibs needs LibParents, so a boss cannot start in the player's first second.
        _instance.RecycleLibs();
        Test._instance.PLayerMoveSpeed = 0;
        isBossBridAnimator = true;
        _instance.isCanMove = false;
        _instance.isBossBired = true;
        GameManager._instance.playerskill.GetComponent<Animator>().SetBool("Run", false);
        // For the plane boss only the end piece is hidden. For the others, the first road piece is
        // pulled back 100 units and stretched to z scale 11111 to act as one long floor, and every
        // other piece is hidden.
        if (DataCtrl.Instance.BossTypeNum == _instance.PLBPLaneNum)
        {
            if (GameObject.Find("End(Clone)") != null)
            {
                GameObject.Find("End(Clone)").gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < GameObject.Find("AllRoad").transform.childCount; i++)
            {
                if (i == 0)
                {
                    // For example, a first piece at local z 50 moves to z −50.
                    GameObject.Find("AllRoad").transform.GetChild(i).transform.localPosition = new Vector3(GameObject.Find("AllRoad").transform.GetChild(i).transform.localPosition.x, GameObject.Find("AllRoad").transform.GetChild(i).transform.localPosition.y, GameObject.Find("AllRoad").transform.GetChild(i).transform.localPosition.z - 100);
                    GameObject.Find("AllRoad").transform.GetChild(i).transform.localScale = new Vector3(1, 1, 11111);
                    if (GameObject.Find("End(Clone)") != null)
                    {
                        GameObject.Find("End(Clone)").gameObject.SetActive(false);
                    }
                }
                else
                {
                    GameObject.Find("AllRoad").transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        // The boss head icon is indexed by BossTypeNum, so GameBossIcon must have an entry for
        // every id in use.
        HpManager._instance.BossHead.sprite = UIRewads.Instance.GameBossIcon[DataCtrl.Instance.BossTypeNum];
        if (GameManager._instance.GoldBoxTarget)
        {
            GameManager._instance.GoldBoxTarget.SetActive(false);
        }

        // TuZi intro timeline: the camera moves to parent z + 60 over 1.5 s, then the pipe rises
        // from y −12 to 0 over 1.5 s. The effect appears at +120 and the boss at +130; the boss
        // then grows to 3.5 in 0.7 s and steps to +120 in 1 s. The player gets control back about
        // 3 s after the intro starts.
        if (DataCtrl.Instance.BossTypeNum == _instance.TuZiNum)
        {
            AllBossName(1);
            AudioCtrl.Instance.PlayBgm(AudioBGMType.BGMBOSS1);
            BossCoupletText.gameObject.SetActive(true);
            BossCoupletText.transform.GetChild(0).GetComponent<Text>().text = "反弹帽子眩晕boss";

            _instance.LastCameraPosionZ = UnityEngine.Camera.main.transform.position.z;
            GameObject.Find("CommonLessStage").gameObject.SetActive(false);

            _instance.BossPipelinesItem = Instantiate(UIManager._instance.BossPipeline);
            _instance.BossPipelinesItem.transform.position = new Vector3(0, -12, this.transform.parent.position.z + 130);

            UIManager._instance.isFireBullet = true;
            if (GameManager._instance.LJman_One != null)
            {
                GameManager._instance.LJman_One.transform.GetComponent<WingMan>().isArriveMove = false;
            }

            if (GameManager._instance.LJman_Two != null)
            {
                GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().isArriveMove = false;
            }

            _instance.isCanMove = true;
            Car._instance.isflashBeforeOne = true;
            // The nested OnComplete callbacks chain the steps, so each one starts only after the
            // previous tween finishes.
            UnityEngine.Camera.main.transform.DOMoveZ(this.transform.parent.position.z + 60f, 1.5f).OnComplete(() =>
            {
                _instance.BossPipelinesItem.transform.DOMoveY(0, 1.5f).OnComplete(() =>
                {
                    GameObject bossEffect = Instantiate(_instance.BossEffect);
                    bossEffect.transform.position = new Vector3(0, 0, this.transform.parent.position.z + 120);

                    GameObject boss = Instantiate(_instance.boss);
                    GameManager._instance.BossTarget = boss;
                    boss.transform.position = new Vector3(0, 0, this.transform.parent.position.z + 130);
                    boss.GetComponent<Animator>().SetBool("IsJump", true);
                    if (DataCtrl.Instance.BossTypeNum == _instance.TuZiNum)
                    {
                        boss.GetComponent<boss>().StartCoroutine(boss.GetComponent<boss>().StartAttack());
                    }

                    if (DataCtrl.Instance.BossTypeNum == _instance.TuZiSuperNum)
                    {
                        boss.GetComponent<SuperBossTuZi>().StartCoroutine(boss.GetComponent<SuperBossTuZi>().StartAttack());
                    }

                    boss.transform.DOScale(new Vector3(3.5f, 3.5f, 3.5f), 0.7f);
                    boss.transform.DOMoveZ(this.transform.parent.position.z + 120f, 1f);
                    if (SuperMode.Instance.Invinicible == 1)
                    {
                        _instance.state = CarState.TestInvincible;
                    }
                    else
                    {
                        _instance.state = CarState.Run;
                    }
                });
            });
            // Each road piece's first child is shown and dropped to y = 0 over 1 s.
            for (int i = 0; i < UIManager._instance.AllRoad.transform.childCount; i++)
            {
                UIManager._instance.AllRoad.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
                UIManager._instance.AllRoad.transform.GetChild(i).transform.GetChild(0).gameObject.transform.DOMoveY(0, 1f);
            }
        }
        else if (DataCtrl.Instance.BossTypeNum == _instance.PLBPLaneNum)
        {
            // Plane intro: the plane spawns at height 14.5, 20 units behind the player, and flies
            // to 100 units ahead in 2 s. Three Bump_Boom objects then appear at heights 15, 12 and
            // 9, and the plane levels out over 1 s before control returns.
            AllBossName(3);
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            AudioCtrl.Instance.PlayBgm(AudioBGMType.BGMBOSS2);
            BossCoupletText.gameObject.SetActive(true);
            BossCoupletText.transform.GetChild(0).GetComponent<Text>().text = "连跳两次眩晕boss";
            _instance.isEnterBossLV = true;
            UIManager._instance.isFireBullet = true;
            if (GameManager._instance.LJman_One != null)
            {
                GameManager._instance.LJman_One.transform.GetComponent<WingMan>().isArriveMove = false;
            }

            if (GameManager._instance.LJman_Two != null)
            {
                GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().isArriveMove = false;
            }

            GameObject PLanebosss = Instantiate(_instance.PLaneBoss);
            _instance.PLanebosses = PLanebosss;
            GameManager._instance.BossTarget = PLanebosss;
            PLanebosss.transform.position = new Vector3(0, 14.5f, transform.position.z - 20);
            PLanebosss.transform.DOMoveZ(transform.position.z + 100, 2f).OnComplete(() =>
            {
                GameObject B = Instantiate(_instance.Bump_Boom);
                GameObject B1 = Instantiate(_instance.Bump_Boom);
                GameObject B2 = Instantiate(_instance.Bump_Boom);
                B.transform.position = new Vector3(0, 15f, PLanebosss.transform.position.z);
                B1.transform.position = new Vector3(0, 12f, PLanebosss.transform.position.z);
                B2.transform.position = new Vector3(0, 9f, PLanebosss.transform.position.z);
                PLanebosss.transform.DORotate(new Vector3(0f, 0f, 0f), 1f).OnComplete(() =>
                {
                    GameObject.Find("CommonLessStage").gameObject.SetActive(false);
                    UIManager._instance.isFireBullet = false;
                    _instance.isCanMove = true;
                    isBossBridAnimator = false;
                    // startRun restores speed and firing 0.3 s later, after the freeze from
                    // isBossBridAnimator has been cleared.
                    StartCoroutine(startRun());

                    isEndBoss = true;
                    PLanebosss.transform.GetComponent<PLaneBoss>().isAttack = true;
                    PLanebosss.transform.GetComponent<PLaneBoss>().isStartExercise = true;
                    PLanebosss.transform.GetChild(6).gameObject.SetActive(true);
                    if (SuperMode.Instance.Invinicible == 1)
                    {
                        _instance.state = CarState.TestInvincible;
                    }
                    else
                    {
                        _instance.state = CarState.Run;
                    }
                });
            });
        }
        else if (DataCtrl.Instance.BossTypeNum == _instance.TankNum)
        {
            // Tank, Pig and Monkey fights start at once: the boss spawns 130 units ahead, control
            // and firing return, speed is set to 30, and GameManager runs HFDistance.
            AllBossName(2);
            AudioCtrl.Instance.PlayBgm(AudioBGMType.BGMBOSS2);
            GameObject Tank = Instantiate(_instance.TankBoss);
            GameManager._instance.BossTarget = Tank;
            HpManager._instance.BossHpImage.transform.gameObject.SetActive(true);
            Tank.transform.position = new Vector3(0, 0, this.transform.parent.position.z + 130);
            isBossBridAnimator = false;
            _instance.isCanMove = true;
            UIManager._instance.isFireBullet = false;
            Test._instance.PLayerMoveSpeed = 30;
            GameManager._instance.playerskill.GetComponent<Animator>().SetBool("Run", true);
            if (SuperMode.Instance.Invinicible == 1)
            {
                _instance.state = CarState.TestInvincible;
            }
            else
            {
                _instance.state = CarState.Run;
            }

            // HFDistance runs on GameManager rather than on this component.
            GameManager._instance.StartCoroutine(GameManager._instance.HFDistance());
        }
        else if (DataCtrl.Instance.BossTypeNum == _instance.GoldPigNum)
        {
            // Same immediate start as the tank, with the pig boss.
            AllBossName(0);
            AudioCtrl.Instance.PlayBgm(AudioBGMType.BGMBOSS2);
            GameObject Pig = Instantiate(_instance.PigBoss);
            GameManager._instance.BossTarget = Pig;
            HpManager._instance.BossHpImage.transform.gameObject.SetActive(true);
            Pig.transform.position = new Vector3(0, 0, this.transform.parent.position.z + 130);
            isBossBridAnimator = false;
            _instance.isCanMove = true;
            UIManager._instance.isFireBullet = false;
            Test._instance.PLayerMoveSpeed = 30;
            GameManager._instance.playerskill.GetComponent<Animator>().SetBool("Run", true);
            if (SuperMode.Instance.Invinicible == 1)
            {
                _instance.state = CarState.TestInvincible;
            }
            else
            {
                _instance.state = CarState.Run;
            }

            GameManager._instance.StartCoroutine(GameManager._instance.HFDistance());
        }
        else if (DataCtrl.Instance.BossTypeNum == _instance.TuZiSuperNum)
        {
            // Super TuZi uses the TuZi timeline with shorter distances: the camera goes to +20,
            // the pipe and boss to +90, and the boss steps to +80.
            AllBossName(4);
            AudioCtrl.Instance.PlayBgm(AudioBGMType.BGMBOSS1);
            BossCoupletText.gameObject.SetActive(true);
            BossCoupletText.transform.GetChild(0).GetComponent<Text>().text = "反弹帽子眩晕boss";

            _instance.LastCameraPosionZ = UnityEngine.Camera.main.transform.position.z;
            GameObject.Find("CommonLessStage").gameObject.SetActive(false);

            _instance.BossPipelinesItem = Instantiate(UIManager._instance.BossPipeline);
            _instance.BossPipelinesItem.transform.position = new Vector3(0, -12, this.transform.parent.position.z + 90);

            UIManager._instance.isFireBullet = true;
            if (GameManager._instance.LJman_One != null)
            {
                GameManager._instance.LJman_One.transform.GetComponent<WingMan>().isArriveMove = false;
            }

            if (GameManager._instance.LJman_Two != null)
            {
                GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().isArriveMove = false;
            }

            _instance.isCanMove = true;
            Car._instance.isflashBeforeOne = true;
            UnityEngine.Camera.main.transform.DOMoveZ(this.transform.parent.position.z + 20f, 1.5f).OnComplete(() =>
            {
                _instance.BossPipelinesItem.transform.DOMoveY(0, 1.5f).OnComplete(() =>
                {
                    GameObject bossEffect = Instantiate(_instance.BossEffect);
                    bossEffect.transform.position = new Vector3(0, 0, this.transform.parent.position.z + 80);

                    GameObject boss = Instantiate(_instance.superTuZiBoss);
                    GameManager._instance.BossTarget = boss;
                    boss.transform.position = new Vector3(0, 0, this.transform.parent.position.z + 90);
                    boss.GetComponent<Animator>().SetBool("IsJump", true);
                    boss.GetComponent<SuperBossTuZi>().StartCoroutine(boss.GetComponent<SuperBossTuZi>().StartAttack());
                    boss.transform.DOScale(new Vector3(3.5f, 3.5f, 3.5f), 0.7f);
                    boss.transform.DOMoveZ(this.transform.parent.position.z + 80f, 1f);
                    if (SuperMode.Instance.Invinicible == 1)
                    {
                        _instance.state = CarState.TestInvincible;
                    }
                    else
                    {
                        _instance.state = CarState.Run;
                    }
                });
            });
            for (int i = 0; i < UIManager._instance.AllRoad.transform.childCount; i++)
            {
                UIManager._instance.AllRoad.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
                UIManager._instance.AllRoad.transform.GetChild(i).transform.GetChild(0).gameObject.transform.DOMoveY(0, 1f);
            }
        }
        else if (DataCtrl.Instance.BossTypeNum == _instance.MonkeyBossNum)
        {
            // Same immediate start as the tank, with the monkey boss.
            AllBossName(5);
            AudioCtrl.Instance.PlayBgm(AudioBGMType.BGMBOSS2);
            GameObject Pig = Instantiate(_instance.MonkeyBoss);
            GameManager._instance.BossTarget = Pig;
            HpManager._instance.BossHpImage.transform.gameObject.SetActive(true);
            Pig.transform.position = new Vector3(0, 0, this.transform.parent.position.z + 130);
            isBossBridAnimator = false;
            _instance.isCanMove = true;
            UIManager._instance.isFireBullet = false;
            Test._instance.PLayerMoveSpeed = 30;
            GameManager._instance.playerskill.GetComponent<Animator>().SetBool("Run", true);
            if (SuperMode.Instance.Invinicible == 1)
            {
                _instance.state = CarState.TestInvincible;
            }
            else
            {
                _instance.state = CarState.Run;
            }

            GameManager._instance.StartCoroutine(GameManager._instance.HFDistance());
        }
        else if (DataCtrl.Instance.BossTypeNum == YuJingBossNum)
        {
            // YuJing fight: gravity is switched off so the player can move vertically (see
            // Update). Skill UI is hidden, the boss spawns 100 units ahead, the player stands
            // still, and bullets get speed 300 with a 0.6 s lifetime. The road is removed.
            AllBossName(7);
            #region 鱼精模式
            Physics.gravity = new Vector3(0, 0, 0);
            _instance.SkillHintAni.SetActive(false);
            UIManager._instance.UISkillIcon.SetActive(false);
            UIManager._instance.SkillFlicker.SetActive(false);
            UIManager._instance.SkillShanShuo.SetActive(false);
            _instance.SkillUIthunder.SetActive(false);
            _instance.SkillFullEff.SetActive(false);
            AudioCtrl.Instance.PlayBgm(AudioBGMType.BGMBOSS2);
            GameObject Pig = Instantiate(_instance.YuJingBoss);
            GameManager._instance.BossTarget = Pig;
            HpManager._instance.BossHpImage.transform.gameObject.SetActive(true);
            Pig.transform.position = new Vector3(0, 0, this.transform.parent.position.z + 100);
            isBossBridAnimator = false;
            _instance.isCanMove = true;
            UIManager._instance.isFireBullet = false;
            Test._instance.PLayerMoveSpeed = 0;
            Test._instance.BulletSpeed = 300;
            Test._instance.BulletDestroyTime = 0.6f;
            if (GameObject.Find("AllRoad"))
            {
                GameObject.Find("AllRoad").gameObject.SetActive(false);
            }

            GameManager._instance.playerskill.GetComponent<Animator>().SetBool("Run", true);
            if (SuperMode.Instance.Invinicible == 1)
            {
                _instance.state = CarState.TestInvincible;
            }
            else
            {
                _instance.state = CarState.Run;
            }

            GameManager._instance.StartCoroutine(GameManager._instance.HFDistance());

            #endregion
        }
    }

    /// <summary>
    /// After 0.3 s, firing is re-enabled, the wingmen move again, speed is set to 30 with the run
    /// animation, and HFDistance starts on GameManager.
    /// </summary>
    IEnumerator startRun()
    {
        yield return new WaitForSeconds(0.3f);
        UIManager._instance.isFireBullet = false;
        if (GameManager._instance.LJman_One != null)
        {
            GameManager._instance.LJman_One.transform.GetComponent<WingMan>().isArriveMove = true;
        }

        if (GameManager._instance.LJman_Two != null)
        {
            GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().isArriveMove = true;
        }

        Test._instance.PLayerMoveSpeed = 30;
        GameManager._instance.playerskill.GetComponent<Animator>().SetBool("Run", true);
        GameManager._instance.StartCoroutine(GameManager._instance.HFDistance());
    }

    /// <summary>
    /// Claim multiplier: a five-times ticket takes priority, then a ten-times ticket; otherwise the
    /// multiplier is 3. The label, button sprite and UIManager.multipleNums are set to match.
    /// </summary>
    public void ShowDoubleGetText()
    {
        if (GameManager._instance.FiveMustipleTicket > 0)
        {
            UIManager._instance.DoubleBtnGetMoney.text = "×5";
            UIManager._instance.DoubleGetBtn.sprite = UIRewads.Instance.claimSprites[1];
            UIManager._instance.multipleNums = 5;
        }
        else if (GameManager._instance.TenMustipleTicket > 0)
        {
            UIManager._instance.DoubleBtnGetMoney.text = "×10";
            UIManager._instance.DoubleGetBtn.sprite = UIRewads.Instance.claimSprites[2];
            UIManager._instance.multipleNums = 10;
        }
        else
        {
            UIManager._instance.DoubleBtnGetMoney.text = "×3";
            UIManager._instance.DoubleGetBtn.sprite = UIRewads.Instance.claimSprites[0];
            UIManager._instance.multipleNums = 3;
        }
    }

    /// <summary>
    /// Sets the boss label to a fixed name plus the defeat count + 1 as its level; for example, a
    /// count of 0 shows "lv1". Numbers 3 and 6 both use PLaneBossdefeatCount, and a number outside
    /// 0–7 leaves the label unchanged.
    /// </summary>
    public void AllBossName(int num)
    {
        if (num == 0)
        {
            GameManager._instance.AllBossName.text = "金猪王 lv" + (DataCtrl.Instance.PigBossdefeatCount + 1);
        }
        else if (num == 1)
        {
            GameManager._instance.AllBossName.text = "疯八兔 lv" + (DataCtrl.Instance.TuZiBossdefeatCount + 1);
        }
        else if (num == 2)
        {
            GameManager._instance.AllBossName.text = "暴躁车 lv" + (DataCtrl.Instance.TanksBossdefeatCount + 1);
        }
        else if (num == 3)
        {
            GameManager._instance.AllBossName.text = "痞老板 lv" + (DataCtrl.Instance.PLaneBossdefeatCount + 1);
        }
        else if (num == 4)
        {
            GameManager._instance.AllBossName.text = "兔老大 lv" + (DataCtrl.Instance.TuZiSuperdefeatCount + 1);
        }
        else if (num == 5)
        {
            GameManager._instance.AllBossName.text = "顽皮猴 lv" + (DataCtrl.Instance.MonkeyBossdefeatCount + 1);
        }
        else if (num == 6)
        {
            GameManager._instance.AllBossName.text = "运输机 lv" + (DataCtrl.Instance.PLaneBossdefeatCount + 1);
        }
        else if (num == 7)
        {
            GameManager._instance.AllBossName.text = "mogeko lv" + (DataCtrl.Instance.YuJingdefeatCount + 1);
        }
    }

    /// <summary>
    /// Charges a hit. Before the boss spawns, any call kills the player at once. During a boss
    /// fight, the damage comes from the current boss's table row (indexed by its defeat count)
    /// passed through GameManager.BossAttack, or a flat 30 for unlisted sources. The player dies
    /// when HP reaches 0.
    /// </summary>
    public void BossReduceHp(GameObject boss)
    {
        if (isBossBired)
        {
            if (boss.transform.tag == "BossBullet")
            {
                // isPLayerBeHit works as a one-hit gate: a hit is charged only while it is true,
                // and each charged hit lowers it. Hits that arrive before other code raises it
                // again cost nothing.
                if (HpManager._instance.isPLayerBeHit)
                {
                    // TuZi bullets use the super table when the bullet's type is Super, and the
                    // normal TuZi table otherwise.
                    var type = boss.transform.GetComponent<BossBullet>().bossbulletType;
                    if (type == TuZiBossBullet.Super)
                    {
                        HpManager._instance.totalHP -= GameManager._instance.BossAttack(InitData.TuZiSuperBossData.TuZiSuperBossList[DataCtrl.Instance.TuZiSuperdefeatCount].ReduceNum);
                        HpManager._instance.isPLayerBeHit = false;
                    }
                    else
                    {
                        HpManager._instance.totalHP -= GameManager._instance.BossAttack(InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].ReduceNum);
                        HpManager._instance.isPLayerBeHit = false;
                    }
                }
            }
            else if (boss.transform.tag == "BossTankBullet")
            {
                if (HpManager._instance.isPLayerBeHit)
                {
                    HpManager._instance.totalHP -= GameManager._instance.BossAttack(DataCtrl.Instance.TankBossData[DataCtrl.Instance.TanksBossdefeatCount].reduceNum);
                    HpManager._instance.isPLayerBeHit = false;
                }
            }
            else if (boss.transform.tag == "BossMonkeyBullet")
            {
                if (HpManager._instance.isPLayerBeHit)
                {
                    HpManager._instance.totalHP -= GameManager._instance.BossAttack(DataCtrl.Instance.MonkeyBossData[DataCtrl.Instance.MonkeyBossdefeatCount].reduceNum);
                    HpManager._instance.isPLayerBeHit = false;
                }
            }
            else if (boss.transform.tag == "Enemy" || boss.transform.gameObject.tag == "Wall" || boss.gameObject.tag == "SideBob" || boss.transform.tag == "MissileBarrier" || boss.transform.tag == "DropBarrier")
            {
                // Obstacles charge damage only in the plane, tank, super TuZi and YuJing fights.
                // In other boss fights these tags still close the gate without costing HP.
                if (HpManager._instance.isPLayerBeHit)
                {
                    if (DataCtrl.Instance.BossTypeNum == _instance.PLBPLaneNum)
                    {
                        HpManager._instance.totalHP -= GameManager._instance.BossAttack(InitData.PlaneBossData.PLaneBossList[DataCtrl.Instance.PLaneBossdefeatCount].ReduceNum);
                        HpManager._instance.isPLayerBeHit = false;
                    }
                    else if (DataCtrl.Instance.BossTypeNum == _instance.TankNum)
                    {
                        HpManager._instance.totalHP -= GameManager._instance.BossAttack(DataCtrl.Instance.TankBossData[DataCtrl.Instance.TanksBossdefeatCount].reduceNum);
                        HpManager._instance.isPLayerBeHit = false;
                    }
                    else if (DataCtrl.Instance.BossTypeNum == _instance.TuZiSuperNum)
                    {
                        HpManager._instance.totalHP -= GameManager._instance.BossAttack(InitData.TuZiSuperBossData.TuZiSuperBossList[DataCtrl.Instance.TuZiSuperdefeatCount].ReduceNum);
                        HpManager._instance.isPLayerBeHit = false;
                    }
                    else if (DataCtrl.Instance.BossTypeNum == YuJingBossNum)
                    {
                        HpManager._instance.totalHP -= GameManager._instance.BossAttack(InitData.YuJingBossData.YuJingBossList[DataCtrl.Instance.YuJingdefeatCount].ReduceNum);
                        HpManager._instance.isPLayerBeHit = false;
                    }
                }
            }
            else if (boss.transform.tag == "FuDai")
            {
                if (HpManager._instance.isPLayerBeHit)
                {
                    HpManager._instance.totalHP -= GameManager._instance.BossAttack(DataCtrl.Instance.PigBossData[DataCtrl.Instance.PigBossdefeatCount].reduceNum);
                    HpManager._instance.isPLayerBeHit = false;
                }
            }
            else if (boss.transform.tag == "BossYuJingBullet")
            {
                if (HpManager._instance.isPLayerBeHit)
                {
                    HpManager._instance.totalHP -= GameManager._instance.BossAttack(InitData.YuJingBossData.YuJingBossList[DataCtrl.Instance.YuJingdefeatCount].ReduceNum);
                    HpManager._instance.isPLayerBeHit = false;
                }
            }
            else
            {
                // Any other source costs a flat 30 HP.
                if (HpManager._instance.isPLayerBeHit)
                {
                    HpManager._instance.totalHP -= 30;
                    HpManager._instance.isPLayerBeHit = false;
                }
            }

            // The HP display is refreshed on every call, whether or not HP changed.
            HpManager._instance.UpdateUI();
            // Death at 0 HP or below also counts toward the boss-level death statistic, which
            // BossDie clears.
            if (HpManager._instance.totalHP <= 0)
            {
                PLayerDied();
                DataCtrl.Instance.StatisticsBossLvDie++;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.StatisticsBossLvDie, DataCtrl.Instance.StatisticsBossLvDie);
            }
        }
        else
        {
            // Outside a boss fight there is no HP, so every hazard that reaches this method is
            // lethal.
            PLayerDied();
        }
    }
}
