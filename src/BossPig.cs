/*
 * Runs a boss that drifts inside a local box, fires pooled bullets, takes hits and either dies or
 * leaves after a wall-clock countdown. Awake fills the hit effect and bullet pools and sets the
 * static Instance. Start loads HP and bullet speed for the current defeat count, binds the HP bar
 * and countdown UI, builds a weighted behaviour list and starts the first move after 2 seconds.
 * Each move is a DOTween local move. Its completion either waits and moves again or triggers a
 * shot animation, and the callback methods later clear LockBeaviour and pick the next move.
 * Bullet-tagged collisions lower CurrentBlood until UpdateUI plays the death. If the countdown
 * ends first, BossStopGameOver sends the boss away.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class BossPig : MonoBehaviour
{
    /// <summary>
    /// When true, Move pins the parent's z to Player z plus cantAttackDistance every frame, so the
    /// boss keeps a fixed lead on the player.
    /// </summary>
    public bool isKeepDistance = true;
    /// <summary>
    /// When true, sideways moves go all the way to x = ±8, and shots come in bursts of 3 or 4 with
    /// moves between them.
    /// </summary>
    bool CarzyMode=true;
    public static BossPig Instance;
    Stack<Transform> HitEffectPool=new Stack<Transform>();
    Stack<Transform> PigBulletPool = new Stack<Transform>();
    public MeshRenderer meshRenderer;
    public GameObject BossPigBulletPrefab;
    public GameObject HitEffectPrefab;
    public Transform BulletShootPos;
    public Animator animator;
    public Image hpBg;
    public Image hpCurrent;
    public Image hpGradient;
    Transform Player;
    GameObject SpownText;
    bool isDie;
    public Material HitMat;
    public Material OriginMat;
    public Vector3 pigBulletSize;
    /// <summary>
    /// Seconds from InitUI until EndTime.
    /// </summary>
    int runAwayCountDown=30;

    int UpdateFrameInterval = 6;
    int UpdateTimeUIFrameInterval = 25;
    float behaviourMoveTime = 0.5f;

    /// <summary>
    /// Each entry is a behaviour index, repeated in proportion to its weight in BehavioursPro.
    /// </summary>
    List<int> BehaviourList = new List<int>();
    [Header("定义攻击boss击中的特效")]
    public GameObject Hiteff;
    Text BossRunAwayCountDownText;
    Text BossRunAwayTipText;
    Text CountDownAnimationText;
    Vector3 meshSizeHalf;
    /// <summary>
    /// Wall-clock deadline from DateTime.Now, so the countdown does not follow Time.timeScale.
    /// </summary>
    System.DateTime EndTime;
    // Start is called before the first frame update
    private void Awake()
    {
        Instance = this;

        for (int i = 0; i < 20; i++)
        {
            GameObject Hiteff = Instantiate(HitEffectPrefab);
            Hiteff.gameObject.SetActive(false);
            HitEffectPool.Push(Hiteff.transform);
        }

        for (int i = 0; i < 10; i++)
        {
            GameObject Pigbullet = Instantiate(BossPigBulletPrefab);
            Pigbullet.gameObject.SetActive(false);
            // This starting HP is replaced by BossPigBullet.Move from the boss data each time the
            // bullet is fired.
            Pigbullet.AddComponent<MoneyLib>().MoneyHp = 5f;
            PigBulletPool.Push(Pigbullet.transform);
        }

        // The depth of this prefab staggers burst bullets along z in ShootPig.
        pigBulletSize= BossPigBulletPrefab.GetComponent<MeshRenderer>().bounds.size;
    }

    /// <summary>
    /// There is no duplicate check, so a transform pushed twice would be handed out twice.
    /// </summary>
    public void RebackBullet(Transform bullet) {
        PigBulletPool.Push(bullet);
    }

    /// <summary>
    /// When the pool is empty, a new instance is pushed and popped at once, so the new object is
    /// the result. Either way, boss is set so the bullet can return itself here. The object comes
    /// back inactive from the pool, and the caller activates it.
    /// </summary>
    public Transform GetBullet()
    {
        Transform result;
        if (PigBulletPool.Count > 0)
        {
            result = PigBulletPool.Pop();
            result.GetComponent<BossPigBullet>().boss = this.transform;
        }
        else {
            var gm = Instantiate(BossPigBulletPrefab);
            PigBulletPool.Push(gm.transform);
            result = PigBulletPool.Pop();
            result.GetComponent<BossPigBullet>().boss = this.transform;
        }

        return result;

    }

    public void RebackEffect(Transform effect)
    {
        HitEffectPool.Push(effect);
    }

    /// <summary>
    /// Same pooling pattern as GetBullet, for hit effects.
    /// </summary>
    public Transform GetEffect()
    {
        Transform result;
        if (HitEffectPool.Count > 0)
        {
            result = HitEffectPool.Pop();
            result.GetComponent<BossPigHitEffect>().boss = this.transform;
        }
        else
        {
            var gm = Instantiate(HitEffectPrefab);
            HitEffectPool.Push(gm.transform);
            result = HitEffectPool.Pop();
            result.GetComponent<BossPigHitEffect>().boss = this.transform;
        }

        return result;

    }


    void Start()
    {

        // initData must run before InitUI and InitBehaviourPro, because it sets the HP values that
        // UpdateUI divides.
        initData();
        if (animator==null) {
            animator = GetComponent<Animator>();
        }
        
        InitUI();
        InitBehaviourPro();
        StartCoroutine(waitForTime(2f, () =>
        {
            TestClick();
        }));

    }

    private void InitUI()
    {
        // Background image, its first child as the current fill, and that child's first child as
        // the trailing fill.
        hpBg = HpManager._instance.BossHpImage.transform.GetComponent<Image>();
        hpCurrent = HpManager._instance.BossHpImage.transform.GetChild(0).GetComponent<Image>();
        hpGradient = HpManager._instance.BossHpImage.transform.GetChild(0).GetChild(0).GetComponent<Image>();

        BossRunAwayCountDownText = HpManager._instance.BossRunAwayCountDownText;
        BossRunAwayTipText = HpManager._instance.BossRunAwayTipText;
        CountDownAnimationText = HpManager._instance.BossRunAwayCountDownAnimationText;

        BossRunAwayCountDownText.gameObject.SetActive(true);
        BossRunAwayTipText.gameObject.SetActive(true);

        EndTime = System.DateTime.Now.AddSeconds(runAwayCountDown);

        // Damage taken per bullet hit in OnCollisionEnter.
        hurt = GameManager._instance.UseSkillReduceBossHp();

        SpownText= GameObject.Find("Canvas/AllUIspecial/SpownText");

    }

    private void initData()
    {
        // Half the bounds of the first child's mesh. moveForward and moveBack use its z to keep
        // the boss clear of its origin.
        meshSizeHalf = transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size/2;
        cantAttackDistance = GetShootLen();
        // Both values start equal, so the HP bar progress starts at 1.
        CurrentBlood = GameManager._instance.NoPlaneBossHp(DataCtrl.Instance.PigBossData[DataCtrl.Instance.PigBossdefeatCount].sumHP);

        BloodsStage = GameManager._instance.NoPlaneBossHp(DataCtrl.Instance.PigBossData[DataCtrl.Instance.PigBossdefeatCount].sumHP);
        moveSpeed = DataCtrl.Instance.PigBossData[DataCtrl.Instance.PigBossdefeatCount].bulletSpeed;
    }

    void TimeTextAnimation()
    {
        CountDownAnimationText.gameObject.SetActive(true);
        CountDownAnimationText.color = Color.yellow;

        CountDownAnimationText.resizeTextMaxSize = 40;
        var fontsize = 40;
        // Grows the text's maximum size from 40 to 120 over 0.6 s while the colour fades to
        // transparent red.
        DOTween.To(() => fontsize, x => CountDownAnimationText.resizeTextMaxSize = x, 120, 0.6f).OnComplete(() =>
        {
        });
        CountDownAnimationText.DOColor(new Color(Color.red.r, Color.red.g, Color.red.b, 0), 0.6f);

    }

   
    /// <summary>
    /// Runs every 25 frames. The time is formatted as minutes and seconds, so 95 s left shows
    /// "01:35". Seconds is the whole-seconds part, so anything between -1 and 1 second reads 0. The
    /// expiry branch therefore runs only after the end time has passed by at least a full second.
    /// </summary>
    void UpdateTimeUI() {
        if (!StopGame)
        {
            var intervel =EndTime - System.DateTime.Now;
            BossRunAwayCountDownText.text = intervel.ToString("mm\\:ss");
            Debug.Log("intervel " + intervel);
            if (intervel.Seconds < 10 && intervel.Seconds > 0)
            {
                BossRunAwayCountDownText.color = Color.red;
                CountDownAnimationText.text = BossRunAwayCountDownText.text;
                TimeTextAnimation();
            }

            if (intervel.Seconds < 0)
            {
                BossRunAwayCountDownText.gameObject.SetActive(false);
                BossRunAwayTipText.gameObject.SetActive(false);

                BossStopGameOver();
            }
        }
    }



    // Update is called once per frame
    void Update()
    {
        // Once isDie is set, either by death or by FindPlayer failing to find a player, movement
        // and UI refresh both stop.
        if (!isDie)
        {
            KeepMove();
            if (Time.frameCount % UpdateFrameInterval == 0)
            {
                UpdateUI();

            }
            if (Time.frameCount % UpdateTimeUIFrameInterval == 0)
            {
                UpdateTimeUI();
            }
        }
    }

    /// <summary>
    /// Swaps in the hit material and restores the original after at least one frame.
    /// </summary>
    IEnumerator UpteHitColor() {
        meshRenderer.material = HitMat;
        yield return new WaitForSeconds(0.001f);
        meshRenderer.material = OriginMat;

    }

    public float CurrentBlood;
    public float BloodsStage;

    /// <summary>
    /// Each call moves the bars a fraction of the way toward the target. For example, with fill 1,
    /// progress 0.5 and deltaTime 0.016, the current bar goes to 0.92 and the trailing bar, at half
    /// the rate, to 0.96.
    /// </summary>
    public void UpdateUI()
    {


        if (CurrentBlood <= 0)
        {
            if (hpCurrent != null)
            {
                float amout = hpCurrent.fillAmount;
                hpCurrent.fillAmount = Mathf.Lerp(amout, 0f, Time.deltaTime * 10);
            }

            if (hpGradient != null)
            {
                float amout = hpGradient.fillAmount;
                hpGradient.fillAmount = Mathf.Lerp(amout, 0, Time.deltaTime * 5);
            }
            // Runs on every refresh at zero HP, but isPlayDieAnimation limits it to one trigger.
            DieAnimation();
        }
        else {
            var progress = this.CurrentBlood / this.BloodsStage;
            if (hpCurrent != null)
            {
                float amout = hpCurrent.fillAmount;
                hpCurrent.fillAmount = Mathf.Lerp(amout, progress, Time.deltaTime * 10);
            }

            if (hpGradient != null)
            {
                float amout = hpGradient.fillAmount;
                hpGradient.fillAmount = Mathf.Lerp(amout, progress, Time.deltaTime * 5);
            }
        }
    }


    /// <summary>
    /// Weights [0.6, 0.4] give 60 zeros and 40 ones, so behaviour 0 is picked 60% of the time.
    /// Weights are truncated, so 0.333 gives 33 entries. An empty or all-zero array leaves the list
    /// empty, and GetBehaviourIndex then indexes element 0 of an empty list and throws.
    /// </summary>
    void InitBehaviourPro() {

        List<int> listResult=new List<int>();
        for (int i = 0; i < BehavioursPro.Length; i++)
        {
            int a =(int)(BehavioursPro[i]*100);
            for (int j = 0; j < a; j++)
            {
                listResult.Add(i);
            }
        }
        BehaviourList = listResult;
    }



    /// <summary>
    /// The player is looked up by object name. When it is absent, isDie is set, which stops Update
    /// from calling KeepMove again.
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
            else {
                isDie = true;
            }
        }
    }

    IEnumerator waitForTime(float time, System.Action callback) {
        yield return new WaitForSeconds(time);
        callback();
    }


    void KeepMove() {
        if (Player != null)
        {
            Move();
        }
        else {
            FindPlayer();
        }
    }
    /// <summary>
    /// Replaced by GetShootLen in initData.
    /// </summary>
    float cantAttackDistance=120f;
    float maxDistance = 130f;

    float GetShootLen()
    {
        return  GameManager._instance.cantAttackDistance;
        
    }

    float leftLimit = -8;
    float rightLimit = 8;

    /// <summary>
    /// Bands past which RandomRange steers the boss back toward the middle. Forward is the
    /// negative-z side.
    /// </summary>
    float leftLimitHalf = -3;
    float rightLimitHalf = 3;

    float BackLimitHalf = 3f;
    float ForwardLimitHalf = -10f;
    /// <summary>
    /// Odin's Button attribute lets this be run from the inspector. It starts the move loop.
    /// </summary>
    [Button]
    public void TestClick() {
        RandomRange();
    }

    float moveSpeed = 80f;
    /// <summary>
    /// Number of completed moves after which moveComplete forces a shot.
    /// </summary>
    int MoveShootCcunt = 5;


    int MovedCount;

    int ShootCount;

    public float[] BehavioursPro;

    float currentPosX;
    /// <summary>
    /// Set by RandomRange and consumed by Move on the next frame, so each request starts one tween.
    /// </summary>
    bool rangMove;
    /// <summary>
    /// Horizontal and vertical direction of the next move, each -1, 0 or 1.
    /// </summary>
    int H;
    int V;
    float DoMovePosX;
    float DoMovePosZ;
    bool LockBeaviour;
    Tween MoveTween;



    /// <summary>
    /// RandomRange never yields H and V both 0, so exactly one branch runs each time. A purely
    /// horizontal move keeps the previous DoMovePosZ, and a purely vertical one keeps the previous
    /// DoMovePosX.
    /// </summary>
    void Move()
    {  
        if (isKeepDistance) {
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
                moveRight();
                DoMove();

            }
            if (H == -1 && V == 0)
            {
                moveLeft();
                DoMove();
            }

            if (H == 1 && V == 1)
            {
                moveRight();
                moveForward();
                DoMove();
            }

            if (H == 1 && V == -1)
            {
                moveRight();
                moveBack();
                DoMove();
            }

            if (H == -1 && V == 1)
            {
                moveLeft();
                moveForward();
                DoMove();
            }

            if (H == -1 && V == -1)
            {
                moveLeft();
                moveBack();
                DoMove();
            }

            rangMove = false;
        }
    }

    /// <summary>
    /// The direction is chosen from the zone of the local position. For example, x = -5 and z = 0
    /// is only LeftHalf, so i picks right, right-and-back or right-and-forward. The middle zone
    /// gets a random diagonal.
    /// </summary>
    void RandomRange()
    {
        int i = Random.Range(0, 3);

        if (LeftHalf() && BackHalf())
        {
            H = 1;
            V = -1;
        }
        else if (LeftHalf() && ForwardHalf())
        {
            H = 1;
            V = -1;

        }
        else if (LeftHalf())
        {
            if (i == 1)
            {
                H = 1;
                V = 0;

            }
            if (i == 0)
            {
                H = 1;
                V = -1;
            }
            if (i == 2)
            {
                H = 1;
                V = 1;
            }
        }
        else if (RightHalf() && BackHalf())
        {
            H = -1;
            V = 1;
        }
        else if (RightHalf() && ForwardHalf())
        {
            H = -1;
            V = 1;
        }
        else if (RightHalf())
        {
            if (i == 1)
            {
                H = -1;
                V = 0;

            }
            if (i == 0)
            {
                H = -1;
                V = -1;
            }
            if (i == 2)
            {
                H = -1;
                V = 1;
            }
        }
        else if (BackHalf())
        {
            H = 0;
            V = -1;
        }
        else if (ForwardHalf())
        {
            H = 0;
            V = 1;
        }
        else
        {
            H = Random.Range(0, 2) == 0 ? 1 : -1;
            V = Random.Range(0, 2) == 0 ? 1 : -1;
        }

        rangMove = true;
    }

    bool LeftHalf() {
        return this.transform.localPosition.x < leftLimitHalf;
    }

    bool RightHalf()
    {
        return this.transform.localPosition.x > rightLimitHalf;
    }

    bool ForwardHalf()
    {
        return this.transform.localPosition.z < ForwardLimitHalf;
    }

    bool BackHalf()
    {
        return this.transform.localPosition.z > BackLimitHalf;
    }



    /// <summary>
    /// Sends the boss all the way to the edge at x = 8.
    /// </summary>
    void moveRight()
    {
        if (CarzyMode) {
            DoMovePosX = 8;
            return;
        }
        DoMovePosX = Random.Range(2f, 8f);
    }

    void moveLeft()
    {
        if (CarzyMode)
        {
            DoMovePosX = -8;
            return;
        }
        DoMovePosX = Random.Range(-2f, -8f);
    }

    void moveForward()
    {
        // The target z lies between -10 and -0.3 - meshSizeHalf.z.
        DoMovePosZ = Random.Range(-0.3f-meshSizeHalf.z, -10);
    }

    void moveBack()
    {
        float distance = transform.localPosition.z - (-30);
        var nextback=Random.Range(-15, distance);
        DoMovePosZ= transform.localPosition.z - nextback;
        DoMovePosZ = Random.Range(-0.3f-meshSizeHalf.z, -30);
    }



    /// <summary>
    /// Duration is 0.7 to 1.5 s, or 0.5 s for a fast shot type during a burst. Killing the previous
    /// tween means only one move runs at a time. Its completion increments MovedCount and hands
    /// control to moveComplete.
    /// </summary>
    void DoMove()
    {
        if (StopGame) {
            StopDoMove();
            return;
        }
        float time = Random.Range(0.7f, 1.5f);
        if (ShootCount > 0)
        {

            if (ShootCount > 0 && CarzyMode) {
                // 在疯狂模式下射击的时候穿插移动 射击过程中随机射击类型
                GetRandomShootType();
                if (shootType == 1)
                {
                    time = 0.5f;
                }
            }
        }
        MoveTween?.Kill();
        MoveTween = transform.DOLocalMove(new Vector3(DoMovePosX, transform.localPosition.y, DoMovePosZ), time).OnComplete(() => {
            MovedCount++;
            moveComplete();
        });
    }

    bool isPlayDieAnimation;
    bool StopGame;
    void StopDoMove() {
        MoveTween.Kill();
    }

    /// <summary>
    /// Trace in crazy mode: the 5th completed move sets ShootCount to 3 or 4 (the integer Range
    /// excludes 5) and shoots, leaving 2 or 3. ShootCallBack then requests another move. Each later
    /// completion sees MovedCount &gt;= 5 and shoots again, until ShootCount reaches 0 and
    /// MovedCount resets. Index values other than 0 and 1 take neither branch.
    /// </summary>
    void moveComplete()
    {
        if (isDie || (LockBeaviour))
        {
            return;
        }

        int behaviourIndex= GetBehaviourIndex();

        if (MovedCount >= MoveShootCcunt)
        {
            behaviourIndex = 1;
            if (CarzyMode)
            {
                if (ShootCount == 0) {
                    ShootCount = Random.Range(3, 5);
                }
            }
            else { 
            MovedCount = 0;
            }
        }

        if (behaviourIndex == 0)
        {
            LockBeaviour = true;
            StartCoroutine(waitNextMove());
        }
        if (behaviourIndex == 1)
        {
            LockBeaviour = true;
            Shoot();
            if (CarzyMode) {
                ShootCount--;
                if (ShootCount == 0)
                {
                    MovedCount = 0;
                }
            }


        }
    }
    public int GetBehaviourIndex() {
        return BehaviourList[Random.Range(0,BehaviourList.Count)];

    }

    /// <summary>
    /// Behaviour 0 is a one-second pause, and then the next move is picked.
    /// </summary>
    IEnumerator waitNextMove() {
        yield return new WaitForSeconds(1);
        LockBeaviour = false;
        RandomRange();
    }

    int shootNum;

    /// <summary>
    /// 0--慢速 1--快速
    /// </summary>
    int shootType;

    [Button]
    void Shoot() {
        ShootAnimation();

    }

    /// <summary>
    /// Bullets in a burst start further back by bullet depth times the remaining ShootCount. For
    /// example, depth 4 with 2 shots left places the bullet 8 units back. ShootCount has already
    /// been decremented when this runs.
    /// </summary>
    void ShootPig()
    {
        var bullet = GetBullet();
        bullet.position = BulletShootPos.position-new Vector3(0,0,pigBulletSize.z*ShootCount);
        bullet.gameObject.SetActive(true);
        bullet.GetComponent<BossPigBullet>().Move(moveSpeed);
    }

    void DieAnimation() {
        if (!isPlayDieAnimation)
        { 
        isPlayDieAnimation = true;
        MoveTween?.Kill();
        animator.SetTrigger("Die");

        BossRunAwayCountDownText.gameObject.SetActive(false);
        BossRunAwayTipText.gameObject.SetActive(false);

        HpManager._instance.BossDieUI();
        }
    }

    /// <summary>
    /// Reacts only from the Idle state. CanBeHit stays false until BeHitCallBack re-enables it a
    /// second later.
    /// </summary>
    void BeHitAnimation(){
        if (CanBeHit) { 
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") && !isPlayDieAnimation)
        {
                CanBeHit = false;
            animator.SetTrigger("Behit");
        }
        }
    }

    void ShootAnimation(){
        if (!isPlayDieAnimation ) { 
        animator.SetTrigger("Hit");
        }
    }

    void IdleAnimation(){
        if (!isPlayDieAnimation)
        {
            animator.SetTrigger("Idle");
        }
    }

    /// <summary>
    /// Hides the visual child and turns off the collider so no further hits register. It drops 10
    /// gold bricks and, after 2 + 1.5 s, shows the end screen. EndLast then calls BossDie and
    /// deactivates the boss 8 s later.
    /// </summary>
    void DieCallBack()
    {
        isDie = true;
        transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<BoxCollider>().enabled = false;

        for (int i = 0; i < 10; i++)
        {
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Goldbrick).transform.position = this.transform.position;
            UIManager._instance.DropCubeNum += 1;
            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
        }

        StartCoroutine(waitForTime(2f, () =>
        {
            StartCoroutine(delayHideEffect());
        
            
        
        }));
    }

    /// <summary>
    /// Only starts a new move when no wait or shot currently holds LockBeaviour.
    /// </summary>
    void BeHitCallBack() {
        if (!LockBeaviour) {
            RandomRange();
        }
        StartCoroutine(waitForTime(1f, () =>
        {
            CanBeHit = true;
        }));
    }

    /// <summary>
    /// In crazy mode the next move starts as soon as the bullet is out. Otherwise
    /// ShootCompleteCallBack releases the lock.
    /// </summary>
    void ShootCallBack() {
        if (!CarzyMode)
        {
            ShootPig();
        }
        else {
            ShootPig();
            LockBeaviour = false;
            RandomRange();
        }
    }

    void GetRandomShootType() {
        shootType = Random.Range(0, 2);
    }

    void ShootPigCallBack() {
        if (CarzyMode) {
            ShootPig();
        }
    }

    void ShootCompleteCallBack() {
        if (!CarzyMode) {
            LockBeaviour = false;
            RandomRange();
        }
    }

    IEnumerator delayHideEffect()
    {
        yield return new WaitForSeconds(1.5f);
        GameManager._instance.ShowBossEnd_PigOrDiamed();
        StartCoroutine(EndLast());

    }


    IEnumerator EndLast() {
        yield return new WaitForSeconds(8);
        CarMove._instance.BossDie();
        this.gameObject.SetActive(false);
    }

    bool CanBeHit=true;
    /// <summary>
    /// Replaced in InitUI by the value from GameManager.
    /// </summary>
    float hurt = 10;
    /// <summary>
    /// Only Bullet-tagged collisions count, and only while HP remains and the death animation has
    /// not begun. Each hit spawns a pooled effect 10 units above the boss and adds one to the drop
    /// counter.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Bullet" && CurrentBlood > 0&&!isPlayDieAnimation)
        {
            CurrentBlood=CurrentBlood - hurt;
            CostHPUpdateUI(GameManager._instance.UseSkillReduceBossHp());

            StartCoroutine(UpteHitColor());
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);
            var effect = GetEffect();
            effect.position = this.transform.position + new Vector3(0, 10, 0);
            effect.gameObject.SetActive(true);
            effect.GetComponent<ParticleSystem>().Play();
            effect.GetComponent<BossPigHitEffect>().Move(30);

            UIManager._instance.DropCubeNum += 1;
            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

            if (MovedCount < 8)
            {
                BeHitAnimation();
            }
        }
    }

    /// <summary>
    /// Removes a third of the full HP, for example 300 from 900. It has no HP check, so the next
    /// UpdateUI plays the death if this drops HP to 0 or below. The drop counter rises by 12 in
    /// total: 4 from the loop plus 8.
    /// </summary>
    public void CleanScreenCostHurt() {
        var costHp= BloodsStage / 3;
        CurrentBlood -= costHp;
        CostHPUpdateUI(costHp,true);

        for (int i = 0; i < 4; i++)
        {
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Goldbrick).transform.position = this.transform.position;
            UIManager._instance.DropCubeNum += 1;
            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
        }

        UIManager._instance.DropCubeNum += 8;
        UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

        StartCoroutine(UpteHitColor());
    }

    /// <summary>
    /// Maps the viewport position into the SpownText parent. Viewport (0.5, 0.5) gives (425, 737)
    /// for normal text and (175, 517) for big text. hurtValue is only displayed; CurrentBlood has
    /// already been changed by the caller.
    /// </summary>
    void CostHPUpdateUI(float hurtValue,bool big=false) {

        HpManager._instance.ShowBossHpText(CurrentBlood);
       

        Vector2 UIPosition = Camera.main.WorldToViewportPoint(this.transform.position);

        // 获取hp飘字
        GameObject hpTextObj = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.CubeHp);
        if (hpTextObj != null)
        {
           
            hpTextObj.transform.parent = SpownText.transform;
            if (big) {
                hpTextObj.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 1000);
                hpTextObj.GetComponent<Text>().color = Color.red;
            } else
            {
                hpTextObj.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
            }
            hpTextObj.GetComponent<Text>().text = "-" + hurtValue.ToString();
            if (big)
            {
                hpTextObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(UIPosition.x * 750-200, UIPosition.y * 1334-150,0);
            }
            else {
                hpTextObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(UIPosition.x * 750+50, UIPosition.y * 1334 +70, 0);
            }


            hpTextObj.GetComponent<EffectPool>().Move();
        }
    }



    /// <summary>
    /// Runs once. It stops moves, straightens the rotation over 1 s, then slides to local z 3500
    /// over 4 s. A boss that died meanwhile is left to EndLast instead.
    /// </summary>
    [Button]
    void BossStopGameOver() {
        if (!StopGame) { 
        StopGame = true;
            StopDoMove();
            rangMove = false;
            transform.DOLocalRotate(Vector3.zero, 1).OnComplete(() => { 
                transform.DOLocalMoveZ(3500, 4).OnComplete(()=> {
                    if (!isDie)
                    {
                        CarMove._instance.BossDie();
                        this.gameObject.SetActive(false);
                    }
                });
            });
        }
    }

}
