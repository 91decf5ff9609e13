/*
 * Offers a mode ticket after a box drop and lets the player spend it by watching a rewarded ad.
 * Start sets Num and the visible label from the two DataCtrl ticket counters, and shows the
 * decline button one second later. LookTVGet zeroes and saves both counters, logs request events
 * chosen by the active label and UpdateCor, then plays the ad. If the ad's close lambda sees
 * isRewrad, it runs GetAffter, which opens mode Num through UIMenu.BtnMode. CoerceAD counts clicks
 * past a level threshold and, at the limit, starts LookTVGet with UpdateCor set, so the
 * forced-exposure event labels are used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DropBoxTicKet : MonoBehaviour
{
    public Text DropMsg;
    public GameObject ObjPos;
    public GameObject BtnNoThaneks;
    public GameObject SuperText;
    public GameObject HeiYeText;
    public int Num;
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened popup.
    /// </summary>
    public static DropBoxTicKet instance;

    /// <summary>
    /// Written by the ad lambdas: the first sets it, the last resets it, and the close lambda reads
    /// it to choose between opening the mode and just closing.
    /// </summary>
    public bool isRewrad;
    /// <summary>
    /// True only while a CoerceAD-triggered call is entering LookTVGet, so that entry does not
    /// reset AllGameClickCount.
    /// </summary>
    private bool isUpClick;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {

        if (DataCtrl.Instance.BoxDropChaoJi > 0)
        {
            Num = 2;
            SuperText.SetActive(true);
            HeiYeText.SetActive(false);
        }

        // Runs after the ChaoJi check, so when both counters are positive Num ends as 1 with
        // HeiYeText shown. When neither is positive, Num keeps its serialized value and the labels
        // are left as they are.
        if (DataCtrl.Instance.BoxDropHeiYe > 0)
        {
            Num = 1;
            SuperText.SetActive(false);
            HeiYeText.SetActive(true);
        }

        StartCoroutine(ColseImage());
    }

    private void Update()
    {

    }

    public void CoerceAD()
    {
        // The count is compared before it is incremented. With CoerceABtestMethodCount 3, the
        // first three calls raise it from 0 to 3 and the fourth call triggers the ad.
        if (DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            if (DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                isUpClick = true;
                DataCtrl.Instance.UpdateCor = true;
                LookTVGet();
            }
            else
            {
                if (DataCtrl.Instance.isStartQiangZhi == true)
                {
                    DataCtrl.Instance.AllGameClickCount += 1;
                }
            }
        }
    }
    public void LookTVGet()
    {
        // A manual call resets the count at once; a forced call leaves it until the reward is
        // granted.
        if (!isUpClick)
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        isUpClick = false;


        // Both tickets are spent before the ad plays, so closing the ad without the reward still
        // loses them.
        DataCtrl.Instance.BoxDropHeiYe = 0;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.BoxDropHeiYe, DataCtrl.Instance.BoxDropHeiYe);
        DataCtrl.Instance.BoxDropChaoJi = 0;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.BoxDropChaoJi, DataCtrl.Instance.BoxDropChaoJi);

        if (SuperText.activeInHierarchy)
        {
            if (DataCtrl.Instance.UpdateCor)
            {
                TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看获得门票看视频进入超级模式", "宝箱掉落", UIManager._instance.LevelNum);
            }
            else
            {
                TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "获得门票看视频进入超级模式", "宝箱掉落", UIManager._instance.LevelNum);
            }
            TTManager.Instance.TTEventCostItems(UIManager._instance.LevelNum, "门票", "超级模式门票", "掉落界面", 1);
        }

        if (HeiYeText.activeInHierarchy)
        {
            if (DataCtrl.Instance.UpdateCor)
            {
                TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看获得门票看视频进入黑夜模式", "宝箱掉落", UIManager._instance.LevelNum);
            }
            else
            {
                TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "获得门票看视频进入黑夜模式", "宝箱掉落", UIManager._instance.LevelNum);
            }
            TTManager.Instance.TTEventCostItems(UIManager._instance.LevelNum, "门票", "黑夜模式门票", "掉落界面", 1);
        }

        // The third lambda relies on isRewrad having been reset by the last lambda and set by the
        // first one when the reward is earned.
        ADManager.Instance.ShowRewardAd(() =>
        {
            isRewrad = true;
        }, null, () =>
        {
            if (SuperText.activeInHierarchy)
            {
                if (DataCtrl.Instance.UpdateCor)
                {
                    TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "强制曝光观看获得门票看视频进入超级模式", "掉落界面", UIManager._instance.LevelNum);
                    // Cleared only after the send event, so the request and send events of one ad
                    // carry the same label.
                    DataCtrl.Instance.UpdateCor = false;
                }
                else
                {
                    TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "获得门票看视频进入超级模式", "掉落界面", UIManager._instance.LevelNum);
                }
            }

            if (HeiYeText.activeInHierarchy)
            {
                if (DataCtrl.Instance.UpdateCor)
                {
                    TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "强制曝光观看获得门票看视频进入黑夜模式", "掉落界面", UIManager._instance.LevelNum);
                    DataCtrl.Instance.UpdateCor = false;
                }
                else
                {
                    TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "获得门票看视频进入黑夜模式", "掉落界面", UIManager._instance.LevelNum);
                }
            }

            ADManager.Instance.IsPlayingAD = false;

            if (isRewrad)
            {
                GetAffter();
                DataCtrl.Instance.AllGameClickCount = 0;
            }
            else
            {
                // Without a reward the popup just hides; the counters were already zeroed above.
                this.gameObject.SetActive(false);
            }
        }, null, () =>
        {
            isRewrad = false;
            ADManager.Instance.IsPlayingAD = true;
        }, null, 0, null, null, ADID.OpenChest);

    }

    public void GetAffter()
    {
        // Num 1 opens mode 1 and Num 2 opens mode 2; any other value only hides the popup. The
        // counter is zeroed again so that GetAffter also clears it when called on its own.
        switch (Num)
        {
            case 1:
                DataCtrl.Instance.BoxDropHeiYe = 0;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.BoxDropHeiYe, DataCtrl.Instance.BoxDropHeiYe);
                UtilsCtrl.Instance.uiMenuObj.GetComponent<UIMenu>().BtnMode(1);
                break;
            case 2:
                DataCtrl.Instance.BoxDropChaoJi = 0;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.BoxDropChaoJi, DataCtrl.Instance.BoxDropChaoJi);
                UtilsCtrl.Instance.uiMenuObj.GetComponent<UIMenu>().BtnMode(2);
                break;
        }
        this.gameObject.SetActive(false);
    }
    private IEnumerator ColseImage()
    {
        yield return new WaitForSeconds(1);
        BtnNoThaneks.gameObject.SetActive(true);
    }

    /// <summary>
    /// Declining hides the popup and discards both tickets, saving the zeroed values.
    /// </summary>
    public void NoThaneks()
    {
        this.gameObject.SetActive(false);
        DataCtrl.Instance.BoxDropHeiYe = 0;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.BoxDropHeiYe, DataCtrl.Instance.BoxDropHeiYe);
        DataCtrl.Instance.BoxDropChaoJi = 0;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.BoxDropChaoJi, DataCtrl.Instance.BoxDropChaoJi);
    }
}
