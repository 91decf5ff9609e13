/*
 * Runs one boss fight as a Unity component: Start reads a comma-separated boss table from
 * Resources, picks the row indexed by DataCtrl.Instance.TuZiSuperdefeatCount and sizes the health
 * pool and the HP bar from it. Update does no fight work until StopJump, reached through
 * StartAttack, finishes its camera tween and sets isStartExercise and isAttack. From then on each
 * frame pins the boss a fixed distance ahead of the player, derives the attack stage from the
 * remaining health layer, sways sideways and calls AttackFireMZ on a per-stage timer. Damage
 * arrives through OnCollisionEnter, TuZiBossReduceHp and TuZibeHit, which lower two counters
 * together: totalHP drives the bar and death, while CurrentHP, through its setter, drives
 * Bosslayer and the switch to the final stage. Death starts a chain of coroutines that plays
 * DeadEffect on the body and hand, calls GameManager.ShowBossEnd_PigOrDiamed and finally
 * CarMove.BossDie.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Sirenix.OdinInspector;
using DG.Tweening;
using Cinemachine;

public class SuperBossTuZi : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so when several of these components wake, the last one to do so is the one
    /// held here.
    /// </summary>
    public static SuperBossTuZi _instance; 
    /// <summary>
    /// Chosen every frame in Update from Bosslayer (3, 2 and 1 map to the first three stages) and
    /// forced to Four_stage by ChangeHP; read both by the queued-bullet switch in Update and by
    /// AttackFireMZ.
    /// </summary>
    public BossAttackType AttackType;

    public int ReduceHpNum = 1;
  
    public Color[] hpColor = { Color.red, Color.yellow, Color.green };

    public GameObject BossBulletPos_1;
    public GameObject BossBulletPos_2;

    /// <summary>
    /// Size of one health layer; ShowHPLayer divides CurrentHP by it, so it must not be zero when
    /// CurrentHP is written.
    /// </summary>
    public int singleLayerHP = 30;
    /// <summary>
    /// Health used for the bar, the HP text and every death check; unlike CurrentHP, this class
    /// never clamps it, so it can go below zero.
    /// </summary>
    public int totalHP = 90;

    /// <summary>
    /// Seconds since the last AttackFireMZ call; reset to 0 on each shot, and set to 10 by ChangeHP
    /// the first time the final stage begins, which already exceeds that stage's 5-second threshold
    /// so the final attack fires on the next frame with isAttack true.
    /// </summary>
    public float times;

    /// <summary>
    /// Sideways direction factor, 1 or -1, multiplied into the Translate call in Update; changed
    /// only at the LeftDic and RightDic bounds.
    /// </summary>
    public int Num = 1;

    public float NowNums = 1;
    public float lastNums = 1;
    private float lastLengths = 1;

  

    /// <summary>
    /// Gates the sway and the attack timer in Update; set in StopJump's tween callback and cleared
    /// by each death block.
    /// </summary>
    public bool isAttack;

    [Header("向左移多少")]
    public float LeftDic;
    [Header("向右移多少")]
    public float RightDic;

    public float MoveSpeed;

    /// <summary>
    /// Local x recorded in Start; LeftDic and RightDic are measured from it.
    /// </summary>
    private float StartDic;

    public bool isKeepDistance = true;

    /// <summary>
    /// Needs at least seven entries: Start and StopIdleColor write colors one to seven into indices
    /// 0 to 6.
    /// </summary>
    public Material[] bossMaterialSelf;

    /// <summary>
    /// Resting colors; StopIdleColor matches each to a material by its name after the white hit
    /// flash.
    /// </summary>
    public Color one;
    public Color two;
    public Color three;
    public Color four;
    public Color five;
    public Color six;
    public Color seven;
    public Color eight;
    public Color nint;

    public Image hpBg;
    public Image hpCurrent;

    /// <summary>
    /// Backing field for CurrentHP; write through the property so Bosslayer stays in step.
    /// </summary>
    private int currentHP;
    
    /// <summary>
    /// Health layers left, rounded up by ShowHPLayer: with singleLayerHP 300, 650 HP gives 3 and
    /// 600 gives 2.
    /// </summary>
    public int Bosslayer;
     public float ShieldTime;
  
    public bool isBeHitReduceHP;
    public float DizzinessTime = 10f;
   
    public float LastDizzinessNum;
   public bool isDizziness;
   public bool isBossReturn;
  
   public GameObject ShieldEndEff;
   
    /// <summary>
    /// Bullets still queued for Update: while above zero, each frame spawns the current stage's
    /// bullet or bullets and subtracts one, so a value of 5 gives bullets on five consecutive
    /// frames. In Four_stage no bullet is made but the count still drops.
    /// </summary>
    public float RebirthBossBullet;
    [Header("boss子弹")]
    public GameObject BOSS_bullet;
    [Header("boss刚体子弹")]
    public GameObject BOSS_bullet_Rig;
    [Header("boss最后十滴血发射一排子弹")]
    public GameObject BOSS_bulletEndFire;
    [Header("boss受击动画materials")]
    public GameObject BOSS_bulletColor;
    
    public bool bossIsDie;
   /// <summary>
   /// Incremented once per hit from an AttackBossBullet-tagged or BOSS_Bullet_Rpw-named collider.
   /// </summary>
   public int DizzinessNum;
   
   /// <summary>
   /// Master switch for the fight logic in Update; within this class only StopJump's tween callback
   /// sets it.
   /// </summary>
   public bool isStartExercise;
   
   public Image hpGradient;

   /// <summary>
   /// Full pool recorded in Start and used as the bar's denominator, so the bar shows totalHP as a
   /// share of the starting health.
   /// </summary>
   public float BloodsStage;

   private float reducetime1;
   private float reducetime2;
   private float reducetime3;

    [Header("定义攻击boss击中的特效")]
    public GameObject Hiteff;
    
    [Header("定义跟随的血量")]public GameObject FollowText;
  
    /// <summary>
    /// This and AllDropLibs are sampled by JumpAttack with Random.Range(0, Length), which can
    /// return any index; an empty array makes the lookup throw.
    /// </summary>
    [Header("定义所有窄边刚体库")]public  GameObject[] AllNarrowLibs;
    [Header("定义所有下坠刺刚体库")] public GameObject [] AllDropLibs;
    
    /// <summary>
    /// Dropped onto the track by JumpAttack(0), which places a narrow obstacle just beyond it.
    /// </summary>
    [Header("定义扣着弹飞得大帽子")] public GameObject BigFlyHat;

    /// <summary>
    /// Killed in each death block; this class never assigns it.
    /// </summary>
    public Tween BossDie;
    public Tween BossBack;

    /// <summary>
    /// Last roll made by AttackFireMZ, from 0 to 10 inclusive.
    /// </summary>
    public int RandomNum;

    /// <summary>
    /// Set by ChangeHP once CurrentHP has been 100 or less; from then on Update maps layer 1 to
    /// Four_stage instead of Third_stage.
    /// </summary>
    private bool isFourStage;
  
    /// <summary>
    /// Lets ChangeHP jump the attack timer to 10 only the first time the final stage is entered.
    /// </summary>
    public bool isfirst;

    public Transform deadBody;
    public Transform deadHand;
    public ParticleSystem effect;
    
    public GameObject ZuanShi;
    /// <summary>
    /// Filled by delayHideEffect through GameObject.Find("BossZuanShi") and hidden by EndLast; Find
    /// returns only active objects, so that object must be active at the 1.5-second mark.
    /// </summary>
    public GameObject ZuanShiPos;
    
    // 血条床爆钻石
    public GameObject BossDieBoomMoney;

    private void Awake() {
        _instance = this ;
    }

    void Start()
    {
        
        //读取策划表
        TextAsset bundle=Resources.Load("TuZiSuperJson/TuZiSuperBossList") as TextAsset;
        // Without the asset Start ends here: HP keeps its inspector values, the bar images stay
        // unassigned and StartDic stays 0.
        if (!bundle) 
            return;
        // Splitting on both CR and LF and dropping empty entries lets CRLF text parse without
        // blank rows.
        string[] strs = bundle.text.Split(new []{'\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
        //先声明一个实例对象
        InitData.TuZiSuperBossData = new TuZiSuperBossData();
  
        // Row 0 is skipped as a header; every later row needs at least six integer columns, or
        // int.Parse or the index throws.
        for(int i = 1; i < strs.Length; i++)
        {
            //一行一行的读取
            TuZiSuperBossModle modle;
            string[] tempValue = strs[i].Split(',');
            modle.ID = int.Parse(tempValue[0]);
            modle.BeHitCount = int.Parse(tempValue[1]);
            modle.SumHP = int.Parse(tempValue[2]);
            modle.AttackSpeed = int.Parse(tempValue[3]);
            modle.ShieldCount  = int.Parse(tempValue[4]);
            modle.ReduceNum   = int.Parse(tempValue[5]);
            // hathp reads the same column 5 as ReduceNum.
            modle.hathp = int.Parse(tempValue[5]);

            InitData.TuZiSuperBossData.TuZiSuperBossList.Add(modle);
        }

        // The defeat count selects the row, so it must be below the number of data rows;
        // NoPlaneBossHp is called on that row's SumHP for totalHP, singleLayerHP and BloodsStage
        // alike.
        totalHP= GameManager._instance.NoPlaneBossHp(InitData.TuZiSuperBossData.TuZiSuperBossList[DataCtrl.Instance.TuZiSuperdefeatCount]
            .SumHP);

        // Integer division by 3: 900 gives 300 per layer, while 1000 gives 333, so the full pool
        // then counts as four layers (1000 / 333 = 3 remainder 1).
        singleLayerHP = GameManager._instance.NoPlaneBossHp(InitData.TuZiSuperBossData.TuZiSuperBossList[DataCtrl.Instance.TuZiSuperdefeatCount]
            .SumHP)/3;
        
        BloodsStage = GameManager._instance.NoPlaneBossHp(InitData.TuZiSuperBossData.TuZiSuperBossList[DataCtrl.Instance.TuZiSuperdefeatCount]
            .SumHP);
        
        CarMove._instance.isAddMoneyValue = true;
        
        UIManager._instance.PassLVrecord.gameObject.SetActive(false);
        
        UIManager._instance.playerProgress.SetActive(false);
        // The bar is taken from HpManager's BossHpImage: the image itself is the background, its
        // child 0 the current fill, and that child's child 0 the gradient fill.
        hpBg = HpManager._instance.BossHpImage.transform.GetComponent<Image>();
        hpCurrent =HpManager._instance.BossHpImage.transform.GetChild(0).GetComponent<Image>();
        hpGradient =HpManager._instance.BossHpImage.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        HpManager._instance.BossHpImage.gameObject.SetActive(true);

        // Writing through the property also computes the starting Bosslayer, e.g. 900 / 300 = 3.
        CurrentHP = totalHP;

        bossMaterialSelf[0].color = one;
        bossMaterialSelf[1].color = two;
        bossMaterialSelf[2].color = three;
        bossMaterialSelf[3].color = four;
        bossMaterialSelf[4].color = five;
        bossMaterialSelf[5].color = six;
        bossMaterialSelf[6].color = seven;
        
        // Taken last, so the early return above leaves StartDic at 0 and the sway bounds around
        // local x 0.
        StartDic = gameObject.transform.localPosition.x;
    }

    /// <summary>
    /// Sets both fills to totalHP / BloodsStage, e.g. 450 / 900 = 0.5. At zero or below it first
    /// eases the fills toward 0 and calls HpManager.BossDieUI, but the direct assignment below
    /// still runs in the same call and leaves the fills at progress.
    /// </summary>
    public void UpdateUI()
    {
        if (totalHP<=0)
        { 
            if (hpCurrent != null)
            { 
                var curAmount = hpCurrent.fillAmount;
                hpCurrent.fillAmount =Mathf.Lerp(curAmount, 0, Time.deltaTime * 10);
            }
            if (hpGradient != null)
            { 
                var curAmount = hpGradient.fillAmount;
                hpGradient.fillAmount = Mathf.Lerp(curAmount, 0, Time.deltaTime * 5);
            }
            HpManager._instance.BossDieUI();
        }
            
        var progress = (float)totalHP / BloodsStage;
        if (hpCurrent != null)
        { 
            hpCurrent.fillAmount = progress;
        }
        
        if (hpGradient != null)
        { 
            hpGradient.fillAmount = progress;
        }
    }
    void Update()
    {
        // The HP text is refreshed every frame, even before the fight starts.
        HpManager._instance.ShowBossHpText(totalHP);
        // Hides any active object named End(Clone) on every frame while this boss exists; since
        // Find sees only active objects, a hidden one is not found again.
        if ( GameObject.Find("End(Clone)") != null)
        { 
            GameObject.Find("End(Clone)").gameObject.SetActive(false);
        }
        if (isStartExercise)
        {
            if (!bossIsDie)
            {
                if (RebirthBossBullet > 0)
                {
                    switch (AttackType)
                    {
                        case BossAttackType.First_stage:

                            var obj = Instantiate(BOSS_bullet);
                            obj.transform.position = BossBulletPos_1.transform.position;
                            // Speed follows the table's AttackSpeed: with AttackSpeed 60 the
                            // bullet moves at 48 units per second toward negative z; stages two
                            // and three subtract 10 and 8 instead of 12, giving 50 and 52.
                            obj.transform.GetComponent<Rigidbody>().velocity =
                                new Vector3(0, 0, 1) * -(InitData.TuZiSuperBossData.TuZiSuperBossList[DataCtrl.Instance.TuZiSuperdefeatCount]
                                                             .AttackSpeed - 12) ; 
                            break;
                        case BossAttackType.Second_stage:

                            var obj2 = Instantiate(BOSS_bullet);
                            obj2.transform.position = BossBulletPos_1.transform.position;
                            // The float overload of Random.Range includes both ends, so track lies
                            // in [-0.5, 0.5]; the x part of the velocity becomes the sideways
                            // drift.
                            var track = Random.Range(-0.5f, 0.5f);
                            obj2.transform.GetComponent<Rigidbody>().velocity =
                                new Vector3(track, 0f, 1) * -(InitData.TuZiSuperBossData.TuZiSuperBossList[DataCtrl.Instance.TuZiSuperdefeatCount]
                                                                  .AttackSpeed - 10) ; 
                            // Both branches store -track, so BossBullet receives the negated drift
                            // for any track strictly inside the range other than 0; at exactly 0
                            // or ±0.5 the field keeps the prefab's value.
                            if (-0.5f < track && track < 0f)
                            {
                                obj2.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                            }

                            if (track > 0f && track < 0.5f)
                            {
                                obj2.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                            }

                            break;
                        case BossAttackType.Third_stage:

                            var obj3 = Instantiate(BOSS_bullet);
                            obj3.transform.position = BossBulletPos_1.transform.position;
                            var track2 = Random.Range(-0.5f, 0.5f);
                            obj3.transform.GetComponent<Rigidbody>().velocity =
                                new Vector3(track2, 0f, 1) * -(InitData.TuZiSuperBossData.TuZiSuperBossList[DataCtrl.Instance.TuZiSuperdefeatCount].AttackSpeed- 8) ; 
                            if (-0.5f < track2 && track2 < 0f)
                            {
                                obj3.transform.GetComponent<BossBullet>().bossBulletTrack = -track2;
                            }

                            if (track2 > 0f && track2 < 0.5f)
                            {
                                obj3.transform.GetComponent<BossBullet>().bossBulletTrack = -track2;
                            }

                            // The second bullet of the third stage leaves BossBulletPos_2 at a
                            // fixed speed of 80, not scaled by the table.
                            var obj4 = Instantiate(BOSS_bullet);
                            obj4.transform.position = BossBulletPos_2.transform.position;
                            var track3 = Random.Range(-0.5f, 0.5f);
                            obj4.transform.GetComponent<Rigidbody>().velocity =
                                new Vector3(track3, 0, 1) * -80; 
                            if (-0.5f < track3 && track3 < 0f)
                            {
                                obj4.transform.GetComponent<BossBullet>().bossBulletTrack = -track3;
                            }

                            if (track3 > 0f && track3 < 0.5f)
                            {
                                obj4.transform.GetComponent<BossBullet>().bossBulletTrack = -track3;
                            }

                            break;

                    }
                    RebirthBossBullet--;

                }

                // Keeps the boss cantAttackDistance ahead of GameManager.PLayerModle on z; the
                // check is for a scene object named PLayerNow(Clone), while the position comes
                // from PLayerModle.
                if (GameObject.Find("PLayerNow(Clone)")!=null)
                { 
                    transform.position=new Vector3(transform.position.x,transform.position.y,GameManager._instance.PLayerModle.transform.position.z + GameManager._instance.cantAttackDistance);

                }

            // A Bosslayer of 0 or above 3 matches no branch and leaves AttackType unchanged; a
            // Four_stage set by ChangeHP survives only at layer 1, since layers 2 and 3 overwrite
            // it here every frame.
            if (Bosslayer == 3)
            {
                AttackType = BossAttackType.First_stage;
            }

            if (Bosslayer == 2)
            {
                AttackType = BossAttackType.Second_stage;
            }

            if (Bosslayer == 1)
            {
                if (!isFourStage)
                {
                    AttackType = BossAttackType.Third_stage;
                }
                else
                {
                    AttackType = BossAttackType.Four_stage;
                    isBossReturn = true;

                }

            }

            if (isAttack)
            {
                // Translate moves along the boss's own right axis while the bounds test
                // localPosition.x in the parent's space, so the bounds turn the boss back only
                // when its right axis points along the parent's negative x; then reaching the left
                // bound sets Num to -1 and the boss heads back toward positive x.
                transform.Translate(Vector3.right * Num * MoveSpeed * Time.deltaTime);

                if (transform.localPosition.x < StartDic - LeftDic)
                {
                    Num = -1;
                }
                if (transform.localPosition.x > StartDic + RightDic)
                {
                    Num = 1;
                }


                // Accumulates frame time; the switch fires once it passes 3, 2, 1.5 or 5 seconds
                // for stages one to four.
                times += Time.deltaTime;




                switch (AttackType)
                {
                    case BossAttackType.First_stage:

                        if (times > 3)
                        {
                            // StopAttackAin clears BossAttack again 0.5 s later.
                            transform.GetComponent<Animator>().SetBool("BossAttack", true);
                            AttackFireMZ();
                            times = 0;
                            StartCoroutine(StopAttackAin());
                        }

                        break;
                    case BossAttackType.Second_stage:

                        if (times > 2)
                        {
                            transform.GetComponent<Animator>().SetBool("BossAttack", true);
                            AttackFireMZ();
                            StartCoroutine(StopAttackAin());
                            times = 0;
                        }

                        break;
                    case BossAttackType.Third_stage:

                        if (times > 1.5)
                        {
                            transform.GetComponent<Animator>().SetBool("BossAttack", true);
                            AttackFireMZ();
                            times = 0;
                            StartCoroutine(StopAttackAin());
                        }

                        break;
                    case BossAttackType.Four_stage:
                        if (times > 5)
                        {
                            transform.GetComponent<Animator>().SetBool("BossAttack", true);
                            AttackFireMZ();
                            times = 0;
                            StartCoroutine(StopAttackAin());
                        }

                        break;
                }
            }

            
            }
            else
            {
                // Once bossIsDie is set, and while isStartExercise stays true, every frame keeps
                // attacks off and the particle effect hidden.
                isAttack = false;
                effect.gameObject.SetActive(false);
            }
           

        }
    }

    /// <summary>
    /// Every assignment recomputes Bosslayer through ShowHPLayer, so ChangeHP's clamp to 0 runs it
    /// a second time.
    /// </summary>
    public int CurrentHP
    {
        get => currentHP;
        set
        {
            currentHP= value;
            ShowHPLayer();
        }
    }

    /// <summary>
    /// Plays the attack sound on every call, then picks a pattern. In the first three stages an
    /// integer roll with an exclusive upper bound gives 0 to 10: 0 fires a rigidbody bullet, 1 the
    /// hat-and-narrow-obstacle jump attack, 2 the AllDropLibs jump attack, and 3 to 10 a regular
    /// bullet with its own label, so each special case has a 1 in 11 chance and the regular bullet
    /// 8 in 11. The fourth stage always fires one end-fire bullet.
    /// </summary>
    public void AttackFireMZ()
    {
        
        AudioCtrl.Instance.PlaySfx(AudioSFXType.BossAttack);

        switch (AttackType)
        {
            case BossAttackType.First_stage:

                RandomNum = Random.Range(0, 11);
                if (RandomNum == 0)
                {
                    var obj=  Instantiate(BOSS_bullet_Rig);
                    obj.layer = 22;
                    obj.transform.position = BossBulletPos_1.transform.position;
                    obj.transform.GetComponent<Rigidbody>().velocity =
                        new Vector3(0,0, 1) * -60f * 1; //生成向量 像左运动的子弹
                }
                else if (RandomNum == 1)
                {
                    transform.GetComponent<Animator>().SetBool("JumpAttack", true);
                    StartCoroutine(CloseJumpAin());
                    // JumpAttack spawns after 0.7 s, just after CloseJumpAin has cleared the
                    // JumpAttack flag at 0.6 s.
                    StartCoroutine(JumpAttack(0));

                }
                else if (RandomNum == 2)
                {
                    transform.GetComponent<Animator>().SetBool("JumpAttack", true);
                    StartCoroutine(CloseJumpAin());
                    StartCoroutine(JumpAttack(1));
                }
                else
                {
                    var obj3 = Instantiate(BOSS_bullet);
                    // A copy of FollowText is spawned and pointed at the bullet's TitleHptext_2,
                    // so each regular bullet gets its own label; the bullet prefab must carry a
                    // BossBullet component.
                    var finalObj = Instantiate(FollowText.transform).GetComponent<TEXTfOLLOW>();
                    finalObj.target = obj3.transform.GetComponent<BossBullet>().TitleHptext_2.gameObject;
                    obj3.transform.tag = "BossBullet";
                    obj3.gameObject.layer = 22;
                    obj3.transform.position = BossBulletPos_1.transform.position;
                    obj3.transform.GetComponent<Rigidbody>().velocity =
                        new Vector3(0, 0, 1) * -60f; //生成向量 像左运动的子弹
                }

                break;

            case BossAttackType.Second_stage:

               RandomNum = Random.Range(0, 11);
               if (RandomNum == 0)
               {
                   var obj=  Instantiate(BOSS_bullet_Rig);
                   obj.layer = 22;
                   obj.transform.position = BossBulletPos_1.transform.position;
                   float track = Random.Range(-0.5f, 0.5f);
                   obj.transform.GetComponent<Rigidbody>().velocity =
                       new Vector3(track, 0f, 1) * -60f; 
                   if (-0.5f < track && track < 0f)
                   {
                       obj.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                   }

                   if (track > 0f && track < 0.5f)
                   {
                       obj.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                   }
                   
               }else if (RandomNum == 1)
               {
                   transform.GetComponent<Animator>().SetBool("JumpAttack", true);
                   StartCoroutine(CloseJumpAin());
                  StartCoroutine(JumpAttack(0));

               }else if (RandomNum == 2)
               {
                   transform.GetComponent<Animator>().SetBool("JumpAttack", true);
                   StartCoroutine(CloseJumpAin());
                  StartCoroutine(JumpAttack(1));


               } 
               else
               {
                   var obj = Instantiate(BOSS_bullet);
                   var finalObj = Instantiate(FollowText.transform).GetComponent<TEXTfOLLOW>();
                   finalObj.target = obj.transform.GetComponent<BossBullet>().TitleHptext_2.gameObject;
                   obj.transform.tag = "BossBullet";
                   obj.gameObject.layer = 22;
                   obj.transform.position = BossBulletPos_1.transform.position;
                   var track = Random.Range(-0.5f, 0.5f);
                   obj.transform.GetComponent<Rigidbody>().velocity =
                       new Vector3(track, 0f, 1) * -60f; //生成向量 像左运动的子弹
                   if (-0.5f < track && track < 0f)
                   {
                       obj.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                   }

                   if (track > 0f && track < 0.5f)
                   {
                       obj.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                   }
               }

               break;

            case BossAttackType.Third_stage:

             RandomNum = Random.Range(0, 11);
               if (RandomNum == 0)
               {
                   var obj=  Instantiate(BOSS_bullet_Rig);
                   obj.layer = 22;
                   obj.transform.position = BossBulletPos_1.transform.position;
                   var track = Random.Range(-0.5f, 0.5f);
                   obj.transform.GetComponent<Rigidbody>().velocity =
                       new Vector3(track, 0f, 1) * -60f; //生成向量 像左运动的子弹
                   if (-0.5f < track && track < 0f)
                   {
                       obj.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                   }

                   if (track > 0f && track < 0.5f)
                   {
                       obj.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                   }
                   
               }else if (RandomNum == 1)
               {
                   transform.GetComponent<Animator>().SetBool("JumpAttack", true);
                   StartCoroutine(CloseJumpAin());
                   StartCoroutine(JumpAttack(0));

               }else if (RandomNum == 2)
               {
                   transform.GetComponent<Animator>().SetBool("JumpAttack", true);
                   StartCoroutine(CloseJumpAin());
                   StartCoroutine(JumpAttack(1));
               } 
               else
               {
                   var obj = Instantiate(BOSS_bullet);
                   var finalObj = Instantiate(FollowText.transform).GetComponent<TEXTfOLLOW>();
                   finalObj.target = obj.transform.GetComponent<BossBullet>().TitleHptext_2.gameObject;
                   obj.transform.tag = "BossBullet";
                   obj.gameObject.layer = 22;
                   obj.transform.position = BossBulletPos_1.transform.position;
                   var track = Random.Range(-0.5f, 0.5f);
                   obj.transform.GetComponent<Rigidbody>().velocity =
                       new Vector3(track, 0, 1) * -60f; //生成向量 像左运动的子弹
                   if (-0.5f < track && track < 0f)
                   {
                       obj.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                   }

                   if (track > 0f && track < 0.5f)
                   {
                       obj.transform.GetComponent<BossBullet>().bossBulletTrack = -track;
                   }
               }

                break;
            case BossAttackType.Four_stage:

                // The final-stage bullet starts at x 0, height 3 and the muzzle's z, moves at 30
                // units per second toward negative z, and is given a reference back to this boss.
                var obj2 = Instantiate(BOSS_bulletEndFire);
                obj2.transform.GetComponent<BossBullet>().Boss = this.gameObject;
                obj2.transform.tag = "bossEndBullet";
                obj2.transform.GetComponent<BossBullet>().bossbulletType = TuZiBossBullet.Super;
                obj2.gameObject.layer = 22;
                obj2.transform.position = new Vector3 (0f ,3, BossBulletPos_1.transform.position.z); //发射器生成的位置 左
                obj2.transform.GetComponent<Rigidbody>().velocity =
                    new Vector3(0, 0, 1) * -30f; //生成向量 像上运动的子弹
                break;
        }
    }

    IEnumerator StopAttackAin()
    {
        yield return new WaitForSeconds(0.5f);
        transform.GetComponent<Animator>().SetBool("BossAttack", false);
    }
  


    /// <summary>
    /// Handles two kinds of hit: an AttackBossBullet_End-tagged body removes a flat 200 from both
    /// counters, while an AttackBossBullet-tagged or BOSS_Bullet_Rpw-named body removes
    /// GameManager.UseSkillReduceBossHp from each, shows a floating number and flashes the model
    /// white. Either way the hitting object is deactivated, not destroyed; UpdateUI runs after
    /// every collision, including those with other objects.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "AttackBossBullet_End")
        {
            // totalHP and CurrentHP are lowered separately, and both must change for the bar and
            // the layer count to agree.
            totalHP-=200;

            ChangeHP(-200);
            transform.GetComponent<Animator>().SetBool("BossBeHit", true);
            StartCoroutine(StopidleAin());
            StartCoroutine(StopIdleColor());
            collision.transform.gameObject.SetActive(false);
            // Death block: makes the player's CarMove invincible, marks the boss dead, disables
            // its BoxCollider so no further collision arrives here, starts DeadEffect, stops
            // attacks and shows the death UI. The same block appears in the skill-hit branch,
            // TuZiBossReduceHp and TuZibeHit, and each call that finds totalHP at or below zero
            // runs it again.
            if (totalHP <= 0)
            {
                if ( GameObject.Find("PLayerNow(Clone)")!=null)
                {
                    GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state =CarState. Invincible;
                }
                bossIsDie = true;
                transform.GetComponent<BoxCollider>().enabled = false;
                DeadEffect();
                isAttack = false;

                BossDie.Kill();
                HpManager._instance.BossDieUI();
            }
        }
        if (collision.transform.tag == "AttackBossBullet" ||
            collision.transform.name=="BOSS_Bullet_Rpw")
        {
            DizzinessNum++;
            
            // UseSkillReduceBossHp is called once for each of totalHP, CurrentHP and the floating
            // number.
            totalHP -= GameManager._instance.UseSkillReduceBossHp();

            ChangeHP(-GameManager._instance.UseSkillReduceBossHp());

            GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(),this.gameObject.transform);
            
            transform.GetComponent<Animator>().SetBool("BossBeHit", true);
            // Renderer.materials hands out per-renderer material instances, so the white affects
            // only this renderer; StopIdleColor restores the colors 0.1 s later.
            for(int i=0;i<BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials.Length;i++)
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                     new Color(1, 1, 1);;
            }
            StartCoroutine(StopidleAin());
            StartCoroutine(StopIdleColor());
            collision.transform.gameObject.SetActive(false);
            if (totalHP <= 0)
            {
                if ( GameObject.Find("PLayerNow(Clone)")!=null)
                { 
                    GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state =CarState. Invincible;
                }
                bossIsDie = true;
                transform.GetComponent<BoxCollider>().enabled = false;
                DeadEffect();
                isAttack = false;

                BossDie.Kill();
                HpManager._instance.BossDieUI();
            }
        }
        UpdateUI();
    }

    /// <summary>
    /// Clears BossBeHit after 0.1 s; under rapid hits an earlier coroutine can clear the flag set
    /// by a later hit.
    /// </summary>
    public IEnumerator StopidleAin()
    {
        yield return new  WaitForSeconds(0.1f);
        transform.GetComponent<Animator>().SetBool("BossBeHit", false);
    }

    /// <summary>
    /// Instances obtained through .materials carry the " (Instance)" suffix, which is why names are
    /// matched with it; a material whose name matches none of the nine stays white. The seven
    /// bossMaterialSelf entries are reset as well.
    /// </summary>
    public IEnumerator StopIdleColor()
    {
        yield return new  WaitForSeconds(0.1f);
        for (int i = 0; i < BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
        {
            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name == "TuZi_Mat14 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                     one;
            }
            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name == "TuZi_Mat15 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                   two;
            }
            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name == "TuZi_Mat09 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                    three;
            }
            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name == "TuZi_Mat10 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                   four;
            }
            
            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name == "TuZi_Mat03 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                    five;
            }
            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name == "TuZi_Mat06 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                    six;
            }
            
            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name == "TuZi_Mat07 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                    seven;
            }

            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name == "TuZi_Mat08 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                    eight;
            }

            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name == "TuZi_Mat13 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                    nint;
            }

        }
        
        
        bossMaterialSelf[0].color = one;
        bossMaterialSelf[1].color = two;
        bossMaterialSelf[2].color = three;
        bossMaterialSelf[3].color = four;
        bossMaterialSelf[4].color = five;
        bossMaterialSelf[5].color = six;
        bossMaterialSelf[6].color = seven;
    }

    /// <summary>
    /// The final-stage test reads CurrentHP before num is applied, so it triggers on the call after
    /// HP has reached 100 or less: from 150, a hit of -60 leaves 90, and the next call switches.
    /// The clamp keeps CurrentHP at 0 or above; totalHP has no such floor.
    /// </summary>
    public void ChangeHP(int num)
    {
        if (CurrentHP <= 100)
        {
            AttackType = BossAttackType.Four_stage;
            isFourStage = true;
            isBossReturn = true;
            if (!isfirst)
            {
                times = 10f;
                isfirst = true;
            }
        }
        CurrentHP += num;
        if (CurrentHP<= 0)
        {
            CurrentHP = 0;
        }
    }
    /// <summary>
    /// Rounded-up division: 601 / 300 is 2 remainder 1, giving 3; 600 gives exactly 2; 0 gives 0.
    /// </summary>
    private void ShowHPLayer()
    {
        
        Bosslayer = ( CurrentHP / singleLayerHP);
        if (CurrentHP % singleLayerHP  != 0)
        {
            Bosslayer++;
        }
    }

    /// <summary>
    /// The Odin Button attribute also lets this run from the inspector. Hides child 0 and calls
    /// Show on the DeadEffect of deadBody and deadHand at once and again after 0.2 s;
    /// delayHideEffect carries on after 1.5 s.
    /// </summary>
    [Button]
    public void DeadEffect()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        deadBody.GetComponent<DeadEffect>().Show();
        deadHand.GetComponent<DeadEffect>().Show();

        StartCoroutine(show());
        StartCoroutine(delayHideEffect());


    }

    IEnumerator show()
    {
        yield return new WaitForSeconds(.2f);
        deadBody.GetComponent<DeadEffect>().Show();
        deadHand.GetComponent<DeadEffect>().Show();
    }
    /// <summary>
    /// At 1.5 s it looks up BossZuanShi, hides the particle effect and calls
    /// GameManager.ShowBossEnd_PigOrDiamed; EndLast follows 8 s later, about 9.5 s after death.
    /// </summary>
    IEnumerator delayHideEffect()
    {
        yield return new WaitForSeconds(1.5f);
        ZuanShiPos= GameObject.Find("BossZuanShi");

        effect.gameObject.SetActive(false);
       GameManager._instance.ShowBossEnd_PigOrDiamed();
        StartCoroutine(EndLast());
    }
    
    
    /// <summary>
    /// Calls CarMove.BossDie, then hides the object found by delayHideEffect; a null ZuanShiPos
    /// would throw here.
    /// </summary>
    IEnumerator EndLast()
    {
        yield return new WaitForSeconds(8f);
        CarMove._instance.BossDie();
        ZuanShiPos.SetActive(false);
    }
  
    
    /// <summary>
    /// Delays StopJump by one second; the fight logic in Update stays idle until StopJump's tween
    /// has finished.
    /// </summary>
    public IEnumerator StartAttack()
    {
        yield return  new WaitForSeconds(1f);
        StopJump();
    }

    /// <summary>
    /// Moves the camera to 25 units behind the player over one second; only in the OnComplete
    /// callback are UIManager.isFireBullet cleared, isAttack and isStartExercise set and startRun
    /// begun. The second 0.3 s move reads the player's z again, so the camera catches up with any
    /// movement during the first tween.
    /// </summary>
    public void StopJump()
    {
        transform.GetComponent<Animator>().SetBool("IsJump", false);
        Camera.main.transform.DOMoveZ(GameManager._instance.PLayerModle.transform.position.z -25f, 1f).OnComplete((() =>
        {
            UIManager._instance.isFireBullet = false;
            transform.GetComponent<SuperBossTuZi>().isAttack = true;
            CarMove._instance.isBossBridAnimator =false;
            CarMove._instance.isEndBoss = true;
            StartCoroutine(startRun());
            isStartExercise = true;
            CarMove._instance.BossPipelinesItem.gameObject.SetActive(false);
            Car._instance.isflashBeforeOne = false;
            Camera.main.transform.DOMoveZ(GameManager._instance.PLayerModle.transform.position.z - 25f, 0.3f);

        }));
 

    }

    /// <summary>
    /// Runs 0.2 s after the callback: flags any present wingmen to move, sets the player speed to
    /// 30, starts the run and move animations, and starts GameManager.HFDistance on GameManager, so
    /// that coroutine is tied to GameManager rather than to this boss.
    /// </summary>
    IEnumerator startRun()
    {
        yield return new WaitForSeconds(0.2f);
        UIManager._instance.isFireBullet = false;
        if (GameManager._instance.LJman_One!= null)
        {
            GameManager._instance.LJman_One.transform.GetComponent<WingMan>().isArriveMove = true;

        }
        if (GameManager._instance.LJman_Two!= null)
        {
            GameManager._instance.LJman_Two.transform.GetComponent<WingMan>().isArriveMove = true;

        }
        Test._instance.PLayerMoveSpeed = 30f;
        GameManager._instance.playerskill.GetComponent<Animator>().SetBool("Run",true);
        transform.GetComponent<Animator>().SetBool("IsMove", true);
        Camera.main.transform.DOMoveZ(GameManager._instance.PLayerModle.transform.position.z -25f, 0.3f);
        GameManager._instance.StartCoroutine(GameManager._instance.HFDistance());
    }
    /// <summary>
    /// Removes exactly one layer from both counters: with singleLayerHP 300 and 900 HP, CurrentHP
    /// goes to 600 and Bosslayer to 2, so the next Update picks Second_stage. ChangeHP runs first,
    /// so its final-stage test sees the value before this cut.
    /// </summary>
    public void TuZiBossReduceHp()
    {

        ChangeHP(-singleLayerHP);
        totalHP -= singleLayerHP;
        
      
        UpdateUI();
        if (totalHP <= 0)
        {
            if ( GameObject.Find("PLayerNow(Clone)")!=null)
            {
                GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state =CarState. Invincible;
            }
            bossIsDie = true;
            transform.GetComponent<BoxCollider>().enabled = false;
            DeadEffect();
            isAttack = false;

            BossDie.Kill();
            HpManager._instance.BossDieUI();
        }

    }

    /// <summary>
    /// Changes no HP; it refreshes the bar and runs the death block for whatever totalHP already
    /// holds.
    /// </summary>
    public void TuZibeHit()
    {
        UpdateUI();
        if (totalHP <= 0)
        {
            if ( GameObject.Find("PLayerNow(Clone)")!=null)
            {
                GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state =CarState. Invincible;
            }
            bossIsDie = true;
            transform.GetComponent<BoxCollider>().enabled = false;
            DeadEffect();
            isAttack = false;

              BossDie.Kill();
            
            HpManager._instance.BossDieUI();
        }
    }

    IEnumerator CloseJumpAin()
    {
        yield return new WaitForSeconds(0.6f);
        transform.GetComponent<Animator>().SetBool("JumpAttack", false);
    }
    /// <summary>
    /// Waits 0.7 s. With 0 it drops BigFlyHat from height 20 to 1.2 in 0.25 s at 45 units ahead of
    /// the player, then places a random AllNarrowLibs prefab 10 units beyond the hat and lifts the
    /// hat to 50; with 1 it places a random AllDropLibs prefab 50 units ahead. Each placed obstacle
    /// gets an EffectPool with DestroyBulletTime 8; any other num spawns nothing.
    /// </summary>
    IEnumerator JumpAttack(int num)
    {
        yield return new WaitForSeconds(0.7f);
        if (num == 0)
        {
            var item = Instantiate(BigFlyHat);
            // The player's z is read once, at the end of the wait, so the obstacle's position is
            // fixed at that moment.
            item.transform.position = new Vector3 (0,20,GameManager._instance.PLayerModle.transform.position.z+45f);
            // 动画1
            item.transform.DOMoveY(1.2f, 0.25f).OnComplete(() =>
            {
                
                var sss=  Instantiate(AllNarrowLibs[Random.Range(0, AllNarrowLibs.Length)]);
                sss.transform.position = new Vector3 (0, 0, item.transform.position.z + 10f);
                sss.AddComponent<EffectPool>();
                sss.transform.GetComponent<EffectPool>().DestroyBulletTime = 8f;
                item.transform.DOMoveY(50f, 0.2f);

            });
           
        }else if (num == 1)
        {
            var item = Instantiate(AllDropLibs[Random.Range(0, AllDropLibs.Length)]);
            item.transform.position = new Vector3 (0,0,GameManager._instance.PLayerModle.transform.position.z+50f );
            item.AddComponent<EffectPool>();
            item.transform.GetComponent<EffectPool>().DestroyBulletTime = 8f;
        }
    }


}
