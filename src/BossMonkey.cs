/*
 * Runs a boss fight loop. Inspector probabilities are turned into a weighted pool of behaviour
 * codes, and the boss tweens to a random point inside a box around its local origin. It then runs
 * the chosen wait, attack or eat action and blocks further choices until a callback clears the
 * lock and calls RandomRange again. Its parent is pinned a fixed distance ahead of the player on
 * z, so these local moves happen relative to the player. Bullet hits lower CurrentBlood, or drain
 * the eat-banana charge while that is showing, and UpdateUI eases the HP bars toward the new
 * ratio. At zero HP it stops moving and triggers Retreat, and FailedRun plays a flee sequence that
 * later deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine.UI;

public class BossMonkey : MonoBehaviour
{
    public GameObject BulletPrefab;
    public GameObject BucketPrefab;
    public GameObject BananaLibPrefab;
    public Transform ShootRightPos;
    public Transform ShootLeftPos;
    public Transform BucketShootPos;
    public Transform Player;
    public Transform SkillProgressPos;

    public Animator animator;


    private bool isDie = false;
    private bool isSkilling = false;
    /// <summary>
    /// Distance kept between the player and the parent on z; Start replaces it with GameManager's
    /// value, so 120 only applies before that.
    /// </summary>
    private float cantAttackDistance = 120f;
    public float CurrentBlood;
    public float BloodsStage;

    private int ShootBucketNum = 5;
    /// <summary>
    /// Holds the five buckets from the last BucketCreate in formation order until BucketShoot
    /// dequeues them.
    /// </summary>
    private Queue<Transform> bucketQue = new Queue<Transform>();
    /// <summary>
    /// Weighted pool of behaviour codes (0 wait, 1 banana shot, 2 bucket run, 3 drop, 4 eat) with
    /// one entry per hundredth of probability, filled by InitBehaviourPro.
    /// </summary>
    private List<int> BehaviourList = new List<int>();
    /// <summary>
    /// Damage per bullet hit, cached from GameManager in InitData.
    /// </summary>
    private float hurt = 10f;
    /// <summary>
    /// Full eat-banana charge; bullets must drain this much during the charge to stop the eat.
    /// </summary>
    float EatBananaProgressAmount = 400;
    /// <summary>
    /// Seconds the eat charge lasts before the boss eats and heals.
    /// </summary>
    public int WaitEatbananaTime = 4;
    /// <summary>
    /// Update refreshes the UI only on frames divisible by this, e.g. frames 6, 12 and 18.
    /// </summary>
    private int UpdateFrameInterval = 6;
    /// <summary>
    /// When true, Move pins the parent's z to the player's z plus cantAttackDistance on every
    /// frame.
    /// </summary>
    public bool isKeepDistance = true;
    /// <summary>
    /// Duration in seconds of each DoMove tween.
    /// </summary>
    float behaviourMoveTime = 1f;

    private GameObject SpownText;
    public Image hpBg;
    public Image hpCurrent;
    public Image hpGradient;
    public Image BossSkillProgress;
    public ParticleSystem ShootTipPEL;
    public ParticleSystem ShootTipPER;
    [Header("定义攻击boss击中的特效")]
    public GameObject Hiteff;


    private void Awake()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Spawns a banana bullet at ShootRightPos and fires it with ShootDir.Right, the current shoot
    /// length and the boss's local x; ShootBananaRight does the same with ShootLeftPos and
    /// ShootDir.Left.
    /// </summary>
    [Button]
    public void ShootBananaLeft()
    {
        GameObject _Bullet = Instantiate(BulletPrefab);
        _Bullet.transform.position = ShootRightPos.position;
        _Bullet.GetComponent<BossMonkeyBullet>().Shoot(BossMonkeyBullet.ShootDir.Right, GetShootLen(), transform.localPosition.x);
    }

    public void ShootBananaRight()
    {
        GameObject _Bullet = Instantiate(BulletPrefab);
        _Bullet.transform.position = ShootLeftPos.position;
        _Bullet.GetComponent<BossMonkeyBullet>().Shoot(BossMonkeyBullet.ShootDir.Left, GetShootLen(), transform.localPosition.x);
    }

    /// <summary>
    /// Side chosen by GetNextBehaviour for behaviour 1: 0 plays the left tip effect and the HitR
    /// trigger, 1 plays the right tip effect and Hit.
    /// </summary>
    int shootDir;
    /// <summary>
    /// Plays the warning particle again, because GetNextBehaviour already played it once when it
    /// chose the side, then fires the animation trigger 0.2 s later; the lock stays set until
    /// BananaShootCallBack runs.
    /// </summary>
    public void BananaShoot()
    {
        if (shootDir == 0)
        {
            ShootTipPEL.Play();
            StartCoroutine(waitForTime(0.2f, () => { animator.SetTrigger("HitR"); }));
        }
        if (shootDir == 1)
        {
            ShootTipPER.Play();
            StartCoroutine(waitForTime(0.2f, () => { animator.SetTrigger("Hit"); }));
        }
    }

    int currentShootBucketCount = 0;
    /// <summary>
    /// Behaviour 2: triggers the bucket animation and slides forward to local z 35 over 0.5 s;
    /// BucketShootCallBack later slides the boss back.
    /// </summary>
    public void ShootBucket()
    {
        animator.SetTrigger("Hit Intro");
        transform.DOLocalMoveZ(35, 0.5f);
        currentShootBucketCount++;
    }

    public void DropAttack()
    {
        animator.SetTrigger("DropLib");
    }

    public void EatResumeHP()
    {
        animator.SetTrigger("Eat");
    }

    /// <summary>
    /// Runs once: UpdateUI calls this on every refresh while HP is at or below zero, and the isDie
    /// guard stops the repeats. Killing MoveTween stops its OnComplete from starting a new
    /// behaviour.
    /// </summary>
    public void Failed()
    {
        if (!isDie)
        {
            isDie = true;
            MoveTween?.Kill();
            animator.SetTrigger("Retreat");
        }
    }
    bool stopFailedRotate = false;
    /// <summary>
    /// Flee sequence: sets isDie so no new behaviour starts, begins the alternating sway, and rises
    /// to a random world y between 35 and 65 over 3 s. When the rise ends it stops the sway chain,
    /// kills the sway tweens and starts the timed shutdown.
    /// </summary>
    [Button]
    public void FailedRun()
    {
        isDie = true;
        FaileRunRotateRight();


        transform.DOMoveY(UnityEngine.Random.Range(35f, 65f), 3).OnComplete(
             () =>
             {
                 // Set first, so any sway step that still completes returns at once instead of
                 // chaining another.
                 stopFailedRotate = true;

                 moveRightTw.Kill();
                 moveLeftTw.Kill();
                 rotateRight.Kill();
                 rotateLeft.Kill();


                 StartCoroutine(delayHideEffect());
             }
         );
    }
    Tweener rotateLeft;
    Tweener moveRightTw;

    Tween rotateRight;
    Tween moveLeftTw;
    /// <summary>
    /// Sway half-step: rotates to z -30 over 0.5 s and tweens local x to 4. Its OnComplete calls
    /// FaileRunRotateRight, which does the mirror step (z 30, x -4) and calls back here, so the
    /// pair loops until stopFailedRotate is set.
    /// </summary>
    void FaileRunRotateLeft()
    {
        if (stopFailedRotate)
        {
            return;
        }

        rotateLeft = transform.DOLocalRotate(new Vector3(0, 180, -30), 0.5f).OnComplete(
           () =>
           {
               FaileRunRotateRight();
           }
           );


        moveRightTw = transform.DOLocalMoveX(4, 0.5f);
    }

    void FaileRunRotateRight()
    {
        if (stopFailedRotate)
        {
            return;
        }
        rotateRight = transform.DOLocalRotate(new Vector3(0, 180, 30), 0.5f).OnComplete(
           () =>
           {
               FaileRunRotateLeft();
           }
           );

        moveRightTw = transform.DOLocalMoveX(-4, 0.5f);

    }

    /// <summary>
    /// Starts the behaviour loop; Start calls this 2 s after setup.
    /// </summary>
    [Button]
    public void TestClick()
    {
        RandomRange();
    }
    /// <summary>
    /// Spawns five buckets in an arrowhead around world x 0, spaced by the height of the first
    /// child's mesh bounds. Each sits a random distance behind BucketShootPos on z: the centre 2 to
    /// 6 sizes back, the inner pair 1 to 3 and the outer pair 0 to 1. With a size of 2 the centre
    /// lands 4 to 12 units back. They are queued centre, right, right, left, left.
    /// </summary>
    [Button]
    public void BucketCreate()
    {
        GameObject BucketCenter = Instantiate(BucketPrefab);
        float _size = BucketCenter.transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size.y;
        BucketCenter.transform.position = new Vector3(0, 0, BucketShootPos.position.z - UnityEngine.Random.Range(_size * 2, _size * 6));

        GameObject _BucketRight1 = Instantiate(BucketPrefab);
        _BucketRight1.transform.position = new Vector3(_size, 0, BucketShootPos.position.z - UnityEngine.Random.Range(_size, _size * 3));

        GameObject _BucketRight2 = Instantiate(BucketPrefab);
        _BucketRight2.transform.position = new Vector3(_size * 2, 0, BucketShootPos.position.z - UnityEngine.Random.Range(0, _size));

        GameObject _BucketLeft1 = Instantiate(BucketPrefab);
        _BucketLeft1.transform.position = new Vector3(-_size, 0, BucketShootPos.position.z - UnityEngine.Random.Range(_size, _size * 3));

        GameObject _BucketLeft2 = Instantiate(BucketPrefab);
        _BucketLeft2.transform.position = new Vector3(-_size * 2, 0, BucketShootPos.position.z - UnityEngine.Random.Range(0, _size));

        bucketQue.Enqueue(BucketCenter.transform);

        bucketQue.Enqueue(_BucketRight1.transform);
        bucketQue.Enqueue(_BucketRight2.transform);
        bucketQue.Enqueue(_BucketLeft1.transform);
        bucketQue.Enqueue(_BucketLeft2.transform);
    }

    /// <summary>
    /// Releases exactly five buckets; with fewer than five queued, Dequeue throws
    /// InvalidOperationException, so BucketCreate has to run first.
    /// </summary>
    public void BucketShoot()
    {
        bucketQue.Dequeue().GetComponent<BossMonkeyBucket>().TestMove();
        bucketQue.Dequeue().GetComponent<BossMonkeyBucket>().TestMove();
        bucketQue.Dequeue().GetComponent<BossMonkeyBucket>().TestMove();
        bucketQue.Dequeue().GetComponent<BossMonkeyBucket>().TestMove();
        bucketQue.Dequeue().GetComponent<BossMonkeyBucket>().TestMove();
    }

    /// <summary>
    /// InitData must run before InitBehaviourPro, which reads the HP ratio InitData sets. The first
    /// RandomRange waits 2 s, and cantAttackDistance is read again at that point.
    /// </summary>
    void Start()
    {
        InitData();
        InitBehaviourPro();
        InitUI();
        cantAttackDistance = GetShootLen();
        StartCoroutine(waitForTime(2, () =>
        {
            TestClick();
            cantAttackDistance = GetShootLen();
        }));
    }

    /// <summary>
    /// Runs callback after the given delay in scaled time.
    /// </summary>
    IEnumerator waitForTime(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    /// <summary>
    /// Replaces any inspector-assigned HP images with those under HpManager's boss HP image: the
    /// image itself, its first child as the current fill, and that child's first child as the
    /// trailing gradient.
    /// </summary>
    private void InitUI()
    {
        hpBg = HpManager._instance.BossHpImage.transform.GetComponent<Image>();
        hpCurrent = HpManager._instance.BossHpImage.transform.GetChild(0).GetComponent<Image>();
        hpGradient = HpManager._instance.BossHpImage.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        BossSkillProgress = HpManager._instance.BossSkillProgress;
        SpownText = GameObject.Find("Canvas/AllUIspecial/SpownText");

    }

    /// <summary>
    /// Reads this fight's row of MonkeyBossData, indexed by MonkeyBossdefeatCount, so the stats
    /// change with the number of defeats. The eat charge and HP both start full, and total HP goes
    /// through GameManager.NoPlaneBossHp first.
    /// </summary>
    private void InitData()
    {
        EatBananaProgressAmount = DataCtrl.Instance.MonkeyBossData[DataCtrl.Instance.MonkeyBossdefeatCount].hitEatBananaHP;

        CurrentEatBananaProgress = EatBananaProgressAmount;
        BloodsStage = GameManager._instance.NoPlaneBossHp(DataCtrl.Instance.MonkeyBossData[DataCtrl.Instance.MonkeyBossdefeatCount].sumHP);
        CurrentBlood = BloodsStage;

        AddBloodAmount = DataCtrl.Instance.MonkeyBossData[DataCtrl.Instance.MonkeyBossdefeatCount].eatBananaAddHP;
        WaitEatbananaTime = DataCtrl.Instance.MonkeyBossData[DataCtrl.Instance.MonkeyBossdefeatCount].eatBananaTime;

        hurt = GameManager._instance.UseSkillReduceBossHp();
    }

    float GetShootLen()
    {
        return GameManager._instance.cantAttackDistance;
    }

    public float[] BehavioursPro;
    public float[] LowBloodBehavioursPro;
    private bool isInitLowBloodPro;
    /// <summary>
    /// Builds a pool in which each index appears (int)(p * 100) times, so a uniform pick follows
    /// the weights: {0.5, 0.3, 0.2} gives 50 zeros, 30 ones and 20 twos. Truncation drops
    /// fractions, so 0.255 counts as 25 and any weight under 0.01 never occurs. Above 30% HP the
    /// normal weights are used, otherwise the low-HP weights; a BloodsStage of 0 gives NaN, which
    /// also selects the low-HP weights.
    /// </summary>
    void InitBehaviourPro()
    {
        List<int> _indexList = new List<int>();

        if (CurrentBlood / BloodsStage > 0.3f)
        {
            for (int i = 0; i < BehavioursPro.Length; i++)
            {
                for (int j = (int)(BehavioursPro[i] * 100); j > 0; j--)
                {
                    _indexList.Add(i);
                }
            }
        }
        else
        {
            for (int i = 0; i < LowBloodBehavioursPro.Length; i++)
            {
                for (int j = (int)(LowBloodBehavioursPro[i] * 100); j > 0; j--)
                {
                    _indexList.Add(i);
                }
            }
        }

        BehaviourList = _indexList;
    }

    /// <summary>
    /// Finds the player by object name. While the player is missing, isDie stays true, which also
    /// keeps moveComplete from starting behaviours.
    /// </summary>
    void FindPlayer()
    {
        if (Player == null)
        {
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                Player = GameObject.Find("PLayerNow(Clone)").transform;
                isDie = false;
            }
            else
            {
                isDie = true;
            }
        }
    }

    /// <summary>
    /// True from WulaCallBack until the charge is drained, the boss eats, or HP reaches zero; while
    /// it is true, hits drain CurrentEatBananaProgress instead of HP.
    /// </summary>
    bool isPreEatBananaState;
    float CurrentEatBananaProgress = 0;
    Coroutine waitTimeEat;

    /// <summary>
    /// Only objects tagged Bullet count, and only while HP is above zero. The first hit that finds
    /// HP under 30% rebuilds the behaviour pool once with the low-HP weights.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Bullet")
        {
            if (CurrentBlood > 0 && !isPlayDieAnimation)
            {
                if (!isInitLowBloodPro && CurrentBlood / BloodsStage < 0.3f)
                {
                    isInitLowBloodPro = true;
                    InitBehaviourPro();
                }

                if (!isPreEatBananaState)
                {
                    // Subtracts hurt as cached in InitData, while the popup shows GameManager's
                    // current value; both come from UseSkillReduceBossHp.
                    CurrentBlood -= hurt;
                    CostHPUpdateUI(GameManager._instance.UseSkillReduceBossHp());
                }
                else
                {
                    costEatBananaProgress(GameManager._instance.UseSkillReduceBossHp());
                    CostHPUpdateUI(GameManager._instance.UseSkillReduceBossHp());
                }
            }

        }
    }

    /// <summary>
    /// Draining the charge to zero or below ends the eat early: the bar hides, BeHit plays and the
    /// eat timer stops, so EatResumeHP never runs and BeHitCallBack restarts the loop. With a
    /// charge of 400 and hits of 10, the fortieth hit stops the eat.
    /// </summary>
    void costEatBananaProgress(float hurtValue)
    {
        CurrentEatBananaProgress -= hurtValue;

        if (CurrentEatBananaProgress <= 0)
        {
            CurrentEatBananaProgress = 0;
            isPreEatBananaState = false;
            BossSkillProgress.gameObject.SetActive(false);
            animator.SetTrigger("BeHit");
            StopCoroutine(waitTimeEat);
        }
        // Bar fill is the remaining share, e.g. 300 of 400 gives 0.75; the clamp above keeps it
        // from going negative.
        float percent = CurrentEatBananaProgress / EatBananaProgressAmount;
        BossSkillProgress.fillAmount = percent;
    }

    /// <summary>
    /// Behaviour 4: refills the charge, plays WuLa and starts the eat timer at once, although the
    /// shield state only begins when WulaCallBack runs. If the timer runs out, the boss eats,
    /// EatCallBack heals it, and the bar hides.
    /// </summary>
    void WaitTimeEatBanana()
    {
        CurrentEatBananaProgress = EatBananaProgressAmount;
        animator.SetTrigger("WuLa");
        waitTimeEat = StartCoroutine(waitForTime(WaitEatbananaTime, () =>
        {
            EatResumeHP();
            BossSkillProgress.gameObject.SetActive(false);
            isPreEatBananaState = false;
        }));
    }

    void UpdateBloodText()
    {
        // Negative HP is shown as 0.
        float _current = (CurrentBlood <= 0 ? 0 : CurrentBlood);
        HpManager._instance.ShowBossHpText(_current);
    }

    /// <summary>
    /// Shows a pooled damage popup near the boss, and leaves the HP text alone during the eat
    /// charge because HP does not change then. Viewport coordinates (0 to 1) are scaled by 750 and
    /// 1334 and offset: at viewport (0.5, 0.5) a normal popup lands at (425, 737) and a big one at
    /// (175, 517). Nothing is shown when the pool returns null.
    /// </summary>
    void CostHPUpdateUI(float hurtValue, bool big = false)
    {
        if (!isPreEatBananaState)
        {
            UpdateBloodText();
        }

        Vector2 canvasPos = Camera.main.WorldToViewportPoint(transform.position);

        GameObject _text_ = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.CubeHp);
        if (_text_ != null)
        {
            _text_.transform.parent = SpownText.transform;
            if (big)
            {
                _text_.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 1000);
                _text_.GetComponent<Text>().color = Color.red;
            }
            else
            {
                _text_.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
                _text_.GetComponent<Text>().color = Color.white;
            }
            _text_.GetComponent<Text>().text = "-" + hurtValue.ToString();

            if (big)
            {
                _text_.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(canvasPos.x * 750 - 200, canvasPos.y * 1334 - 150, 0);
            }
            else
            {
                _text_.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(canvasPos.x * 750 + 50, canvasPos.y * 1334 + 70, 0);
            }

            _text_.GetComponent<EffectPool>().Move();
        }

    }

    /// <summary>
    /// Screen-clear hit: outside the eat charge it removes a third of total HP, e.g. 1000 of 3000,
    /// shown as a big red popup; during the charge it drains the whole charge, which ends the eat.
    /// </summary>
    public void CleanScreenCostHurt()
    {

        if (!isPreEatBananaState)
        {
            float current = BloodsStage / 3;
            CurrentBlood -= current;
            CostHPUpdateUI(current, true);
        }
        else
        {
            costEatBananaProgress(EatBananaProgressAmount);
            float current = EatBananaProgressAmount;
            CostHPUpdateUI(current, true);
        }

    }

    /// <summary>
    /// Movement runs every frame, and the UI refresh runs every UpdateFrameInterval frames.
    /// </summary>
    void Update()
    {
        if (!isDie || !isSkilling)
        {
            KeepMove();
            if (Time.frameCount % UpdateFrameInterval == 0)
            {
                UpdateUI();
            }

        }

    }

    public void UpdateUI()
    {
        // At zero HP both bars ease toward empty and the fight ends through Failed; the early
        // return skips the normal refresh.
        if (CurrentBlood <= 0)
        {
            if (hpCurrent != null)
            {
                float _current = hpCurrent.fillAmount;
                // Mathf.Lerp clamps t to 1, so with a deltaTime of 0.016 the fill covers 16% of
                // the remaining gap on each refresh.
                hpCurrent.fillAmount = Mathf.Lerp(_current, 0, Time.deltaTime * 10f);
            }

            if (hpGradient != null)
            {
                float _current = hpGradient.fillAmount;
                hpGradient.fillAmount = Mathf.Lerp(_current, 0, Time.deltaTime * 5f);
            }

            if (CurrentBlood <= 0)
            {
                isPreEatBananaState = false;
                BossSkillProgress.gameObject.SetActive(false);
                if (waitTimeEat != null)
                    StopCoroutine(waitTimeEat);
                Failed();
            }
            return;
        }
        float percent = CurrentBlood / BloodsStage;

        // The current bar moves at twice the gradient's rate, so the gradient trails behind: going
        // from 1 toward 0.5 with a deltaTime of 0.016, one refresh gives 0.92 and 0.96.
        if (hpCurrent != null)
        {
            float _current = hpCurrent.fillAmount;
            hpCurrent.fillAmount = Mathf.Lerp(_current, percent, Time.deltaTime * 10f);
        }

        if (hpGradient != null)
        {
            float _current = hpGradient.fillAmount;
            hpGradient.fillAmount = Mathf.Lerp(_current, percent, Time.deltaTime * 5f);
        }

        // Keeps the charge bar over SkillProgressPos, using the same 750 by 1334 viewport scaling
        // as the popups.
        if (isPreEatBananaState)
        {
            Vector2 canvasPos = Camera.main.WorldToViewportPoint(SkillProgressPos.transform.position);
            BossSkillProgress.rectTransform.anchoredPosition = new Vector3(canvasPos.x * 750, canvasPos.y * 1334, 0);
        }
    }

    /// <summary>
    /// Bounds of the local move box: x from -4 to 4, and z from -10 (ForwardLimitHalf) to 10
    /// (BackLimitHalf); the Half checks report positions outside these bounds.
    /// </summary>
    float leftLimitHalf = -4;
    float rightLimitHalf = 4;
    float BackLimitHalf = 10;
    float ForwardLimitHalf = -10;
    bool MoveLeft = true;

    /// <summary>
    /// Pinning the parent's z makes the boss hover ahead of the player; e.g. a player at z 500 with
    /// a distance of 120 puts the parent at 620. A pending rangMove is used once: H 1 calls
    /// moveLeft, H -1 moveRight, V 1 moveForward, V -1 moveBack, followed by one DoMove. An axis
    /// left at 0 keeps its previous DoMovePos value, so H 0 with V 1 reuses the last target x.
    /// </summary>
    private void Move()
    {
        if (isKeepDistance)
        {
            transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, Player.position.z + cantAttackDistance);
        }

        if (rangMove)
        {
            if (H == 0 && V == 1)
            {
                moveForward();
                DoMove();
            }

            if (H == 0 && V == -1)
            {
                moveBack();
                DoMove();
            }

            if (H == 1 && V == 0)
            {
                moveLeft();
                DoMove();
            }

            if (H == -1 && V == 0)
            {
                moveRight();
                DoMove();
            }

            if (H == 1 && V == 1)
            {
                moveLeft();
                moveForward();
                DoMove();
            }

            if (H == 1 && V == -1)
            {
                moveLeft();
                moveBack();
                DoMove();
            }

            if (H == -1 && V == 1)
            {
                moveRight();
                moveForward();
                DoMove();
            }

            if (H == -1 && V == -1)
            {
                moveRight();
                moveBack();
                DoMove();
            }

            // Cleared so the move starts only once; the next move waits for RandomRange.
            rangMove = false;
        }

    }

    private void KeepMove()
    {
        if (Player != null)
        {
            Move();
        }
        else
        {
            FindPlayer();
        }
    }

    /// <summary>
    /// HP restored by each eat; InitData sets it from data.
    /// </summary>
    int AddBloodAmount = 400;

    /// <summary>
    /// Target local position for DoMove; each move helper writes one axis.
    /// </summary>
    float DoMovePosX;
    float DoMovePosZ;


    /// <summary>
    /// Picks a random step from 0 up to the right bound: from x -6 the target lies between -6 and
    /// 4. Past the bound the range is negative, and the target falls between the bound and the
    /// current x.
    /// </summary>
    void moveRight()
    {
        float _right = rightLimitHalf - transform.localPosition.x;
        float _targetRight = UnityEngine.Random.Range(0, _right);

        DoMovePosX = transform.localPosition.x + _targetRight;
    }

    /// <summary>
    /// Mirror of moveRight toward -4: from x 0 the target lies between -4 and 0.
    /// </summary>
    void moveLeft()
    {
        float _targetLeft = UnityEngine.Random.Range(leftLimitHalf - transform.localPosition.x, 0);
        DoMovePosX = transform.localPosition.x + _targetLeft;
    }

    /// <summary>
    /// Steps toward z -10: from z 5 the target lies between -10 and 5.
    /// </summary>
    void moveForward()
    {
        float _targetForward = UnityEngine.Random.Range(ForwardLimitHalf - transform.localPosition.z, 0);
        DoMovePosZ = transform.localPosition.z + _targetForward;
    }

    /// <summary>
    /// Steps toward z 10: from z -12 the target lies between -12 and 10.
    /// </summary>
    void moveBack()
    {
        float _back = BackLimitHalf - transform.localPosition.z;
        float _targetBack = UnityEngine.Random.Range(0, _back);

        DoMovePosZ = transform.localPosition.z + _targetBack;
    }

    Tween MoveTween;
    /// <summary>
    /// Kills any running move so that only one tween drives the local position; on completion it
    /// clears the lock and runs the chosen behaviour, keeping the current y.
    /// </summary>
    void DoMove()
    {
        MoveTween?.Kill();
        MoveTween = transform.DOLocalMove(new Vector3(DoMovePosX, transform.localPosition.y, DoMovePosZ), behaviourMoveTime).OnComplete(

              () =>
              {
                  LockBeaviour = false;
                  moveComplete();
              }

              );
    }

    int behaviour;
    /// <summary>
    /// Chosen before the move, so the banana side's warning effect plays while the boss is still
    /// moving.
    /// </summary>
    void GetNextBehaviour()
    {
        behaviour = GetBehaviourIndex();
        if (behaviour == 1)
        {
            shootDir = UnityEngine.Random.Range(0, 2);
            if (shootDir == 0)
            {
                ShootTipPEL.Play();
            }
            if (shootDir == 1)
            {
                ShootTipPER.Play();
            }
        }
    }

    /// <summary>
    /// Spawns the banana object at the boss's world position.
    /// </summary>
    [Button]
    void DropLib()
    {
        GameObject _obj = Instantiate(BananaLibPrefab);
        _obj.transform.position = transform.position;
    }

    void StopDoMove()
    {
        MoveTween.Kill();
    }
    /// <summary>
    /// Set while a behaviour runs; cleared by the callbacks, by waitNextMove, and by DoMove's
    /// completion just before moveComplete.
    /// </summary>
    bool LockBeaviour;

    /// <summary>
    /// Maps behaviour codes to actions after each move: 0 waits 1 s and moves again, 1 banana shot,
    /// 2 bucket run, 3 drop, 4 eat charge. Any other code starts nothing, so no further move is
    /// queued.
    /// </summary>
    void moveComplete()
    {
        if (isDie || isPlayDieAnimation || LockBeaviour)
        {
            return;
        }

        if (behaviour == 0)
        {
            LockBeaviour = true;
            StartCoroutine(waitNextMove());
        }

        if (behaviour == 1)
        {
            LockBeaviour = true;
            BananaShoot();
        }

        if (behaviour == 2)
        {
            LockBeaviour = true;
            ShootBucket();
        }

        if (behaviour == 3)
        {
            LockBeaviour = true;
            DropAttack();
        }

        if (behaviour == 4)
        {
            LockBeaviour = true;
            WaitTimeEatBanana();
        }
    }

    /// <summary>
    /// Uniform pick from the weighted pool. With an empty pool, Random.Range(0, 0) returns 0 and
    /// the indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public int GetBehaviourIndex()
    {
        return BehaviourList[UnityEngine.Random.Range(0, BehaviourList.Count)];
    }

    IEnumerator waitNextMove()
    {
        yield return new WaitForSeconds(1f);
        LockBeaviour = false;
        RandomRange();
    }

    bool isPlayDieAnimation;

    /// <summary>
    /// Set by RandomRange and used up by the next Move.
    /// </summary>
    bool rangMove;

    /// <summary>
    /// Direction codes set by RandomRange, each -1, 0 or 1.
    /// </summary>
    int H;
    int V;
    /// <summary>
    /// Chooses the next behaviour and a direction. Outside the box, one of three options is picked
    /// at random, and each branch includes a step back inside: at x -5, z 12 (left and back) they
    /// are H -1, V 1, or both, which Move turns into moveRight, moveForward, or both. Inside the
    /// box, both axes move with random signs.
    /// </summary>
    void RandomRange()
    {     
        GetNextBehaviour();
        int randomAction = UnityEngine.Random.Range(0, 3);

        if (LeftHalf() && BackHalf())
        {
            if (randomAction == 0)
            {
                H = -1;
                V = 0;
            }
            if (randomAction == 1)
            {
                H = 0;
                V = 1;
            }
            if (randomAction == 2)
            {
                H = -1;
                V = 1;
            }
        }

        else if (LeftHalf() && ForwardHalf())
        {
            if (randomAction == 0)
            {
                H = -1;
                V = 0;
            }
            if (randomAction == 1)
            {
                H = 0;
                V = -1;
            }
            if (randomAction == 2)
            {
                H = -1;
                V = -1;
            }
        }
        else if (LeftHalf())
        {
            if (randomAction == 0)
            {
                H = 0;
                V = 1;
            }
            if (randomAction == 1)
            {
                H = -1;
                V = 0;
            }
            if (randomAction == 2)
            {
                H = 0;
                V = -1;
            }
        }
        else if (RightHalf() && BackHalf())
        {
            if (randomAction == 0)
            {
                H = 1;
                V = 0;
            }
            if (randomAction == 1)
            {
                H = 0;
                V = 1;
            }
            if (randomAction == 2)
            {
                H = 1;
                V = 1;
            }
        }
        else if (RightHalf() && ForwardHalf())
        {
            if (randomAction == 0)
            {
                H = 1;
                V = 0;
            }
            if (randomAction == 1)
            {
                H = 0;
                V = -1;
            }
            if (randomAction == 2)
            {
                H = 1;
                V = -1;
            }
        }
        else if (RightHalf())
        {
            if (randomAction == 0)
            {
                H = 1;
                V = 0;
            }
            if (randomAction == 1)
            {
                H = 0;
                V = 1;
            }
            if (randomAction == 2)
            {
                H = 0;
                V = -1;
            }
        }
        else if (BackHalf())
        {
            if (randomAction == 0)
            {
                H = 0;
                V = 1;
            }
            if (randomAction == 1)
            {
                H = -1;
                V = 1;
            }
            if (randomAction == 2)
            {
                H = 1;
                V = 1;
            }
        }
        else if (ForwardHalf())
        {
            if (randomAction == 0)
            {
                H = 0;
                V = -1;
            }
            if (randomAction == 1)
            {
                H = -1;
                V = -1;
            }
            if (randomAction == 2)
            {
                H = 1;
                V = -1;
            }
        }
        else
        {
            H = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
            V = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
        }



        rangMove = true;

    }

    bool LeftHalf()
    {
        return transform.localPosition.x < leftLimitHalf;
    }

    bool RightHalf()
    {
        return transform.localPosition.x > rightLimitHalf;
    }

    bool ForwardHalf()
    {
        return transform.localPosition.z < ForwardLimitHalf;
    }

    bool BackHalf()
    {
        return transform.localPosition.z > BackLimitHalf;
    }

    /// <summary>
    /// Returns to local z 0 after the bucket run, then clears the lock and chooses the next
    /// behaviour.
    /// </summary>
    public void BucketShootCallBack()
    {
        transform.DOLocalMoveZ(0, 0.5f).OnComplete(
            () =>
            {
                LockBeaviour = false;
                RandomRange();
            }

            );
    }

    /// <summary>
    /// Ends an interrupted eat; BananaShootCallBack and DropBananaLibCallBack end behaviours 1 and
    /// 3 the same way.
    /// </summary>
    public void BeHitCallBack()
    {
        LockBeaviour = false;
        RandomRange();

    }

    public void BananaShootCallBack()
    {
        LockBeaviour = false;
        RandomRange();
    }

    public void DropBananaLibCallBack()
    {
        LockBeaviour = false;
        RandomRange();
    }

    /// <summary>
    /// Starts the shield phase: from here on, hits drain the charge, which shows full because
    /// WaitTimeEatBanana refilled it.
    /// </summary>
    public void WulaCallBack()
    {
        isPreEatBananaState = true;
        BossSkillProgress.gameObject.SetActive(true);
        float percent = CurrentEatBananaProgress / EatBananaProgressAmount;
        BossSkillProgress.fillAmount = percent;
    }

    /// <summary>
    /// Ends a completed eat: heals by AddBloodAmount and shows the new HP.
    /// </summary>
    public void EatCallBack()
    {
        LockBeaviour = false;
        RandomRange();
        AddHP();
        UpdateBloodText();
    }

    /// <summary>
    /// HP is not capped at BloodsStage, so healing 400 at 2900 of 3000 gives 3300. The popup uses
    /// the big-popup layout in green.
    /// </summary>
    void AddHP()
    {
        CurrentBlood += AddBloodAmount;

        Vector2 canvasPos = Camera.main.WorldToViewportPoint(transform.position);

        GameObject _text_ = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.CubeHp);
        if (_text_ != null)
        {
            _text_.transform.parent = SpownText.transform;

            _text_.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 1000);
            _text_.GetComponent<Text>().color = Color.green;

            _text_.GetComponent<Text>().text = "+" + AddBloodAmount.ToString();

            _text_.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(canvasPos.x * 750 - 200, canvasPos.y * 1334 - 150, 0);

            _text_.GetComponent<EffectPool>().Move();

        }
    }
    /// <summary>
    /// Shutdown timing: the end display shows 0.5 s after the rise, then 9 s later CarMove is told
    /// the boss died and the object is deactivated.
    /// </summary>
    IEnumerator delayHideEffect()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager._instance.ShowBossEnd_PigOrDiamed();
        StartCoroutine(EndLast());
    }
    IEnumerator EndLast()
    {
        yield return new WaitForSeconds(9);
        CarMove._instance.BossDie();
        this.gameObject.SetActive(false);
    }



}
