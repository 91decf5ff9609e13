/*
 * Hosts the sign-in, daily task and achievement tabs in one panel. Awake publishes the static
 * Instance, caches the UIDaily, UIDailyTask and UIAchievement components on the same object and
 * labels the three tab buttons. onBtnDAT opens the panel, hides the stage particles and selects a
 * tab. BtnClick shows the matching content page and highlight. BtnClose hides the panel, sets the
 * UI type back to the menu and shows the particles again.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyAchTaskControl : MonoBehaviour {
    /// <summary>
    /// Set in Awake, where the last instance to wake wins. Other scripts, such as UIDailyTask,
    /// close the panel through it.
    /// </summary>
    public static UIDailyAchTaskControl Instance;
      public Transform content;
      public Button signButton;
      public Button dailyTaskButton;
      public Button achButton;

    [Header("标题 本地化")]
    public Text titleLocal;

    UIDaily UIDaily;
      UIDailyTask UIDailyTask;
    UIAchievement UIAchievement;

      void Awake () {
        Instance = this;
        UIDaily = GetComponent<UIDaily>();
        UIDailyTask = GetComponent<UIDailyTask>();
        UIAchievement = GetComponent<UIAchievement>();
        
        // Child 1 of each tab button is its label and child 0 its selected highlight. DataCtrl
        // must be loaded before this Awake runs.
        achButton.transform.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.achievementReward;
        dailyTaskButton.transform.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.dailyTask;
        signButton.transform.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.dailyReward;
    }

      public void onBtnDAT (int type) {
        DataCtrl.Instance.currUIType = UIType.DAILYTASK;
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);
        gameObject.SetActive(true);
        BtnClick(type);
    }

    void hideAllContent () {
        foreach (Transform item in content) {
            item.gameObject.SetActive(false);
        }
    }

    public void BtnClick (int buttonID) {
        // Hides all pages first so only the chosen tab's page stays visible. An ID other than 1, 2
        // or 3 leaves every page hidden and the highlights unchanged.
        hideAllContent();

        switch (buttonID) {
            case 1:
                signClick();
                achButton.transform.GetChild(0).gameObject.SetActive(false);
                dailyTaskButton.transform.GetChild(0).gameObject.SetActive(false);
                signButton.transform.GetChild(0).gameObject.SetActive(true);
                break;
            case 2:
                dailyClick();
                achButton.transform.GetChild(0).gameObject.SetActive(false);
                dailyTaskButton.transform.GetChild(0).gameObject.SetActive(true);
                signButton.transform.GetChild(0).gameObject.SetActive(false);
                break;
            case 3:
                achClick();
                achButton.transform.GetChild(0).gameObject.SetActive(true);
                dailyTaskButton.transform.GetChild(0).gameObject.SetActive(false);
                signButton.transform.GetChild(0).gameObject.SetActive(false);
                break;    
            default:
            break;
        }
    }

    void signClick () {
        // 签到
        titleLocal.text = DataCtrl.Instance.LocalizationData.daily;

        // The order of the content children must match the tabs: 0 is sign-in, 1 daily tasks and 2
        // achievements.
        UIDaily.BtnDaily();
        content.GetChild(0).gameObject.SetActive(true);
    }

    void dailyClick () {
        // 日常任务
        titleLocal.text = DataCtrl.Instance.LocalizationData.dailyTask;

        UIDailyTask.onBtnDailyTask();
        content.GetChild(1).gameObject.SetActive(true);

        // 埋点 签到界面开启周卡
        if (DataCtrl.Instance.SignWeekUnlock == 0) {
            TTManager.Instance.TTEventADShow("签到界面开启周卡", "关闭页面");
        }
    }

    void achClick () {
        // 成就
        titleLocal.text = DataCtrl.Instance.LocalizationData.achievementReward;

        UIAchievement.OnBtnAchievement();
        content.GetChild(2).gameObject.SetActive(true);

        // 埋点 签到界面开启周卡
        if (DataCtrl.Instance.SignWeekUnlock == 0) {
            TTManager.Instance.TTEventADShow("签到界面开启周卡", "关闭页面");
        }
    }

    public void BtnClose () {
        gameObject.SetActive(false);
        DataCtrl.Instance.currUIType = UIType.MENU;
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }
}
