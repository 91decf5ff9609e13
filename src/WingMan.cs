/*
 * Controls one wingman: each frame it moves toward a follow or orbit point by a fixed step, flags
 * arrival, and from then on fires pooled bullets on a timer. Start copies the selected ammo's
 * figures from DataCtrl into shared fields on Test._instance, so whichever wingman starts last
 * sets them for all, and works out the pool suffix bulletNum. Update calls the move method for its
 * side and sets isArriveMove once the position matches the target while UIManager is not firing; a
 * WingManRotate on the first child reads that flag to switch to orbiting.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using DG.Tweening;

public class WingMan : MonoBehaviour
{
    public WingmanMoveType MoveType;
    /// <summary>
    /// Holds only the most recently woken wingman, so with one on each side the other cannot be
    /// reached through it.
    /// </summary>
    public static WingMan _instance;

    /// <summary>
    /// 是否跟随玩家
    /// </summary>
    public bool isFollowPLayer;
    /// <summary>
    /// 0是右边1是左边
    /// </summary>
    public int LeftOrRight;
    /// <summary>
    /// 索引计数
    /// </summary>
    public float times;
    /// <summary>
    /// 僚机开火位置
    /// </summary>
    public GameObject BulletPos;

    public List<GameObject> deadeff=new List<GameObject>();

    /// <summary>
    /// Suffix for the pool key "Green" + bulletNum, used by every model that WangmanFirebullet does
    /// not name.
    /// </summary>
    public int bulletNum;

    /// <summary>
    /// 到达目标点
    /// </summary>
    public bool isArriveMove;
    public bool isFirstArrive;

    /// <summary>
    /// When set, Update drives the wingman forward at 30 units per second, apart from the follow
    /// and fire logic.
    /// </summary>
    public bool GameIsSuccess;

    void Awake()
    {
        _instance = this;
    }


    void Start()
    {
        // The fire point is the first child's first child; that first child must also carry the
        // WingManRotate that the move methods write to.
        BulletPos = transform.GetChild(0).GetChild(0).transform.gameObject;

        //使用普通弹药 设置僚机弹药参数

        if (transform.name == "body_mod_01 (21)(Clone)")
        {
            // One named model gets a fixed lifetime of 0.05 and a speed of 500; every other model
            // takes fadetime and throwforce from the selected ammo.
            Test._instance.LJ_ManBulletDestroy = 0.05f;
            Test._instance.LJ_ManBulletSpeed = 500;
        }
        else
        {
            Test._instance.LJ_ManBulletDestroy =
           DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
            Test._instance.LJ_ManBulletSpeed =
            DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].bullet_throwforce;
        }

        // The fire interval is twice the ammo's generation value; with 0.3, a shot comes roughly
        // every 0.6 s.
        Test._instance.LJ_ManBulletInstance =
            DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_generation * 2;



        //1、寻找僚机 发射的子弹有多少个
        if (DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].secondId - 1 == 50)
        {
            // When the selected ammo's secondId is 51, bulletNum is 50; otherwise it is the next
            // entry's secondId minus one, such as 8 giving 7, so the selected index must not be
            // the last in AmmoLists.
            bulletNum = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].secondId - 1;
        }
        else
        {
            bulletNum =
                DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo + 1].secondId - 1;
        }

        //2、根据僚机功能
        if (MoveType == WingmanMoveType.FollowMove)
        {
            // Follow-mode wingmen are scaled down to 0.7.
            transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }

        if (DataCtrl.Instance.CurrentMode == 1)
        {
            // In mode 1 the second child under the first child is switched on.
            transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
    }

    void Update()
    {

        if (isFollowPLayer)
        {
            ///右边
            if (LeftOrRight == 0)
            {
                wangmanMoveRight();

                if (MoveType == WingmanMoveType.FollowMove)
                {
                    // MoveTowards returns the target itself once within the 0.5 step, so Vector3's
                    // approximate equality holds from then on; a moving target counts as reached
                    // only on frames when it is that close.
                    if (transform.position == GameManager._instance.FollowPosOne.transform.position && !UIManager._instance.isFireBullet)
                    {
                        isArriveMove = true;
                    }
                }
                else if (transform.position == WingWanManager._instance.RotateWingMan.transform.position && !UIManager._instance.isFireBullet)
                {
                    // Right-side wingmen that are not in follow mode head for
                    // WingWanManager.RotateWingMan instead.
                    isArriveMove = true;
                }
            }
            else
            {
                // The left wingman always goes to FollowPosTwo, whatever its MoveType.
                wangmanMoveLeft();
                if (transform.position == GameManager._instance.FollowPosTwo.transform.position && !UIManager._instance.isFireBullet)
                {
                    isArriveMove = true;
                }
            }
        }

        // Nothing in this class clears isArriveMove, so once set it makes the fire timer run every
        // frame.
        if (isArriveMove)
        {
            WangmanFirebullet();
        }

        if (GameIsSuccess)
        {
            transform.Translate(Vector3.forward * 30f * Time.deltaTime);
        }
    }

    /// <summary>
    /// 右边僚机移动
    /// </summary>
    public void wangmanMoveRight()
    {
        // The step is a fixed 0.5 units per frame, not scaled by deltaTime.
        if (MoveType == WingmanMoveType.FollowMove)
        {
            transform.position = Vector3.MoveTowards(transform.position, GameManager._instance.FollowPosOne.transform.position, 0.5f);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, WingWanManager._instance.RotateWingMan.transform.position, 0.5f);

        }
        //角色朝向
        transform.GetChild(0).GetComponent<WingManRotate>().num = 1;
    }

    /// <summary>
    /// 左边僚机移动
    /// </summary>
    public void wangmanMoveLeft()
    {
        transform.position = Vector3.MoveTowards(transform.position, GameManager._instance.FollowPosTwo.transform.position, 0.5f);
        transform.GetChild(0).GetComponent<WingManRotate>().num = 2;
    }

    /// <summary>
    /// 僚机开火
    /// </summary>
    public void WangmanFirebullet()
    {
        // Frame time builds up until it exceeds the interval; the timer then resets to zero and
        // drops any overshoot.
        times += Time.deltaTime;

        if (times > Test._instance.LJ_ManBulletInstance)
        {
            times = 0;

            // Four named models use fixed pool keys; any other uses "Green" plus bulletNum, such
            // as Green7.
            if (transform.name == "body_mod_01 (16)(Clone)")
            {
                BulletManager._Instance.g_ButtleName = "GreenSunWuKong";
            }
            else if (transform.name == "body_mod_01 (8)(Clone)")
            {
                BulletManager._Instance.g_ButtleName = "GreenJieBa";
            }
            else if (transform.name == "body_mod_01 (35)(Clone)")
            {
                BulletManager._Instance.g_ButtleName = "GreenSBD";
            }
            else if (transform.name == "body_mod_01 (21)(Clone)")
            {
                BulletManager._Instance.g_ButtleName = "GreenLuFei";
            }
            else
            {
                BulletManager._Instance.g_ButtleName = "Green" + bulletNum;
            }

            GameObject buttle;

            if (transform.name == "body_mod_01 (35)(Clone)")
            {
                buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
            }
            else
            {
                 buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
            }

            if (buttle == null)
            {
                if (transform.name == "body_mod_01 (35)(Clone)")
                {
                    buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                }
                else
                {
                    buttle = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.g_ButtleName);
                }
            }

            // If the pool still gives nothing, this frame's shot is skipped, and the timer has
            // already been reset.
            if (buttle == null)
            {
                return;
            }

            if (transform.name == "body_mod_01 (35)(Clone)")
            {
                buttle.transform.GetComponent<bullet>().isWingManRomanesque = true;
            }
            // Flags the bullet as fired by a wingman; one model also sets isWingManRomanesque.
            buttle.transform.GetComponent<bullet>().isWingMan = true;

            if (buttle != null)
            {
                buttle.GetComponent<Rigidbody>().mass = 900;

                if (DataCtrl.Instance.CurrentMode != 1)
                {
                    // Outside mode 1, a Green24 instance takes CarMove's green bullet material.
                    if (buttle.transform.name == "Green24(Clone)")
                    {
                        Material GreenModleBulletMaterial = CarMove._instance.GreenModleBulletMaterial;

                        buttle.GetComponent<Renderer>().material = GreenModleBulletMaterial;
                    }
                }

                if (transform.name == "body_mod_01 (35)(Clone)")
                {
                    // That model spawns 11.3 up and 9 ahead of BulletPos when CarMove.isBossBired
                    // is false, or 2.3 up and 4 ahead with gravity off otherwise; all others spawn
                    // 1.3 up and 4 ahead.
                    if (!CarMove._instance.isBossBired)
                    {
                        buttle.transform.position =
                            new Vector3(BulletPos.transform.position.x,
                            BulletPos.transform.position.y + 11.3f,
                            BulletPos.transform.position.z + 9f);
                    }
                    else
                    {
                        buttle.transform.position =
                          new Vector3(BulletPos.transform.position.x,
                          BulletPos.transform.position.y + 2.3f,
                          BulletPos.transform.position.z + 4);
                        buttle.transform.GetComponent<Rigidbody>().useGravity = false;
                    }
                }
                else
                {
                    buttle.transform.position =
                              new Vector3(BulletPos.transform.position.x,
                              BulletPos.transform.position.y + 1.3f,
                              BulletPos.transform.position.z + 4);
                }
            }
            else
            {
                return;
            }

            Rigidbody _rigidbody = buttle.GetComponent<Rigidbody>();

            // Speed is only set when Test.type is test (the mode the game runs in); otherwise the
            // bullet keeps whatever motion it already had.
            if (Test._instance.type == GameType.test)
            {
                if (transform.name == "body_mod_01 (35)(Clone)")
                {
                    if (!CarMove._instance.isBossBired)
                    {
                        // In the non-boss case the bullet gets no velocity: it is laid flat, made
                        // solid, tweened up to Y 30 over 0.5 s and then down to Y 3.
                        buttle.transform.localRotation = Quaternion.Euler(90, 0, 0); //模拟飞碟

                        buttle.transform.GetComponent<BoxCollider>().isTrigger = false;
                        buttle.transform.DOMoveY(30, 0.5f).OnComplete(() =>
                        {
                            buttle.transform.DOMoveY(3, 0.5f);
                        });
                    }
                    else
                    {
                        buttle.transform.localRotation = Quaternion.Euler(0, 0, 0); 
                        // Velocity runs along world +Z; this model adds 30 to the shared speed in
                        // the boss case.
                        _rigidbody.velocity = new Vector3(0, 0, 1) * (Test._instance.LJ_ManBulletSpeed + 30f);
                    }
                }
                else
                {
                    _rigidbody.velocity = new Vector3(0, 0, 1) * Test._instance.LJ_ManBulletSpeed;
                }
            }
        }
    }
}
