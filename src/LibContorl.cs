/*
 * Drives one reusable track segment from the moment the player passes it until it is recycled.
 * Awake snapshots the local pose of each child. Update compares the player's z with the segment's
 * far end and, once per pass as guarded by isBack, asks the controller for the current level type
 * to build the next segment. Five seconds later Hide recycles the segment. In common levels it
 * tallies knocked-up obstacles and then either resets and deactivates the segment or removes it
 * through LibsManager. In endless levels it hands the segment back to EndLessLevel. Super levels
 * are removed by DestroyObj instead, and ResetChild depends on the child order still matching the
 * Awake snapshot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// /库类装配
/// </summary>
public class LibContorl : MonoBehaviour
{
    /// <summary>
    /// /记录子物体相对本物体的位置
    /// </summary>
    private List<Vector3> libChildLocalPos = new List<Vector3>();

    /// <summary>
    /// /记录子物体相对本物体的旋转
    /// </summary>
    private List<Quaternion> libChildLocalRotation = new List<Quaternion>();
    /// <summary>
    /// Update overwrites this from GameManager every frame while the game is running, so the value
    /// set in Start or playerRelive is only a starting point.
    /// </summary>
    public Transform player;
    /// <summary>
    /// Assigned only in endless levels; the endless branch of Hide calls it, so that branch relies
    /// on Start having run in an endless level.
    /// </summary>
    private EndLessLevel gameControl;
    private UIManager CommonControl;
    private SuperUIMsg SuperControl;
    /// <summary>
    /// Distance along z from the segment's position to the point the player must pass before the
    /// segment counts as behind. Start sets it from PrefabLib or a DynamicStage child; otherwise it
    /// keeps its serialized value.
    /// </summary>
    public float selfLength;
    /// <summary>
    /// Latch that makes the pass trigger fire only once per pass: it is set when the player passes
    /// and cleared by Hide after recycling.
    /// </summary>
    public bool isBack;

    /// <summary>
    /// /初始化小库之前先保存下初始的状态。
    /// </summary>
    void Awake()
    {
        // The guard keeps the snapshot from being filled twice, which would shift the index
        // pairing that ResetChild uses.
        if (libChildLocalPos.Count == 0)
        {
            foreach (Transform child in transform)
            {
                // Both lists are filled in the same loop, so entry i of each one describes child
                // i.
                libChildLocalPos.Add(child.localPosition);
                libChildLocalRotation.Add(child.localRotation);
            }
        }
    }
    /// <summary>
    /// /按照先前保留的状态初始化子Object位置。
    /// </summary>
    public void ResetChild()
    {
        foreach (Transform child in transform)
        {
            // Motion is cleared before the pose is restored, so leftover velocity does not carry
            // the children away again on the next physics step.
            if (child.GetComponent<Rigidbody>())
            {
                child.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                child.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, 0);
            }
        }
        // Child i gets snapshot entry i. If the segment has gained children since Awake, indexing
        // past the end of the snapshot lists throws an out-of-range exception.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = libChildLocalPos[i];
            transform.GetChild(i).localRotation = libChildLocalRotation[i];
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // 查找玩家
        if (!UIManager._instance.isGameOver)
        {
            // Found by tag only while the game is running; Update overwrites it each frame anyway.
            player = GameObject.FindGameObjectWithTag("PlayerReal").transform;
        }
        // 获取控制脚本
        if (UIManager._instance.leveltype == LevelType.Common)
        {
            CommonControl = GameObject.Find("GameManager").GetComponent<UIManager>();
        }
        else if (UIManager._instance.leveltype == LevelType.Endless)
        {
            // Endless levels subscribe to ReliveEvent so the player reference is refreshed when
            // the player revives.
            UIManager._instance.ReliveEvent.AddListener(playerRelive);
            gameControl = GameObject.FindGameObjectWithTag("EndLessLevelControl").GetComponent<EndLessLevel>();
        }
        else if (UIManager._instance.leveltype == LevelType.SuperLevel)
        {
            SuperControl = GameObject.Find("SuperManager").GetComponent<SuperUIMsg>();
        }
        // 获取该库的长度，默认为存储的库长度。
        if (GetComponent<PrefabLib>())
        {
            // The length defaults to the stored PrefabLib value, and a DynamicStage on the first
            // child overrides it. That lookup requires the segment to have at least one child.
            selfLength = GetComponent<PrefabLib>().SelfLenth;
            if (transform.GetChild(0).GetComponent<DynamicStage>())
            {
                selfLength = transform.GetChild(0).GetComponent<DynamicStage>().Length;
            }

        }
    }

    private void playerRelive()
    {
        player = GameManager._instance.PLayerModle.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs after game over, so segments the player passes then are neither replaced
        // nor recycled.
        if (!UIManager._instance.isGameOver)
        {
            // 更新player
            player = GameManager._instance.PLayerModle.transform;

            // Example: a segment at z = 100 with selfLength 30 fires once the player's z exceeds
            // 130.
            if (transform.position.z + selfLength < player.transform.position.z)
            {

                if (!isBack)
                {
                    // Set before anything is spawned, so later frames in which the player is still
                    // beyond the end do not spawn again; Hide clears it.
                    isBack = true;

                    // StageList is indexed from zero and LevelNum from one, so LevelNum - 1 is the
                    // current level here and the LevelNum index in the checks below is the next
                    // level. Stage type 4 takes the RewardManager branch further down.
                    if (UIManager._instance.leveltype == LevelType.Common && InitData.stageData.StageList[UIManager._instance.LevelNum - 1].stage_type != 4)
                    {


                        // All four cases apply the same rule and differ only in the level
                        // threshold: 75 for version75New and 133 for the others.
                        switch (DataCtrl.Instance.EndlessListVersion)
                        {
                            case GameLoadEndlessListVersion.versionDefault:
                                {
                                    // 根据玩家当前死亡次数，决定产生随机的障碍物还是从编辑器复用
                                    if (UIManager._instance.LevelNum > 133 //走到第133关以后，不再从编辑器产生障碍物，要随机生成。
                                       || DataCtrl.Instance.PLayerDiedCount >= 3    // 当玩家通关总死亡次数大于等于3时，随机。
                                       || DataCtrl.Instance.CurrentLVPLayerDiedCount >= 2    // 当玩家当关关卡死亡次数大于等于2时，随机。
                                       || InitData.stageData.StageList[UIManager._instance.LevelNum].stage_type == 3)    // 当下一关为假随机关时，无限障碍物不从经典关读取。
                                    {

                                        // Even in random mode, every fifth level still reuses
                                        // editor segments (unless its start laid the random course
                                        // after repeated deaths). For example, level 140 reuses and
                                        // level 141 is random.
                                        if (UIManager._instance.LevelNum % 5 == 0 && !UIManager._instance.isRanWanZun)
                                        {
                                            UIManager._instance.dynamicCreateLib();
                                        }
                                        else
                                        {
                                            UIManager._instance.dynamicRandomCreateLib();
                                        }
                                    }
                                    else
                                    {
                                        // Editor segments are reused when no condition holds.
                                        // Example: level 50 with fewer than 3 total deaths, fewer
                                        // than 2 deaths on this level, and a next stage that is
                                        // not type 3.
                                        UIManager._instance.dynamicCreateLib();
                                    }

                                    break;
                                }
                            // Same rule as the default case but with a threshold of 75. Example:
                            // with no deaths, level 81 gets a random segment here but reuses
                            // editor segments under the default case. Level 80 still reuses unless
                            // isRanWanZun is set, because 80 is a multiple of 5.
                            case GameLoadEndlessListVersion.version75New:
                                {
                                    // 根据玩家当前死亡次数，决定产生随机的障碍物还是从编辑器复用
                                    if (UIManager._instance.LevelNum > 75 //走到第75关以后，不再从编辑器产生障碍物，要随机生成。
                                       || DataCtrl.Instance.PLayerDiedCount >= 3    // 当玩家通关总死亡次数大于等于3时，随机。
                                       || DataCtrl.Instance.CurrentLVPLayerDiedCount >= 2    // 当玩家当关关卡死亡次数大于等于2时，随机。
                                       || InitData.stageData.StageList[UIManager._instance.LevelNum].stage_type == 3)    // 当下一关为假随机关时，无限障碍物不从经典关读取。
                                    {
                                        if (UIManager._instance.LevelNum % 5 == 0 && !UIManager._instance.isRanWanZun)
                                        {
                                            UIManager._instance.dynamicCreateLib();
                                        }
                                        else
                                        {
                                            UIManager._instance.dynamicRandomCreateLib();
                                        }
                                    }
                                    else
                                    {
                                        UIManager._instance.dynamicCreateLib();
                                    }
                                    break;
                                }
                            // Same rule and threshold as the default case.
                            case GameLoadEndlessListVersion.version130New:
                                {
                                    //根据玩家当前死亡次数，决定产生随机的障碍物还是从编辑器复用
                                    if (UIManager._instance.LevelNum > 133 //走到第133关以后，不再从编辑器产生障碍物，要随机生成。
                                       || DataCtrl.Instance.PLayerDiedCount >= 3    // 当玩家通关总死亡次数大于等于3时，随机。
                                       || DataCtrl.Instance.CurrentLVPLayerDiedCount >= 2    // 当玩家当关关卡死亡次数大于等于2时，随机。
                                       || InitData.stageData.StageList[UIManager._instance.LevelNum].stage_type == 3)    // 当下一关为假随机关时，无限障碍物不从经典关读取。
                                    {

                                        if (UIManager._instance.LevelNum % 5 == 0 && !UIManager._instance.isRanWanZun)
                                        {
                                            UIManager._instance.dynamicCreateLib();
                                        }
                                        else
                                        {
                                            UIManager._instance.dynamicRandomCreateLib();
                                        }
                                    }
                                    else
                                    {
                                        UIManager._instance.dynamicCreateLib();
                                    }
                                    break;
                                }
                            // The conditions here are identical to those of the version130New
                            // case.
                            case GameLoadEndlessListVersion.version130Now:
                                {
                                    // 根据玩家当前死亡次数，决定产生随机的障碍物还是从编辑器复用
                                    if (UIManager._instance.LevelNum > 133 //走到第133关以后，不再从编辑器产生障碍物，要随机生成。
                                        || DataCtrl.Instance.PLayerDiedCount >= 3    // 当玩家通关总死亡次数大于等于3时，随机。
                                        || DataCtrl.Instance.CurrentLVPLayerDiedCount >= 2    // 当玩家当关关卡死亡次数大于等于2时，随机。
                                        || InitData.stageData.StageList[UIManager._instance.LevelNum].stage_type == 3)    // 当下一关为假随机关时，无限障碍物不从经典关读取。
                                    {

                                        if (UIManager._instance.LevelNum % 5 == 0 && !UIManager._instance.isRanWanZun)
                                        {
                                            UIManager._instance.dynamicCreateLib();
                                        }
                                        else
                                        {
                                            UIManager._instance.dynamicRandomCreateLib();
                                        }
                                    }
                                    else
                                    {
                                        UIManager._instance.dynamicCreateLib();
                                    }
                                    break;
                                }

                        }
                    }
                    else if (UIManager._instance.leveltype == LevelType.Common && InitData.stageData.StageList[UIManager._instance.LevelNum - 1].stage_type == 4)
                    {
                        // Stage type 4 ignores the level threshold and the next-stage check: only
                        // the death counts select random generation, and otherwise RewardManager
                        // builds the next segment instead of UIManager.
                        if (DataCtrl.Instance.PLayerDiedCount >= 3    // 当玩家通关总死亡次数大于等于3时，随机。
                                       || DataCtrl.Instance.CurrentLVPLayerDiedCount >= 2)
                            {
                            UIManager._instance.dynamicRandomCreateLib();
                        }
                        else
                        {
                            RewardManager._instance.dynamicCreateLib();
                        }
                    }

                    // Super levels spawn through SuperUIMsg and are removed by DestroyObj. Hide
                    // still starts below, but it has no branch for this level type, so after its
                    // wait it does nothing.
                    if (UIManager._instance.leveltype == LevelType.SuperLevel)
                    {
                        SuperUIMsg._instance.dynamicCreateLib();
                        // 隐藏库在一段时间后在消失 ， 清空障碍物
                        StartCoroutine(DestroyObj());
                    }

                    // Started for every level type once per pass; the five-second wait leaves the
                    // segment in place behind the player before it is recycled.
                    StartCoroutine(Hide());

                }


            }

        }


    }

    // 延迟消失
    IEnumerator DestroyObj()
    {
        yield return new WaitForSeconds(5);

        // The level type is checked again after the wait, so removal happens only if the game is
        // still in a super level.
        if (UIManager._instance.leveltype == LevelType.SuperLevel)
        {
            // The segment is removed through LibsManager first, then deactivated, and its children
            // are returned to their Awake pose.
            HSOBJ();
            this.gameObject.SetActive(false);
            ResetChild();
        }
    }

    // 道具延迟消失
    public void HSOBJ()
    {
        // Each key is tested on its own as a substring of the object's name. A match passes this
        // object to LibsManager.Delete under that key, which destroys the pooled entry equal to
        // it.
        if (transform.name.Contains("180"))
        {
            LibsManager._instance.Delete("180", transform.gameObject);
        }

        if (transform.name.Contains("181"))
        {
            LibsManager._instance.Delete("181", transform.gameObject);
        }

        if (transform.name.Contains("4"))
        {
            LibsManager._instance.Delete("4", transform.gameObject);
        }

        if (transform.name.Contains("165"))
        {
            LibsManager._instance.Delete("165", transform.gameObject);
        }

        if (transform.name.Contains("166"))
        {
            LibsManager._instance.Delete("166", transform.gameObject);
        }

        if (transform.name.Contains("167"))
        {
            LibsManager._instance.Delete("167", transform.gameObject);
        }

        if (transform.name.Contains("182"))
        {
            LibsManager._instance.Delete("182", transform.gameObject);
        }

        if (transform.name.Contains("106"))
        {
            LibsManager._instance.Delete("106", transform.gameObject);
        }

        if (transform.name.Contains("111"))
        {
            LibsManager._instance.Delete("111", transform.gameObject);
        }
        if (transform.name.Contains("112"))
        {
            LibsManager._instance.Delete("112", transform.gameObject);
        }

        if (transform.name.Contains("113"))
        {
            LibsManager._instance.Delete("113", transform.gameObject);
        }

        if (transform.name.Contains("114"))
        {
            LibsManager._instance.Delete("114", transform.gameObject);
        }

        if (transform.name.Contains("132"))
        {
            LibsManager._instance.Delete("132", transform.gameObject);
        }

        if (transform.name.Contains("133"))
        {
            LibsManager._instance.Delete("133", transform.gameObject);
        }

        if (transform.name.Contains("134"))
        {
            LibsManager._instance.Delete("134", transform.gameObject);
        }

        if (transform.name.Contains("135"))
        {
            LibsManager._instance.Delete("135", transform.gameObject);
        }

        if (transform.name.Contains("136"))
        {
            LibsManager._instance.Delete("136", transform.gameObject);
        }



    }

    // 回弹库
    private IEnumerator Hide()
    {
        yield return new WaitForSeconds(5);
        if (UIManager._instance.leveltype == LevelType.Common)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                // The count has to happen before the ResetChild below, which moves every child
                // back to its snapshot. Example: a barrier whose local y was raised to 18 is
                // counted, while one still at 2 is not.
                if (this.transform.GetChild(i).tag == "Enemy" || this.transform.GetChild(i).tag == "CubeBarrier")
                {   // 统计摧毁的障碍物，Y值大于一定值的

                    if (this.transform.GetChild(i).localPosition.y >= 15)
                    {
                        UIManager._instance.CurrentLVEnemyCount += 1;
                    }
                }
            }

            // 产物中添加了不可回收的库的复用脚本
            if (this.GetComponent<PrefabLib>() && this.GetComponent<PrefabLib>().notRecycle == true)
            {
                // Segments marked notRecycle are destroyed through LibsManager instead of being
                // reset for reuse.
                notRecycleDestory();
            }
            else
            {

                // 无限库的复用
                ResetChild();
                // Every child is reactivated so the segment is complete the next time it is shown.
                for (int i = 0; i < this.transform.childCount; i++)
                {
                    this.transform.GetChild(i).gameObject.SetActive(true);
                }
                isBack = false;
                // GetGameObjectInDic hands out inactive entries, so a segment registered there
                // becomes available again once it is deactivated.
                this.gameObject.SetActive(false);
            }
        }
        else if (UIManager._instance.leveltype == LevelType.Endless)  // 无尽模式的回弹和复用
        {
            // Endless segments are deactivated, unlatched and reset, then given back to
            // EndLessLevel, which is asked for the next segment right away.
            this.gameObject.SetActive(false);
            if (isBack)
            {
                isBack = false;
            }
            // 为添加安全障碍物改变的复用库
            ResetChild();
            gameControl.RebackLib(this.gameObject);
            gameControl.dynamicCreateLib();
        }
    }

    /// <summary>
    /// Uses the same name-to-key matching as HSOBJ over a smaller key set that leaves out 132 to
    /// 136.
    /// </summary>
    public void notRecycleDestory()
    {
        if (gameObject.name.Contains("180"))
        {
            LibsManager._instance.Delete("180", gameObject);
        }

        if (gameObject.name.Contains("181"))
        {
            LibsManager._instance.Delete("181", gameObject);
        }

        if (gameObject.name.Contains("4"))
        {
            LibsManager._instance.Delete("4", gameObject);
        }

        if (gameObject.name.Contains("165"))
        {
            LibsManager._instance.Delete("165", gameObject);
        }

        if (gameObject.name.Contains("166"))
        {
            LibsManager._instance.Delete("166", gameObject);
        }

        if (gameObject.name.Contains("167"))
        {
            LibsManager._instance.Delete("167", gameObject);
        }

        if (gameObject.name.Contains("182"))
        {
            LibsManager._instance.Delete("182", gameObject);
        }

        if (gameObject.name.Contains("106"))
        {
            LibsManager._instance.Delete("106", gameObject);
        }

        if (gameObject.name.Contains("111"))
        {
            LibsManager._instance.Delete("111", gameObject);
        }
        if (gameObject.name.Contains("112"))
        {
            LibsManager._instance.Delete("112", gameObject);
        }

        if (gameObject.name.Contains("113"))
        {
            LibsManager._instance.Delete("113", gameObject);
        }

        if (gameObject.name.Contains("114"))
        {
            LibsManager._instance.Delete("114", gameObject);
        }



    }


}
