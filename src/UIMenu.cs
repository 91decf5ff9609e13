/*
 * Drives the main menu screen. Start first marks the game as being in the menu, which ShowOffline
 * in UIOffline checks before it will open. It then plays a random track, shows the offline reward
 * or pending drops, enables the start button matching the saved mode and level type, grants the
 * first-game gift and writes the A/B version label. BtnMode saves a newly picked mode and rebuilds
 * the start button. GetDebugLevel copies values typed into debug fields onto UserDataManager and
 * UIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMenu : MonoBehaviour
{
    [Header("关卡模式obj")] public GameObject levelInfoObj;
    [Header("无尽模式obj")] public GameObject bestObj;
    [Header("最高分")] public Text bestScoreText;
    [Header("当前分")] public Text currScoreText;
    [Header("当前距离")] public Text bestDisText;
    [Header("模式剩余次数")] public GameObject[] modeLeftTimes;
    [Header("模式视频")] public GameObject[] modeVideos;
    [Header("模式锁定")] public GameObject[] modeLockedImages;
    [Header("logos")] public GameObject[] logos;

    public GameObject[] modeBtns;
    public Text DebugLevel;
    public Text SceneNum;
    [Header("震动文本")] public Text Shaketext;
    [Header("技能文本")] public Text Skilltext;
    [Header("ABTest版本")]public Text ABVersionText;

    /// <summary>
    /// Holds the last value passed to BtnMode, including values outside 0 to 2.
    /// </summary>
    private int currMode;

    private void Start()
    {
        DataCtrl.Instance.GameState = GameStatus.MENU;             
        DataCtrl.Instance.currUIType = UIType.MENU;
        AudioCtrl.Instance.PlayBgm(DataCtrl.Instance.GetRandomBGM());
        RefreshOffline();
        ShowModeButton();
        FirstGameSendGift();
        CheckShowIOSReview();
        ShowABTestVersion();
    }

    private void ShowABTestVersion()
    {
        // Each version except the ad cache one is cast to int before printing. The label order is
        // stage list, endless list, ad cache, quality, then skill text, which differs from the
        // order the strings are built in.
        string stageListVersion = ((int)DataCtrl.Instance.StageListVersion).ToString();
        string endlessListVersion = ((int)DataCtrl.Instance.EndlessListVersion).ToString();
        string gameQuaVersion = ((int)DataCtrl.Instance.GameQuaVersion).ToString();
        string skillTextVersion = ((int)DataCtrl.Instance.GameSkillTextVersion).ToString();
        string cachedVersion = DataCtrl.Instance.ADCachedVersion.ToString();
        ABVersionText.text = "A/B " + stageListVersion + " " + endlessListVersion + " " + cachedVersion + " " + gameQuaVersion + " " + skillTextVersion;
    }

    private void CheckShowIOSReview()
    {
    }

    private void RefreshOffline()
    {
        // Task red dots are refreshed even while the user guide is unfinished, because the early
        // return below skips only the offline and drop handling.
        RedDotTips.Instance.RefreshDailyTips(true); // 在这里先刷新一下任务提示图标
        if (!DataCtrl.Instance.UserGuideDone)
        {
            return;
        }
        // InitGame marks the first menu visit after launch. That visit opens the offline reward
        // popup and clears the flag, so later visits only process the pending drop list.
        // ShowOffline itself falls back to the drop list when less than ten minutes have passed.
        if (DataCtrl.Instance.InitGame)
        {
            UtilsCtrl.Instance.offlineObj.GetComponent<UIOffline>().ShowOffline(DataCtrl.Instance.GetOfflineTimeCount());
            DataCtrl.Instance.InitGame = false;
        }
        else
        {
            UtilsCtrl.Instance.CheckDropList();
        }
    }

    private void ShowLogo()
    {
        // Exactly one of the two logos is active: index 0 for Simplified Chinese and index 1 for
        // every other system language.
        logos[0].SetActive((Application.systemLanguage == SystemLanguage.ChineseSimplified));
        logos[1].SetActive(!(Application.systemLanguage == SystemLanguage.ChineseSimplified));
    }

    private void FirstGameSendGift()
    {
        // 第一次游戏赠送一个道具
        if (DataCtrl.Instance.FirstGameGift == 0)
        {
            // The flag is set to 1 and saved before the rewards are given, so later menu visits
            // skip this block.
            DataCtrl.Instance.FirstGameGift = 1;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.FirstGameGift, DataCtrl.Instance.FirstGameGift);

            // The clean-screen count is raised and saved directly, while the revive is handed to
            // ShowDrop as a drop.
            DataCtrl.Instance.CleanScreenAmount += 1;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CLEANSCREENAMOUNT, DataCtrl.Instance.CleanScreenAmount);

            UtilsCtrl.Instance.ShowDrop(GetLifeDropData(), false);
        }

        // Runs independently of the gift: when the menu starts at level 2, character 49 is moved
        // from its new-locked state to unlocked.
        if (DataCtrl.Instance.CurrentLevel == 2 && DataCtrl.Instance.GetCharacterNewLocked(49))
        {
            DataCtrl.Instance.SetCharacterNewUnlocked(49);
        }
    }

    /// <summary>
    /// Builds a one-element drop list holding a single revive item with no callback, in the form
    /// ShowDrop takes.
    /// </summary>
    private List<DropData> GetLifeDropData()
    {
        // 第一次游戏奖励复活
        DropData drop = new DropData();
        drop.dropType = DropType.LIFE;
        drop.id = 520;
        drop.secondId = 1;
        drop.amount = 1;
        drop.DropPosition = "第一次游戏赠送一个复活";
        drop.CallBack = null;

        List<DropData> dropList = new List<DropData>();
        dropList.Add(drop);
        return dropList;
    }

    private void OnEnable()
    {
        // Time statistics resume each time the menu is enabled, but they pause only when it is
        // destroyed, not when it is disabled.
        TTManager.Instance.TimeStatisticalResume();
    }

    private void OnDestroy()
    {
        TTManager.Instance.TimeStatisticalPause();
    }

    /// <summary>
    /// Deactivates all mode buttons, then activates the button for the current mode, so only one
    /// button is active after a mode change.
    /// </summary>
    private void ShowModeButton()
    {
        foreach (GameObject btn in modeBtns)
        {
            btn.SetActive(false);
        }
        if (DataCtrl.Instance.CurrentMode == 0) // 当前是关卡模式
        {
            // CurrentLevel is one-based, hence the -1. Types 1 and 3 share the normal-level
            // button, and a type outside 1 to 4 leaves every button hidden.
            int levelType = InitData.stageData.StageList[DataCtrl.Instance.CurrentLevel - 1].type; // 获取当前关卡
            if (levelType == 1 || levelType == 3) // 当前关卡为普通关
            {
                modeBtns[0].SetActive(true);
                modeBtns[0].transform.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.modeLevel;
            }
            else if (levelType == 2) // 当前关卡为奖励关
            {
                modeBtns[1].SetActive(true);
                modeBtns[1].transform.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.rewardLevel;
            }
            else if (levelType == 4) // 当前关卡为Boss关
            {
                modeBtns[2].SetActive(true);
                modeBtns[2].transform.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.bossLevel;
            }
        }
        else if (DataCtrl.Instance.CurrentMode == 1) // 当前模式为无尽模式的开始按钮会滚动
        {
            // Endless mode uses button index 4 and mode 2 uses index 3, so the array order does
            // not follow the mode numbers. Any other mode leaves every button hidden.
            modeBtns[4].SetActive(true);
            modeBtns[4].transform.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.modeEndless;
        }
        else if (DataCtrl.Instance.CurrentMode == 2)
        {
            modeBtns[3].SetActive(true);
            modeBtns[3].transform.GetChild(1).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.modeSuper;
        }
    }

    /// <summary>
    /// Mode 0 shows the level panel with the summed and current pass records. Modes 1 and 2 show
    /// the best panel instead: distance in metres for mode 1, and BestDistanceSuper under the
    /// best-score label for mode 2. Other modes change nothing.
    /// </summary>
    private void ShowModeAndScore()
    {
        if (DataCtrl.Instance.CurrentMode == 0) // 当前关卡模式
        {
            levelInfoObj.SetActive(true);
            bestObj.SetActive(false);
            bestScoreText.text = DataCtrl.Instance.LocalizationData.bestScore + DataCtrl.Instance.SumPassLVrecord;
            currScoreText.text = DataCtrl.Instance.LocalizationData.score + DataCtrl.Instance.PassLVrecord;
        }
        else if (DataCtrl.Instance.CurrentMode == 1) // 当前无尽模式
        {
            levelInfoObj.SetActive(false);
            bestObj.SetActive(true);
            bestDisText.text = DataCtrl.Instance.LocalizationData.modeEndless + "\n" + DataCtrl.Instance.LocalizationData.bestDistance + DataCtrl.Instance.BestDistance + "M";
        }
        else if (DataCtrl.Instance.CurrentMode == 2) // 无限进阶模式
        {
            levelInfoObj.SetActive(false);
            bestObj.SetActive(true);
            bestDisText.text = DataCtrl.Instance.LocalizationData.modeSuper + "\n" + DataCtrl.Instance.LocalizationData.bestScore + DataCtrl.Instance.BestDistanceSuper;
        }
    }

    /// <summary>
    /// Always returns true, so no caller is ever blocked on tickets.
    /// </summary>
    public bool CheckTickets()
    {
        return true;
    }

    #region 按钮事件
    /// <summary>
    /// The sound and the currMode update happen for any value. Only 0, 1 and 2 are saved to
    /// CurrentMode and rebuild the start button, and the score panel is not refreshed here.
    /// </summary>
    public void BtnMode(int mode)
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        currMode = mode;
        if (mode == 0) // 点击进去关卡选择界面
        {
            DataCtrl.Instance.CurrentMode = mode;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTMODE, DataCtrl.Instance.CurrentMode);
            ShowModeButton();
        }
        else if (mode == 1) // 点击无尽模式
        {
            DataCtrl.Instance.CurrentMode = mode;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTMODE, DataCtrl.Instance.CurrentMode);
            ShowModeButton();
        }
        else if (mode == 2)
        {
            DataCtrl.Instance.CurrentMode = mode;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTMODE, DataCtrl.Instance.CurrentMode);
            ShowModeButton();
        }
    }

    /// <summary>
    /// An empty field sets its target to 0. Otherwise int.Parse or float.Parse is applied, which
    /// throws FormatException on non-numeric text and leaves the later fields unset. float.Parse
    /// follows the current culture's decimal separator.
    /// </summary>
    public void GetDebugLevel()
    {
        if (DebugLevel.text != "")
        {
            UserDataManager.Instance.DebugLevel = int.Parse(DebugLevel.text);
        }
        else
        {
            UserDataManager.Instance.DebugLevel = 0;
        }
        if (SceneNum.text != "")
        {
            UserDataManager.Instance.SceneLoad = int.Parse(SceneNum.text);
        }
        else
        {
            UserDataManager.Instance.SceneLoad = 0;
        }

        if (Shaketext.text != "")
        {
            UIManager._instance.CollisionTime = float.Parse(Shaketext.text);
        }
        else
        {
            UIManager._instance.CollisionTime = 0;
        }
        if (Skilltext.text != "")
        {
            UserDataManager.Instance.SkillSeconds = float.Parse(Skilltext.text);
        }
        else
        {
            UserDataManager.Instance.SkillSeconds = 0;
        }
    }

    public void EventTest()
    {
    }

    #endregion
}
