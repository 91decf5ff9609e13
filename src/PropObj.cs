/*
 * Runs per-frame behaviour for an obstacle chosen by Type. Drop and missile obstacles look up the
 * player by object name each frame and compare distance and Z. A drop obstacle shows a hint on its
 * parent's second child, plays an alert once and then lets its Rigidbody fall. A missile flies
 * along its local -Z and turns on its effect children. A side pendulum just spins, a plane drop
 * starts flying once its first child sinks below a height, and DropHuanyuan returns a drop
 * obstacle to its held state.
 */
using UnityEngine;

public class PropObj : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so with several obstacles in a scene it refers to whichever one woke last.
    /// </summary>
    public static PropObj _instance;

    /// <summary>
    /// Selects the Update branch; a value with no case does nothing each frame.
    /// </summary>
    public Barrier Type;

    /// <summary>
    /// 玩家对象
    /// </summary>
    public GameObject PLayerTarget;

    /// <summary>
    /// Header only labels the field in the Inspector; DropObjDic is the range for showing the hint
    /// and playing the alert.
    /// </summary>
    [Header("特效提示信息与玩家的距离")]
    public float DropObjDic;
    /// <summary>
    /// Within this range the Rigidbody is made non-kinematic so the obstacle falls; it is checked
    /// separately from DropObjDic.
    /// </summary>
    [Header("障碍物与玩家多少距离开始掉落")]
    public float DropDownDic;
    [Header("掉落障碍物提示距离")]
    public float DropDownDropDic;
    [Header("侧摆锤旋转速度")]
    public float SideBobRotateSpeed;
    [Header("子弹飞行速度")]
    public float MissileBarrierSpeed;
    /// <summary>
    /// Missiles move only while the player is closer than this and still at a smaller Z than the
    /// missile.
    /// </summary>
    [Header("配置飞行障碍物与玩家的距离")]
    public float MissileBarrierDic;
    //是否已经进入检测范围
    public bool MissileIsRun;

    bool DropObjEff = false;

    public bool isPLAYERaudio;

    /// <summary>
    /// Latches the alert sound so it plays once per approach; it is cleared when the player leaves
    /// range or the obstacle lands.
    /// </summary>
    public bool isPlayerAlert;
    public bool isBreakDrop;

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        MissileIsRun = false;
    }

    // Update is called once per frame
    void Update()
    {

        switch (Type)
        {
            case Barrier.Drop_Barrier:
                // Find searches by name each frame. With no player object, the drop and missile
                // branches do nothing and leave flags and physics as they were.
                if (GameObject.Find("PLayerNow(Clone)") != null)
                {
                    PLayerTarget = GameObject.Find("PLayerNow(Clone)");
                    float dis = Vector3.Distance(this.gameObject.transform.position, PLayerTarget.transform.position);
                    if (dis < DropObjDic && transform.position.z > PLayerTarget.transform.position.z)
                    {
                        //提示组件放大，出现提示
                        this.transform.parent.GetChild(1).gameObject.SetActive(true);
                        // The inner z check repeats the outer one, so the alert sound plays once
                        // while the player stays within range.
                        if (!isPlayerAlert && transform.position.z > PLayerTarget.transform.position.z)
                        {
                            this.transform.GetComponent<AudioSource>().Play();
                            isPlayerAlert = true;
                        }
                        else
                        {
                            isPlayerAlert = true;
                        }
                    }
                    else
                    {
                        // Outside the hint range the obstacle is held kinematic, but the check
                        // below can release it in the same frame. This happens once the player has
                        // passed it (its Z no longer greater) while still within DropDownDic.
                        isPlayerAlert = false;
                        isBreakDrop = false;
                        this.transform.GetComponent<Rigidbody>().isKinematic=true;
                    }
                    //玩家走过距离开始掉落
                    if (dis < DropDownDic && !isBreakDrop)
                    {
                        // Example: with DropObjDic 30 and DropDownDic 10, at 25 units the hint and
                        // sound start while the body stays held, and at 8 units the body is
                        // released to fall.
                        this.transform.GetComponent<Rigidbody>().isKinematic = false;
                    }

                    // A localPosition.y at or below 3.5 counts as landed: the hint is hidden,
                    // flags are cleared, the body is held again and the alert sound is stopped.
                    if (this.transform.localPosition.y <= 3.5f)
                    {
                        this.transform.parent.GetChild(1).gameObject.SetActive(false);
                        isPlayerAlert = false;
                        isBreakDrop = false;
                        this.transform.GetComponent<Rigidbody>().isKinematic = true;
                        AudioCtrl.Instance.StopSfx(AudioSFXType.ALERT);
                    }
                }
                break;
            case Barrier.Side_Bob:
                // Turns about its own up axis at SideBobRotateSpeed degrees per second.
                transform.Rotate(Vector3.up * SideBobRotateSpeed * Time.deltaTime);
                break;
            case Barrier.Missile_Barrier:
                if (GameObject.Find("PLayerNow(Clone)") != null)
                {
                    PLayerTarget = GameObject.Find("PLayerNow(Clone)");
                    float dis = Vector3.Distance(this.gameObject.transform.position, PLayerTarget.transform.position);
                    if (dis < MissileBarrierDic && transform.position.z > PLayerTarget.transform.position.z)
                    {
                        // isPLAYERaudio makes the launch sound play once per approach.
                        if (!isPLAYERaudio)
                        {
                            this.transform.GetComponent<AudioSource>().Play();
                            isPLAYERaudio = true;
                        }
                        MissileIsRun = true;

                    }
                    else
                    {
                        MissileIsRun = false;
                        isPLAYERaudio = false;
                        // Leaving range hides effect children 1 and 2 and stops the movement, but
                        // child 0 keeps isRotate as it was.
                        this.transform.GetChild(2).gameObject.SetActive(false);
                        this.transform.GetChild(1).gameObject.SetActive(false);
                    }

                    if (MissileIsRun == true)
                    {
                        // Translate works in local space by default, so the missile travels along
                        // its own -Z at MissileBarrierSpeed units per second.
                        transform.Translate(Vector3.back * MissileBarrierSpeed * Time.deltaTime);
                        this.transform.GetChild(2).gameObject.SetActive(true);
                        this.transform.GetChild(1).gameObject.SetActive(true);
                        this.transform.GetChild(0).GetComponent<MissileRotate>().isRotate = true;
                    }
                }
                break;
            case Barrier.PLaneDrop:
                // This branch does not depend on the player: movement starts once child 0 is below
                // world Y 5, at a fixed 20 units per second along local -Z.
                if (this.transform.GetChild(0).transform.position.y < 5)
                {
                    transform.Translate(Vector3.back * 20 * Time.deltaTime);
                    this.transform.GetChild(2).gameObject.SetActive(true);
                    this.transform.GetChild(1).gameObject.SetActive(true);
                    this.transform.GetChild(0).GetComponent<MissileRotate>().isRotate = true;
                }
                if (this.transform.position.y <= 0.5f)
                {
                    // At or below world Y 0.5 the body is made kinematic, so physics forces no
                    // longer move it.
                    this.transform.GetComponent<Rigidbody>().isKinematic = true;
                }
                break;
        }
    }
    public void DropHuanyuan()
    {
        // Only drop obstacles are reset; for any other Type the call does nothing.
        if (Type == Barrier.Drop_Barrier)
        {
            this.transform.parent.GetChild(1).gameObject.SetActive(false);
            isPlayerAlert = false;
            isBreakDrop = false;
            this.transform.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

}
