/*
 * Runs the achievement task panel: nine task items, each showing one tier of a tiered goal with
 * its progress, reward and claim button. Start splits the configured achievements by type into
 * nine tier lists and draws the first texts. ShowTaskBG loads counters and claim levels from
 * PlayerPrefs, toggles claim buttons and opens the panel. A claim, single through AllBtnGet or
 * double through DoubleGetTask, pays the shown reward, stores the claimed tier's target in
 * TaskType_N, raises ClassNow, saves both, and then calls RefreshButton and RefreshUI. Counters
 * are re-read from PlayerPrefs into GameMessage._instance before every refresh or claim.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// Every method assumes the same layout for each task item: child 1 holds the description Text,
/// child 2 the progress Text, child 4 the reward Text and child 5 the claim Button.
/// AllTaskPrefabs[k] must be the item for achievement type k+1, because each index is tied to one
/// tier list and one set of PlayerPrefs keys.
/// </summary>
public class TaskUIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. Unity does not fix the Awake order across objects, so other objects can
    /// rely on it being set from their Start onward, but not during their own Awake.
    /// </summary>
    public static TaskUIManager _instance;
    // 任务界面 背景
    public GameObject TaskBG;
    /// <summary>
    /// Pressing it runs ShowTaskBG, which reloads everything before showing the panel; the listener
    /// is bound in Start.
    /// </summary>
    public Button ToTask;
    /// <summary>
    /// Bound to CloseTask. Nothing needs saving on close, because every claim writes its results to
    /// PlayerPrefs straight away.
    /// </summary>
    public Button BtnCloseTask;
    // 双倍领取按钮
    public Button BtnDoubleGetTask;
    // 任务Item   按钮领取
    public GameObject TaskParents;
    public GameObject TaskPrefabs;
    /// <summary>
    /// Indexed directly as 0 to 8 in RefreshButton, RefreshUI and both claim handlers, so it needs
    /// at least nine entries in the order of achievement types 1 to 9. Start binds AllBtnGet to
    /// child 5 of every entry.
    /// </summary>
    public GameObject[] AllTaskPrefabs;
    // 记录 进度  刷新时 根据进度刷新
    public int Finish_LevelClassNow;
    public int NoFinish_LevelClassNow;
    public int Break_HP_BarrierClassNow;
    public int Break_BarrierClassNow;
    public int Break_BoomClassNow;
    public int Unlock_GunClassNow;
    public int Unlock_ManClassNow;
    public int Unlock_ActionClassNow;
    public int All_LoginClassNow;


    //  记录 成就任务 所达到的目标
    public int TaskType_0;
    /// <summary>
    /// TaskType_0 to TaskType_8 hold the target (parm1) of the last tier claimed for each item, or
    /// 0 before any claim because PlayerPrefs.GetInt returns 0 for a missing key. RefreshUI shows
    /// the first tier whose target is greater than this value. For example, with targets 5 and 10
    /// and TaskType_0 = 5, item 0 shows tier 1.
    /// </summary>
    public int TaskType_1;
    public int TaskType_2;
    public int TaskType_3;
    public int TaskType_4;
    public int TaskType_5;
    public int TaskType_6;
    public int TaskType_7;
    public int TaskType_8;
    /// <summary>
    /// There is one list per achievement type from 1 to 9, filled in Start in AchievementList
    /// order, so a position in the list is a tier index. parm1 is used as the tier's target count
    /// and parm2 as its reward. The longest checks in RefreshButton and RefreshUI read up to index
    /// 5, 6, 6, 6, 7, 4, 4, 4 and 5 of these lists, in declaration order.
    /// </summary>
    public List<TaskModle> Finish_Level = new List<TaskModle>();
    public List<TaskModle> NoFinish_Level = new List<TaskModle>();
    public List<TaskModle> Break_HP_Barrier = new List<TaskModle>();
    public List<TaskModle> Break_Barrier = new List<TaskModle>();
    public List<TaskModle> Break_Boom = new List<TaskModle>();
    public List<TaskModle> Unlock_Gun = new List<TaskModle>();
    public List<TaskModle> Unlock_Man = new List<TaskModle>();
    public List<TaskModle> Unlock_Action = new List<TaskModle>();
    public List<TaskModle> All_Login = new List<TaskModle>();
    // 是否显示 双倍领取
    public bool isShowDoubleButton;
    /// <summary>
    /// IsShowDoubleBtn moves this container back to local (0,0,0) each time the panel opens.
    /// </summary>
    public GameObject PrefabsParent;
    private void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Unity calls Start after the scene's Awake calls. By then listeners are bound and the lists
    /// are filled before the first RefreshUI runs.
    /// </summary>
    void Start()
    {       
        // The double claim has no target item of its own. DoubleGetTask sweeps every item whose
        // claim button is showing.
        BtnDoubleGetTask.onClick.AddListener(DoubleGetTask);
        for (int i = 0; i < AllTaskPrefabs.Length; i++)
        {
            // Every item's claim button shares this one handler. AllBtnGet tells the items apart
            // by comparing the pressed button's parent with each entry of AllTaskPrefabs.
            AllTaskPrefabs[i].transform.GetChild(5).GetComponent<Button>().onClick.AddListener(AllBtnGet);
        }
        // Opening goes through ShowTaskBG, so the claim levels are loaded from PlayerPrefs before
        // the buttons are evaluated.
        ToTask.onClick.AddListener(ShowTaskBG);

        BtnCloseTask.onClick.AddListener(CloseTask);

        // Sorts the configured achievements into the nine tier lists by type. Entries with any
        // other type go into no list. The lists are not cleared first, so running this a second
        // time would add duplicate tiers.
        for (int i = 0; i < InitData.taskData.AchievementList.Count; i++)
        {
            // Each entry is tested against all nine types, one if after another. An entry matches
            // at most one of them, so each entry lands in at most one list.
            if (InitData.taskData.AchievementList[i].type == 1)
            {
                Finish_Level.Add(InitData.taskData.AchievementList[i]);
            }
            if (InitData.taskData.AchievementList[i].type == 2)
            {
                NoFinish_Level.Add(InitData.taskData.AchievementList[i]);
            }
            if (InitData.taskData.AchievementList[i].type == 3)
            {
                Break_HP_Barrier.Add(InitData.taskData.AchievementList[i]);
            }
            if (InitData.taskData.AchievementList[i].type == 4)
            {
                Break_Barrier.Add(InitData.taskData.AchievementList[i]);
            }
            if (InitData.taskData.AchievementList[i].type == 5)
            {
                Break_Boom.Add(InitData.taskData.AchievementList[i]);
            }
            if (InitData.taskData.AchievementList[i].type == 6)
            {
                Unlock_Gun.Add(InitData.taskData.AchievementList[i]);
            }
            if (InitData.taskData.AchievementList[i].type == 7)
            {
                Unlock_Man.Add(InitData.taskData.AchievementList[i]);
            }
            if (InitData.taskData.AchievementList[i].type == 8)
            {
                Unlock_Action.Add(InitData.taskData.AchievementList[i]);
            }
            if (InitData.taskData.AchievementList[i].type == 9)
            {
                // Type 9 goes to the cumulative sign-in list, which is item 8 on screen.
                All_Login.Add(InitData.taskData.AchievementList[i]);
            }
        }
        // Draws the initial texts. It reads GameMessage._instance and PlayerPrefs, so both must be
        // ready when this Start runs. The ClassNow fields are still 0 here, but RefreshUI picks
        // tiers by TaskType alone, so the texts already match the saved progress.
        RefreshUI();
    }


    // Update is called once per frame
    void Update()
    {

    }
    // 展示 任务界面  刷新
    public void ShowTaskBG()
    {
        // Brings the nine progress counters from PlayerPrefs into GameMessage, so that
        // RefreshButton below compares fresh values.
        GameMessage._instance.Finish_LevelNum = PlayerPrefs.GetInt(AllKeyCtrl.Finish_LevelNum_Key);
        GameMessage._instance.NoFinish_LevelNum = PlayerPrefs.GetInt(AllKeyCtrl.NoFinish_LevelNum_Key);
        GameMessage._instance.Break_HP_BarrierNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_HP_BarrierNum_Key);
        GameMessage._instance.Break_BarrierNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_BarrierNum_Key);
        GameMessage._instance.Break_BoomNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_BoomNum_Key);
        GameMessage._instance.Unlock_GunNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_GunNum_Key);
        GameMessage._instance.Unlock_ManNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_ManNum_Key);
        GameMessage._instance.Unlock_ActionNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_ActionNum_Key);
        GameMessage._instance.All_LoginNum = PlayerPrefs.GetInt(AllKeyCtrl.All_LoginNum_Key);

        // This is the only place the claim levels are loaded. AllBtnGet and DoubleGetTask index
        // the tier lists with them, so the panel must have opened at least once before a claim
        // uses the saved levels.
        Finish_LevelClassNow = PlayerPrefs.GetInt(AllKeyCtrl.Finish_Level_ClassNow_Key);
        NoFinish_LevelClassNow = PlayerPrefs.GetInt(AllKeyCtrl.NoFinish_Level_ClassNow_Key);
        Break_HP_BarrierClassNow = PlayerPrefs.GetInt(AllKeyCtrl.Break_HP_Barrier_ClassNow_Key);
        Break_BarrierClassNow = PlayerPrefs.GetInt(AllKeyCtrl.Break_Barrier_ClassNow_Key);
        Break_BoomClassNow = PlayerPrefs.GetInt(AllKeyCtrl.Break_Boom_ClassNow_Key);
        Unlock_GunClassNow = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_Gun_ClassNow_Key);
        Unlock_ManClassNow = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_Man_ClassNow_Key);
        Unlock_ActionClassNow = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_Action_ClassNow_Key);
        All_LoginClassNow = PlayerPrefs.GetInt(AllKeyCtrl.All_Login_ClassNow_Key);

        // Only resets the item container's position. No button visibility changes here.
        IsShowDoubleBtn();
        // RefreshButton needs the ClassNow values read just above, since they decide which tier's
        // target each counter is compared with.
        RefreshButton();
        // RefreshUI reads the counters again itself, so text and buttons both reflect the same
        // stored values.
        RefreshUI();
        // The panel is shown last, after every text and button is up to date.
        TaskBG.SetActive(true);
    }

    //  刷新按钮
    public void RefreshButton()
    {
        //  刷新前预制体的顺序应没变


        //  预制体 是否达成条件
        for (int i = 0; i < AllTaskPrefabs.Length; i++)
        {
            // For each item the chain tests only the tier at index ClassNow. A branch matches when
            // ClassNow equals its index and the counter has reached that tier's parm1. A match
            // shows the claim button and hides the progress text. If nothing matches, nothing
            // changes, because this method never hides a button; the claim handlers do that.
            // Example: Finish_LevelClassNow = 1, Finish_LevelNum = 12, Finish_Level[1].parm1 = 10.
            // The first branch fails on ClassNow and the second passes.
            if (i == 0)
            {
                // Each condition reads its list entry before testing ClassNow, so every earlier
                // entry is indexed on the way to a match. This first test has its operands
                // reversed but means the same counter >= target.
                if (Finish_Level[0].parm1 <= GameMessage._instance.Finish_LevelNum && Finish_LevelClassNow == 0)
                {
                    // The button and the progress text swap places, so a reached tier shows the
                    // button where its count was.
                    AllTaskPrefabs[0].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[0].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Finish_LevelNum >= Finish_Level[1].parm1 && Finish_LevelClassNow == 1)
                {
                    // Identical effect for every level of this item; only the tier whose target is
                    // compared changes.
                    AllTaskPrefabs[0].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[0].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Finish_LevelNum >= Finish_Level[2].parm1 && Finish_LevelClassNow == 2)
                {
                    AllTaskPrefabs[0].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[0].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Finish_LevelNum >= Finish_Level[3].parm1 && Finish_LevelClassNow == 3)
                {
                    AllTaskPrefabs[0].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[0].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Finish_LevelNum >= Finish_Level[4].parm1 && Finish_LevelClassNow == 4)
                {
                    // Here the two SetActive calls come in the opposite order. Each touches a
                    // different child, so the result is the same.
                    AllTaskPrefabs[0].transform.GetChild(2).gameObject.SetActive(false);
                    AllTaskPrefabs[0].transform.GetChild(5).gameObject.SetActive(true);
                }
                else if (GameMessage._instance.Finish_LevelNum >= Finish_Level[5].parm1 && Finish_LevelClassNow == 5)
                {
                    // Index 5 is the highest tier checked for item 0. Once Finish_LevelClassNow
                    // reaches 6, no branch matches and the button keeps whatever state it already
                    // had.
                    AllTaskPrefabs[0].transform.GetChild(2).gameObject.SetActive(false);
                    AllTaskPrefabs[0].transform.GetChild(5).gameObject.SetActive(true);
                }
            }
            else if (i == 1)
            {
                // The failure-count item (type 2) checks tiers 0 to 6 against NoFinish_LevelNum.
                if (NoFinish_Level[0].parm1 <= GameMessage._instance.NoFinish_LevelNum && NoFinish_LevelClassNow == 0)
                {
                    AllTaskPrefabs[1].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[1].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.NoFinish_LevelNum >= NoFinish_Level[1].parm1 && NoFinish_LevelClassNow == 1)
                {
                    AllTaskPrefabs[1].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[1].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.NoFinish_LevelNum >= NoFinish_Level[2].parm1 && NoFinish_LevelClassNow == 2)
                {
                    AllTaskPrefabs[1].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[1].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.NoFinish_LevelNum >= NoFinish_Level[3].parm1 && NoFinish_LevelClassNow == 3)
                {
                    AllTaskPrefabs[1].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[1].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.NoFinish_LevelNum >= NoFinish_Level[4].parm1 && NoFinish_LevelClassNow == 4)
                {
                    AllTaskPrefabs[1].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[1].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.NoFinish_LevelNum >= NoFinish_Level[5].parm1 && NoFinish_LevelClassNow == 5)
                {
                    AllTaskPrefabs[1].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[1].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.NoFinish_LevelNum >= NoFinish_Level[6].parm1 && NoFinish_LevelClassNow == 6)
                {
                    // This is the last tier checked for item 1; a level of 7 or more matches
                    // nothing.
                    AllTaskPrefabs[1].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[1].transform.GetChild(2).gameObject.SetActive(false);
                }
            }
            else if (i == 2)
            {
                // Item 2 (type 3) compares Break_HP_BarrierNum with tiers 0 to 6.
                if (Break_HP_Barrier[0].parm1 <= GameMessage._instance.Break_HP_BarrierNum && Break_HP_BarrierClassNow == 0)
                {
                    AllTaskPrefabs[2].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[2].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_HP_BarrierNum >= Break_HP_Barrier[1].parm1 && Break_HP_BarrierClassNow == 1)
                {
                    AllTaskPrefabs[2].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[2].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_HP_BarrierNum >= Break_HP_Barrier[2].parm1 && Break_HP_BarrierClassNow == 2)
                {
                    AllTaskPrefabs[2].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[2].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_HP_BarrierNum >= Break_HP_Barrier[3].parm1 && Break_HP_BarrierClassNow == 3)
                {
                    AllTaskPrefabs[2].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[2].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_HP_BarrierNum >= Break_HP_Barrier[4].parm1 && Break_HP_BarrierClassNow == 4)
                {
                    AllTaskPrefabs[2].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[2].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_HP_BarrierNum >= Break_HP_Barrier[5].parm1 && Break_HP_BarrierClassNow == 5)
                {
                    AllTaskPrefabs[2].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[2].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_HP_BarrierNum >= Break_HP_Barrier[6].parm1 && Break_HP_BarrierClassNow == 6)
                {
                    AllTaskPrefabs[2].transform.GetChild(5).gameObject.SetActive(true);
                    // At the top tier of item 2 the button can still appear once; after that claim
                    // the level is 7 and the chain goes quiet.
                    AllTaskPrefabs[2].transform.GetChild(2).gameObject.SetActive(false);
                }
            }
            else if (i == 3)
            {
                // Item 3 (type 4) uses Break_BarrierNum, also with seven tiers.
                if (Break_Barrier[0].parm1 <= GameMessage._instance.Break_BarrierNum && Break_BarrierClassNow == 0)
                {
                    AllTaskPrefabs[3].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[3].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BarrierNum >= Break_Barrier[1].parm1 && Break_BarrierClassNow == 1)
                {
                    AllTaskPrefabs[3].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[3].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BarrierNum >= Break_Barrier[2].parm1 && Break_BarrierClassNow == 2)
                {
                    AllTaskPrefabs[3].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[3].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BarrierNum >= Break_Barrier[3].parm1 && Break_BarrierClassNow == 3)
                {
                    AllTaskPrefabs[3].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[3].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BarrierNum >= Break_Barrier[4].parm1 && Break_BarrierClassNow == 4)
                {
                    AllTaskPrefabs[3].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[3].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BarrierNum >= Break_Barrier[5].parm1 && Break_BarrierClassNow == 5)
                {
                    AllTaskPrefabs[3].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[3].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BarrierNum >= Break_Barrier[6].parm1 && Break_BarrierClassNow == 6)
                {
                    AllTaskPrefabs[3].transform.GetChild(5).gameObject.SetActive(true);
                    // This is the last level for item 3 that can show the button.
                    AllTaskPrefabs[3].transform.GetChild(2).gameObject.SetActive(false);
                }
            }
            else if (i == 4)
            {
                // Item 4 (type 5) is the only item with eight tiers checked, indices 0 to 7,
                // against Break_BoomNum.
                if (Break_Boom[0].parm1 <= GameMessage._instance.Break_BoomNum && Break_BoomClassNow == 0)
                {
                    AllTaskPrefabs[4].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BoomNum >= Break_Boom[1].parm1 && Break_BoomClassNow == 1)
                {
                    AllTaskPrefabs[4].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BoomNum >= Break_Boom[2].parm1 && Break_BoomClassNow == 2)
                {
                    AllTaskPrefabs[4].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BoomNum >= Break_Boom[3].parm1 && Break_BoomClassNow == 3)
                {
                    AllTaskPrefabs[4].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BoomNum >= Break_Boom[4].parm1 && Break_BoomClassNow == 4)
                {
                    AllTaskPrefabs[4].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BoomNum >= Break_Boom[5].parm1 && Break_BoomClassNow == 5)
                {
                    AllTaskPrefabs[4].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BoomNum >= Break_Boom[6].parm1 && Break_BoomClassNow == 6)
                {
                    AllTaskPrefabs[4].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Break_BoomNum >= Break_Boom[7].parm1 && Break_BoomClassNow == 7)
                {
                    // Index 7 is reached only after seven earlier claims on this item.
                    AllTaskPrefabs[4].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(false);
                }
            }
            else if (i == 5)
            {
                // The gun-unlock item (type 6) checks five tiers, 0 to 4, against Unlock_GunNum.
                if (Unlock_Gun[0].parm1 <= GameMessage._instance.Unlock_GunNum && Unlock_GunClassNow == 0)
                {
                    AllTaskPrefabs[5].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[5].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_GunNum >= Unlock_Gun[1].parm1 && Unlock_GunClassNow == 1)
                {
                    AllTaskPrefabs[5].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[5].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_GunNum >= Unlock_Gun[2].parm1 && Unlock_GunClassNow == 2)
                {
                    AllTaskPrefabs[5].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[5].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_GunNum >= Unlock_Gun[3].parm1 && Unlock_GunClassNow == 3)
                {
                    AllTaskPrefabs[5].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[5].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_GunNum >= Unlock_Gun[4].parm1 && Unlock_GunClassNow == 4)
                {
                    AllTaskPrefabs[5].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[5].transform.GetChild(2).gameObject.SetActive(false);
                }
            }
            else if (i == 6)
            {
                // The character-unlock item (type 7) has five tiers too, compared with
                // Unlock_ManNum.
                if (Unlock_Man[0].parm1 <= GameMessage._instance.Unlock_ManNum && Unlock_ManClassNow == 0)
                {
                    AllTaskPrefabs[6].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[6].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_ManNum >= Unlock_Man[1].parm1 && Unlock_ManClassNow == 1)
                {
                    AllTaskPrefabs[6].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[6].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_ManNum >= Unlock_Man[2].parm1 && Unlock_ManClassNow == 2)
                {
                    AllTaskPrefabs[6].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[6].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_ManNum >= Unlock_Man[3].parm1 && Unlock_ManClassNow == 3)
                {
                    AllTaskPrefabs[6].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[6].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_ManNum >= Unlock_Man[4].parm1 && Unlock_ManClassNow == 4)
                {
                    AllTaskPrefabs[6].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[6].transform.GetChild(2).gameObject.SetActive(false);
                }
            }
            else if (i == 7)
            {
                // The action-unlock item (type 8) has five tiers compared with Unlock_ActionNum.
                if (Unlock_Action[0].parm1 <= GameMessage._instance.Unlock_ActionNum && Unlock_ActionClassNow == 0)
                {
                    AllTaskPrefabs[7].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[7].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_ActionNum >= Unlock_Action[1].parm1 && Unlock_ActionClassNow == 1)
                {
                    AllTaskPrefabs[7].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[7].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_ActionNum >= Unlock_Action[2].parm1 && Unlock_ActionClassNow == 2)
                {
                    AllTaskPrefabs[7].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[7].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_ActionNum >= Unlock_Action[3].parm1 && Unlock_ActionClassNow == 3)
                {
                    AllTaskPrefabs[7].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[7].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.Unlock_ActionNum >= Unlock_Action[4].parm1 && Unlock_ActionClassNow == 4)
                {
                    AllTaskPrefabs[7].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[7].transform.GetChild(2).gameObject.SetActive(false);
                }
            }
            else if (i == 8)
            {
                // The sign-in item (type 9) checks six tiers, 0 to 5, against All_LoginNum.
                if (All_Login[0].parm1 <= GameMessage._instance.All_LoginNum && All_LoginClassNow == 0)
                {
                    AllTaskPrefabs[8].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[8].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.All_LoginNum >= All_Login[1].parm1 && All_LoginClassNow == 1)
                {
                    AllTaskPrefabs[8].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[8].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.All_LoginNum >= All_Login[2].parm1 && All_LoginClassNow == 2)
                {
                    AllTaskPrefabs[8].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[8].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.All_LoginNum >= All_Login[3].parm1 && All_LoginClassNow == 3)
                {
                    AllTaskPrefabs[8].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[8].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.All_LoginNum >= All_Login[4].parm1 && All_LoginClassNow == 4)
                {
                    AllTaskPrefabs[8].transform.GetChild(5).gameObject.SetActive(true);
                    AllTaskPrefabs[8].transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (GameMessage._instance.All_LoginNum >= All_Login[5].parm1 && All_LoginClassNow == 5)
                {
                    AllTaskPrefabs[8].transform.GetChild(5).gameObject.SetActive(true);
                    // With its level at 5, item 8 offers its last claim; the level becomes 6
                    // afterwards, and no branch handles that value.
                    AllTaskPrefabs[8].transform.GetChild(2).gameObject.SetActive(false);
                }
            }
        }
    }
    //是否拥有双倍领取资格
    public void IsShowDoubleBtn()
    {
        // Only moves PrefabsParent back to local (0,0,0), so each opening starts with the item
        // container at its origin. Neither isShowDoubleButton nor BtnDoubleGetTask is read or
        // changed here.
        PrefabsParent.transform.localPosition = new Vector3(0, 0, 0);

    }
    //关闭任务界面
    public void CloseTask()
    {
        // Only hides the panel. Counters, levels and targets stay in memory and in PlayerPrefs, so
        // reopening through ShowTaskBG rebuilds the same view.
        TaskBG.SetActive(false);
    }


    /// <summary>
    /// Single claim for the item whose button was pressed. It pays the reward shown on that item,
    /// records the claimed tier's target, raises the level, saves both and redraws. Example with
    /// Finish_Level targets 5 and 10, level 0 and 6 clears: the tier 0 reward is paid, TaskType_0
    /// becomes 5, Finish_LevelClassNow becomes 1, and RefreshUI then shows the 10-clear tier with
    /// progress 6/10.
    /// </summary>
    public void AllBtnGet()
    {
        // Counters are re-read so the progress text written below uses the stored values.
        GameMessage._instance.Finish_LevelNum = PlayerPrefs.GetInt(AllKeyCtrl.Finish_LevelNum_Key);
        GameMessage._instance.NoFinish_LevelNum = PlayerPrefs.GetInt(AllKeyCtrl.NoFinish_LevelNum_Key);
        GameMessage._instance.Break_HP_BarrierNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_HP_BarrierNum_Key);
        GameMessage._instance.Break_BarrierNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_BarrierNum_Key);
        GameMessage._instance.Break_BoomNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_BoomNum_Key);
        GameMessage._instance.Unlock_GunNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_GunNum_Key);
        GameMessage._instance.Unlock_ManNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_ManNum_Key);
        GameMessage._instance.Unlock_ActionNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_ActionNum_Key);
        GameMessage._instance.All_LoginNum = PlayerPrefs.GetInt(AllKeyCtrl.All_LoginNum_Key);

        // The listener takes no parameters, so the pressed button is recovered from the
        // EventSystem's current selection. Its parent is the task item.
        GameObject currentClickGar = EventSystem.current.currentSelectedGameObject;
        // Hiding the button before anything else stops a second press on the same tier.
        // RefreshButton at the end shows it again only if the next tier is already reached.
        currentClickGar.SetActive(false);
        GameObject _fatherGar = currentClickGar.transform.parent.gameObject;
        //更新UI里的数量
        UserUIManager._instance.UserMoneyNum += int.Parse(_fatherGar.transform.GetChild(4).GetComponent<Text>().text);
        // The amount added just above is parsed from the item's child 4 text, which RefreshUI
        // filled from parm2 of the displayed tier, so the payment matches what the player sees.
        // int.Parse throws FormatException if that text is not an integer. The new money total is
        // saved immediately.
        PlayerPrefs.SetInt(AllKeyCtrl.User_MoneyNum_Key, UserUIManager._instance.UserMoneyNum);

        // Items are matched by reference against AllTaskPrefabs. A parent that matches none of
        // them still gets the reward paid above, but no level changes.
        if (_fatherGar == AllTaskPrefabs[0])
        {
            //刷新UI内容             
            AllTaskPrefabs[0].transform.GetChild(1).GetComponent<Text>().text = "通关 " + Finish_Level[Finish_LevelClassNow].parm1 + " 次";
            // These texts describe the tier being claimed, at index ClassNow before the increment.
            // RefreshUI at the end rewrites them for the next tier, so they stay on screen only
            // when no higher tier exists.
            AllTaskPrefabs[0].transform.GetChild(4).GetComponent<Text>().text = Finish_Level[Finish_LevelClassNow].parm2.ToString();
            AllTaskPrefabs[0].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Finish_LevelNum + "/" + Finish_Level[Finish_LevelClassNow].parm1;
            //刷新任务进度值
            TaskType_0 = Finish_Level[Finish_LevelClassNow].parm1;
            // Storing the claimed target is what moves RefreshUI to the next tier, because
            // RefreshUI compares TaskType_0 with each parm1, not with the level.
            PlayerPrefs.SetInt(AllKeyCtrl.TaskType_0_Key, TaskType_0);

            // Brings the progress text back, since RefreshButton hid it when the tier was reached.
            AllTaskPrefabs[0].transform.GetChild(2).gameObject.SetActive(true);
            //刷新任务级别
            Finish_LevelClassNow++;
            // The level is saved right after the increment so it survives a restart; ShowTaskBG
            // reads it back.
            PlayerPrefs.SetInt(AllKeyCtrl.Finish_Level_ClassNow_Key, Finish_LevelClassNow);
        }
        else if (_fatherGar == AllTaskPrefabs[1])
        {

            // The failure item follows the same order as item 0: texts for the claimed tier, then
            // its target into TaskType_1, then the level raised and saved.
            AllTaskPrefabs[1].transform.GetChild(1).GetComponent<Text>().text = "通关失败 " + NoFinish_Level[NoFinish_LevelClassNow].parm1 + " 次";
            AllTaskPrefabs[1].transform.GetChild(4).GetComponent<Text>().text = NoFinish_Level[NoFinish_LevelClassNow].parm2.ToString();
            AllTaskPrefabs[1].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.NoFinish_LevelNum + "/" + NoFinish_Level[NoFinish_LevelClassNow].parm1;
            TaskType_1 = NoFinish_Level[NoFinish_LevelClassNow].parm1;
            PlayerPrefs.SetInt(AllKeyCtrl.TaskType_1_Key, TaskType_1);
            AllTaskPrefabs[1].transform.GetChild(2).gameObject.SetActive(true);
            // The new level only matters to RefreshButton and to the next claim; RefreshUI selects
            // by TaskType_1.
            NoFinish_LevelClassNow++;
            PlayerPrefs.SetInt(AllKeyCtrl.NoFinish_Level_ClassNow_Key, NoFinish_LevelClassNow);
        }
        else if (_fatherGar == AllTaskPrefabs[2])
        {
            // This label differs from the one RefreshUI writes for item 2. RefreshUI's wording
            // replaces it unless the last listed tier was just claimed.
            AllTaskPrefabs[2].transform.GetChild(1).GetComponent<Text>().text = "击碎 " + Break_HP_Barrier[Break_HP_BarrierClassNow].parm1 + " 个";
            AllTaskPrefabs[2].transform.GetChild(4).GetComponent<Text>().text = Break_HP_Barrier[Break_HP_BarrierClassNow].parm2.ToString();
            AllTaskPrefabs[2].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_HP_BarrierNum + "/" + Break_HP_Barrier[Break_HP_BarrierClassNow].parm1;
            TaskType_2 = Break_HP_Barrier[Break_HP_BarrierClassNow].parm1;
            PlayerPrefs.SetInt(AllKeyCtrl.TaskType_2_Key, TaskType_2);

            AllTaskPrefabs[2].transform.GetChild(2).gameObject.SetActive(true);
            // After a claim at index 6, the level reaches 7, which RefreshButton no longer checks.
            Break_HP_BarrierClassNow++;
            PlayerPrefs.SetInt(AllKeyCtrl.Break_HP_Barrier_ClassNow_Key, Break_HP_BarrierClassNow);
        }
        else if (_fatherGar == AllTaskPrefabs[3])
        {
            // Same step order for item 3; its label also differs from RefreshUI's, with the same
            // replacement rule.
            AllTaskPrefabs[3].transform.GetChild(1).GetComponent<Text>().text = "击落 " + Break_Barrier[Break_BarrierClassNow].parm1 + " 个";
            AllTaskPrefabs[3].transform.GetChild(4).GetComponent<Text>().text = Break_Barrier[Break_BarrierClassNow].parm2.ToString();
            AllTaskPrefabs[3].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BarrierNum + "/" + Break_Barrier[Break_BarrierClassNow].parm1;
            TaskType_3 = Break_Barrier[Break_BarrierClassNow].parm1;
            PlayerPrefs.SetInt(AllKeyCtrl.TaskType_3_Key, TaskType_3);

            AllTaskPrefabs[3].transform.GetChild(2).gameObject.SetActive(true);
            Break_BarrierClassNow++;

            // Saved under the item 3 level key that ShowTaskBG reads on the next opening.
            PlayerPrefs.SetInt(AllKeyCtrl.Break_Barrier_ClassNow_Key, Break_BarrierClassNow);
        }
        else if (_fatherGar == AllTaskPrefabs[4])
        {
            // The bomb item has eight tiers, so Break_BoomClassNow can rise to 8 through claims.
            AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆 " + Break_Boom[Break_BoomClassNow].parm1 + " 个炸弹";
            AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[Break_BoomClassNow].parm2.ToString();
            AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[Break_BoomClassNow].parm1;
            TaskType_4 = Break_Boom[Break_BoomClassNow].parm1;
            PlayerPrefs.SetInt(AllKeyCtrl.TaskType_4_Key, TaskType_4);

            AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(true);
            // Raised only after TaskType_4 has taken the claimed tier's target, so both stay in
            // step: the level counts claims and TaskType_4 holds the last target reached.
            Break_BoomClassNow++;
            PlayerPrefs.SetInt(AllKeyCtrl.Break_Boom_ClassNow_Key, Break_BoomClassNow);
        }
        else if (_fatherGar == AllTaskPrefabs[5])
        {
            // Gun-unlock claim: five tiers in total, so TaskType_5 stops rising after the tier at
            // index 4.
            AllTaskPrefabs[5].transform.GetChild(1).GetComponent<Text>().text = "解锁 " + Unlock_Gun[Unlock_GunClassNow].parm1 + " 个火炮数量";
            AllTaskPrefabs[5].transform.GetChild(4).GetComponent<Text>().text = Unlock_Gun[Unlock_GunClassNow].parm2.ToString();
            AllTaskPrefabs[5].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_GunNum + "/" + Unlock_Gun[Unlock_GunClassNow].parm1;
            TaskType_5 = Unlock_Gun[Unlock_GunClassNow].parm1;
            PlayerPrefs.SetInt(AllKeyCtrl.TaskType_5_Key, TaskType_5);

            AllTaskPrefabs[5].transform.GetChild(2).gameObject.SetActive(true);
            Unlock_GunClassNow++;
            PlayerPrefs.SetInt(AllKeyCtrl.Unlock_Gun_ClassNow_Key, Unlock_GunClassNow);
        }
        else if (_fatherGar == AllTaskPrefabs[6])
        {
            // Character-unlock claim, with the same five-tier range and the same step order.
            AllTaskPrefabs[6].transform.GetChild(1).GetComponent<Text>().text = "解锁 " + Unlock_Man[Unlock_ManClassNow].parm1 + " 个人物数量";
            AllTaskPrefabs[6].transform.GetChild(4).GetComponent<Text>().text = Unlock_Man[Unlock_ManClassNow].parm2.ToString();
            AllTaskPrefabs[6].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ManNum + "/" + Unlock_Man[Unlock_ManClassNow].parm1;
            TaskType_6 = Unlock_Man[Unlock_ManClassNow].parm1;
            PlayerPrefs.SetInt(AllKeyCtrl.TaskType_6_Key, TaskType_6);

            AllTaskPrefabs[6].transform.GetChild(2).gameObject.SetActive(true);
            Unlock_ManClassNow++;
            PlayerPrefs.SetInt(AllKeyCtrl.Unlock_Man_ClassNow_Key, Unlock_ManClassNow);
        }
        else if (_fatherGar == AllTaskPrefabs[7])
        {
            // Action-unlock claim; Unlock_Action supplies the label target, the reward and the
            // progress denominator.
            AllTaskPrefabs[7].transform.GetChild(1).GetComponent<Text>().text = "解锁 " + Unlock_Action[Unlock_ActionClassNow].parm1 + " 个动作数量";
            AllTaskPrefabs[7].transform.GetChild(4).GetComponent<Text>().text = Unlock_Action[Unlock_ActionClassNow].parm2.ToString();
            AllTaskPrefabs[7].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ActionNum + "/" + Unlock_Action[Unlock_ActionClassNow].parm1;
            TaskType_7 = Unlock_Action[Unlock_ActionClassNow].parm1;
            PlayerPrefs.SetInt(AllKeyCtrl.TaskType_7_Key, TaskType_7);

            AllTaskPrefabs[7].transform.GetChild(2).gameObject.SetActive(true);
            Unlock_ActionClassNow++;
            PlayerPrefs.SetInt(AllKeyCtrl.Unlock_Action_ClassNow_Key, Unlock_ActionClassNow);
        }
        else if (_fatherGar == AllTaskPrefabs[8])
        {
            // Sign-in claim. The label written here has one space before the number, and
            // RefreshUI's has two.
            AllTaskPrefabs[8].transform.GetChild(1).GetComponent<Text>().text = "累计签到 " + All_Login[All_LoginClassNow].parm1 + " 天";
            AllTaskPrefabs[8].transform.GetChild(4).GetComponent<Text>().text = All_Login[All_LoginClassNow].parm2.ToString();
            AllTaskPrefabs[8].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.All_LoginNum + "/" + All_Login[All_LoginClassNow].parm1;
            TaskType_8 = All_Login[All_LoginClassNow].parm1;
            PlayerPrefs.SetInt(AllKeyCtrl.TaskType_8_Key, TaskType_8);

            AllTaskPrefabs[8].transform.GetChild(2).gameObject.SetActive(true);
            // Six sign-in tiers are checked, so this level runs from 0 to 6.
            All_LoginClassNow++;
            PlayerPrefs.SetInt(AllKeyCtrl.All_Login_ClassNow_Key, All_LoginClassNow);
        }



        // RefreshButton runs on the raised level. If the counter already meets the next tier's
        // target, the button reappears at once. Example: with 12 clears and targets 5 and 10, item
        // 0's button shows again right after tier 0 is claimed.
        RefreshButton();
        // Rewrites every item's texts from the stored TaskType values, replacing those written
        // above whenever a higher tier exists.
        RefreshUI();
    }


    //  刷新UI刷新按钮状态 同时 记录进度
    public void RefreshUI()
    {
        //  记录任务目标
        GameMessage._instance.Finish_LevelNum = PlayerPrefs.GetInt(AllKeyCtrl.Finish_LevelNum_Key);
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save shows 0 progress on
        // every item.
        GameMessage._instance.NoFinish_LevelNum = PlayerPrefs.GetInt(AllKeyCtrl.NoFinish_LevelNum_Key);
        GameMessage._instance.Break_HP_BarrierNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_HP_BarrierNum_Key);
        GameMessage._instance.Break_BarrierNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_BarrierNum_Key);
        GameMessage._instance.Break_BoomNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_BoomNum_Key);
        GameMessage._instance.Unlock_GunNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_GunNum_Key);
        GameMessage._instance.Unlock_ManNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_ManNum_Key);
        GameMessage._instance.Unlock_ActionNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_ActionNum_Key);
        GameMessage._instance.All_LoginNum = PlayerPrefs.GetInt(AllKeyCtrl.All_LoginNum_Key);

        //  记录成就任务达到目标值
        TaskType_0 = PlayerPrefs.GetInt(AllKeyCtrl.TaskType_0_Key);
        // The targets already claimed decide which tier is shown. The levels are not used here,
        // which lets Start draw correct texts before ShowTaskBG has loaded them.
        TaskType_1 = PlayerPrefs.GetInt(AllKeyCtrl.TaskType_1_Key);
        TaskType_2 = PlayerPrefs.GetInt(AllKeyCtrl.TaskType_2_Key);
        TaskType_3 = PlayerPrefs.GetInt(AllKeyCtrl.TaskType_3_Key);
        TaskType_4 = PlayerPrefs.GetInt(AllKeyCtrl.TaskType_4_Key);
        TaskType_5 = PlayerPrefs.GetInt(AllKeyCtrl.TaskType_5_Key);
        TaskType_6 = PlayerPrefs.GetInt(AllKeyCtrl.TaskType_6_Key);
        TaskType_7 = PlayerPrefs.GetInt(AllKeyCtrl.TaskType_7_Key);
        TaskType_8 = PlayerPrefs.GetInt(AllKeyCtrl.TaskType_8_Key);

        //顺序统一 UI的顺序和数组的顺序
        if (AllTaskPrefabs[0] != null)
        {
            // Picks the first tier whose target is greater than TaskType_0 and writes its label,
            // reward (parm2) and current/target progress. Example: with targets 5, 10 and 20 and
            // TaskType_0 = 10, tiers 0 and 1 are skipped and tier 2 is shown. If TaskType_0 is at
            // or above every target up to index 5, no branch runs and the item keeps its old
            // texts.
            if (TaskType_0 < Finish_Level[0].parm1)
            {
                // Child 1 gets the label, child 4 the reward and child 2 the progress. The reward
                // text written here is what AllBtnGet and DoubleGetTask parse when paying.
                AllTaskPrefabs[0].transform.GetChild(1).GetComponent<Text>().text = "通关 " + Finish_Level[0].parm1 + " 次";
                AllTaskPrefabs[0].transform.GetChild(4).GetComponent<Text>().text = Finish_Level[0].parm2.ToString();
                // The progress shows the raw counter, which can exceed the target, for example
                // 12/10, until the tier is claimed.
                AllTaskPrefabs[0].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Finish_LevelNum + "/" + Finish_Level[0].parm1;
            }
            else if (TaskType_0 < Finish_Level[1].parm1)
            {
                AllTaskPrefabs[0].transform.GetChild(1).GetComponent<Text>().text = "通关 " + Finish_Level[1].parm1 + " 次";
                AllTaskPrefabs[0].transform.GetChild(4).GetComponent<Text>().text = Finish_Level[1].parm2.ToString();
                AllTaskPrefabs[0].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Finish_LevelNum + "/" + Finish_Level[1].parm1;

            }
            else if (TaskType_0 < Finish_Level[2].parm1)
            {
                AllTaskPrefabs[0].transform.GetChild(1).GetComponent<Text>().text = "通关 " + Finish_Level[2].parm1 + " 次";
                AllTaskPrefabs[0].transform.GetChild(4).GetComponent<Text>().text = Finish_Level[2].parm2.ToString();
                AllTaskPrefabs[0].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Finish_LevelNum + "/" + Finish_Level[2].parm1;
            }
            else if (TaskType_0 < Finish_Level[3].parm1)
            {
                AllTaskPrefabs[0].transform.GetChild(1).GetComponent<Text>().text = "通关 " + Finish_Level[3].parm1 + " 次";
                AllTaskPrefabs[0].transform.GetChild(4).GetComponent<Text>().text = Finish_Level[3].parm2.ToString();
                AllTaskPrefabs[0].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Finish_LevelNum + "/" + Finish_Level[3].parm1;

            }
            else if (TaskType_0 < Finish_Level[4].parm1)
            {
                AllTaskPrefabs[0].transform.GetChild(1).GetComponent<Text>().text = "通关 " + Finish_Level[4].parm1 + " 次";
                AllTaskPrefabs[0].transform.GetChild(4).GetComponent<Text>().text = Finish_Level[4].parm2.ToString();
                AllTaskPrefabs[0].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Finish_LevelNum + "/" + Finish_Level[4].parm1;

            }
            else if (TaskType_0 < Finish_Level[5].parm1)
            {
                AllTaskPrefabs[0].transform.GetChild(1).GetComponent<Text>().text = "通关 " + Finish_Level[5].parm1 + " 次";
                AllTaskPrefabs[0].transform.GetChild(4).GetComponent<Text>().text = Finish_Level[5].parm2.ToString();
                // Index 5 is the last tier this chain reads for item 0.
                AllTaskPrefabs[0].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Finish_LevelNum + "/" + Finish_Level[5].parm1;
            }
        }
        // Unity's overloaded != also reports a destroyed object as null, so a destroyed item is
        // skipped here.
        if (AllTaskPrefabs[1] != null)
        {
            // The failure item's chain covers seven tiers, 0 to 6.
            if (TaskType_1 < NoFinish_Level[0].parm1)
            {
                AllTaskPrefabs[1].transform.GetChild(1).GetComponent<Text>().text = "通关失败 " + NoFinish_Level[0].parm1 + " 次";
                AllTaskPrefabs[1].transform.GetChild(4).GetComponent<Text>().text = NoFinish_Level[0].parm2.ToString();
                AllTaskPrefabs[1].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.NoFinish_LevelNum + "/" + NoFinish_Level[0].parm1;
            }
            else if (TaskType_1 < NoFinish_Level[1].parm1)
            {
                AllTaskPrefabs[1].transform.GetChild(1).GetComponent<Text>().text = "通关失败 " + NoFinish_Level[1].parm1 + " 次";
                AllTaskPrefabs[1].transform.GetChild(4).GetComponent<Text>().text = NoFinish_Level[1].parm2.ToString();
                AllTaskPrefabs[1].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.NoFinish_LevelNum + "/" + NoFinish_Level[1].parm1;
            }
            else if (TaskType_1 < NoFinish_Level[2].parm1)
            {
                AllTaskPrefabs[1].transform.GetChild(1).GetComponent<Text>().text = "通关失败 " + NoFinish_Level[2].parm1 + " 次";
                AllTaskPrefabs[1].transform.GetChild(4).GetComponent<Text>().text = NoFinish_Level[2].parm2.ToString();
                AllTaskPrefabs[1].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.NoFinish_LevelNum + "/" + NoFinish_Level[2].parm1;
            }
            else if (TaskType_1 < NoFinish_Level[3].parm1)
            {
                AllTaskPrefabs[1].transform.GetChild(1).GetComponent<Text>().text = "通关失败 " + NoFinish_Level[3].parm1 + " 次";
                AllTaskPrefabs[1].transform.GetChild(4).GetComponent<Text>().text = NoFinish_Level[3].parm2.ToString();
                AllTaskPrefabs[1].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.NoFinish_LevelNum + "/" + NoFinish_Level[3].parm1;
            }
            else if (TaskType_1 < NoFinish_Level[4].parm1)
            {
                AllTaskPrefabs[1].transform.GetChild(1).GetComponent<Text>().text = "通关失败 " + NoFinish_Level[4].parm1 + " 次";
                AllTaskPrefabs[1].transform.GetChild(4).GetComponent<Text>().text = NoFinish_Level[4].parm2.ToString();
                AllTaskPrefabs[1].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.NoFinish_LevelNum + "/" + NoFinish_Level[4].parm1;
            }
            else if (TaskType_1 < NoFinish_Level[5].parm1)
            {
                AllTaskPrefabs[1].transform.GetChild(1).GetComponent<Text>().text = "通关失败 " + NoFinish_Level[5].parm1 + " 次";
                AllTaskPrefabs[1].transform.GetChild(4).GetComponent<Text>().text = NoFinish_Level[5].parm2.ToString();
                AllTaskPrefabs[1].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.NoFinish_LevelNum + "/" + NoFinish_Level[5].parm1;
            }
            else if (TaskType_1 < NoFinish_Level[6].parm1)
            {
                AllTaskPrefabs[1].transform.GetChild(1).GetComponent<Text>().text = "通关失败 " + NoFinish_Level[6].parm1 + " 次";
                AllTaskPrefabs[1].transform.GetChild(4).GetComponent<Text>().text = NoFinish_Level[6].parm2.ToString();
                // Once TaskType_1 reaches the target at index 6, the failure item's texts are no
                // longer rewritten.
                AllTaskPrefabs[1].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.NoFinish_LevelNum + "/" + NoFinish_Level[6].parm1;
            }
        }
        if (AllTaskPrefabs[2] != null)
        {
            // Item 2's chain uses TaskType_2 and the counter Break_HP_BarrierNum over seven tiers.
            if (TaskType_2 < Break_HP_Barrier[0].parm1)
            {
                AllTaskPrefabs[2].transform.GetChild(1).GetComponent<Text>().text = "击碎障碍物 " + Break_HP_Barrier[0].parm1 + " 个";
                AllTaskPrefabs[2].transform.GetChild(4).GetComponent<Text>().text = Break_HP_Barrier[0].parm2.ToString();
                AllTaskPrefabs[2].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_HP_BarrierNum + "/" + Break_HP_Barrier[0].parm1;
            }
            else if (TaskType_2 < Break_HP_Barrier[1].parm1)
            {
                AllTaskPrefabs[2].transform.GetChild(1).GetComponent<Text>().text = "击碎障碍物 " + Break_HP_Barrier[1].parm1 + " 个";
                AllTaskPrefabs[2].transform.GetChild(4).GetComponent<Text>().text = Break_HP_Barrier[1].parm2.ToString();
                AllTaskPrefabs[2].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_HP_BarrierNum + "/" + Break_HP_Barrier[1].parm1;
            }
            else if (TaskType_2 < Break_HP_Barrier[2].parm1)
            {
                AllTaskPrefabs[2].transform.GetChild(1).GetComponent<Text>().text = "击碎障碍物 " + Break_HP_Barrier[2].parm1 + " 个";
                AllTaskPrefabs[2].transform.GetChild(4).GetComponent<Text>().text = Break_HP_Barrier[2].parm2.ToString();
                AllTaskPrefabs[2].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_HP_BarrierNum + "/" + Break_HP_Barrier[2].parm1;
            }
            else if (TaskType_2 < Break_HP_Barrier[3].parm1)
            {
                AllTaskPrefabs[2].transform.GetChild(1).GetComponent<Text>().text = "击碎障碍物 " + Break_HP_Barrier[3].parm1 + " 个";
                AllTaskPrefabs[2].transform.GetChild(4).GetComponent<Text>().text = Break_HP_Barrier[3].parm2.ToString();
                AllTaskPrefabs[2].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_HP_BarrierNum + "/" + Break_HP_Barrier[3].parm1;
            }
            else if (TaskType_2 < Break_HP_Barrier[4].parm1)
            {
                AllTaskPrefabs[2].transform.GetChild(1).GetComponent<Text>().text = "击碎障碍物 " + Break_HP_Barrier[4].parm1 + " 个";
                AllTaskPrefabs[2].transform.GetChild(4).GetComponent<Text>().text = Break_HP_Barrier[4].parm2.ToString();
                AllTaskPrefabs[2].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_HP_BarrierNum + "/" + Break_HP_Barrier[4].parm1;
            }
            else if (TaskType_2 < Break_HP_Barrier[5].parm1)
            {
                AllTaskPrefabs[2].transform.GetChild(1).GetComponent<Text>().text = "击碎障碍物 " + Break_HP_Barrier[5].parm1 + " 个";
                AllTaskPrefabs[2].transform.GetChild(4).GetComponent<Text>().text = Break_HP_Barrier[5].parm2.ToString();
                AllTaskPrefabs[2].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_HP_BarrierNum + "/" + Break_HP_Barrier[5].parm1;
            }
            else if (TaskType_2 < Break_HP_Barrier[6].parm1)
            {
                AllTaskPrefabs[2].transform.GetChild(1).GetComponent<Text>().text = "击碎障碍物 " + Break_HP_Barrier[6].parm1 + " 个";
                AllTaskPrefabs[2].transform.GetChild(4).GetComponent<Text>().text = Break_HP_Barrier[6].parm2.ToString();
                // This is the final tier written for item 2.
                AllTaskPrefabs[2].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_HP_BarrierNum + "/" + Break_HP_Barrier[6].parm1;
            }
        }
        if (AllTaskPrefabs[3] != null)
        {
            // Item 3 follows the same first-greater-target rule over seven tiers, using
            // Break_BarrierNum.
            if (TaskType_3 < Break_Barrier[0].parm1)
            {
                AllTaskPrefabs[3].transform.GetChild(1).GetComponent<Text>().text = "击落障碍物 " + Break_Barrier[0].parm1 + " 个";
                AllTaskPrefabs[3].transform.GetChild(4).GetComponent<Text>().text = Break_Barrier[0].parm2.ToString();
                AllTaskPrefabs[3].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BarrierNum + "/" + Break_Barrier[0].parm1;
            }
            else if (TaskType_3 < Break_Barrier[1].parm1)
            {
                AllTaskPrefabs[3].transform.GetChild(1).GetComponent<Text>().text = "击落障碍物 " + Break_Barrier[1].parm1 + " 个";
                AllTaskPrefabs[3].transform.GetChild(4).GetComponent<Text>().text = Break_Barrier[1].parm2.ToString();
                AllTaskPrefabs[3].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BarrierNum + "/" + Break_Barrier[1].parm1;
            }
            else if (TaskType_3 < Break_Barrier[2].parm1)
            {
                AllTaskPrefabs[3].transform.GetChild(1).GetComponent<Text>().text = "击落障碍物 " + Break_Barrier[2].parm1 + " 个";
                AllTaskPrefabs[3].transform.GetChild(4).GetComponent<Text>().text = Break_Barrier[2].parm2.ToString();
                AllTaskPrefabs[3].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BarrierNum + "/" + Break_Barrier[2].parm1;
            }
            else if (TaskType_3 < Break_Barrier[3].parm1)
            {
                AllTaskPrefabs[3].transform.GetChild(1).GetComponent<Text>().text = "击落障碍物 " + Break_Barrier[3].parm1 + " 个";
                AllTaskPrefabs[3].transform.GetChild(4).GetComponent<Text>().text = Break_Barrier[3].parm2.ToString();
                AllTaskPrefabs[3].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BarrierNum + "/" + Break_Barrier[3].parm1;
            }
            else if (TaskType_3 < Break_Barrier[4].parm1)
            {
                AllTaskPrefabs[3].transform.GetChild(1).GetComponent<Text>().text = "击落障碍物 " + Break_Barrier[4].parm1 + " 个";
                AllTaskPrefabs[3].transform.GetChild(4).GetComponent<Text>().text = Break_Barrier[4].parm2.ToString();
                AllTaskPrefabs[3].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BarrierNum + "/" + Break_Barrier[4].parm1;
            }
            else if (TaskType_3 < Break_Barrier[5].parm1)
            {
                AllTaskPrefabs[3].transform.GetChild(1).GetComponent<Text>().text = "击落障碍物 " + Break_Barrier[5].parm1 + " 个";
                AllTaskPrefabs[3].transform.GetChild(4).GetComponent<Text>().text = Break_Barrier[5].parm2.ToString();
                AllTaskPrefabs[3].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BarrierNum + "/" + Break_Barrier[5].parm1;
            }
            else if (TaskType_3 < Break_Barrier[6].parm1)
            {
                AllTaskPrefabs[3].transform.GetChild(1).GetComponent<Text>().text = "击落障碍物 " + Break_Barrier[6].parm1 + " 个";
                AllTaskPrefabs[3].transform.GetChild(4).GetComponent<Text>().text = Break_Barrier[6].parm2.ToString();
                // This is the top tier text for item 3.
                AllTaskPrefabs[3].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BarrierNum + "/" + Break_Barrier[6].parm1;
            }
        }

        if (AllTaskPrefabs[4] != null)
        {
            // The bomb chain is the longest, with eight tiers, 0 to 7.
            if (TaskType_4 < Break_Boom[0].parm1)
            {
                AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆炸弹 " + Break_Boom[0].parm1 + " 个";
                AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[0].parm2.ToString();
                AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[0].parm1;
            }
            else if (TaskType_4 < Break_Boom[1].parm1)
            {
                AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆炸弹 " + Break_Boom[1].parm1 + " 个";
                AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[1].parm2.ToString();
                AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[1].parm1;
            }
            else if (TaskType_4 < Break_Boom[2].parm1)
            {
                AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆炸弹 " + Break_Boom[2].parm1 + " 个";
                AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[2].parm2.ToString();
                AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[2].parm1;
            }
            else if (TaskType_4 < Break_Boom[3].parm1)
            {
                AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆炸弹 " + Break_Boom[3].parm1 + " 个";
                AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[3].parm2.ToString();
                AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[3].parm1;
            }
            else if (TaskType_4 < Break_Boom[4].parm1)
            {
                AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆炸弹 " + Break_Boom[4].parm1 + " 个";
                AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[4].parm2.ToString();
                AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[4].parm1;
            }
            else if (TaskType_4 < Break_Boom[5].parm1)
            {
                AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆炸弹 " + Break_Boom[5].parm1 + " 个";
                AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[5].parm2.ToString();
                AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[5].parm1;
            }
            else if (TaskType_4 < Break_Boom[6].parm1)
            {
                AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆炸弹 " + Break_Boom[6].parm1 + " 个";
                AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[6].parm2.ToString();
                AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[6].parm1;
            }
            else if (TaskType_4 < Break_Boom[7].parm1)
            {
                // Reached only when TaskType_4 is at least the target at index 6.
                AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆炸弹 " + Break_Boom[7].parm1 + " 个";
                AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[7].parm2.ToString();
                AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[7].parm1;
            }
        }
        if (AllTaskPrefabs[5] != null)
        {
            // The gun-unlock chain covers five tiers, 0 to 4.
            if (TaskType_5 < Unlock_Gun[0].parm1)
            {
                AllTaskPrefabs[5].transform.GetChild(1).GetComponent<Text>().text = "解锁火炮 " + Unlock_Gun[0].parm1 + " 个";
                AllTaskPrefabs[5].transform.GetChild(4).GetComponent<Text>().text = Unlock_Gun[0].parm2.ToString();
                AllTaskPrefabs[5].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_GunNum + "/" + Unlock_Gun[0].parm1;
            }
            else if (TaskType_5 < Unlock_Gun[1].parm1)
            {
                AllTaskPrefabs[5].transform.GetChild(1).GetComponent<Text>().text = "解锁火炮 " + Unlock_Gun[1].parm1 + " 个";
                AllTaskPrefabs[5].transform.GetChild(4).GetComponent<Text>().text = Unlock_Gun[1].parm2.ToString();
                AllTaskPrefabs[5].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_GunNum + "/" + Unlock_Gun[1].parm1;
            }
            else if (TaskType_5 < Unlock_Gun[2].parm1)
            {
                AllTaskPrefabs[5].transform.GetChild(1).GetComponent<Text>().text = "解锁火炮 " + Unlock_Gun[2].parm1 + " 个";
                AllTaskPrefabs[5].transform.GetChild(4).GetComponent<Text>().text = Unlock_Gun[2].parm2.ToString();
                AllTaskPrefabs[5].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_GunNum + "/" + Unlock_Gun[2].parm1;
            }
            else if (TaskType_5 < Unlock_Gun[3].parm1)
            {
                AllTaskPrefabs[5].transform.GetChild(1).GetComponent<Text>().text = "解锁火炮 " + Unlock_Gun[3].parm1 + " 个";
                AllTaskPrefabs[5].transform.GetChild(4).GetComponent<Text>().text = Unlock_Gun[3].parm2.ToString();
                AllTaskPrefabs[5].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_GunNum + "/" + Unlock_Gun[3].parm1;
            }
            else if (TaskType_5 < Unlock_Gun[4].parm1)
            {
                AllTaskPrefabs[5].transform.GetChild(1).GetComponent<Text>().text = "解锁火炮 " + Unlock_Gun[4].parm1 + " 个";
                AllTaskPrefabs[5].transform.GetChild(4).GetComponent<Text>().text = Unlock_Gun[4].parm2.ToString();
                AllTaskPrefabs[5].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_GunNum + "/" + Unlock_Gun[4].parm1;
            }
        }
        if (AllTaskPrefabs[6] != null)
        {
            // The character-unlock chain has five tiers; its progress comes from Unlock_ManNum.
            if (TaskType_6 < Unlock_Man[0].parm1)
            {
                AllTaskPrefabs[6].transform.GetChild(1).GetComponent<Text>().text = "解锁人物 " + Unlock_Man[0].parm1 + " 个";
                AllTaskPrefabs[6].transform.GetChild(4).GetComponent<Text>().text = Unlock_Man[0].parm2.ToString();
                AllTaskPrefabs[6].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ManNum + "/" + Unlock_Man[0].parm1;
            }
            else if (TaskType_6 < Unlock_Man[1].parm1)
            {
                AllTaskPrefabs[6].transform.GetChild(1).GetComponent<Text>().text = "解锁人物 " + Unlock_Man[1].parm1 + " 个";
                AllTaskPrefabs[6].transform.GetChild(4).GetComponent<Text>().text = Unlock_Man[1].parm2.ToString();
                AllTaskPrefabs[6].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ManNum + "/" + Unlock_Man[1].parm1;
            }
            else if (TaskType_6 < Unlock_Man[2].parm1)
            {
                AllTaskPrefabs[6].transform.GetChild(1).GetComponent<Text>().text = "解锁人物 " + Unlock_Man[2].parm1 + " 个";
                AllTaskPrefabs[6].transform.GetChild(4).GetComponent<Text>().text = Unlock_Man[2].parm2.ToString();
                AllTaskPrefabs[6].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ManNum + "/" + Unlock_Man[2].parm1;
            }
            else if (TaskType_6 < Unlock_Man[3].parm1)
            {
                AllTaskPrefabs[6].transform.GetChild(1).GetComponent<Text>().text = "解锁人物 " + Unlock_Man[3].parm1 + " 个";
                AllTaskPrefabs[6].transform.GetChild(4).GetComponent<Text>().text = Unlock_Man[3].parm2.ToString();
                AllTaskPrefabs[6].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ManNum + "/" + Unlock_Man[3].parm1;
            }
            else if (TaskType_6 < Unlock_Man[4].parm1)
            {
                AllTaskPrefabs[6].transform.GetChild(1).GetComponent<Text>().text = "解锁人物 " + Unlock_Man[4].parm1 + " 个";
                AllTaskPrefabs[6].transform.GetChild(4).GetComponent<Text>().text = Unlock_Man[4].parm2.ToString();
                AllTaskPrefabs[6].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ManNum + "/" + Unlock_Man[4].parm1;
            }
        }
        if (AllTaskPrefabs[7] != null)
        {
            // The action-unlock chain also has five tiers, using Unlock_ActionNum.
            if (TaskType_7 < Unlock_Action[0].parm1)
            {
                AllTaskPrefabs[7].transform.GetChild(1).GetComponent<Text>().text = "解锁动作 " + Unlock_Action[0].parm1 + " 个";
                AllTaskPrefabs[7].transform.GetChild(4).GetComponent<Text>().text = Unlock_Action[0].parm2.ToString();
                AllTaskPrefabs[7].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ActionNum + "/" + Unlock_Action[0].parm1;
            }
            else if (TaskType_7 < Unlock_Action[1].parm1)
            {
                AllTaskPrefabs[7].transform.GetChild(1).GetComponent<Text>().text = "解锁动作 " + Unlock_Action[1].parm1 + " 个";
                AllTaskPrefabs[7].transform.GetChild(4).GetComponent<Text>().text = Unlock_Action[1].parm2.ToString();
                AllTaskPrefabs[7].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ActionNum + "/" + Unlock_Action[1].parm1;
            }
            else if (TaskType_7 < Unlock_Action[2].parm1)
            {
                AllTaskPrefabs[7].transform.GetChild(1).GetComponent<Text>().text = "解锁动作 " + Unlock_Action[2].parm1 + " 个";
                AllTaskPrefabs[7].transform.GetChild(4).GetComponent<Text>().text = Unlock_Action[2].parm2.ToString();
                AllTaskPrefabs[7].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ActionNum + "/" + Unlock_Action[2].parm1;
            }
            else if (TaskType_7 < Unlock_Action[3].parm1)
            {
                AllTaskPrefabs[7].transform.GetChild(1).GetComponent<Text>().text = "解锁动作 " + Unlock_Action[3].parm1 + " 个";
                AllTaskPrefabs[7].transform.GetChild(4).GetComponent<Text>().text = Unlock_Action[3].parm2.ToString();
                AllTaskPrefabs[7].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ActionNum + "/" + Unlock_Action[3].parm1;
            }
            else if (TaskType_7 < Unlock_Action[4].parm1)
            {
                AllTaskPrefabs[7].transform.GetChild(1).GetComponent<Text>().text = "解锁动作 " + Unlock_Action[4].parm1 + " 个";
                AllTaskPrefabs[7].transform.GetChild(4).GetComponent<Text>().text = Unlock_Action[4].parm2.ToString();
                AllTaskPrefabs[7].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ActionNum + "/" + Unlock_Action[4].parm1;
            }

        }
        if (AllTaskPrefabs[8] != null)
        {
            // The sign-in chain has six tiers, 0 to 5, with progress from All_LoginNum.
            if (TaskType_8 < All_Login[0].parm1)
            {
                AllTaskPrefabs[8].transform.GetChild(1).GetComponent<Text>().text = "累计签到  " + All_Login[0].parm1 + " 天";
                AllTaskPrefabs[8].transform.GetChild(4).GetComponent<Text>().text = All_Login[0].parm2.ToString();
                AllTaskPrefabs[8].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.All_LoginNum + "/" + All_Login[0].parm1;
            }
            else if (TaskType_8 < All_Login[1].parm1)
            {
                AllTaskPrefabs[8].transform.GetChild(1).GetComponent<Text>().text = "累计签到  " + All_Login[1].parm1 + " 天";
                AllTaskPrefabs[8].transform.GetChild(4).GetComponent<Text>().text = All_Login[1].parm2.ToString();
                AllTaskPrefabs[8].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.All_LoginNum + "/" + All_Login[1].parm1;

            }
            else if (TaskType_8 < All_Login[2].parm1)
            {
                AllTaskPrefabs[8].transform.GetChild(1).GetComponent<Text>().text = "累计签到  " + All_Login[2].parm1 + " 天";
                AllTaskPrefabs[8].transform.GetChild(4).GetComponent<Text>().text = All_Login[2].parm2.ToString();
                AllTaskPrefabs[8].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.All_LoginNum + "/" + All_Login[2].parm1;

            }
            else if (TaskType_8 < All_Login[3].parm1)
            {
                AllTaskPrefabs[8].transform.GetChild(1).GetComponent<Text>().text = "累计签到  " + All_Login[3].parm1 + " 天";
                AllTaskPrefabs[8].transform.GetChild(4).GetComponent<Text>().text = All_Login[3].parm2.ToString();
                AllTaskPrefabs[8].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.All_LoginNum + "/" + All_Login[3].parm1;

            }
            else if (TaskType_8 < All_Login[4].parm1)
            {
                AllTaskPrefabs[8].transform.GetChild(1).GetComponent<Text>().text = "累计签到  " + All_Login[4].parm1 + " 天";
                AllTaskPrefabs[8].transform.GetChild(4).GetComponent<Text>().text = All_Login[4].parm2.ToString();
                AllTaskPrefabs[8].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.All_LoginNum + "/" + All_Login[4].parm1;

            }
            else if (TaskType_8 < All_Login[5].parm1)
            {
                AllTaskPrefabs[8].transform.GetChild(1).GetComponent<Text>().text = "累计签到  " + All_Login[5].parm1 + " 天";
                AllTaskPrefabs[8].transform.GetChild(4).GetComponent<Text>().text = All_Login[5].parm2.ToString();
                // Last sign-in tier; beyond it, item 8 keeps whichever texts were written last.
                AllTaskPrefabs[8].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.All_LoginNum + "/" + All_Login[5].parm1;
            }
        }
    }





    //双倍领取委托
    public void DoubleGetTask()
    {
        //刷新 记录
        GameMessage._instance.Finish_LevelNum = PlayerPrefs.GetInt(AllKeyCtrl.Finish_LevelNum_Key);
        // Counters are refreshed before any item is paid, so each item's progress text uses stored
        // values.
        GameMessage._instance.NoFinish_LevelNum = PlayerPrefs.GetInt(AllKeyCtrl.NoFinish_LevelNum_Key);
        GameMessage._instance.Break_HP_BarrierNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_HP_BarrierNum_Key);
        GameMessage._instance.Break_BarrierNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_BarrierNum_Key);
        GameMessage._instance.Break_BoomNum = PlayerPrefs.GetInt(AllKeyCtrl.Break_BoomNum_Key);
        GameMessage._instance.Unlock_GunNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_GunNum_Key);
        GameMessage._instance.Unlock_ManNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_ManNum_Key);
        GameMessage._instance.Unlock_ActionNum = PlayerPrefs.GetInt(AllKeyCtrl.Unlock_ActionNum_Key);
        GameMessage._instance.All_LoginNum = PlayerPrefs.GetInt(AllKeyCtrl.All_LoginNum_Key);

        // Claims every item whose button is showing, paying twice the displayed reward. For each
        // item the steps match AllBtnGet.
        for (int i = 0; i < AllTaskPrefabs.Length; i++)
        {
            // activeInHierarchy is false when the button or any of its ancestors is inactive, so
            // an item counts here only while the button and all its parents are active.
            if (AllTaskPrefabs[i].transform.GetChild(5).gameObject.activeInHierarchy)
            {
                // The button is hidden before paying, as in the single claim.
                AllTaskPrefabs[i].transform.GetChild(5).gameObject.SetActive(false);
                // The reward is doubled, so a reward text of 50 adds 100. The text is read before
                // this item's own RefreshUI call, so it belongs to the tier being claimed. The
                // total is saved after each item.
                UserUIManager._instance.UserMoneyNum += int.Parse(AllTaskPrefabs[i].transform.GetChild(4).GetComponent<Text>().text)*2;
                PlayerPrefs.SetInt(AllKeyCtrl.User_MoneyNum_Key, UserUIManager._instance.UserMoneyNum);

                // The index picks the tier list, level and keys, the same way the parent
                // comparison does in AllBtnGet.
                if (i == 0)
                {
                    //刷新UI内容             
                    AllTaskPrefabs[0].transform.GetChild(1).GetComponent<Text>().text = "通关 " + Finish_Level[Finish_LevelClassNow].parm1 + " 次";
                    AllTaskPrefabs[0].transform.GetChild(4).GetComponent<Text>().text = Finish_Level[Finish_LevelClassNow].parm2.ToString();
                    AllTaskPrefabs[0].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Finish_LevelNum + "/" + Finish_Level[Finish_LevelClassNow].parm1;
                    //刷新任务进度值
                    TaskType_0 = Finish_Level[Finish_LevelClassNow].parm1;
                    PlayerPrefs.SetInt(AllKeyCtrl.TaskType_0_Key, TaskType_0);

                    AllTaskPrefabs[0].transform.GetChild(2).gameObject.SetActive(true);
                    //刷新任务级别
                    Finish_LevelClassNow++;
                    PlayerPrefs.SetInt(AllKeyCtrl.Finish_Level_ClassNow_Key, Finish_LevelClassNow);
                    // The refresh runs inside the loop. After item i advances, RefreshButton may
                    // show its button again for the next tier, but the loop has already passed i,
                    // so that tier waits for another press. Example: with 12 clears and targets 5
                    // and 10, tier 0 is claimed here and tier 1 is left claimable.
                    RefreshButton();
                    // RefreshUI rewrites every item, but later items keep their TaskType values,
                    // so the reward text a later iteration reads is the same as before.
                    RefreshUI();
                }
                else if (i == 1)
                {

                    // Failure item: texts for the claimed tier, then TaskType_1, then the level,
                    // as in the single claim.
                    AllTaskPrefabs[1].transform.GetChild(1).GetComponent<Text>().text = "通关失败 " + NoFinish_Level[NoFinish_LevelClassNow].parm1 + " 次";
                    AllTaskPrefabs[1].transform.GetChild(4).GetComponent<Text>().text = NoFinish_Level[NoFinish_LevelClassNow].parm2.ToString();
                    AllTaskPrefabs[1].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.NoFinish_LevelNum + "/" + NoFinish_Level[NoFinish_LevelClassNow].parm1;
                    TaskType_1 = NoFinish_Level[NoFinish_LevelClassNow].parm1;
                    PlayerPrefs.SetInt(AllKeyCtrl.TaskType_1_Key, TaskType_1);
                    AllTaskPrefabs[1].transform.GetChild(2).gameObject.SetActive(true);
                    NoFinish_LevelClassNow++;
                    PlayerPrefs.SetInt(AllKeyCtrl.NoFinish_Level_ClassNow_Key, NoFinish_LevelClassNow);
                    RefreshButton();
                    RefreshUI();
                }
                else if (i == 2)
                {
                    // Item 2 takes the double payment above; the rest matches its single claim.
                    AllTaskPrefabs[2].transform.GetChild(1).GetComponent<Text>().text = "击碎 " + Break_HP_Barrier[Break_HP_BarrierClassNow].parm1 + " 个";
                    AllTaskPrefabs[2].transform.GetChild(4).GetComponent<Text>().text = Break_HP_Barrier[Break_HP_BarrierClassNow].parm2.ToString();
                    AllTaskPrefabs[2].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_HP_BarrierNum + "/" + Break_HP_Barrier[Break_HP_BarrierClassNow].parm1;
                    TaskType_2 = Break_HP_Barrier[Break_HP_BarrierClassNow].parm1;
                    PlayerPrefs.SetInt(AllKeyCtrl.TaskType_2_Key, TaskType_2);

                    AllTaskPrefabs[2].transform.GetChild(2).gameObject.SetActive(true);
                    Break_HP_BarrierClassNow++;
                    PlayerPrefs.SetInt(AllKeyCtrl.Break_HP_Barrier_ClassNow_Key, Break_HP_BarrierClassNow);
                    RefreshButton();
                    RefreshUI();
                }
                else if (i == 3)
                {
                    // Item 3 under the double claim, with the same label and keys as its single
                    // claim.
                    AllTaskPrefabs[3].transform.GetChild(1).GetComponent<Text>().text = "击落 " + Break_Barrier[Break_BarrierClassNow].parm1 + " 个";
                    AllTaskPrefabs[3].transform.GetChild(4).GetComponent<Text>().text = Break_Barrier[Break_BarrierClassNow].parm2.ToString();
                    AllTaskPrefabs[3].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BarrierNum + "/" + Break_Barrier[Break_BarrierClassNow].parm1;
                    TaskType_3 = Break_Barrier[Break_BarrierClassNow].parm1;
                    PlayerPrefs.SetInt(AllKeyCtrl.TaskType_3_Key, TaskType_3);

                    AllTaskPrefabs[3].transform.GetChild(2).gameObject.SetActive(true);
                    Break_BarrierClassNow++;

                    PlayerPrefs.SetInt(AllKeyCtrl.Break_Barrier_ClassNow_Key, Break_BarrierClassNow);
                    RefreshButton();
                    RefreshUI();
                }
                else if (i == 4)
                {
                    // The bomb item can be double-claimed up to its eighth tier.
                    AllTaskPrefabs[4].transform.GetChild(1).GetComponent<Text>().text = "引爆 " + Break_Boom[Break_BoomClassNow].parm1 + " 个炸弹";
                    AllTaskPrefabs[4].transform.GetChild(4).GetComponent<Text>().text = Break_Boom[Break_BoomClassNow].parm2.ToString();
                    AllTaskPrefabs[4].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Break_BoomNum + "/" + Break_Boom[Break_BoomClassNow].parm1;
                    TaskType_4 = Break_Boom[Break_BoomClassNow].parm1;
                    PlayerPrefs.SetInt(AllKeyCtrl.TaskType_4_Key, TaskType_4);

                    AllTaskPrefabs[4].transform.GetChild(2).gameObject.SetActive(true);
                    Break_BoomClassNow++;
                    PlayerPrefs.SetInt(AllKeyCtrl.Break_Boom_ClassNow_Key, Break_BoomClassNow);
                    RefreshButton();
                    RefreshUI();
                }
                else if (i == 5)
                {
                    // Gun-unlock item under the double claim, using TaskType_5 and the gun level
                    // key.
                    AllTaskPrefabs[5].transform.GetChild(1).GetComponent<Text>().text = "解锁 " + Unlock_Gun[Unlock_GunClassNow].parm1 + " 个火炮数量";
                    AllTaskPrefabs[5].transform.GetChild(4).GetComponent<Text>().text = Unlock_Gun[Unlock_GunClassNow].parm2.ToString();
                    AllTaskPrefabs[5].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_GunNum + "/" + Unlock_Gun[Unlock_GunClassNow].parm1;
                    TaskType_5 = Unlock_Gun[Unlock_GunClassNow].parm1;
                    PlayerPrefs.SetInt(AllKeyCtrl.TaskType_5_Key, TaskType_5);

                    AllTaskPrefabs[5].transform.GetChild(2).gameObject.SetActive(true);
                    Unlock_GunClassNow++;
                    PlayerPrefs.SetInt(AllKeyCtrl.Unlock_Gun_ClassNow_Key, Unlock_GunClassNow);
                    RefreshButton();
                    RefreshUI();
                }
                else if (i == 6)
                {
                    // Character-unlock item under the double claim.
                    AllTaskPrefabs[6].transform.GetChild(1).GetComponent<Text>().text = "解锁 " + Unlock_Man[Unlock_ManClassNow].parm1 + " 个人物数量";
                    AllTaskPrefabs[6].transform.GetChild(4).GetComponent<Text>().text = Unlock_Man[Unlock_ManClassNow].parm2.ToString();
                    AllTaskPrefabs[6].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ManNum + "/" + Unlock_Man[Unlock_ManClassNow].parm1;
                    TaskType_6 = Unlock_Man[Unlock_ManClassNow].parm1;
                    PlayerPrefs.SetInt(AllKeyCtrl.TaskType_6_Key, TaskType_6);

                    AllTaskPrefabs[6].transform.GetChild(2).gameObject.SetActive(true);
                    Unlock_ManClassNow++;
                    PlayerPrefs.SetInt(AllKeyCtrl.Unlock_Man_ClassNow_Key, Unlock_ManClassNow);
                    RefreshButton();
                    RefreshUI();
                }
                else if (i == 7)
                {
                    // Action-unlock item under the double claim.
                    AllTaskPrefabs[7].transform.GetChild(1).GetComponent<Text>().text = "解锁 " + Unlock_Action[Unlock_ActionClassNow].parm1 + " 个动作数量";
                    AllTaskPrefabs[7].transform.GetChild(4).GetComponent<Text>().text = Unlock_Action[Unlock_ActionClassNow].parm2.ToString();
                    AllTaskPrefabs[7].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.Unlock_ActionNum + "/" + Unlock_Action[Unlock_ActionClassNow].parm1;
                    TaskType_7 = Unlock_Action[Unlock_ActionClassNow].parm1;
                    PlayerPrefs.SetInt(AllKeyCtrl.TaskType_7_Key, TaskType_7);

                    AllTaskPrefabs[7].transform.GetChild(2).gameObject.SetActive(true);
                    Unlock_ActionClassNow++;
                    PlayerPrefs.SetInt(AllKeyCtrl.Unlock_Action_ClassNow_Key, Unlock_ActionClassNow);
                    RefreshButton();
                    RefreshUI();
                }
                else if (i == 8)
                {
                    // Sign-in item, the last one the loop reaches; its RefreshButton and RefreshUI
                    // calls are the final redraw.
                    AllTaskPrefabs[8].transform.GetChild(1).GetComponent<Text>().text = "累计签到 " + All_Login[All_LoginClassNow].parm1 + " 天";
                    AllTaskPrefabs[8].transform.GetChild(4).GetComponent<Text>().text = All_Login[All_LoginClassNow].parm2.ToString();
                    AllTaskPrefabs[8].transform.GetChild(2).GetComponent<Text>().text = GameMessage._instance.All_LoginNum + "/" + All_Login[All_LoginClassNow].parm1;
                    TaskType_8 = All_Login[All_LoginClassNow].parm1;
                    PlayerPrefs.SetInt(AllKeyCtrl.TaskType_8_Key, TaskType_8);

                    AllTaskPrefabs[8].transform.GetChild(2).gameObject.SetActive(true);
                    All_LoginClassNow++;
                    PlayerPrefs.SetInt(AllKeyCtrl.All_Login_ClassNow_Key, All_LoginClassNow);
                    RefreshButton();
                    RefreshUI();
                }
            }
        }
    }
}
