/*
 * Shows the daily task list and pays out finished tasks. Start sorts DataCtrl.DailyTasks into
 * lists by questType, sets the button captions, draws the rows and wires the buttons. RefreshView
 * gives each row of tasksData a description, plus a progress bar and text from the matching day
 * counter in DataCtrl. Each row then takes one of three states: collected, in progress with a go
 * button, or done with a claim button. OnBtnGet pays the row's reward in stones, marks the row
 * cleared by its 1-based number and redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyTask : MonoBehaviour {
    public GameObject[] tasks;

    [Header("任务描述 本地化")]
    public Text[] taskLocal;
    [Header("任务进度条 本地化")]
    public Image[] progressLocal;
    [Header("任务进度 本地化")]
    public Text[] progressTextLocal;
    [Header("任务奖励 本地化")]
    public Text[] taskRewardTextLocal;
    [Header("领取奖励按钮")]
    public Button[] getButtonLocal;
    [Header("前往任务按钮")]
    public Button[] goButtonLocal;
    [Header("已获取图标")]
    public Image[] getIconLocal;
    [Header("领取奖励按钮文本 本地化")]
    public Text[] getButtonTextLocal;
    [Header("前往游戏按钮文本 本地化")]
    public Text[] goButtonTextLocal;
    /// <summary>
    /// Tasks are sorted by substrings of questType, and a task that matches several substrings is
    /// kept in each list. Only tasksData drives the rows.
    /// </summary>
    List<DailyTask> dailysData = new List<DailyTask>();
    List<DailyTask> tasksData = new List<DailyTask>();
    List<DailyTask> achsData = new List<DailyTask>();
    void Start () {
        initGameData();
        StartRefreshUI();
        RefreshView();
        
        for (int i = 0; i < getButtonLocal.Length; i++) {
            // The copy gives each listener its own index; the for variable is shared by all the
            // closures and would hold the array length by the time of a click.
            int tempI = i;
            getButtonLocal[i].onClick.AddListener(() => OnBtnGet(tempI));
        }
        
        foreach (Button b in goButtonLocal) {
            b.onClick.AddListener(()=> {
                // A go button only closes the hub panel, which returns to the menu.
                UIDailyAchTaskControl.Instance.BtnClose();
            });
        }
    }

    public void OnBtnGet (int idx) {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);

        DropData info = new DropData();
        info.dropType = DropType.STONE;
        info.id = 1;
        info.secondId = 1;
        // The reward amount comes from the task's text, and int.Parse throws if that text is not a
        // plain integer.
        info.amount = int.Parse(tasksData[idx].questRewardAmount);
        info.DropPosition = "每日任务";
        info.CallBack = null;
        List<DropData> dropList = new List<DropData>() { info };
        UtilsCtrl.Instance.ShowDrop(dropList, false);

        // Row numbers are 1-based here and in GetIsCollected, so row idx maps to idx + 1.
        DataCtrl.Instance.SetDailyTaskClear(idx + 1);
        RefreshView();

        RedDotTips.Instance.RefreshDailyTips(false);
    }

    void initGameData () {
        foreach (DailyTask task in DataCtrl.Instance.DailyTasks ) {
            if (task.questType.Contains("天")) dailysData.Add(task);
            if (task.questType.Contains("日常")) tasksData.Add(task);
            if (task.questType.Contains("成就")) achsData.Add(task);
        }
    }

    void StartRefreshUI () {
        foreach (Text text in goButtonTextLocal) {
            text.text = DataCtrl.Instance.LocalizationData.go;
        }
        foreach (Text text in getButtonTextLocal) {
            text.text = DataCtrl.Instance.LocalizationData.collect;
        }
    }

    public void onBtnDailyTask () {
        RefreshView();
    }

    string GetLocaLizeStringDesc (int i) {
        string desc = "";
        // Descriptions follow row position, not the task: row 0 uses Task1 up to row 5 with Task6,
        // and later rows get an empty string.
        switch (i + 1) {
            case 1:
                desc = DataCtrl.Instance.LocalizationData.Task1;
                break;
            case 2:
                desc = DataCtrl.Instance.LocalizationData.Task2;
                break;
            case 3:
                desc = DataCtrl.Instance.LocalizationData.Task3;
                break;
            case 4:
                desc = DataCtrl.Instance.LocalizationData.Task4;
                break;
            case 5:
                desc = DataCtrl.Instance.LocalizationData.Task5;
                break;
            case 6:
                desc = DataCtrl.Instance.LocalizationData.Task6;
                break;
        }
        return desc;
    }

    public void RefreshView () {
        // The view arrays are indexed by row, so each must have at least tasksData.Count elements.
        for (int i = 0; i < tasksData.Count; i++) {
            taskLocal[i].text = UtilsCtrl.Instance.GetLocalizeData(GetLocaLizeStringDesc(i), tasksData[i].questTarget);
            float progress = GetProgreesValue(tasksData[i]);
            progressLocal[i].fillAmount = progress;
            progressTextLocal[i].text = GetProgreesText(tasksData[i]);
            taskRewardTextLocal[i].text = tasksData[i].questRewardAmount;
            // A collected row shows only the got icon. Otherwise a bar below 1 shows the go button
            // and a full bar shows the claim button.
            if (GetIsCollected(i + 1)) {
                goButtonLocal[i].gameObject.SetActive(false);
                getButtonLocal[i].gameObject.SetActive(false);
                getIconLocal[i].gameObject.SetActive(true);
            }
            else {
                if (progress < 1) {
                    goButtonLocal[i].gameObject.SetActive(true);
                    getButtonLocal[i].gameObject.SetActive(false);
                }
                else {
                    goButtonLocal[i].gameObject.SetActive(false);
                    getButtonLocal[i].gameObject.SetActive(true);
                }
                getIconLocal[i].gameObject.SetActive(false);
            }
        }
    }

    public string GetProgreesText (DailyTask task) {
        string targetType = task.taskName;
        string aim = "";
        // The counter is chosen by substrings of taskName. If several match, the last matching
        // check wins, and no match gives an empty string.
        if (targetType.Contains("击飞")) {
            aim = DataCtrl.Instance.DayShootFallObsNums + "/" + task.questTarget;
        }
        if (targetType.Contains("过关")) {
            aim = DataCtrl.Instance.DayThroughLevelNums + "/" + task.questTarget;
        }
        if (targetType.Contains("广告")) {
            aim = DataCtrl.Instance.DayLookADNums + "/" + task.questTarget;
        }
        if (targetType.Contains("钻石")) {
            aim = DataCtrl.Instance.DayCostStoneNums + "/" + task.questTarget;
        }
        if (targetType.Contains("特殊")) {
            aim = DataCtrl.Instance.DayPlaySuperAndEndlessNums + "/" + task.questTarget;
        }
        if (targetType.Contains("复活")) {
            aim = DataCtrl.Instance.DayReliveNums + "/" + task.questTarget;
        }

        return aim;
    }

    public float GetProgreesValue (DailyTask task) {
        float value = 0;
        string targetType = task.taskName;
        if (targetType.Contains("击飞")) {
            // Ratio of today's counter to the target: 3 of 5 gives 0.6.
            value = (float)DataCtrl.Instance.DayShootFallObsNums / float.Parse(task.questTarget);
        }
        if (targetType.Contains("过关")) {
            value = (float)DataCtrl.Instance.DayThroughLevelNums / float.Parse(task.questTarget);
        }
        if (targetType.Contains("广告")) {
            value = (float)DataCtrl.Instance.DayLookADNums / float.Parse(task.questTarget);
        }
        if (targetType.Contains("钻石")) {
            value = (float)DataCtrl.Instance.DayCostStoneNums / float.Parse(task.questTarget);
        }
        if (targetType.Contains("特殊")) {
            value = (float)DataCtrl.Instance.DayPlaySuperAndEndlessNums / float.Parse(task.questTarget);
        }
        if (targetType.Contains("复活")) {
            value = (float)DataCtrl.Instance.DayReliveNums / float.Parse(task.questTarget);
        }

        // Capped at 1 so that an overshoot, such as 7 of 5, still reads as full; a name with no
        // match gives 0.
        return value > 1 ? 1 : value;
    }

    public bool GetIsCollected (int i) {
        int value = 0;
        switch (i) {
            case 1:
                value = DataCtrl.Instance.DayOneGet;
                break;
            case 2:
                value = DataCtrl.Instance.DayTwoGet;
                break;
            case 3:
                value = DataCtrl.Instance.DayThreeGet;
                break;
            case 4:
                value = DataCtrl.Instance.DayFourGet;
                break;
            case 5:
                value = DataCtrl.Instance.DayFiveGet;
                break;
            case 6:
                value = DataCtrl.Instance.DaySixGet;
                break;
        }

        // Only a flag of exactly 1 counts as collected, and row numbers outside 1 to 6 read as not
        // collected.
        return value == 1 ? true : false;
    }
}
