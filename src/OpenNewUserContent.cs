/*
 * Decides which main-view buttons are visible from the player's progress and runs the dial
 * button's usage limit with a countdown. Start calls CheckUnlockContent once. That method shows
 * each button only when its threshold is met, read from DataCtrl's MergeMaxLevel or
 * first-character flag or from UIManager's LevelNum, and it finishes with the dial button. The
 * dial is open while the used-rotation count is below 5. Otherwise it is disabled, the tip button
 * appears and DialTimeText counts down to NextUnlockDialTime. Update refreshes that countdown
 * every 25 frames and rechecks the dial once enough hours have passed. The static Instance is set
 * in Awake so other code can reach this object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OpenNewUserContent : MonoBehaviour
{
    public static OpenNewUserContent Instance;
    public Button CharacterStoreButton;
    public Button SpeedEarnButton;
    public Button StoneButton;
    public Button ShopButton;
    public Button TaskButton;
    public Button SortBoardButton;
    public Button DialButton;
    public Button DialTipButton;
    /// <summary>
    /// Update runs its dial work only on frames where frameCount % 25 == 0, for example frames 25,
    /// 50 and 75.
    /// </summary>
    private int UpdateFrameInterval = 25;
    public Button AutoMergeButton;
    public Button CleanScreenButton;
    /// <summary>
    /// When the lookup returns an empty string, NextUnlockDialTime is not reassigned and keeps its
    /// previous value, which is DateTime's default before the first assignment.
    /// </summary>
    string lastNotExpiredTime;
    public Text DialTimeText;
    /// <summary>
    /// Used only by Update's elapsed-hours check; the countdown target itself is always computed
    /// with a fixed AddHours(4).
    /// </summary>
    public int OpenDialButtonTimeLimit = 4; // 4小时可开启罗盘按钮
    DateTime NextUnlockDialTime;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        CheckUnlockContent();
    }

    /// <summary>
    /// Public, so it can be called again after progress changes to reapply every gate; the dial is
    /// handled last.
    /// </summary>
    public void CheckUnlockContent()
    {
        ShowCharacterStore();
        ShowMergeStoreSpeedEarn();
        ShowStoneMainView();
        ShowMergeShopBuyButton();
        ShowTaskView();
        ShowSortBoard();
        ShowAutoMergeButton();
        ShowCleanScreenButton();
        ShowDialButton();

    }

    private void ShowCharacterStore()
    {
        if (DataCtrl.Instance.isGetFirstCharacter())
        {
            CharacterStoreButton.gameObject.SetActive(true);
        }
        else
        {
            CharacterStoreButton.gameObject.SetActive(false);
        }
    }
    private void ShowMergeStoreSpeedEarn()
    {
        if (DataCtrl.Instance.MergeMaxLevel >= 3)
        {
            SpeedEarnButton.gameObject.SetActive(true);
        }
        else
        {
            SpeedEarnButton.gameObject.SetActive(false);
        }
    }

    private void ShowStoneMainView()
    {
        if (DataCtrl.Instance.MergeMaxLevel >= 2)
        {
            StoneButton.gameObject.SetActive(true);
        }
        else
        {
            StoneButton.gameObject.SetActive(false);
        }
    }

    private void ShowMergeShopBuyButton()
    {
        if (DataCtrl.Instance.MergeMaxLevel >= 5)
        {
            ShopButton.gameObject.SetActive(true);
        }
        else
        {
            ShopButton.gameObject.SetActive(false);
        }
    }

    private void ShowTaskView()
    {
        if (UIManager._instance.LevelNum >= 10)
        {
            TaskButton.gameObject.SetActive(true);
        }
        else
        {
            TaskButton.gameObject.SetActive(false);
        }
    }

    private void ShowSortBoard()
    {
        if (UIManager._instance.LevelNum >= 15)
        {
            SortBoardButton.gameObject.SetActive(true);
        }
        else
        {
            SortBoardButton.gameObject.SetActive(false);
        }
    }

    private void ShowAutoMergeButton()
    {
        if (UIManager._instance.LevelNum >= 11)
        {
            AutoMergeButton.gameObject.SetActive(true);
        }
        else
        {
            AutoMergeButton.gameObject.SetActive(false);
        }
    }

    private void ShowCleanScreenButton()
    {
        if (CanShowCleanScreen())
        {
            CleanScreenButton.gameObject.SetActive(true);
        }
        else
        {
            CleanScreenButton.gameObject.SetActive(false);
        }
    }

    public void DialButtonClick()
    {
        DataCtrl.Instance.isMainViewOpenDial = true;
    }

    private void ShowDialButton()
    {
        // Short-circuit evaluation means CanOpenDial, which has side effects, runs only at level 4
        // or above. This method then sets the same widgets again, and its settings are the ones
        // that last.
        if (UIManager._instance.LevelNum >= 4 && CanOpenDial())
        {
            DialTipButton.gameObject.SetActive(false);
            // A zero count hides the countdown. Any other count recomputes the target as the last
            // unexpired open time plus 4 hours and shows the text.
            if (DataCtrl.Instance.mainViewOpenDialRotateAmount == 0)
            {
                DialTimeText.gameObject.SetActive(false);
            }
            else
            {
                lastNotExpiredTime = UtilsCtrl.Instance.GetLastNotExpiredMainViewOpenDialTime();
                if (lastNotExpiredTime != "")
                {
                    NextUnlockDialTime = Convert.ToDateTime(lastNotExpiredTime).AddHours(4);
                }
                DialTimeText.gameObject.SetActive(true);
            }
            DialButton.gameObject.SetActive(true);
            DialButton.interactable = true;
        }
        else
        {
            lastNotExpiredTime = UtilsCtrl.Instance.GetLastNotExpiredMainViewOpenDialTime();
            if (lastNotExpiredTime != "")
            {
                NextUnlockDialTime = Convert.ToDateTime(lastNotExpiredTime).AddHours(4);
            }
            DialTipButton.gameObject.SetActive(true);
            DialTimeText.gameObject.SetActive(true);
            // Below level 4 the dial button stays hidden. At level 4 or above with 5 or more
            // rotations used, it is shown but not clickable.
            if (UIManager._instance.LevelNum < 4)
            {
                DialButton.gameObject.SetActive(false);
            }
            else
            {
                DialButton.gameObject.SetActive(true);
                DialButton.interactable = false;
            }
        }
    }

    private bool CanOpenDial()
    {
        // First lets UtilsCtrl refresh the stored rotation count, then redraws the Dial panel if
        // one exists, and only then reads the count. A count of 4 returns true and makes the
        // button clickable; a count of 5 returns false and shows the tip.
        UtilsCtrl.Instance.AutoCheckMainViewDialRotateAmountUnlock();
        if (Dial.Instance)
        {
            Dial.Instance.UpdateUI();
        }
        if (DataCtrl.Instance.mainViewOpenDialRotateAmount < 5)
        {
            DialTipButton.gameObject.SetActive(false);

            if (DataCtrl.Instance.mainViewOpenDialRotateAmount == 0)
            {
                DialTimeText.gameObject.SetActive(false);
            }
            else
            {
                lastNotExpiredTime = UtilsCtrl.Instance.GetLastNotExpiredMainViewOpenDialTime();
                if (lastNotExpiredTime != "")
                {
                    NextUnlockDialTime = Convert.ToDateTime(lastNotExpiredTime).AddHours(4);
                }
                DialTimeText.gameObject.SetActive(true);
            }
            DialButton.interactable = true;

        }
        else
        {
            DialTipButton.gameObject.SetActive(true);
            DialTimeText.gameObject.SetActive(true);
            DialButton.interactable = false;
        }
        return DataCtrl.Instance.mainViewOpenDialRotateAmount < 5;
    }

    public void DialCantClickTip()
    {
        // ToLongTimeString gives only the time of day, so the message shows no date.
        string time = NextUnlockDialTime.ToLongTimeString().ToString();
        Msg.Instance.ShowMsg("次数已用完，将在 " + time + " 刷新", false);
    }



    public bool CanShowCleanScreen()
    {
        return UIManager._instance.LevelNum >= 3;
    }

    void Update()
    {
        // Requires the 25-frame tick, level 4 or above, at least one rotation used and a non-empty
        // last unexpired time.
        if(Time.frameCount % UpdateFrameInterval == 0
        && UIManager._instance.LevelNum >= 4
        && DataCtrl.Instance.mainViewOpenDialRotateAmount > 0
        && lastNotExpiredTime != "")
        {
            // Sending the current time through a "yyyy-MM-dd HH:mm:ss" string drops its fractional
            // seconds before the subtraction. After the target passes, the span is negative and
            // displays with a leading minus.
            TimeSpan timeSpan = NextUnlockDialTime - Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            DialTimeText.text = timeSpan.ToString();
            // Hours is the hour component of the elapsed span. For example, 4 h 10 min gives 4,
            // which meets the limit, and CanOpenDial then re-evaluates and may re-enable the
            // button.
            if((DateTime.Now - Convert.ToDateTime(UtilsCtrl.Instance.GetLastMainViewOpenDialTime())).Hours >= OpenDialButtonTimeLimit)
            {
                CanOpenDial();
            }
        }
    }

    /// <summary>
    /// These gates read LevelNum on every call, so they change as soon as the level number does.
    /// </summary>
    public bool CanCharacterLevelUp()
    {
        return UIManager._instance.LevelNum >= 20;
    }

    public bool CanUseSkill()
    {
        return UIManager._instance.LevelNum >= 2;
    }

    public bool CanGetSupertModeTicket()
    {
        return UIManager._instance.LevelNum >= 11;
    }

    public bool CanGetDrakModeTicket()
    {
        return UIManager._instance.LevelNum >= 21;
    }

    /// <summary>
    /// Acts only after DialButtonClick has set the flag, and clears it, so a second call does
    /// nothing. A zero count changes no widget; 5 or more used disables the button and shows the
    /// tip.
    /// </summary>
    public void HideDialButton()
    {
        if (DataCtrl.Instance.isMainViewOpenDial)
        {
            DataCtrl.Instance.isMainViewOpenDial = false;
            
            if (DataCtrl.Instance.mainViewOpenDialRotateAmount > 0)
            {
                lastNotExpiredTime = UtilsCtrl.Instance.GetLastNotExpiredMainViewOpenDialTime();
                if (lastNotExpiredTime != "")
                {
                    NextUnlockDialTime = Convert.ToDateTime(lastNotExpiredTime).AddHours(4);
                }

                DialTimeText.gameObject.SetActive(true);
                if (DataCtrl.Instance.mainViewOpenDialRotateAmount >= 5)
                {
                    DialTipButton.gameObject.SetActive(true);
                    DialButton.interactable = false;
                }
            }
        }
    }

    /// <summary>
    /// Shows every gated button regardless of progress and hides the tip. It leaves the dial
    /// button's clickability and DialTimeText untouched, and the next CheckUnlockContent call
    /// applies the gates again.
    /// </summary>
    public void AdministratorMode()
    {
        CharacterStoreButton.gameObject.SetActive(true);
        SpeedEarnButton.gameObject.SetActive(true);
        StoneButton.gameObject.SetActive(true);
        ShopButton.gameObject.SetActive(true);
        TaskButton.gameObject.SetActive(true);
        SortBoardButton.gameObject.SetActive(true);
        DialButton.gameObject.SetActive(true);
        DialTipButton.gameObject.SetActive(false);
        AutoMergeButton.gameObject.SetActive(true);
        CleanScreenButton.gameObject.SetActive(true);
    }
}
