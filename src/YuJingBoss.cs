/*
 * Runs a boss fight. Start reads a CSV table from Resources, takes the row indexed by the defeat
 * count as total HP and wires the shared boss HP bar, while a coroutine keeps choosing random
 * destinations the boss drifts toward. Update pins the player's car, holds the boss 100 units
 * ahead of the player, aims the bullet spawn points at it, and alternates a super phase, which
 * every 3 seconds fires a random library prefab or switches over, with a normal phase of 20
 * bullets 0.15 seconds apart. HP falls through bullet hits or one-third drops, and death spawns a
 * reward item and calls CarMove.BossDie nine seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
public class YuJingBoss : MonoBehaviour
{   
    public int Num = 0;
    public float MoveSpeed = 0;
    private float StartDic = 0;
    public float LeftDic;
    public float RightDic;
    public GameObject BossBullet;
    public float firetime;
    public GameObject FirePos;
    /// <summary>
    /// Bounds for random destinations: x from -12 to 12, y from -29 to 23; speed 5 sets both travel
    /// speed and wait time.
    /// </summary>
    private float LeftPos = -12f;
    private float RightPos = 12f;
    private float DownPos = -29f;
    private float UpPos = 23f;
    private Vector3 RandomPos;
    private float TimeLength;
    private float speed = 5;
    public int totalHP = 9000;
    public Image hpBg;
    public Image hpCurrent;
    public Image hpGradient;
    public float BloodsStage;
    public int singleLayerHP;
    public bool isDie=false;

    private bool IsNormal = false;
    public int NormalNum;
    public int bulletRotate;
	[Header("自身普通材质")]
	public Material Normail;
	[Header("被击打材质")]
	public Material BeHitMaterial;
	[Header("替换的人物")]
    public GameObject BeHitMan;
    public GameObject FuDaiitem;
    public Coroutine Cor;
	void Start()
	{
        //读取Json数据
        //加载
        TextAsset kk = Resources.Load("YuJingBossJson/mogekobossJson") as TextAsset;
        if (!kk)
        {
            // If the table is missing none of the setup below runs: HP keeps its inspector value
            // and no destination is ever chosen, leaving RandomPos at (0,0,0).
            return;
        }
        // Splitting on both CR and LF with empty entries removed yields one string per non-blank
        // line for CRLF and LF files alike.
        string[] s = kk.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        //表头，写的时候为了显示，全部都是string，在赋值给类变量时强转
        //先创建，后面用到的都不用创建，避免空指针
        InitData.YuJingBossData = new YuJingBossData();
        //创建临时存储变量
        for (int i = 1; i < s.Length; i++)
        {
            // a is filled field by field without new, which C# allows only for a struct, so each
            // Add stores a copy.
            YuJingBossModle a;
            string[] tem = s[i].Split(',');

            // Row 0 is the header, so parsing starts at 1; each row needs four comma-separated
            // integers, and int.Parse throws on anything else.
            a.ID = int.Parse(tem[0]);//id。
            a.BeHitCount = int.Parse(tem[1]); //造成伤害
            a.SumHP = int.Parse(tem[2]); //总血量
            a.ReduceNum = int.Parse(tem[3]); //减少数量
            InitData.YuJingBossData.YuJingBossList.Add(a);
        }

        // YuJingdefeatCount indexes data rows directly, e.g. 0 picks the first row after the
        // header; a count at or past the row count throws.
        totalHP=GameManager._instance.NoPlaneBossHp(InitData.YuJingBossData.YuJingBossList[DataCtrl.Instance.YuJingdefeatCount].SumHP);
        // Integer division: 9000 gives 3000 per layer, while 10000 gives 3333, leaving 1 HP after
        // three drops.
        singleLayerHP = totalHP / 3;
        BloodsStage = totalHP;
        CarMove._instance.isAddMoneyValue = true;
        UIManager._instance.PassLVrecord.gameObject.SetActive(false);
        UIManager._instance.playerProgress.SetActive(false);
        hpBg = HpManager._instance.BossHpImage.transform.GetComponent<Image>();
        // The bar layout is fixed: the current fill is the first child of BossHpImage and the
        // gradient fill is that child's first child.
        hpCurrent = HpManager._instance.BossHpImage.transform.GetChild(0).GetComponent<Image>();
        hpGradient = HpManager._instance.BossHpImage.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        HpManager._instance.BossHpImage.gameObject.SetActive(true);
		StartDic =transform.localPosition.x;
        StartCoroutine(RandomCoordinate());
	}
    //更新页面
    public void UpdateUI()
    {
        Test._instance.PLayerMoveSpeed = 0;
        Test._instance.BulletSpeed = 300;
        Test._instance.BulletDestroyTime = 0.6f;
        //当前totalHP
        float totalHpC;
        // At zero or below, the bars are eased toward empty and BossDieUI is called from here as
        // well.
        if (totalHP <= 0)
        {
            if (hpCurrent != null)
            {
                float hpCurrentFillAmountOld = hpCurrent.fillAmount;
                hpCurrent.fillAmount = Mathf.Lerp(hpCurrentFillAmountOld, 0, Time.deltaTime * 10);
            }


            if (hpGradient != null)
            {
                float hpCGradientAmountOld = hpGradient.fillAmount;
                hpGradient.fillAmount = Mathf.Lerp(hpCGradientAmountOld,0, Time.deltaTime * 5);
            }


            HpManager._instance.BossDieUI();
        }
        
        // E.g. 4500 of 9000 gives 0.5; a negative ratio after overkill is clamped by
        // Image.fillAmount to 0, which overrides the easing above.
        totalHpC= totalHP/ BloodsStage;
        if (hpCurrent != null)
        {
            hpCurrent.fillAmount = totalHpC;
        }


        if (hpGradient != null)
        {
            hpGradient.fillAmount = totalHpC;
        }
    }
    IEnumerator RandomCoordinate()
    {
        RandomPos=new Vector3(Random.Range(LeftPos, RightPos), Random.Range(DownPos, UpPos), this.transform.position.z);
        //UnityEngine.Vector3.Distance 获取两个向量的距离
        TimeLength=UnityEngine.Vector3.Distance(this.transform.transform.GetComponent<Transform>().localPosition, RandomPos) / speed;
        yield return new WaitForSeconds(TimeLength);
        //递归调用
        StartCoroutine(RandomCoordinate());
    }
	void Update()
	{
		// Every frame, alive or dead, the car is held at local z 10 with all Rigidbody axes
		// frozen.
		GameManager._instance.CarMoveObj.transform.localPosition=new Vector3(GameManager._instance.CarMoveObj.transform.localPosition.x, GameManager._instance.CarMoveObj.transform.localPosition.y, 10f);
		GameManager._instance.CarMoveObj.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        // Keeps the boss 100 units ahead of the player on world z.
        transform.position = new Vector3(transform.position.x, transform.position.y, GameManager._instance.PLayerModle.transform.position.z + 100);
		HpManager._instance.ShowBossHpText(totalHP);
        
        if (!isDie)
        {
            // While alive, PLayerMoveSpeed is 0 and every bullet spawn point aims at BossTarget;
            // after death PLayerMoveSpeed goes back to 30.
            Test._instance.PLayerMoveSpeed = 0;
            Test._instance.BulletSpeed = 300;
            Test._instance.BulletDestroyTime = 0.6f;
            CarMove._instance.BulletPos.transform.LookAt(GameManager._instance.BossTarget.transform);
            CarMove._instance.BulletPos_1.transform.LookAt(GameManager._instance.BossTarget.transform);
            CarMove._instance.BulletPos_2.transform.LookAt(GameManager._instance.BossTarget.transform);
            CarMove._instance.BulletPos_3.transform.LookAt(GameManager._instance.BossTarget.transform);
            CarMove._instance.BulletPos_4.transform.LookAt(GameManager._instance.BossTarget.transform);
            CarMove._instance.BulletPos_5.transform.LookAt(GameManager._instance.BossTarget.transform);
        }
        else
        {
            //死亡子弹还原速度
            Test._instance.PLayerMoveSpeed = 30;
            Test._instance.BulletSpeed = 300;
            Test._instance.BulletDestroyTime = 0.6f;
           
          
            CarMove._instance.BulletPos.transform.localRotation = new Quaternion(0, 0, 0, 0);
            CarMove._instance.BulletPos_1.transform.localRotation = new Quaternion(0, 0, 0, 0);
            CarMove._instance.BulletPos_2.transform.localRotation = new Quaternion(0, 0, 0, 0);
            CarMove._instance.BulletPos_3.transform.localRotation = new Quaternion(0, 0, 0, 0);
            CarMove._instance.BulletPos_4.transform.localRotation = new Quaternion(0, 0, 0, 0);
            CarMove._instance.BulletPos_5.transform.localRotation = new Quaternion(0, 0, 0, 0);
          
           
        }
        if (!isDie)
        {
        
            transform.GetComponent<Transform>().localPosition=Vector3.MoveTowards(transform.GetComponent<Transform>().localPosition, RandomPos, speed * Time.deltaTime);

            //子弹发射

            firetime += Time.deltaTime;
            if (!IsNormal)
            {
                // Super phase: every 3 seconds the SuperAttack flag is pulsed and a coin flip
                // either switches to the normal phase or fires one prefab.
                if (firetime > 3)
                {
                    transform.GetChild(0).transform.GetComponent<Animator>().SetBool("SuperAttack", true);
                    StartCoroutine(ShowSuperAttackAni());
                    int num = Random.Range(0, 2);
                    if (num == 0)
                    {
                        IsNormal = true;
                    }
                    else if (num == 1)
                    {

                        // Random.Range with ints excludes the maximum, so prefab names 0 to 39 are
                        // loaded; the prefab must carry a PrefabLib component.
                        GameObject bullect = Instantiate(Resources.Load("CreatPrefab/Library/NewLibrary/" + UnityEngine.Random.Range(0, 40)) as GameObject);
                        bullect.AddComponent<EffectPool>();
                        bullect.transform.GetComponent<EffectPool>().DestroyBulletTime = 5f;
                        bullect.transform.GetComponent<PrefabLib>().NowManPos = GameManager._instance.BossAttackTarghet.transform.position;
                        bullect.transform.position = FirePos.transform.position;

                    }
                    firetime = 0;
                    
                }
            }
            else
            {
                // The NormalAttack flag is set and a 0.05 second clearing coroutine started on
                // every frame of this phase, not only on shots.
                transform.GetChild(0).transform.GetComponent<Animator>().SetBool("NormalAttack", true);
                StartCoroutine(ShowNormalAttackAni());
                if (firetime > 0.15f)
                {
                    firetime = 0;
                    NormalNum++;
                    GameObject b = GameObject.Instantiate(BossBullet);
                    // Only bulletRotate values 0 and 1 are written to the bullet; 0 spins it about
                    // left, 1 about up.
                    if (bulletRotate == 0)
                    {
                        b.transform.GetComponent<YuJingBullet>().num = 0;
                    }
                    else if (bulletRotate == 1)
                    {
                        b.transform.GetComponent<YuJingBullet>().num = 1;
                    }
                    b.transform.position = FirePos.transform.position;
                    // After 20 shots, about 3 seconds at 0.15 s each, a new spin direction is
                    // drawn and the super phase resumes.
                    if (NormalNum == 20)
                    {
                        bulletRotate = UnityEngine.Random.Range(0, 2);
                        NormalNum = 0;
                        IsNormal = false;
                        
                    }
                }
            }

        }




    }

    IEnumerator HFmaterial()
    {
        yield return new WaitForSeconds(0.03f);
        BeHitMan.transform.GetComponent<Renderer>().material = Normail;
    }
    //没有人物的boss
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bullet")
        {
            if (!isDie)
            {
                BeHitMan.transform.GetComponent<Renderer>().material = BeHitMaterial;
                // StopCoroutine by name stops the HFmaterial runs started by name here, so rapid
                // hits keep the hit material until 0.03 s after the last one.
                if (Cor != null)
                {
                    StopCoroutine("HFmaterial");
                }
                Cor = StartCoroutine("HFmaterial");

                GameManager._instance.BiaoXue((int)Test._instance.BulletAttack, this.gameObject.transform);
                other.gameObject.SetActive(false);
                // Damage is truncated to int, e.g. a BulletAttack of 12.7 removes 12 HP.
                this.transform.GetComponent<YuJingBoss>().totalHP -= (int)Test._instance.BulletAttack;

                this.transform.GetComponent<YuJingBoss>().UpdateUI();
            }
            //死亡效果，仿照有人物
            if (!isDie && this.transform.GetComponent<YuJingBoss>().totalHP < 0)
            {
                // Reached only when HP is below 0, not at exactly 0; isDie also stops the hit
                // handling above for later bullets.
                isDie = true;
                this.transform.GetChild(0).transform.GetComponent<Animator>().SetBool("Die", true);
                // ShowItem also starts the 9 second countdown to CarMove.BossDie, while the tween
                // lifts the boss to y 50 over 2 seconds.
                ShowItem(); transform.DOMoveY(50, 2);
            }
        }
    }
    public void ShowItem()
    {
        GameObject Item = GameObject.Instantiate(FuDaiitem);
        Item.transform.position = new Vector3(0, 0, GameManager._instance.PLayerModle.transform.position.z + 130);

        Item.transform.position = new Vector3(0, 0, GameManager._instance.PLayerModle.transform.position.z + 130);
        StartCoroutine(EndLast());

    }
    //boss下落表血方法
    public void YuJingBossReduceHp()
    {
        // Each call removes a fixed third of the starting total, so when the total divides by 3
        // and no bullets have hit, the boss dies on the third call.
        totalHP -= singleLayerHP;
        UpdateUI();
        if (totalHP <= 0)
        {
            if (GameObject.Find("PLayerNow(Clone)"))
            {
                GameObject.Find("PLayerNow(Clone)").transform.GetChild(0).GetComponent<CarMove>().state = CarState.Invincible;
            }
            isDie = true;
            transform.GetComponent<BoxCollider>().enabled = false;
            HpManager._instance.BossDieUI();
            ShowItem();
            transform.DOMoveY(50, 2);
        }
    }
    IEnumerator EndLast()
    {
        yield return new WaitForSeconds(9f);
        CarMove._instance.BossDie();
    }
    /// <summary>
    /// The 0.05 second delay turns the Animator bool into a short pulse that is cleared soon after
    /// it is set.
    /// </summary>
    IEnumerator ShowSuperAttackAni()
    {

        yield return new WaitForSeconds(0.05f);
        transform.GetChild(0).transform.GetComponent<Animator>().SetBool("SuperAttack", false);
    }
    IEnumerator ShowNormalAttackAni()
    {

        yield return new WaitForSeconds(0.05f);
        transform.GetChild(0).transform.GetComponent<Animator>().SetBool("NormalAttack", false);
    }
}
