/*
 * Runs a boss fight. Start loads a comma-separated table from Resources, picks the row indexed by
 * the defeat count, and derives total health, a per-layer health and a shield count from it. Once
 * StopJump sets isStartExercise, Update runs the fight each frame: it keeps the boss ahead of the
 * player, maps the remaining health layer to an attack stage, patrols sideways, fires through
 * AttackFireMZ on a timer that depends on the stage, and stuns the boss when its shield or hit
 * count runs out, after which RecoverNormal brings it back. Hits lower two counters together:
 * totalHP, which drives the bar and death, and CurrentHP, whose setter recomputes Bosslayer.
 * Reaching zero runs one death sequence, written out in four places, which ends in DeadEffect's
 * timed coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class boss : MonoBehaviour
{
    /// <summary>
    /// Direction sign for the sideways patrol, multiplied into the Translate step in Update; it is
    /// set to -1 or 1 when local x passes either bound.
    /// </summary>
    public int Num = 1;
    /// <summary>
    /// Set in Awake, so with several bosses alive the last one to wake is the one other code
    /// reaches.
    /// </summary>
    public static boss _instance;
    public BossAttackType AttackType;
    public GameObject BossBulletPos_1;
    public GameObject BossBulletPos_2;
    /// <summary>
    /// Seconds since the last shot. It grows only while isAttack holds and is zeroed each time
    /// Update calls AttackFireMZ.
    /// </summary>
    public float times;
    public int ReduceHpNum = 1;
    public bool isAttack;

    [Header("向左移多少")] public float LeftDic;

    [Header("向右移多少")] public float RightDic;

    public float MoveSpeed;
    /// <summary>
    /// Local x recorded at the end of Start; the patrol stays between StartDic - LeftDic and
    /// StartDic + RightDic.
    /// </summary>
    private float StartDic;


    /// <summary>
    /// Start and StopIdleColor write the colours one to seven into slots 0 to 6, so this array
    /// needs at least seven entries.
    /// </summary>
    public Material[] bossMaterialSelf;
    public Color one;
    public Color two;
    public Color three;
    public Color four;
    public Color five;
    public Color six;
    public Color seven;

    public Color[] hpColor = new Color[3]
    {
        Color.red, Color.yellow, Color.green
    };

    public Image hpBg;
    public Image hpCurrent;
    /// <summary>
    /// Both defaults are replaced in Start. singleLayerHP becomes a third of the health from the
    /// table, using integer division, so 100 gives 33.
    /// </summary>
    public int singleLayerHP = 30;
    public int totalHP = 90;
    /// <summary>
    /// Health behind CurrentHP, which sets the layer. It is lowered alongside totalHP but clamped
    /// at zero, while totalHP is not.
    /// </summary>
    private int currentHP;
    public int Bosslayer;
    /// <summary>
    /// Seconds the open shield has been counting toward a refill; reset at the stun and after each
    /// 10-second refill check.
    /// </summary>
    public float ShieldTime;
    public bool isBeHitReduceHP;
    public float DizzinessTime = 10;
    public float LastDizzinessNum;
    /// <summary>
    /// Guards the stun block in Update so it runs once per stun; both return methods clear it when
    /// their move ends.
    /// </summary>
    public bool isDizziness;
    public bool isBossReturn;
    /// <summary>
    /// While true, Update pins the boss's z to the player's z plus a fixed offset every frame, so
    /// the player cannot close the gap.
    /// </summary>
    public bool isKeepDistance = true;
    public GameObject ShieldEndEff;
    /// <summary>
    /// Number of frames in which Update spawns an extra burst for the current stage; it drops by
    /// one per frame until it reaches zero.
    /// </summary>
    public float RebirthBossBullet;
    [Header("boss子弹")] public GameObject BOSS_bullet; 
    [Header("boss最后十滴血发射一排子弹")] public GameObject BOSS_bulletEndFire;
    [Header("boss受击动画materials")] public GameObject BOSS_bulletColor; 

    /// <summary>
    /// Hits the shield can still absorb. It is refilled from the table's ShieldCount, and the
    /// shield bar shows it as a fraction of 3.
    /// </summary>
    public float BossShieldSumNum = 3;

    public bool bossIsDie;

    public bool isOpenShield;
    /// <summary>
    /// Counts every hit from a normal player bullet; at 3, while no shield is open, Update stuns
    /// the boss.
    /// </summary>
    public int DizzinessNum;
    public GameObject RowBossBullet;
    /// <summary>
    /// Counts the opening row volleys: the first four calls to AttackFireMZ fire a row, and later
    /// calls fire the stage's own shot.
    /// </summary>
    public int FirestFireBullet;

    public bool isStartExercise;
 

    public Image hpGradient;  
    /// <summary>
    /// Full health used as the denominator of the bar fill; unlike totalHP it is never lowered.
    /// </summary>
    public float BloodsStage;
    private float reducetime1;
    private float reducetime2;
    private float reducetime3;

    [Header("定义攻击boss击中的特效")] public GameObject Hiteff;
    /// <summary>
    /// Set at the stun. While true, Update waits for the player to come within 30 units and then
    /// calls RecoverNormal once.
    /// </summary>
    private bool isArriveDic;
    /// <summary>
    /// Holds the return move started by GistBosslayerRecoverNormal so the death sequence can kill
    /// it.
    /// </summary>
    public Tween BossDie;
    public Tween BossBack;

    /// <summary>
    /// Set by ChangeHP at low health; it makes layer 1 map to Four_stage instead of Third_stage.
    /// </summary>
    private bool isFourStage;

    public float NowNums = 1;
    public float lastNums = 1;
    private float lastLengths = 1;

    public Transform deadBody;
    public Transform deadHand;
    public ParticleSystem effect;

    public GameObject ZuanShi;   //钻石
    public GameObject ZuanShiPos;
    public GameObject BossDieBoomMoney;

   
    void Awake()
    {
        // Awake runs before any Start, so other objects can use _instance from their own Start.
        _instance = this;
    }

    void Start()
    {
        //读取配置表；
        TextAsset info = Resources.Load("TuZiBossJson/TuZiBossList") as TextAsset;
        // Without the table, Start ends here and none of the health, bar or material setup below
        // runs.
        if (info == null)
        {
            return;
        }

        // Empty pieces, including the one between a CR and an LF, are dropped, so index 0 is the
        // header row and data starts at index 1.
        string[] li = info.text.Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
        InitData.TUZIBossData = new TuZiBossData();
        for (int i = 1; i < li.Length; i++)
        {
            // Columns are read by position: ID, hit count, total health, attack speed, shield
            // count, reduce amount. int.Parse throws on any non-number, which stops Start.
            var tileCSV = li[i].Split(',');
            TuZiBossModle obj = new TuZiBossModle();
            obj.ID = int.Parse(tileCSV[0]);
            obj.BeHitCount = int.Parse(tileCSV[1]);
            obj.SumHP = int.Parse(tileCSV[2]);
            obj.AttackSpeed = int.Parse(tileCSV[3]);
            obj.ShieldCount = int.Parse(tileCSV[4]);
            obj.ReduceNum = int.Parse(tileCSV[5]);

            InitData.TUZIBossData.TuZiBossList.Add(obj);
        }

        // The row is chosen by list index, not by its ID column, so the defeat count must be below
        // the row count. The same index is read again wherever attack speed or shield count is
        // needed.
        BossShieldSumNum = InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].ShieldCount;

        // totalHP and BloodsStage start equal, so the bar fill starts at 1. For example, a derived
        // health of 90 gives layers of 30.
        totalHP = GameManager._instance.NoPlaneBossHp(InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].SumHP);
        BloodsStage = GameManager._instance.NoPlaneBossHp(InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].SumHP);
        singleLayerHP =
            GameManager._instance.NoPlaneBossHp(
                InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].SumHP) / 3;

        
        CarMove._instance.isAddMoneyValue = true;
        
        UIManager._instance.PassLVrecord.gameObject.SetActive(false);
        UIManager._instance.playerProgress.SetActive(false); 

        
        // The bar images come from the HP manager's object: the object itself is the background,
        // child 0 is the current fill, and its child 0 is the gradient.
        hpBg = HpManager._instance.BossHpImage.transform.GetComponent<Image>();
        hpCurrent = HpManager._instance.BossHpImage.transform.GetChild(0).GetComponent<Image>();
        hpGradient = HpManager._instance.BossHpImage.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        HpManager._instance.BossHpImage.gameObject.SetActive(true);
   
        // Assigning through the property sets Bosslayer too: with 90 and layers of 30 it starts at
        // 3, which Update maps to First_stage.
        CurrentHP = totalHP;

        // These are material assets, so every renderer using them changes; StopIdleColor writes
        // the same values after each hit flash.
        bossMaterialSelf[0].color = one;
        bossMaterialSelf[1].color = two;
        bossMaterialSelf[2].color = three;
        bossMaterialSelf[3].color = four;
        bossMaterialSelf[4].color = five;
        bossMaterialSelf[5].color = six;
        bossMaterialSelf[6].color = seven;

        StartDic = transform.localPosition.x;
    }

    /// <summary>
    /// Refreshes the health bar from totalHP; it is called after every collision and by the two
    /// public damage helpers.
    /// </summary>
    public void UpdateUI()
    {
        // At zero or below, this eases both fills toward zero and tells the HP manager the boss is
        // dead, on every call that finds the health gone. The ratio assignment below still runs in
        // the same call.
        if (totalHP <= 0)
        {
            if (hpCurrent != null)
            {
                float value = hpCurrent.fillAmount;
                hpCurrent.fillAmount = Mathf.Lerp(value, 0, Time.deltaTime * 10);
            }

            if (hpGradient != null)
            {
                float total = hpGradient.fillAmount;
                hpGradient.fillAmount = Mathf.Lerp(total, 0, Time.deltaTime * 5);
            }

            HpManager._instance.BossDieUI();
        }
   
        // BloodsStage is a float, so this is float division: totalHP 45 over 90 gives 0.5.
        float fillAmount = totalHP / BloodsStage;

        if (hpCurrent != null)
        {
            hpCurrent.fillAmount = fillAmount;
        }

        if (hpGradient != null)
        {
            hpGradient.fillAmount = fillAmount;
        }
    }

    void Update()
    {
        // The HP text is refreshed every frame, including before the fight starts.
        HpManager._instance.ShowBossHpText(totalHP);
        // GameObject.Find returns only active objects, so once End(Clone) is hidden it is not
        // found again unless something reactivates it.
        if (GameObject.Find("End(Clone)") != null)
        {
            GameObject.Find("End(Clone)").gameObject.SetActive(false);
        }
    
        // Nothing below runs until StopJump sets isStartExercise.
        if (isStartExercise)
        {
            //死了不再攻击；

            if (!bossIsDie)
            {
                // Each frame with a positive count spawns one burst for the current stage and
                // lowers the count, so a count of 3 fires on three consecutive frames. These
                // bursts ignore isAttack and the shot timer.
                if (RebirthBossBullet > 0)
                {
                    switch (AttackType)
                    {
                        //普通状态;
                        case BossAttackType.First_stage:
                            //生成一个boss的子弹;
                            GameObject BOSSBullet1 = Instantiate(BOSS_bullet);
                            BOSSBullet1.transform.position = BossBulletPos_1.transform.position;
                            // Speed along -z is the row's AttackSpeed minus 12; for example,
                            // AttackSpeed 20 gives velocity (0, 0, -8). Stage two subtracts 10 and
                            // stage three subtracts 8.
                            BOSSBullet1.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1) *
                                -(InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].AttackSpeed - 12);
                            break;
                        case BossAttackType.Second_stage:
                            //生成一个boss的子弹;
                            GameObject BOSSBullet2 = Instantiate(BOSS_bullet);
                            BOSSBullet2.transform.position = BossBulletPos_1.transform.position;
                            // Random sideways share. The velocity is (BS2, 0, 1) times the negated
                            // speed, so a positive BS2 drifts toward -x.
                            var BS2 = Random.Range(-0.5f, 0.5f);
                            BOSSBullet2.transform.GetComponent<Rigidbody>().velocity = new Vector3(BS2, 0, 1) *
                                -(InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].AttackSpeed - 10);
                            // Both branches store -BS2; a value of exactly 0 or ±0.5 leaves
                            // bossBulletTrack as the prefab set it.
                            if (-0.5f < BS2 && BS2 < 0)
                            {
                                BOSSBullet2.transform.GetComponent<BossBullet>().bossBulletTrack = -BS2;
                            }

                            if (BS2 > 0 && BS2 < 0.5f)
                            {
                                BOSSBullet2.transform.GetComponent<BossBullet>().bossBulletTrack = -BS2;
                            }

                            break;
                        //生成2个boss的子弹;
                        case BossAttackType.Third_stage:
                            GameObject BOSSBullet3 = Instantiate(BOSS_bullet);
                            BOSSBullet3.transform.position = BossBulletPos_1.transform.position;
                            var BS3 = Random.Range(-0.5f, 0.5f);
                            BOSSBullet3.transform.GetComponent<Rigidbody>().velocity = new Vector3(BS3, 0, 1) *
                                -(InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].AttackSpeed - 8);
                            if (-0.5f < BS3 && BS3 < 0)
                            {
                                BOSSBullet3.transform.GetComponent<BossBullet>().bossBulletTrack = -BS3;
                            }

                            if (BS3 > 0 && BS3 < 0.5f)
                            {
                                BOSSBullet3.transform.GetComponent<BossBullet>().bossBulletTrack = -BS3;
                            }

                            // Stage three's second bullet starts at the second muzzle and uses a
                            // fixed factor of -80 instead of the table speed.
                            GameObject BOSSBullet4 = Instantiate(BOSS_bullet);
                            BOSSBullet4.transform.position = BossBulletPos_2.transform.position;
                            var BS4 = Random.Range(-0.5f, 0.5f);
                            BOSSBullet4.transform.GetComponent<Rigidbody>().velocity =
                                new Vector3(BS4, 0, 1) * (-80);
                            if (-0.5f < BS4 && BS4 < 0)
                            {
                                BOSSBullet4.transform.GetComponent<BossBullet>().bossBulletTrack = -BS4;
                            }

                            if (BS4 > 0 && BS4 < 0.5f)
                            {
                                BOSSBullet4.transform.GetComponent<BossBullet>().bossBulletTrack = -BS4;
                            }

                            break;
                    }

                    RebirthBossBullet--;
                }

                //关卡boss开启防御盾;
                UIManager._instance.BossShield.transform.GetChild(0).GetComponent<Image>().fillAmount = BossShieldSumNum / 3;
                // The shield bar just above shows the count over 3, so 2 shows 0.667. isOpenShield
                // chooses which rule stuns: a used-up shield, or otherwise three hits.
                // AttackFireMZ turns it on only for its shots in stages two to four after the
                // opening rows.
                if (isOpenShield)
                {
                    //晕眩状态boss停止攻击;
                    if (BossShieldSumNum <= 0 && !isDizziness)
                    {
                        // Stun: stops movement and attack, plays the stun animation, hides child 1
                        // except in stage one, shows child 0 and tips the boss over. Clearing
                        // isKeepDistance lets the player close in, and isArriveDic then triggers
                        // the return.
                        AudioCtrl.Instance.PlaySfx(AudioSFXType.BossDizziness);
                        CarMove._instance.BossCoupletText.gameObject.SetActive(false);
                        transform.GetComponent<Animator>().SetBool("IsMove", false);
                        transform.GetComponent<Animator>().SetBool("XuanYun", true);
                        if (AttackType != BossAttackType.First_stage)
                        {
                            transform.GetChild(1).gameObject.SetActive(false);
                        }

                        // Records the layer at the moment of the stun.
                        LastDizzinessNum = Bosslayer;
                        transform.GetChild(0).gameObject.SetActive(true);
                        transform.DORotate(new Vector3(45, 180, 0), 0.5f);
                        isKeepDistance = false;
                        isArriveDic = true;
                        isAttack = false;
                        ShieldTime = 0;
                        isDizziness = true;
                    }
                }
                else
                {
                    // Same stun steps as above, but without the sound and without hiding the
                    // couplet text.
                    if (DizzinessNum >= 3 && !isDizziness)
                    {
                        transform.GetComponent<Animator>().SetBool("IsMove", false);
                        transform.GetComponent<Animator>().SetBool("XuanYun", true);
                        if (AttackType != BossAttackType.First_stage)
                        {
                            transform.GetChild(1).gameObject.SetActive(false);
                        }

                        LastDizzinessNum = Bosslayer;
                        transform.GetChild(0).gameObject.SetActive(true);
                        transform.DORotate(new Vector3(45, 180, 0), 0.5f);
                        isKeepDistance = false;
                        isArriveDic = true;
                        isAttack = false;
                        ShieldTime = 0;
                        isDizziness = true;
                    }
                }

                if (isKeepDistance)
                {
                    if (GameObject.Find("PLayerNow(Clone)") != null)
                    {
                        // The offset comes from GameManager and is re-applied every frame, so the
                        // boss's own z movement is overwritten while this holds.
                        transform.position = new Vector3(transform.position.x, transform.position.y,
                            GameObject.Find("PLayerNow(Clone)").transform.position.z +
                            GameManager._instance.OldTuZicantAttackDistance);  
                    }
                }

                if (isArriveDic)
                {
                    if (GameObject.Find("PLayerNow(Clone)") != null)
                    {
                        // After a stun the boss is no longer pinned, so this gap shrinks as the
                        // player advances. Below 30 the return starts, and clearing isArriveDic
                        // keeps it from starting twice.
                        if (transform.position.z - GameObject.Find("PLayerNow(Clone)").transform.position.z <
                            30)
                        {
                            //恢复正常;Boss  
                            RecoverNormal();
                            isArriveDic = false;
                        }
                    }
                }

                // Layers 3, 2 and 1 pick the stage, and from layer 2 down they show the shield
                // bar. Any other value, such as 0 or a fourth layer when health does not split
                // evenly into three, leaves AttackType unchanged.
                switch (Bosslayer)
                {
                    case 3:
                        AttackType = BossAttackType.First_stage;
                        break;
                    case 2:
                        AttackType = BossAttackType.Second_stage;
                        UIManager._instance.BossShield.gameObject.SetActive(true);
                        break;
                    case 1:
                        // ChangeHP sets Four_stage directly; this branch keeps the next frame from
                        // resetting it to Third_stage.
                        if (!isFourStage)
                        {
                            AttackType = BossAttackType.Third_stage;
                            UIManager._instance.BossShield.gameObject.SetActive(true);
                        }
                        else
                        {
                            AttackType = BossAttackType.Four_stage;
                            isBossReturn = true;
                            UIManager._instance.BossShield.gameObject.SetActive(true);
                        }

                        break;
                }

                // The stun clears isAttack, and the end of a return move sets it again.
                if (isAttack)
                {
                    // Translate moves along the boss's own axes, scaled by Num and frame time; the
                    // two checks reverse Num when local x passes either bound.
                    transform.Translate(Vector3.right * Num * MoveSpeed * Time.deltaTime);
                    if (transform.localPosition.x < StartDic - LeftDic)
                    {
                        Num = -1;
                    }

                    if (transform.localPosition.x > StartDic + RightDic)
                    {
                        Num = 1;
                    }


                    //攻击模式选择;
                    times += Time.deltaTime;
                    // Shot intervals are 2 s in stage one, 1 s in stage two, 0.8 s in stage three
                    // and 5 s in stage four. A stage switch keeps the running timer.
                    switch (AttackType)
                    {
                        //第一阶段没有盾牌 就发射子弹 2s一次;
                        case BossAttackType.First_stage:
                            if (times > 2f)
                            {
                                transform.GetComponent<Animator>().SetBool("BossAttack", true);
                                AttackFireMZ();
                                times = 0;
                                // Clears the attack animation flag 0.5 s later, which is shorter
                                // than every interval here.
                                StartCoroutine(StopAttackAin());
                            }

                            break;
                        case BossAttackType.Second_stage:
                            if (times > 1f)
                            {
                                transform.GetComponent<Animator>().SetBool("BossAttack", true);
                                AttackFireMZ();
                                StartCoroutine(StopAttackAin());
                                times = 0;
                            }

                            break;
                        case BossAttackType.Third_stage:
                            if (times > .8f)
                            {
                                transform.GetComponent<Animator>().SetBool("BossAttack", true);
                                AttackFireMZ();
                                times = 0;
                                StartCoroutine(StopAttackAin());
                            }

                            break;
                        case BossAttackType.Four_stage:
                            if (times > 5f)
                            {
                                transform.GetComponent<Animator>().SetBool("BossAttack", true);
                                AttackFireMZ();
                                times = 0;
                                StartCoroutine(StopAttackAin());
                            }

                            break;
                    }

                    // While the shield is open and the boss attacks, every 10 s a shield below
                    // full (fill under 1) is refilled to the table count; the timer resets either
                    // way.
                    if (isOpenShield)
                    {
                        ShieldTime += Time.deltaTime;
                        if (ShieldTime >= 10f)
                        {
                            if (UIManager._instance.BossShield.transform.GetChild(0).GetComponent<Image>().fillAmount < 1)
                            {
                                UIManager._instance.BossShield.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
                                BossShieldSumNum = InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].ShieldCount;
                            }

                            ShieldTime = 0;
                        }
                    }
                }
            }
            else
            {
                // Runs every frame after death.
                isAttack = false;
                effect.gameObject.SetActive(false);
            }

         
        }
    }

    //boss返回函数;
    public void RecoverNormal()
    {
        // Hides the stun object, turns upright over 0.5 s, then moves to 120 units ahead of the
        // player over 1 s. The movement and stun animation flags switch as the move starts.
        // Attack, distance keeping, a full shield and a zero hit count return only when the move
        // ends. The player is looked up by name when the turn completes.
        transform.GetChild(0).gameObject.SetActive(false);

        //boss归来;
        transform.DORotate(new Vector3(0, 180, 0), .5f).OnComplete(() =>
        {
            transform.DOMove(new Vector3(transform.position.x, transform.position.y
                , GameObject.Find("PLayerNow(Clone)").transform.position.z + 120f), 1).OnComplete(() =>
            {
                //回来生成新的防御盾;
                isKeepDistance = true;
                isAttack = true;
                BossShieldSumNum = InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].ShieldCount; 
                DizzinessNum = 0;
                isDizziness = false;
                if (AttackType != BossAttackType.First_stage)
                {
                    // Shows child 1 again, which the stun hid outside stage one.
                    transform.GetChild(1).gameObject.SetActive(true);
                }
               
            });
            transform.GetComponent<Animator>().SetBool("IsMove", true);
            transform.GetComponent<Animator>().SetBool("XuanYun", false);
        });
    }

    /// <summary>
    /// Same return as RecoverNormal, called from ChangeHP at low health. The move tween is stored
    /// in BossDie so the death sequence can stop it. isBossReturn is cleared at the end, and child
    /// 1 is hidden rather than shown. Each call starts a new turn and replaces BossDie once that
    /// turn completes.
    /// </summary>
    public void GistBosslayerRecoverNormal()
    {
        transform.GetChild(0).gameObject.SetActive(false);

        //boss归来;
        transform.DORotate(new Vector3(0, 180, 0), .5f).OnComplete(() =>
        {
            BossDie = transform.DOMove(new Vector3(transform.position.x, transform.position.y
                , GameObject.Find("PLayerNow(Clone)").transform.position.z +
                  120f), 1).OnComplete(() =>
            {
                //回来生成新的防御盾;
                isKeepDistance = true;
                isAttack = true;
                BossShieldSumNum = InitData.TUZIBossData.TuZiBossList[DataCtrl.Instance.TuZiBossdefeatCount].ShieldCount; 
                DizzinessNum = 0;
                isDizziness = false;
                isBossReturn = false;
                if (AttackType != BossAttackType.First_stage)
                {
                    transform.GetChild(1).gameObject.SetActive(false);
                }
            
            });
            transform.GetComponent<Animator>().SetBool("IsMove", true);
            transform.GetComponent<Animator>().SetBool("XuanYun", false);
        });
    }

    /// <summary>
    /// Setting this always recomputes Bosslayer through ShowHPLayer, so currentHP should change
    /// only through the property.
    /// </summary>
    public int CurrentHP
    {
        get { return currentHP; }
        set
        {
            currentHP = value;
            this.ShowHPLayer();
        }
    }

    /// <summary>
    /// 发射子弹;
    /// </summary>
    public void AttackFireMZ()
    {
        // Called from Update on each shot interval. The first four calls fire a row prefab 10
        // units in front of the boss at x 0, and each child gets velocity (r, 0, 1) times -50: r =
        // 0.3 gives (-15, 0, -50) and a track of -0.3.
        AudioCtrl.Instance.PlaySfx(AudioSFXType.BossAttack);  
        if (FirestFireBullet < 4)
        {
            //一排的魔法球;
            GameObject BOSSRimBullet = Instantiate(RowBossBullet);
            BOSSRimBullet.transform.position = new Vector3(0, 1, transform.position.z - 10);
            for (int i = 0; i < BOSSRimBullet.transform.childCount; i++)
            {
                var r = Random.Range(-0.5f, 0.5f);
                BOSSRimBullet.transform.GetChild(i).GetComponent<Rigidbody>().velocity = new Vector3(r, 0, 1) * -50f;
                if (-0.5f < r && r < 0)
                {
                    BOSSRimBullet.transform.GetChild(i).GetComponent<BossBullet>().bossBulletTrack = -r;
                }

                if (r > 0 && r < 0.5f)
                {
                    BOSSRimBullet.transform.GetChild(i).GetComponent<BossBullet>().bossBulletTrack = -r;
                }
            }

            // Only the row branch counts up, so stage shots start from the fifth call.
            FirestFireBullet++;
        }
        else
        {
            //其他形状
            switch (AttackType)
            {
                //发射魔法球;
                case BossAttackType.First_stage:
                    //生成一个boss的子弹;
                    GameObject BOSSBullet1 = Instantiate(BOSS_bullet);
                    // Stage shots are tagged and moved to layer 22; the rows and the Update bursts
                    // keep the prefab's own tag and layer.
                    BOSSBullet1.tag = "BossBullet";
                    BOSSBullet1.layer = 22;
                    BOSSBullet1.transform.position = BossBulletPos_1.transform.position;
                    BOSSBullet1.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1) * -70f;
                    break;
                case BossAttackType.Second_stage:
                    // Stages two to four open the shield when they fire, so isOpenShield first
                    // becomes true on the fifth shot; this class never sets it back to false.
                    isOpenShield = true;
                    GameObject BOSSBullet2 = Instantiate(BOSS_bullet);
                    BOSSBullet2.tag = "BossBullet";
                    BOSSBullet2.layer = 22;
                    BOSSBullet2.transform.position = BossBulletPos_1.transform.position;
                    var BS2 = Random.Range(-0.5f, 0.5f);
                    BOSSBullet2.transform.GetComponent<Rigidbody>().velocity = new Vector3(BS2, 0, 1) * -70f;
                    if (-0.5f < BS2 && BS2 < 0)
                    {
                        BOSSBullet2.transform.GetComponent<BossBullet>().bossBulletTrack = -BS2;
                    }

                    if (BS2 > 0 && BS2 < 0.5f)
                    {
                        BOSSBullet2.transform.GetComponent<BossBullet>().bossBulletTrack = -BS2;
                    }

                    break;
                case BossAttackType.Third_stage:
                    isOpenShield = true;
                    GameObject BOSSBullet3 = Instantiate(BOSS_bullet);
                    BOSSBullet3.tag = "BossBullet";
                    BOSSBullet3.layer = 22;
                    BOSSBullet3.transform.position = BossBulletPos_1.transform.position;
                    var BS3 = Random.Range(-0.5f, 0.5f);
                    BOSSBullet3.transform.GetComponent<Rigidbody>().velocity = new Vector3(BS3, 0, 1) * -70f;
                    if (-0.5f < BS3 && BS3 < 0)
                    {
                        BOSSBullet3.transform.GetComponent<BossBullet>().bossBulletTrack = -BS3;
                    }

                    if (BS3 > 0 && BS3 < 0.5f)
                    {
                        BOSSBullet3.transform.GetComponent<BossBullet>().bossBulletTrack = -BS3;
                    }

                    break;
                case BossAttackType.Four_stage:
                    isOpenShield = true;
                    // Stage four fires the end-of-fight prefab at x 0 and height 3, straight
                    // toward -z.
                    GameObject BOSSBullet4 = Instantiate(BOSS_bulletEndFire);
                    BOSSBullet4.tag = "bossEndBullet";
                    BOSSBullet4.layer = 22;
                    BOSSBullet4.transform.position = new Vector3(0, 3, BossBulletPos_1.transform.position.z);
                    BOSSBullet4.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1) * -70f;
                    break;
            }
        }
    }

    /// <summary>
    /// Clears the attack animation flag half a second after a shot.
    /// </summary>
    IEnumerator StopAttackAin()
    {
        yield return new WaitForSeconds(.5f);
        transform.GetComponent<Animator>().SetBool("BossAttack", false);
    }

    //碰撞获取;
    void OnCollisionEnter(Collision collision)
    {
        // A final-blow bullet takes 100 from both counters, plays the hit animation and hides the
        // bullet. It does not whiten the materials, but the colour restore still runs.
        if (collision.transform.tag == "AttackBossBullet_End")
        {
            // totalHP drives the bar and death, while ChangeHP moves CurrentHP, which selects the
            // layer.
            totalHP -= 100;
            ChangeHP(-100);

            //加入受击特效动画;
            transform.GetComponent<Animator>().SetBool("BossBeHit", true);
            StartCoroutine(StopidleAin());
            StartCoroutine(StopIdleColor());

            collision.transform.gameObject.SetActive(false);

            // Death sequence, repeated in the normal-hit branch and in the two public helpers, so
            // a change here must be copied to all four. It makes the player's CarMove Invincible,
            // marks death, disables the collider so no further hits arrive, starts the death
            // effects, kills the return tween and every tween on this transform, and tells the HP
            // manager.
            if (totalHP <= 0)
            {
                //boss死了
                if (GameObject.Find("PLayerNow(Clone)") != null)
                {
                    //不能移动;
                    GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state =
                        CarState.Invincible;
                }

                bossIsDie = true;
                transform.GetComponent<BoxCollider>().enabled = false;
                DeadEffect();
                isAttack = false;
                BossDie.Kill();
                transform.DOKill();
                HpManager._instance.BossDieUI();
            }
        }

        // Normal hits, matched either by tag or by object name.
        if (collision.transform.tag == "AttackBossBullet" || collision.transform.name == "BOSS_Bullet_Rpw")
        {
            if (isOpenShield)
            {
                // Each hit while the shield is open uses one charge. At zero or below, child 1 is
                // hidden outside stage one and a break effect spawns at child 2; because the count
                // keeps dropping, this repeats on each further hit.
                BossShieldSumNum--;
                if (BossShieldSumNum <= 0)
                {
                    if (AttackType != BossAttackType.First_stage)
                    {
                        transform.GetChild(1).gameObject.SetActive(false);
                    }
                    GameObject EndEff = Instantiate(ShieldEndEff);
                    EndEff.transform.position = transform.GetChild(2).transform.position;
                }
            }

            // Counts toward the three-hit stun whether or not the shield took the hit.
            DizzinessNum++;
            // Damage is fetched from GameManager separately for each counter and for the call that
            // follows.
            totalHP -= GameManager._instance.UseSkillReduceBossHp();
            ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
            GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), this.gameObject.transform);

            //加入受击特效动画;
            transform.GetComponent<Animator>().SetBool("BossBeHit", true);
            // The renderer's materials property returns this renderer's own material instances.
            // All of them turn white here, and StopIdleColor restores them 0.1 s later by name.
            for (int i = 0; i < BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color =
                    new Color(1, 1, 1);
            }

            StartCoroutine(StopidleAin());
            StartCoroutine(StopIdleColor());

            // The bullet is deactivated rather than destroyed.
            collision.transform.gameObject.SetActive(false);

            

            if (totalHP <= 0)
            {
                //boss死了
                if (GameObject.Find("PLayerNow(Clone)") != null)
                {
                    //不能移动;
                    GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state = CarState.Invincible;
                }

                bossIsDie = true;
                transform.GetComponent<BoxCollider>().enabled = false;
                DeadEffect();
                isAttack = false;
                BossDie.Kill();
                transform.DOKill();
                HpManager._instance.BossDieUI();
            }
        }

        // Runs after every collision, including ones that are not hits, and sets the bar to the
        // health left.
        UpdateUI();
    }

    //碰撞造成;
    public IEnumerator StopidleAin()
    {
        // Ends the hit animation 0.1 s after each hit; overlapping hits each start their own copy.
        yield return new WaitForSeconds(.1f);
        transform.GetComponent<Animator>().SetBool("BossBeHit", false);
    }

    /// <summary>
    /// Restores the hit-flash colours by matching each material instance's name to one of the seven
    /// inspector colours; a material with any other name stays white. It then writes the same
    /// colours to the bossMaterialSelf assets.
    /// </summary>
    public IEnumerator StopIdleColor()
    {
        yield return new WaitForSeconds(.1f);
        for (int i = 0; i < BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
        {
            // Unity appends " (Instance)" to a material copied through the renderer's materials
            // property, so the names carry that suffix.
            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name ==
                "TuZi_Mat03 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color = one;
            }

            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name ==
                "TuZi_Mat01 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color = two;
            }

            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name ==
                "TuZi_Mat04 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color = three;
            }

            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name ==
                "TuZi_Mat06 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color = four;
            }

            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name ==
                "TuZi_Mat07 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color = five;
            }

            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name ==
                "TuZi_Mat09 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color = six;
            }

            if (BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].name ==
                "TuZi_Mat05 (Instance)")
            {
                BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color = seven;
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
    /// 改变hp;
    /// </summary>
    /// <param name="num"></param>
    public void ChangeHP(int num)
    {
        // The low-health check reads CurrentHP before the change is applied. With 15 left, a hit
        // of 10 brings it to 5 without switching; the next call then switches to Four_stage and
        // starts GistBosslayerRecoverNormal. Every later call at 10 or below starts it again.
        if (CurrentHP <= 10)
        {
            AttackType = BossAttackType.Four_stage;
            isFourStage = true;
            GistBosslayerRecoverNormal();
            isBossReturn = true;
        }

        // num is negative for damage; the setter recomputes the layer.
        this.CurrentHP += num;

        // Clamping at zero runs the setter and the layer calculation a second time.
        if (this.CurrentHP <= 0)
        {
            this.CurrentHP = 0;
        }
    }

    /// <summary>
    /// The layer is CurrentHP divided by singleLayerHP, rounded up: with layers of 30, 90 and 61
    /// give 3, 60 gives 2, 1 gives 1 and 0 gives 0. singleLayerHP must not be zero, which needs the
    /// health from Start to be at least 3.
    /// </summary>
    private void ShowHPLayer()
    {
        Bosslayer = CurrentHP / singleLayerHP;
        if (CurrentHP % singleLayerHP != 0)
        {
            Bosslayer++;
        }
    }

    /// <summary>
    /// boss死亡得到;
    /// </summary>
    [Button]
    public void DeadEffect()
    {
        // The Button attribute lists this method as an inspector button, so it can also be run by
        // hand. It hides the stun object, calls Show on both dead parts now and again 0.2 s later,
        // and after 1.5 s starts the reward step.
        transform.GetChild(0).gameObject.SetActive(false);
        deadBody.GetComponent<DeadEffect>().Show();
        deadHand.GetComponent<DeadEffect>().Show();
        StartCoroutine(show());
        StartCoroutine(delayHideEffect());
    }

    private IEnumerator show()
    {   
        yield return new WaitForSeconds(0.2f);
        deadBody.GetComponent<DeadEffect>().Show();
        deadHand.GetComponent<DeadEffect>().Show();
    }

    private IEnumerator delayHideEffect()
    {
        yield return new WaitForSeconds(1.5f);
        
        // Replaces the inspector reference with the object found by name; EndLast hides whatever
        // was found here 8 s later.
        ZuanShiPos = GameObject.Find("BossZuanShi"); 
        effect.gameObject.SetActive(false);
        GameManager._instance.ShowBossEnd_PigOrDiamed();
        StartCoroutine(EndLast());
        
    }

    IEnumerator EndLast()
    {
        // Eight seconds after the reward step, CarMove is told the boss died and the object found
        // above is hidden.
        yield return new WaitForSeconds(8f);
        CarMove._instance.BossDie();
        ZuanShiPos.SetActive(false);
    }
 
    /// <summary>
    /// When run as a coroutine, waits 1 s and then calls StopJump.
    /// </summary>
    public  IEnumerator StartAttack()
    {
        yield return new WaitForSeconds(1f);
        StopJump();
    }

    /// <summary>
    /// Turns off the jump animation and moves the camera to 25 units behind the player over 1 s.
    /// When that ends, it enables attacks, sets isStartExercise so Update starts running the fight,
    /// starts startRun, and moves the camera over 0.3 s to the offset from the player's position at
    /// that moment.
    /// </summary>
    public void StopJump()
    {
       transform.GetComponent<Animator>().SetBool("IsJump", false);

       Camera.main.transform.DOMoveZ(GameManager._instance.PLayerModle.transform.position.z -25, 1).OnComplete(()=>
       {
           UIManager._instance.isFireBullet = false;
           // GetComponent<boss> finds this script's type on this object, so with one boss script
           // attached it is this component's own isAttack.
           transform.GetComponent<boss>().isAttack = true;
           CarMove._instance.isBossBridAnimator = false;
           CarMove._instance.isEndBoss = true;
           StartCoroutine(startRun());
           isStartExercise = true;
           CarMove._instance.BossPipelinesItem.gameObject.SetActive(false);
           Car._instance.isflashBeforeOne = false;
           Camera.main.transform.DOMoveZ(GameManager._instance.PLayerModle.transform.position.z - 25, .3f);
       });
    }

    /// <summary>
    /// Runs 0.2 s after the camera move. It sets both wingmen moving when present, sets the player
    /// speed to 30, starts the run animations of player and boss, and starts HFDistance on
    /// GameManager, so that coroutine runs on GameManager rather than on this boss.
    /// </summary>
    IEnumerator startRun()
    {
        yield return new WaitForSeconds(.2f);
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
        transform.GetComponent<Animator>().SetBool("IsMove", true);
        GameManager._instance.StartCoroutine(GameManager._instance.HFDistance());
    }
    /// <summary>
    /// Removes one full layer from both counters: 90 drops to 60 with layers of 30, so Bosslayer
    /// goes from 3 to 2. It then refreshes the bar and runs the death sequence if totalHP is used
    /// up. ChangeHP runs first, so its low-health check sees the value before this reduction.
    /// </summary>
    public void TuZiBossReduceHp()
    {   
        ChangeHP(-singleLayerHP);  
        totalHP -= singleLayerHP;
        UpdateUI();
        if (totalHP <= 0)
        {
            //boss死了
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                //不能移动;
                GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state =
                    CarState.Invincible;
            }

            bossIsDie = true;
            transform.GetComponent<BoxCollider>().enabled = false;
            DeadEffect();
            isAttack = false;
            BossDie.Kill();
            transform.DOKill();
            HpManager._instance.BossDieUI();
        }
    }
    /// <summary>
    /// Applies no damage: it refreshes the bar and runs the death sequence based only on what
    /// totalHP already holds.
    /// </summary>
    public void TuZibeHit()
    {
        UpdateUI();
        if (totalHP <= 0)
        {
            //boss死了
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                //不能移动;
                GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state =
                    CarState.Invincible;
            }

            bossIsDie = true;
            transform.GetComponent<BoxCollider>().enabled = false;
            DeadEffect();
            isAttack = false;
            BossDie.Kill();
            transform.DOKill();
            HpManager._instance.BossDieUI();
        }
    }
}
