/*
 * Runs a hidden administrator panel: each ButtonClick call adds one to the counter at its index,
 * and when all six counts match one pattern the panel opens, while matching the other pattern
 * closes it. Opening marks 60 characters as newly unlocked through DataCtrl, shows the cheat and
 * A/B controls and sets both cheat flags to 1. Closing hides them, calls DataCtrl.ResumeNoUnlocked
 * and sets the flags to -1. In easyMode, index 0 opens and index 1 closes directly. Start opens
 * the panel at once when DataCtrl.AdministratorSwitch is 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SuperMode : MonoBehaviour
{
    public static SuperMode Instance;
    public GameObject LevelSelect;
    public Button Dark;
    public Button Super;
    public Button Wudi;
    public Button Wuxian;

    public GameObject ABENDLESSInput;
    public GameObject ABSTAGEInput;
    public GameObject SaveABButton;
    public Text ABENDLESS;
    public Text ABSTAGE;

    public Text WudiText;
    public Text WuxianText;

    /// <summary>
    /// Holds 1 for on and -1 for off; the click handlers negate it, so the default 0 stays 0.
    /// </summary>
    public int Invinicible;
    public int Infinite;

    /// <summary>
    /// Tap counts per index; they only grow until a pattern matches or ResetInput clears them.
    /// </summary>
    private int[] UnlockInputList = new int[6];
    /// <summary>
    /// Unlock pattern: nine taps on index 0, seven on index 1, and so on through index 5.
    /// </summary>
    private List<int> UnlockNumber = new List<int> { 9, 7, 6, 3, 5, 8 };
    /// <summary>
    /// Lock pattern, the unlock pattern reversed; all six counts must match exactly.
    /// </summary>
    private List<int> lockNumber = new List<int> { 8, 5, 3, 6, 7, 9 };

    public bool easyMode;
    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (DataCtrl.Instance.AdministratorSwitch == 1)
        {
            ShowUnlockView();
        }
    }

    public void ButtonClick(int index)
    {
        if (easyMode)
        {
            if (index == 0)
            {
                ShowUnlockView();
            }
            if (index == 1)
            {
                HideUnlockView();
            }
        }
        else
        {
            // Indexes outside 0 to 5 throw IndexOutOfRangeException. Overshooting any count makes
            // both patterns unreachable until ResetInput runs.
            UnlockInputList[index]++;
            CheckUnlock();
            Checklock();
        }

    }

    public void ResetInput()
    {
        UnlockInputList = new int[6];
    }

    public void CheckUnlock()
    {
        if (UnlockInputList[0] == UnlockNumber[0]
            && UnlockInputList[1] == UnlockNumber[1]
            && UnlockInputList[2] == UnlockNumber[2]
            && UnlockInputList[3] == UnlockNumber[3]
            && UnlockInputList[4] == UnlockNumber[4]
            && UnlockInputList[5] == UnlockNumber[5])
        {
            ShowUnlockView();
            ResetInput();
        }
    }

    public void Checklock()
    {
        if (UnlockInputList[0] == lockNumber[0]
            && UnlockInputList[1] == lockNumber[1]
            && UnlockInputList[2] == lockNumber[2]
            && UnlockInputList[3] == lockNumber[3]
            && UnlockInputList[4] == lockNumber[4]
            && UnlockInputList[5] == lockNumber[5])
        {
            HideUnlockView();
            ResetInput();
        }
    }

    private void ShowUnlockView()
    {
        DataCtrl.Instance.RecoredNoUnlocked();
        // Marks character indices 0 to 59 as newly unlocked.
        for (int i = 0; i < 60; i++)
        {
            DataCtrl.Instance.SetCharacterNewUnlocked(i);
        }
        OpenNewUserContent.Instance.AdministratorMode();
        LevelSelect.gameObject.SetActive(true);
        Dark.gameObject.SetActive(true);
        Super.gameObject.SetActive(true);
        Wudi.gameObject.SetActive(true);
        Wuxian.gameObject.SetActive(true);
        Infinite = 1;
        Invinicible = 1;
        ABENDLESSInput.gameObject.SetActive(true);
        ABSTAGEInput.gameObject.SetActive(true);
        SaveABButton.gameObject.SetActive(true);
    }

    private void HideUnlockView()
    {
        DataCtrl.Instance.ResumeNoUnlocked();
        LevelSelect.gameObject.SetActive(false);
        Dark.gameObject.SetActive(false);
        Super.gameObject.SetActive(false);
        Wudi.gameObject.SetActive(false);
        Wuxian.gameObject.SetActive(false);
        Infinite = -1;
        Invinicible = -1;
        ABENDLESSInput.gameObject.SetActive(false);
        ABSTAGEInput.gameObject.SetActive(false);
        SaveABButton.gameObject.SetActive(false);
    }

    public void SaveABConfig()
    {
        // Only the exact texts "0" or "1" pass, so int.Parse cannot fail; anything else leaves
        // that setting unchanged.
        if (ABENDLESS.text == "0" || ABENDLESS.text == "1")
        {
            DataCtrl.Instance.ADABVersion = (ADShowVersion)int.Parse(ABENDLESS.text);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.ADABVersion, (int)DataCtrl.Instance.ADABVersion);
        }
        if (ABSTAGE.text == "0" || ABSTAGE.text == "1")
        {
            DataCtrl.Instance.GameSkillTextVersion = (GameSkillTextVersion)int.Parse(ABSTAGE.text);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.SKILLTEXTVERSION, (int)DataCtrl.Instance.GameSkillTextVersion);
        }
    }

    public void wudiClick()
    {
        // The label shows the on text only when the value is 1.
        Invinicible = -Invinicible;
        if(WudiText != null)
        {
            WudiText.text = Invinicible == 1 ? "无敌不死开" : "无敌不死关";
        }
    }

    public void wuxianClick()
    {
        Infinite = -Infinite;
        if(WuxianText != null)
        {
            WuxianText.text = Infinite == 1 ? "无限大招开" : "无限大招关";
        }
    }
}
