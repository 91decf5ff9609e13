/*
 * Turns DataCtrl state into red notification dots on the selection and task screens by switching
 * the assigned GameObjects on or off. Each Refresh method computes a few flags and sets its
 * sub-dots, then sets a parent dot to the OR of those flags. RefreshAllDots runs at Start and
 * covers only the character and ammo selection dots. The daily, daily-task and achievement dots
 * change only when RefreshDailyTips is called. GetProgreesValue matches a daily task to its
 * DataCtrl counter by keywords in the task name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RedDotTips : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened RedDotTips replaces any earlier one.
    /// </summary>
    public static RedDotTips Instance;
    public GameObject dailyTips;
    public GameObject taskViewdailyTips;
    public GameObject taskViewdailyTaskTips;
    public GameObject taskViewachievementTips;
    public GameObject taskCtrlObj ;
    public GameObject selectionTips;
    public GameObject selectionAmmoTips;
    public GameObject selectionStoneTips;
    public GameObject selectionAchiTips;
    public GameObject selectionWheelTips;
    public GameObject selectionDailyTips;
    public GameObject selectionBuyTips;
    public GameObject selectionDiscountTips;

    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        RefreshAllDots();
    }



    public void RefreshAllDots() {
        RefreshSelectionTips();
        RefreshSelectionAmmoTips();
    }

    /// <summary>
    /// Shows the achievement dot when at least one achievement chain has an entry that qualifies,
    /// and returns that flag so RefreshDailyTips can fold it into the top dot.
    /// </summary>
    public bool RefreshAchievementTips() {
        int achiTaskCount = 0;
        for (int i = 0; i < DataCtrl.Instance.AchievementLists.Count; i++)
        {
            List<AchievementList> achievementList = DataCtrl.Instance.AchievementLists[i];
            // GetAchievementCleared(i) serves as the index of the chain's next entry. When it
            // reaches the chain's Count, every entry is cleared and the chain is skipped, which
            // also keeps the index in range.
            if (DataCtrl.Instance.GetAchievementCleared(i) < achievementList.Count)
            {
                // The chain is counted when GetAchievementProgress returns an empty string for
                // that entry's condition type and parameter.
                if (DataCtrl.Instance.GetAchievementProgress(achievementList[DataCtrl.Instance.GetAchievementCleared(i)].conditionType,
                    achievementList[DataCtrl.Instance.GetAchievementCleared(i)].conditionParm) == "")
                {
                    achiTaskCount++;
                }
            }
        }
        taskViewachievementTips.SetActive(achiTaskCount > 0);
        return achiTaskCount > 0;
    }

    public bool RefreshDailyTaskTips()
    {
        // Only tasks whose questType contains the marker take part, and their order in this
        // filtered list decides which Day…Get flag applies.
        List<DailyTask> dayTaskList = new List<DailyTask>();
        foreach (DailyTask task in DataCtrl.Instance.DailyTasks)
        {
            if (task.questType.Contains("日常"))
            {
                dayTaskList.Add(task);
            }
        }

        float watchValue = 0;
        int taskCount = 0;
        int arrayIndex = 0;
        // Position 0 pairs with DayOneGet, up to position 5 with DaySixGet. A filtered task at
        // position 6 or later can never raise taskCount.
        foreach (DailyTask task in dayTaskList)
        {
            watchValue = GetProgreesValue(task);
            // The exact comparison with 1 works because GetProgreesValue clamps to 1. Example: 7
            // of a target of 5 gives 1.4, clamped to 1, so it counts; 3 of 5 gives 0.6 and does
            // not.
            if (watchValue == 1)
            {
                if (arrayIndex == 0 && DataCtrl.Instance.DayOneGet == 0)
                {
                    taskCount++;
                }
                if (arrayIndex == 1 && DataCtrl.Instance.DayTwoGet == 0)
                {
                    taskCount++;
                }
                if (arrayIndex == 2 && DataCtrl.Instance.DayThreeGet == 0)
                {
                    taskCount++;
                }
                if (arrayIndex == 3 && DataCtrl.Instance.DayFourGet == 0)
                {
                    taskCount++;
                }
                if (arrayIndex == 4 && DataCtrl.Instance.DayFiveGet == 0)
                {
                    taskCount++;
                }
                if (arrayIndex == 5 && DataCtrl.Instance.DaySixGet == 0)
                {
                    taskCount++;
                }
            }
            // Advanced for every filtered task, completed or not, so the position still lines up
            // with the day flags.
            arrayIndex++;
        }
        taskViewdailyTaskTips.SetActive(taskCount>0);
        return taskCount > 0;
    }

    public void RefreshDailyTips(bool needShowUI=false) {
        // Both helpers are called before combining because each one also sets its own sub-dot. The
        // sign-in dot depends only on CanSignIn.
        bool isDailyTask = RefreshDailyTaskTips();
        bool isAchievementTask = RefreshAchievementTips();
        bool isCanSignIn = DataCtrl.Instance.CanSignIn();
        taskViewdailyTips.SetActive(isCanSignIn);

        if (isDailyTask || isAchievementTask || isCanSignIn)
        {
            dailyTips.SetActive(true);
        }
        else {
            dailyTips.SetActive(false);
        }
    }

    public void RefreshSelectionTips() {
        bool canUnlockByStone = false;
        bool canBuyByStone = false;
        bool canUnlockByDay = false;
        bool canUnlockByAchievement = false;
        bool canUnlockByWheel = false;
        bool canUnlockByDaily = false;

        // The new-day flag has no dot of its own; it is merged into the achievement selection dot
        // below.
        canUnlockByDay = DataCtrl.Instance.IsNewDay();   // 每日角色
        for (int i = 0; i < DataCtrl.Instance.CharacterLists.Count; i++)
        {
            MergeUnlockType mergeunlockType = DataCtrl.Instance.GetMergeUnlockType(DataCtrl.Instance.CharacterLists[i].unlockedType); 
            if (mergeunlockType == MergeUnlockType.STONE)
            {
                if (DataCtrl.Instance.GetCharacterTips(DataCtrl.Instance.CharacterLists[i].secondId))
                {
                    canUnlockByStone = true;
                }

                // This check does not depend on i, but it runs only inside the STONE branch, so
                // buying needs at least one STONE-type character in the list.
                if (DataCtrl.Instance.GetCharacterRandomId() > 0 &&
                    DataCtrl.Instance.StonesAmount >= DataCtrl.Instance.CharacterRandCost)
                {
                    canBuyByStone = true;
                }

            }
            else if (mergeunlockType == MergeUnlockType.ACHIEVEMENT)
            {
                if (DataCtrl.Instance.GetCharacterTips(DataCtrl.Instance.CharacterLists[i].secondId))
                {
                    canUnlockByAchievement = true;
                }
            }
            else if (mergeunlockType == MergeUnlockType.WHEEL)
            {
                if (DataCtrl.Instance.GetCharacterTips(DataCtrl.Instance.CharacterLists[i].secondId))
                {
                    canUnlockByWheel = true;
                }
            }
            else if (mergeunlockType == MergeUnlockType.DAILY)
            {
                if (DataCtrl.Instance.GetCharacterTips(DataCtrl.Instance.CharacterLists[i].secondId))
                {
                    canUnlockByDaily = true;
                }
            }

        }
        selectionBuyTips.SetActive(canBuyByStone);
        // The discount dot needs a possible purchase and CharacterDiscountBuyTimes at zero or
        // below.
        selectionDiscountTips.SetActive(canBuyByStone && DataCtrl.Instance.CharacterDiscountBuyTimes <= 0);
        selectionStoneTips.SetActive(canUnlockByStone || canBuyByStone);
        selectionAchiTips.SetActive(canUnlockByDay || canUnlockByAchievement);
        selectionWheelTips.SetActive(canUnlockByWheel);
        selectionDailyTips.SetActive(canUnlockByDaily);

        // The selection dot lights when any of the six flags is set. The loop above has no break,
        // so every character is examined.
        if (canUnlockByStone || canBuyByStone || canUnlockByDay || canUnlockByAchievement || canUnlockByWheel || canUnlockByDaily)
        {
            selectionTips.SetActive(true);
        }
        else {
            selectionTips.SetActive(false);
        }

    }

    public void RefreshSelectionAmmoTips() {
        bool canUnlockByStone  = false;
        for (int i = 0; i < DataCtrl.Instance.AmmoLists.Count; i++)
        {
            // Stops at the first ammo entry that reports a tip, since one is enough to light the
            // dot.
            if (DataCtrl.Instance.GetAmmoTips( DataCtrl.Instance.AmmoLists[i].secondId))
            {
                canUnlockByStone = true;
                break;
            }
        }

        selectionAmmoTips.SetActive(canUnlockByStone);

    }

    /// <summary>
    /// Returns the share of the task's numeric questTarget reached by the matching daily counter,
    /// clamped to at most 1. Every keyword is tested, so when a name holds several, the last
    /// matching keyword decides; with none it returns 0.
    /// </summary>
    public float GetProgreesValue(DailyTask task) {
        float progreesValue = 0;
        string taskName = task.taskName;
        if (taskName.Contains("击飞"))
        {
            // float.Parse throws a FormatException when questTarget is not a number.
            progreesValue = DataCtrl.Instance.DayShootFallObsNums / float.Parse(task.questTarget);
        }

        if (taskName.Contains("过关"))
        {
            progreesValue = DataCtrl.Instance.DayThroughLevelNums / float.Parse(task.questTarget);
        }

        if (taskName.Contains("广告"))
        {
            progreesValue = DataCtrl.Instance.DayLookADNums / float.Parse(task.questTarget);
        }

        if (taskName.Contains("金币"))
        {
            progreesValue = DataCtrl.Instance.DayCostStoneNums / float.Parse(task.questTarget);
        }

        if (taskName.Contains("特殊"))
        {
            progreesValue = DataCtrl.Instance.DayPlaySuperAndEndlessNums / float.Parse(task.questTarget);
        }

        if (taskName.Contains("复活"))
        {
            progreesValue = DataCtrl.Instance.DayReliveNums / float.Parse(task.questTarget);
        }


        // Example: 2 of a target of 4 returns 0.5; 6 of 4 returns 1.
        return progreesValue>1? 1:progreesValue;
    }
}
