/*
 * Runs a boss enemy that stays a fixed distance ahead of the player on z and wanders its local
 * area with DOTween moves. After each move it picks a weighted random action: a pause, a pooled
 * bullet, a timed collider attack, or a dropped prefab. BehavioursPro is expanded into
 * BehaviourList for that choice, and collision damage swaps the weights when health falls below
 * 50% and 20%. LockBeaviour is set when an action starts, and the action's end clears it and calls
 * RandomRange, which queues the next move that Move runs on the next Update. The health bar is
 * eased every sixth frame, and zero health starts the death sequence: behaviour is stopped, the
 * body is dropped with physics, and the object is deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class BossTank : MonoBehaviour
{
    /// <summary>
    /// Number of bullets created up front in Awake; GetBullet creates more when the pool runs dry.
    /// </summary>
    private int bulletInitNum = 10;
    public MeshRenderer meshRenderer;
    public GameObject BossBulletPrefab;
    public GameObject ZhunShiPrefab;
    /// <summary>
    /// DropLib picks one entry uniformly at random, so the array must not be empty.
    /// </summary>
    public GameObject[] WheelPrefabs;
    public Transform      BulletShootPos;
    public Transform      LibPos;
    public Animator       animator;
    public Material       HitMat;
    public Material       OriginMat;
    public Image          hpBg;
    public Image          hpCurrent;
    public Image          hpGradient;
    private Transform     Player;
    public ParticleSystem xuliEffect;
    public ParticleSystem shootEffect;
    public ParticleSystem skillEffect;
    public ParticleSystem deadEffect;
    public GameObject     ShootTips;

    /// <summary>
    /// Holds inactive bullets: GetBullet pops from it and RebackBullet pushes a bullet back after
    /// the bullet deactivates itself.
    /// </summary>
    private Stack<Transform> BulletPool = new Stack<Transform>();

    /// <summary>
    /// Holds one entry per whole percent of weight. Weights 0.4, 0.4, 0.1, 0.1 give forty 0s, forty
    /// 1s, ten 2s and ten 3s, so a uniform pick over these 100 entries returns 0 with 40% chance.
    /// </summary>
    private List<int> BehaviourList = new List<int>();

    private float bulletMoveSpeed     = 25;
    /// <summary>
    /// Duration in seconds of each DoMove tween; the middle and high stages shorten it above level
    /// 50.
    /// </summary>
    private float behaviourMoveTime   = 1f;
    public  bool  isKeepDistance      = true;
    /// <summary>
    /// UpdateUI runs only on frames whose frameCount is a multiple of this value.
    /// </summary>
    private int   UpdateFrameInterval = 6;
    private bool  isDie, isSkilling;
    /// <summary>
    /// Z offset that Move keeps between the player and the boss rig; Start overwrites this initial
    /// value from GameManager.
    /// </summary>
    private float cantAttackDistance = 120f;
    private float maxDistance        = 130f;

    /// <summary>
    /// The four region tests compare local position against these bounds. Forward means z below -10
    /// and back means z above 10.
    /// </summary>
    private float leftLimitHalf    = -4;
    private float rightLimitHalf   = 4;
    private float BackLimitHalf    = 10;
    private float ForwardLimitHalf = -10;
    /// <summary>
    /// Set only by the high stage above level 50; it makes ShootCallBack release the action lock at
    /// once.
    /// </summary>
    private bool  CarzyMode;

    private GameObject         SpownText;
    /// <summary>
    /// Needs at least four elements: index i is the weight of action i in moveComplete (0 pause, 1
    /// shoot, 2 skill, 3 drop). A weight under 0.01 adds no entries.
    /// </summary>
    public  float[]            BehavioursPro;
    //定义中弹特效
    [HeaderAttribute("定义攻击boss击中的特效")]
    public GameObject          Hiteff;
    /// <summary>
    /// Filled in Start from the bounds of the first child's renderer; isOutRange uses its half.
    /// </summary>
    private Vector3            meshSize;
    private Vector3            meshSizeHalf;


    /// <summary>
    /// Health stage, which only moves up: 0 at start, 1 below 50% health, 2 below 20%.
    /// </summary>
    private int BossStage;

    /// <summary>
    /// Cached waits that SkillShoot reuses on every run: 1.8 s of warning, 0.8 s with the collider
    /// live, and two 0.5 s gaps.
    /// </summary>
    private WaitForSeconds WaitOne   = new WaitForSeconds(1.8f);
    private WaitForSeconds WaitTwo   = new WaitForSeconds(0.8f);
    private WaitForSeconds WaitThree = new WaitForSeconds(0.5f);
    private WaitForSeconds WaitFour  = new WaitForSeconds(0.5f);


    /// <summary>
    /// Fills the pool with inactive bullets before Start runs.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < bulletInitNum; i++)
        {
            GameObject bulletObj = Instantiate(BossBulletPrefab);
            bulletObj.gameObject.SetActive(false);
            BulletPool.Push(bulletObj.transform);
        }
    }

    public void RebackBullet(Transform bullet)
    {
        BulletPool.Push(bullet);
    }

    /// <summary>
    /// Sets boss on each bullet handed out, so the bullet's ReBack can return it here. When the
    /// pool is empty, a new instance is pushed and popped at once, so the caller gets that new
    /// bullet.
    /// </summary>
    public Transform GetBullet()
    {
        if (BulletPool.Count > 0)
        {
            Transform bullet = BulletPool.Pop();
            bullet.GetComponent<BossTankBullet>().boss = this.transform;
            return bullet;
        }
        else
        {
            //超出数量 再生产
            GameObject bulletObj = Instantiate(BossBulletPrefab);
            BulletPool.Push(bulletObj.transform);

            Transform bullet = BulletPool.Pop();
            bullet.GetComponent<BossTankBullet>().boss = this.transform;
            return bullet;
        }
    }

    /// <summary>
    /// Order matters: meshSize must exist before range checks, and InitUI must set health before
    /// UpdateUI first reads it.
    /// </summary>
    void Start()
    {
        // Needs a MeshRenderer on child 0, or this line throws.
        meshSize     = transform.GetChild(0).GetComponent<MeshRenderer>().bounds.size;
        meshSizeHalf = meshSize / 2;
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        // Replaces the default distance with the shared value from GameManager.
        cantAttackDistance = GetShootLen();

        InitUI();
        InitBehaviourPro();
        StartShowAnimation();
    }

    /// <summary>
    /// Fires the parent rig's intro trigger, then after 3 s calls TestClick. That first RandomRange
    /// starts the move-and-action loop.
    /// </summary>
    private void StartShowAnimation()
    {
        //播放开场动画
        transform.parent.GetComponent<Animator>().SetTrigger("StartShow");
        StartCoroutine(waitForTime(3, () => { TestClick(); }));
    }


    /// <summary>
    /// Reads only the first four weights. The int cast truncates, so a weight of 0.255 gives 25
    /// entries. At least one weight must reach 0.01, or GetBehaviourIndex indexes an empty list.
    /// </summary>
    private void InitBehaviourPro()
    {
        List<int> allPro = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            int count = (int)(BehavioursPro[i] * 100);
            for (int j = 0; j < count; j++)
            {
                allPro.Add(i);
            }
        }

        BehaviourList = allPro;
    }


    /// <summary>
    /// Only sets the weights; BehaviourList keeps the old values until InitBehaviourPro runs again.
    /// </summary>
    private void NormalBehavioursPro()
    {
        BehavioursPro[0] = 0.4f;
        BehavioursPro[1] = 0.4f;
        BehavioursPro[2] = 0.1f;
        BehavioursPro[3] = 0.1f;
    }

    /// <summary>
    /// Stage 1 weights favour skill and drop (80% combined). Above level 50 it also shortens moves
    /// to 0.35 s and speeds bullets to 30.
    /// </summary>
    private void MiddleBehavioursPro()
    {
        BehavioursPro[0] = 0.1f;
        BehavioursPro[1] = 0.1f;
        BehavioursPro[2] = 0.3f;
        BehavioursPro[3] = 0.5f;
        InitBehaviourPro();
        if (UIManager._instance.LevelNum > 50)
        {
            behaviourMoveTime = 0.35f;
            bulletMoveSpeed   = 30;
        }
    }

    /// <summary>
    /// Stage 2 spreads the weights more evenly. Above level 50 it moves in 0.15 s, fires bullets at
    /// 50 and turns on CarzyMode.
    /// </summary>
    private void highBehavioursPro()
    {
        BehavioursPro[0] = 0.2f;
        BehavioursPro[1] = 0.25f;
        BehavioursPro[2] = 0.25f;
        BehavioursPro[3] = 0.3f;
        InitBehaviourPro();
        if (UIManager._instance.LevelNum > 50)
        {
            behaviourMoveTime = 0.15f;
            CarzyMode         = true;
            bulletMoveSpeed   = 50;
        }
    }

    //血量的调节
    private void InitUI()
    {
        hpBg         = HpManager._instance.BossHpImage.transform.GetComponent<Image>();
        hpCurrent    = HpManager._instance.BossHpImage.transform.GetChild(0).GetComponent<Image>();
        hpGradient   = HpManager._instance.BossHpImage.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        // TanksBossdefeatCount must be a valid index into TankBossData.
        CurrentBlood = GameManager._instance.NoPlaneBossHp(DataCtrl.Instance.TankBossData[DataCtrl.Instance.TanksBossdefeatCount].sumHP);
        BloodsStage  = GameManager._instance.NoPlaneBossHp(DataCtrl.Instance.TankBossData[DataCtrl.Instance.TanksBossdefeatCount].sumHP);
        // Damage per bullet hit, replacing the default of 10.
        hurt         = GameManager._instance.UseSkillReduceBossHp();

        // Parent for floating damage numbers, found by scene path, so CostHPUpdateUI needs that
        // object to exist.
        SpownText = GameObject.Find("Canvas/AllUIspecial/SpownText");
    }

    /// <summary>
    /// Moves every frame but refreshes the bar only on every sixth frame (frames 6, 12, 18…).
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

    /// <summary>
    /// Shows HitMat for at least one frame, then restores OriginMat.
    /// </summary>
    IEnumerator UpteHitColor()
    {
        meshRenderer.material = HitMat;
        yield return new WaitForSeconds(0.001f);
        meshRenderer.material = OriginMat;
    }

    /// <summary>
    /// Looks the player up by object name until found. isDie is true while no player exists and
    /// false once one is found, which also blocks moveComplete meanwhile.
    /// </summary>
    private void FindPlayer()
    {
        if (Player == null)
        {
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                Player = GameObject.Find("PLayerNow(Clone)").transform;
                isDie  = false;
                return;
            }

            isDie = true;
        }
    }

    private float   GetShootLen() => GameManager._instance.cantAttackDistance;

    private void KeepMove()
    {
        if (Player != null)
        {
            Move();
            return;
        }
        else
        {
            FindPlayer();
        }
    }

    [Button]
    public void TestClick()
    {
        RandomRange();
    }

    /// <summary>
    /// First pins the grandparent rig's z ahead of the player: a player at z 50 with a distance of
    /// 120 puts the rig at z 170. Then, if RandomRange queued a direction, it sets new targets and
    /// tweens there once.
    /// </summary>
    private void Move()
    {
        if (isKeepDistance)
        {
            transform.parent.parent.position = new Vector3(transform.parent.parent.position.x, transform.parent.parent.position.y, Player.position.z + cantAttackDistance);
        }

        // Only the axes named by H and V get a new target. The other axis keeps its DoMovePos
        // value from the last computed move.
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
    /// One-shot flag that RandomRange sets and Move clears after starting the tween.
    /// </summary>
    bool rangMove;
    int  H, V;

    /// <summary>
    /// Chooses one of three directions by region, testing in order, so corner regions win over
    /// single edges. For example, x -6 and z 0 is left only, and range 1 gives H 1, V 0. Every
    /// branch sets at least one axis to a nonzero value.
    /// </summary>
    void RandomRange()
    {
        int range = Random.Range(0, 3);
        if (LeftHalf() && BackHalf())
        {
            if (range == 0)
            {
                H = -1;
                V = 0;
            }

            if (range == 1)
            {
                H = 0;
                V = -1;
            }

            if (range == 2)
            {
                H = -1;
                V = -1;
            }
        }
        else if (LeftHalf() && ForwardHalf())
        {
            if (range == 0)
            {
                H = 1;
                V = 0;
            }

            if (range == 1)
            {
                H = 0;
                V = 1;
            }

            if (range == 2)
            {
                H = 1;
                V = 1;
            }
        }
        else if (LeftHalf())
        {
            //在周边随机
            if (range == 0)
            {
                H = 0;
                V = 1;
            }

            if (range == 1)
            {
                H = 1;
                V = 0;
            }

            if (range == 2)
            {
                H = 0;
                V = -1;
            }
        }
        else if (RightHalf() && BackHalf())
        {
            if (range == 0)
            {
                H = -1;
                V = 0;
            }

            if (range == 1)
            {
                H = 0;
                V = 1;
            }

            if (range == 2)
            {
                H = -1;
                V = 1;
            }
        }
        else if (RightHalf() && ForwardHalf())
        {
            if (range == 0)
            {
                H = -1;
                V = 0;
            }

            if (range == 1)
            {
                H = 0;
                V = 1;
            }

            if (range == 2)
            {
                H = 1;
                V = 1;
            }
        }
        else if (RightHalf())
        {
            if (range == 0)
            {
                H = -1;
                V = 0;
            }

            if (range == 1)
            {
                H = 0;
                V = 1;
            }

            if (range == 2)
            {
                H = 0;
                V = -1;
            }
        }
        else if (BackHalf())
        {
            if (range == 0)
            {
                H = 0;
                V = -1;
            }

            if (range == 1)
            {
                H = -1;
                V = -1;
            }

            if (range == 2)
            {
                H = 1;
                V = -1;
            }
        }
        else if (ForwardHalf())
        {
            if (range == 0)
            {
                H = 0;
                V = 1;
            }

            if (range == 1)
            {
                H = -1;
                V = 1;
            }

            if (range == 2)
            {
                H = 1;
                V = 1;
            }
        }
        else
        {
            // Inside all bounds each axis is picked as ±1 on its own, so the move is always
            // diagonal.
            H = Random.Range(0, 2) == 0 ? 1 : -1;
            V = Random.Range(0, 2) == 0 ? 1 : -1;
        }

        rangMove = true;
    }


    private bool LeftHalf()
    {
        return transform.localPosition.x < leftLimitHalf;
    }

    private bool RightHalf()
    {
        return transform.localPosition.x > rightLimitHalf;
    }

    private bool ForwardHalf()
    {
        return transform.localPosition.z < ForwardLimitHalf;
    }

    private bool BackHalf()
    {
        return transform.localPosition.z > BackLimitHalf;
    }

    /// <summary>
    /// Shrinks the area by the mesh's half width on each side and uses the x half-extent for the z
    /// bounds too.
    /// </summary>
    bool isOutRange()
    {
        if (transform.localPosition.x < leftLimitHalf + meshSizeHalf.x ||
            transform.localPosition.x > rightLimitHalf - meshSizeHalf.x ||
            transform.localPosition.z < ForwardLimitHalf + meshSizeHalf.x ||
            transform.localPosition.z > BackLimitHalf - meshSizeHalf.x)
        {
            return true;
        }

        return false;
    }

#region 包围Y轴线的方向移动

    /// <summary>
    /// Picks a target between the current x and 4. At x 1 the gap is 3, so the target lies in [1,
    /// 4].
    /// </summary>
    void moveRight()
    {
        var distance = 4 - transform.localPosition.x;
        var Randomdis        = UnityEngine.Random.Range(0, distance);
        DoMovePosX = transform.localPosition.x + Randomdis;
    }

    void moveLeft()
    {
        var distance = transform.localPosition.x - (-4);


        var Randomdis        = UnityEngine.Random.Range(0, distance);
        DoMovePosX = transform.localPosition.x - Randomdis;
    }

#endregion


#region 包围X轴线的方向移动

    /// <summary>
    /// The z targets are also bounded by ±4, not by the ±10 region limits.
    /// </summary>
    void moveForward()
    {
        var distance = 4 - transform.localPosition.z;
        var Randomdis        = UnityEngine.Random.Range(0, distance);
        DoMovePosZ = transform.localPosition.z + Randomdis;
    }

    void moveBack()
    {
        var distance = transform.localPosition.z - (-4);
        var Randomdis        = UnityEngine.Random.Range(0, distance);
        DoMovePosZ = transform.localPosition.z - Randomdis;
    }

#endregion

    /// <summary>
    /// These persist between moves, so an axis not updated keeps its last target.
    /// </summary>
    float   DoMovePosX, DoMovePosZ;
    Tween   MoveTween;
    /// <summary>
    /// Lowered by hits. The bar, the stage changes and death all read it as a ratio of BloodsStage.
    /// </summary>
    public float CurrentBlood;

    public float BloodsStage;

    /// <summary>
    /// Kills any running move first so two tweens never drive the position at once. Finishing the
    /// move picks the next action.
    /// </summary>
    private void DoMove()
    {
        MoveTween?.Kill();
        MoveTween = transform.DOLocalMove(new Vector3(DoMovePosX, transform.localPosition.y, DoMovePosZ), behaviourMoveTime).OnComplete(() => { moveComplete(); });
    }

    private Tween CurrentTween;
    private Tween GradientTween;

    /// <summary>
    /// True while an action runs, and set permanently on death. While set, moveComplete and
    /// BeHitCallBack do not start new moves.
    /// </summary>
    private bool LockBeaviour;

    /// <summary>
    /// Each branch locks before starting its action. That action's end must clear the lock and call
    /// RandomRange, or the loop stops.
    /// </summary>
    private void moveComplete()
    {
        if (isDie || isPlayDieAnimation||LockBeaviour)
        {
            return;
        }

        var actionIndex = GetBehaviourIndex();
        if (actionIndex == 0)
        {
            LockBeaviour = true;
            StartCoroutine(waitNextMove());
        }

        if (actionIndex == 1)
        {
            LockBeaviour = true;
            Shoot();
        }

        if (actionIndex == 2)
        {
            LockBeaviour = true;
            Skill();
        }

        if (actionIndex == 3)
        {
            LockBeaviour = true;
            DropLib();
        }
    }

    public int GetBehaviourIndex()
    {
        return BehaviourList[UnityEngine.Random.Range(0, BehaviourList.Count)];
    }

    /// <summary>
    /// Action 0 idles for 1 s, then queues the next move.
    /// </summary>
    private IEnumerator waitNextMove()
    {
        yield return new WaitForSeconds(1f);
        LockBeaviour = false;
        RandomRange();
    }

    private void StopDoMove()
    {
        MoveTween.Kill();
    }

    [Button]
    private void Skill()
    {
        isSkilling = true;
        SkillTip();
        StartCoroutine(SkillShoot());
    }

    private void SkillTip()
    {
        SkillAnimation();
        ShootTips.SetActive(true);
        xuliEffect.Play();
    }

    /// <summary>
    /// Timeline: 1.8 s warning, then the effect and sound, 0.5 s later the collider turns on for
    /// 0.8 s, and after another 0.5 s the lock clears. That is 3.6 s in total.
    /// </summary>
    private IEnumerator SkillShoot()
    {
        yield return WaitOne;
        ShootTips.SetActive(false);
        AudioCtrl.Instance.PlaySfx(AudioSFXType.TankBossJiGuang);
        skillEffect.Play();
        yield return WaitFour;
        // The collider on the effect's parent is live only during this window.
        skillEffect.transform.parent.GetComponent<BoxCollider>().enabled = true;
        yield return WaitTwo;
        skillEffect.transform.parent.GetComponent<BoxCollider>().enabled = false;

        isSkilling = false;
        yield return WaitThree;

        LockBeaviour = false;
        RandomRange();
    }

    [Button]
    private void Shoot()
    {
        ShootAnimation();
    }

    /// <summary>
    /// Fires from BulletShootPos at the current stage speed (25, 30 or 50).
    /// </summary>
    private void ShootBullet()
    {
        shootEffect.Play();
        AudioCtrl.Instance.PlaySfx(AudioSFXType.TankBossGaNon);
        Transform bullet = GetBullet();
        bullet.position = BulletShootPos.position;
        bullet.gameObject.SetActive(true);
        bullet.GetComponent<BossTankBullet>().Move(bulletMoveSpeed);
    }

    [Button]
    private void DropLib()
    {
        MoveTween = transform.DOLocalMoveX(0, 0.5f).OnComplete(() =>
        {
            MoveTween = transform.DOLocalMoveZ(-35, 0.5f).OnComplete(() =>
            {
                SkillAnimation();
                GameObject Libprefab     = WheelPrefabs[Random.Range(0, WheelPrefabs.Length)];
                GameObject tempBullet = Instantiate(Libprefab);
                tempBullet.transform.position = new Vector3(0, LibPos.position.y, LibPos.position.z);
                // Hides the root renderer and shows every child renderer listed in PrefabLib.
                tempBullet.GetComponent<MeshRenderer>().enabled = false;
                for (int i = 0; i < tempBullet.GetComponent<PrefabLib>().childMeshRenderArray.Length; i++)
                {
                    tempBullet.GetComponent<PrefabLib>().childMeshRenderArray[i].enabled = true;
                }

                for (int i = 0; i < tempBullet.GetComponent<PrefabLib>().AllChilds.Length; i++)
                {
                    // Only children that have a PropObj are toggled; they stay disabled while
                    // falling.
                    if (tempBullet.GetComponent<PrefabLib>().AllChilds[i].GetComponent<PropObj>())
                    {
                        tempBullet.GetComponent<PrefabLib>().AllChilds[i].GetComponent<PropObj>().enabled = false;
                    }
                }


                tempBullet.transform.DOMoveY(0, 0.5f).OnComplete(() =>
                {
                    StartCoroutine(waitForTime(0.2f, () =>
                    {
                        for (int i = 0; i < tempBullet.GetComponent<PrefabLib>().AllChilds.Length; i++)
                        {
                            if (tempBullet.GetComponent<PrefabLib>().AllChilds[i].GetComponent<PropObj>())
                            {
                                tempBullet.GetComponent<PrefabLib>().AllChilds[i].GetComponent<PropObj>().enabled = true;
                            }
                        }

                        StartCoroutine(waitForTime(0.5f, () =>
                        {
                            MoveTween = transform.DOLocalMoveZ(0, 0.5f).OnComplete(() =>
                            {
                                LockBeaviour = false;
                                RandomRange();
                            });
                        }));
                    }));
                });
            });
        });
    }


    /// <summary>
    /// Cooldown for the hit reaction: cleared when the BeHit trigger fires and restored 3 s after
    /// BeHitCallBack.
    /// </summary>
    private bool CanBeHit = true;

    /// <summary>
    /// Turns the collider off and hands the body to physics with an impulse of (±100, 100, 0).
    /// After 3 s it is made kinematic again, which freezes it where it landed.
    /// </summary>
    private void DeadDropDown()
    {
        this.GetComponent<BoxCollider>().enabled = false;
        this.GetComponent<Rigidbody>().isKinematic = false;
        //沿x轴随机方向往下
        GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(0, 2) == 0 ? -1 : 1, 1f, 0) * 100, ForceMode.Impulse);
        StartCoroutine(waitForTime(3, () => { this.GetComponent<Rigidbody>().isKinematic = true; }));
    }

    /// <summary>
    /// Coroutine helper; StopAllCoroutines cancels any pending callbacks.
    /// </summary>
    private IEnumerator waitForTime(float time, Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    private float hurt = 10;

    /// <summary>
    /// Only bullet-tagged hits count, and only while health is positive and death has not started.
    /// Both stage checks run in sequence, so one hit can jump from stage 0 to 2. At BloodsStage
    /// 1000, a drop to 150 sets stage 1 and then stage 2.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Bullet" && CurrentBlood > 0 && !isPlayDieAnimation)
        {
            CurrentBlood -= hurt;
            // The floating number shows the value returned by UseSkillReduceBossHp, the same
            // source InitUI used for hurt.
            CostHPUpdateUI(GameManager._instance.UseSkillReduceBossHp());
            StartCoroutine(UpteHitColor());

            BeHitAnimation();

            if (BossStage == 0 && ((float)CurrentBlood / (float)BloodsStage) < 0.5f)
            {
                BossStage = 1;
                MiddleBehavioursPro();
            }

            if (BossStage == 1 && ((float)CurrentBlood / (float)BloodsStage) < 0.2f)
            {
                BossStage = 2;
                highBehavioursPro();
            }
        }
    }

    /// <summary>
    /// Removes a third of the starting health per call, whatever the current health. With 900
    /// total, the calls leave 600 (no change), 300 (stage 1) and 0 (stage 2). Death then follows on
    /// UpdateUI's next run.
    /// </summary>
    public void CleanScreenCostHurt()
    {
        float HurtValue = (float)BloodsStage / 3f;
        CurrentBlood -= HurtValue;
        CostHPUpdateUI(HurtValue,true);
        StartCoroutine(UpteHitColor());
        BeHitAnimation();

        if (BossStage == 0 && ((float)CurrentBlood / (float)BloodsStage) < 0.5f)
        {
            BossStage = 1;
            MiddleBehavioursPro();
        }

        if (BossStage == 1 && ((float)CurrentBlood / (float)BloodsStage) < 0.2f)
        {
            BossStage = 2;
            highBehavioursPro();
        }
    }

    void HurtEffect()
    {
    }

    /// <summary>
    /// Takes a pooled text object from BulletManager and does nothing if none is returned. It maps
    /// the boss's viewport position (0–1) through fixed scale factors to an anchored UI position.
    /// The big variant is larger, red and offset differently.
    /// </summary>
    private void CostHPUpdateUI(float hurtValue,bool big=false)
    {
        HpManager._instance.ShowBossHpText(CurrentBlood);
        Vector2       viewportPos = Camera.main.WorldToViewportPoint(transform.position);
        GameObject TipHpObj   = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.CubeHp);
        if (TipHpObj != null)
        {
            TipHpObj.transform.parent = SpownText.transform;
            if (big)
            {
                TipHpObj.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 1000);
                TipHpObj.GetComponent<Text>().color = Color.red;
            }
            else
            {
                TipHpObj.GetComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
            }

            // A value of 1000/3 prints as "-333.3333", since the float is not rounded.
            TipHpObj.GetComponent<Text>().text = "-" + hurtValue;
            if (big)
            {
                TipHpObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(viewportPos.x * 750f - 200f, viewportPos.y * 1334f - 150, 0);

            }
            else
            {
                TipHpObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(viewportPos.x * 750f + 50f, viewportPos.y * 1334f + 70, 0);

            }
            TipHpObj.GetComponent<EffectPool>().Move();
        }

    }

    /// <summary>
    /// Eases both fills toward the health ratio: the current fill at rate 10 and the gradient fill
    /// at rate 5, so the gradient lags behind as a trail. Because this runs every sixth frame, each
    /// step covers 6× less of the gap than a per-frame call would.
    /// </summary>
    public void UpdateUI()
    {
        if (CurrentBlood <= 0)
        {
            if (hpCurrent != null)
            {
                float cur = hpCurrent.fillAmount;
                hpCurrent.fillAmount = Mathf.Lerp(cur, 0, Time.deltaTime * 10);
            }

            if (hpGradient != null)
            {
                float gra = hpGradient.fillAmount;
                hpGradient.fillAmount = Mathf.Lerp(gra, 0, Time.deltaTime * 5);
            }

            // DieAnimation guards itself, so repeated calls at zero health do nothing.
            DieAnimation();
            return;
        }

        float percent = ((float)CurrentBlood / (float)BloodsStage);

        if (hpCurrent != null)
        {
            float cur = hpCurrent.fillAmount;
            hpCurrent.fillAmount = Mathf.Lerp(cur, percent, Time.deltaTime * 10);
        }

        if (hpGradient != null)
        {
            float gra = hpGradient.fillAmount;
            hpGradient.fillAmount = Mathf.Lerp(gra, percent, Time.deltaTime * 5);
        }
    }

    private bool isPlayDieAnimation;

    /// <summary>
    /// Runs once: it stops behaviour, plays the death effect and trigger, and shows the boss-death
    /// UI.
    /// </summary>
    private void DieAnimation()
    {
        if (!isPlayDieAnimation)
        {
            isPlayDieAnimation = true;
            DieResetAllBehaviour();
            deadEffect.gameObject.SetActive(true);
            deadEffect.Play();
            animator.SetTrigger("Die");
            HpManager._instance.BossDieUI();
        }
    }

    /// <summary>
    /// Stops every coroutine, including SkillShoot and pending waits. Setting the lock permanently
    /// keeps moveComplete and BeHitCallBack from restarting the loop.
    /// </summary>
    private void DieResetAllBehaviour()
    {
        StopAllCoroutines();
        MoveTween?.Kill();
        ShootTips.transform.gameObject.SetActive(false);
        xuliEffect.transform.gameObject.SetActive(false);
        shootEffect.transform.gameObject.SetActive(false);
        skillEffect.transform.gameObject.SetActive(false);
        skillEffect.transform.parent.GetComponent<BoxCollider>().enabled = false;
        isSkilling   = false;
        LockBeaviour = true;
    }

    /// <summary>
    /// Plays only when layer 0 is in Idle, no action holds the lock, the boss isn't dying and the
    /// cooldown has expired.
    /// </summary>
    private void BeHitAnimation()
    {
        if (CanBeHit)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") && !LockBeaviour && !isPlayDieAnimation)
            {
                CanBeHit = false;
                animator.SetTrigger("BeHit");
            }
        }
    }

    private void ShootAnimation()
    {
        if (!isPlayDieAnimation)
        {
            animator.SetTrigger("Shoot");
        }
    }

    private void SkillAnimation()
    {
        if (!isPlayDieAnimation)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.TankBossXuli);
            animator.SetTrigger("Skill");
        }
    }

    private void IdleAnimation()
    {
        if (!isPlayDieAnimation)
        {
            animator.SetTrigger("Idle");
        }
    }

    /// <summary>
    /// Marks the boss dead, then after 2 s starts the end sequence and the physics drop.
    /// </summary>
    private void DieCallBack()
    {
        isDie = true;
        StartCoroutine(waitForTime(2f, () =>
        {
            StartCoroutine(delayHideEffect());

            DeadDropDown();
        }));
    }

    private void SkillCallBack()
    {
        isSkilling = false;
    }

    /// <summary>
    /// Queues a new move only when no action holds the lock, then returns to Idle and starts the 3
    /// s hit cooldown.
    /// </summary>
    private void BeHitCallBack()
    {
        if (!LockBeaviour)
        {
            RandomRange();
        }

        IdleAnimation();
        StartCoroutine(waitForTime(3, () => { CanBeHit = true; }));
    }

    /// <summary>
    /// In CarzyMode it releases the lock right after firing, without waiting for
    /// ShootCompleteCallBack.
    /// </summary>
    private void ShootCallBack()
    {
        if (!CarzyMode)
        {
            ShootBullet();
        }
        else
        {
            ShootBullet();

            LockBeaviour = false;
            RandomRange();
        }
    }
    private void ShootCompleteCallBack()
    {
        if (!CarzyMode)
        {
            LockBeaviour = false;
            RandomRange();
        }
    }

    /// <summary>
    /// 1.5 s after the drop starts it shows the end reward, then 8 s later calls BossDie and
    /// deactivates the boss. That is 11.5 s after DieCallBack.
    /// </summary>
    IEnumerator delayHideEffect()
    {
        yield return new WaitForSeconds(1.5f);
        GameManager._instance.ShowBossEnd_PigOrDiamed();
        StartCoroutine(EndLast());
    }

    IEnumerator EndLast()
    {
        yield return new WaitForSeconds(8f);
        CarMove._instance.BossDie();
        this.gameObject.SetActive(false);
    }
}
