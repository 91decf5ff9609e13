/*
 * Builds a five-slot level progress strip when the component starts. Each slot shows an upcoming
 * level number, and the first slot, which holds the current level, is animated. Slots whose stage
 * type is 2, 3 or 4 get a special icon, background and localized caption. After the loop the last
 * slot is overwritten with a preview. That preview is the next boss level if none of the five
 * levels is a boss, and otherwise the next type 2 level. Stage types come from
 * InitData.stageData.StageList and sprites from UIRewads.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelInfo : MonoBehaviour
{
    [Header("进度条")] public Image progressBar;
    [Header("普通关")]
    public Image[] normalLevels;
    [Header("特殊关")]
    public GameObject[] specialLevels;
    [Header("特殊描述")]
    public Text[] specialDesc;

    /// <summary>
    /// Number of slots the loop fills. normalLevels, specialLevels and specialDesc each need at
    /// least this many entries.
    /// </summary>
    private int cnt = 5;
    private int idx;

    private void Start()
    {
        ShowLevelInfo();
    }

    private void ShowLevelInfo()
    {
        // The bar is reset to empty each time the strip is built, and nothing in this class raises
        // it again.
        progressBar.fillAmount = 0f;
        // Set when any of the five shown levels has stage type 4. This switches the last slot's
        // preview from the next boss to the next type 2 level.
        bool isBossLevel = false;
        for (int i = 0; i < cnt; i++)
        {
            // CurrentLevel is one-based and StageList is zero-based, so slot i reads index
            // CurrentLevel - 1 + i. With CurrentLevel 6 the slots cover indices 5 to 9 and display
            // 6 to 10.
            int levelID = DataCtrl.Instance.CurrentLevel + i - 1;
            normalLevels[i].transform.GetChild(0).GetComponent<Text>().text = (levelID + 1).ToString();
            // Animators are turned off on every slot first, so only slot 0, the current level,
            // keeps a playing animation.
            normalLevels[i].GetComponent<Animator>().enabled = false;
            if (i == 0)
            {
                normalLevels[i].sprite = UIRewads.Instance.levelProgressBg[1];
                normalLevels[i].GetComponent<Animator>().enabled = true;
            }
            else
            {
                normalLevels[i].sprite = UIRewads.Instance.levelProgressBg[2];
            }
            // Type 1 hides the special overlay and keeps the numbered tile. Types 2, 3 and 4 hide
            // the number and show the overlay with their own sprites and caption.
            if (InitData.stageData.StageList[levelID].type == 1)
            {
                specialLevels[i].SetActive(false);
            }
            else if (InitData.stageData.StageList[levelID].type == 2)
            {
                normalLevels[i].transform.GetChild(0).gameObject.SetActive(false);
                specialLevels[i].SetActive(true);
                specialLevels[i].transform.GetChild(0).GetComponent<Image>().sprite = UIRewads.Instance.levelBgSmall[0];
                specialLevels[i].transform.GetChild(1).GetComponent<Image>().sprite = UIRewads.Instance.leveSpecialBg[0];
                specialDesc[i].text = DataCtrl.Instance.LocalizationData.coins;
            }
            else if (InitData.stageData.StageList[levelID].type == 3)
            {
                normalLevels[i].transform.GetChild(0).gameObject.SetActive(false);
                specialLevels[i].SetActive(true);
                specialLevels[i].transform.GetChild(0).GetComponent<Image>().sprite = UIRewads.Instance.levelBgSmall[1];
                specialLevels[i].transform.GetChild(1).GetComponent<Image>().sprite = UIRewads.Instance.leveSpecialBg[1];
                specialDesc[i].text = DataCtrl.Instance.LocalizationData.newScene;
            }
            else if (InitData.stageData.StageList[levelID].type == 4)
            {
                // A boss in range raises the flag; its icon is picked by BossTypeNum and its size
                // is forced to 64 by 64.
                isBossLevel = true;
                normalLevels[i].transform.GetChild(0).gameObject.SetActive(false);
                specialLevels[i].SetActive(true);
                specialLevels[i].transform.GetChild(0).GetComponent<Image>().sprite = UIRewads.Instance.levelBossIcon[DataCtrl.Instance.BossTypeNum];
                specialLevels[i].transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(64, 64);
                specialLevels[i].transform.GetChild(1).GetComponent<Image>().sprite = UIRewads.Instance.leveSpecialBg[2];
                specialDesc[i].text = DataCtrl.Instance.LocalizationData.boss;
            }
        }
        // The last slot is rewritten here whatever the loop put in it, and its number label is
        // hidden. Its third child's text receives the one-based level number of the next boss from
        // GetNextBossLevelID.
        if (!isBossLevel)
        {
            normalLevels[normalLevels.Length - 1].sprite = UIRewads.Instance.levelProgressBg[0];
            normalLevels[normalLevels.Length - 1].transform.GetChild(0).gameObject.SetActive(false);
            specialLevels[specialLevels.Length - 1].SetActive(true);
            specialLevels[specialLevels.Length - 1].transform.GetChild(0).GetComponent<Image>().sprite = UIRewads.Instance.levelBossIcon[DataCtrl.Instance.BossTypeNum];
            specialLevels[specialLevels.Length - 1].transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(64, 64);
            specialLevels[specialLevels.Length - 1].transform.GetChild(1).GetComponent<Image>().sprite = UIRewads.Instance.leveSpecialBg[2];
            specialDesc[specialLevels.Length - 1].text = DataCtrl.Instance.LocalizationData.boss;
            int level = DataCtrl.Instance.CurrentLevel;
            specialLevels[specialLevels.Length - 1].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "第" + GetNextBossLevelID(level) + "关";
        }
        else
        {
            // A boss is already visible in the strip, so the preview shows the next type 2 level
            // instead, with the coins caption.
            normalLevels[normalLevels.Length - 1].sprite = UIRewads.Instance.levelProgressBg[2];
            normalLevels[normalLevels.Length - 1].transform.GetChild(0).gameObject.SetActive(false);
            specialLevels[specialLevels.Length - 1].SetActive(true);
            specialLevels[specialLevels.Length - 1].transform.GetChild(0).GetComponent<Image>().sprite = UIRewads.Instance.levelBgSmall[0];
            specialLevels[specialLevels.Length - 1].transform.GetChild(1).GetComponent<Image>().sprite = UIRewads.Instance.leveSpecialBg[0];
            specialDesc[specialLevels.Length - 1].text = DataCtrl.Instance.LocalizationData.coins;
            int level = DataCtrl.Instance.CurrentLevel;
            specialLevels[specialLevels.Length - 1].transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "第" + GetNextCoinLevelID(level) + "关";

        }
    }

    /// <summary>
    /// Scans StageList from index currentLevel, which is the level after the current one, and
    /// returns the one-based number of the first type 4 stage as a string. With currentLevel 3 and
    /// a boss at index 7 it returns "8". If no boss remains it returns "0".
    /// </summary>
    private string GetNextBossLevelID(int currentLevel)
    {
        int id = 0;
        for (int i = currentLevel; i < InitData.stageData.StageList.Count; i++)
        {
            if (InitData.stageData.StageList[i].type == 4)
            {
                id = i + 1;
                break;
            }
        }
        return id.ToString();
    }

    /// <summary>
    /// Runs the same scan as GetNextBossLevelID but looks for stage type 2, and returns "0" when
    /// none is left after the current level.
    /// </summary>
    private string GetNextCoinLevelID(int currentLevel)
    {
        int id = 0;
        for (int i = currentLevel; i < InitData.stageData.StageList.Count; i++)
        {
            if (InitData.stageData.StageList[i].type == 2)
            {
                id = i + 1;
                break;
            }
        }
        return id.ToString();
    }
}
