/*
 * Shows the offer that appears when the player runs short of coins, in one of two modes chosen by
 * useItem: buying a random quick item with stones, or claiming coins through a rewarded ad.
 * ShowNoMoreCoins fills the panel for the active mode and starts showcor, which after half a
 * second may call CoerceAD to start the ad flow without a tap. OnBtnBuy and the rewarded close
 * path of OnBtnFreeBuy both end in BuyCallBack, which grants according to the mode, hides the
 * panel and restores the stage particles. The forced-ad counter and the UpdateCor flag are shared
 * with the other merge panels.
 */
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class MergeNoMoreCoins : MonoBehaviour
{
    public Text titleText;
    public Text descText;
    //道具描述文本
    public Text charDescText;
    public Text stonesText;
    public Text freeText;
    public Image itemImage;
    public GameObject ammoAttrObj;
    public GameObject itemObject;
    public GameObject coinsObject;
    public Text amountText;

    /// <summary>
    /// This field is private and never assigned after its initializer, so it stays false and only
    /// the coin mode runs.
    /// </summary>
    private bool useItem = false;
    /// <summary>
    /// Merge level of the item offer; it is assigned only in item mode.
    /// </summary>
    private int level = 0;
    /// <summary>
    /// Filled from stoneCost only in item mode; in coin mode it keeps its initial 0.
    /// </summary>
    private int costStones = 0; //钻石数量
    /// <summary>
    /// Uses BigInteger so the coin amount is not bounded by a fixed-width integer; ShowNoMoreCoins
    /// computes it and BuyCallBack pays it.
    /// </summary>
    private BigInteger rewardAmount = 0;
    private bool isRewrad;
    //强制广告协程
    public Coroutine cor = null;
    //标记强制点击
    private bool isUpClick;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs only on the first activation, so the mode objects are toggled just once.
        itemObject.SetActive(useItem);
        coinsObject.SetActive(!useItem);
        SetLocalizeString();
    }

    void SetLocalizeString()
    {
        titleText.text = DataCtrl.Instance.LocalizationData.superReward;
        descText.text = DataCtrl.Instance.LocalizationData.superRewardDesc;
        freeText.text = DataCtrl.Instance.LocalizationData.free;
    }

    public void ShowNoMoreCoins(int lv,BigInteger quickBuyCost)
    {
        if (useItem)
        {
            level = lv;
            // Level L reads index L-1 of both tables, so lv 3 takes its price from
            // MergeBaseLists[2].stoneCost.
            costStones = DataCtrl.Instance.MergeBaseLists[level - 1].stoneCost;
            stonesText.text = costStones.ToString();
            itemImage.sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[level-1].secondId - 1];
            charDescText.text = "LV:" + level + "  " + DataCtrl.Instance.AmmoLists[level-1].nameCn;
            ammoAttrObj.GetComponent<AmmoAttr>().ShowAmmoAttr(level);
        }
        else
        {
            // The reward is three times the quick-buy cost passed in, so a cost of 1200 gives 3600
            // coins, shown after an X through ConvertBigIntToString.
            rewardAmount = 3 * quickBuyCost;
            amountText.text = "X" + MergeUtils.Instance.ConvertBigIntToString(rewardAmount);
        }

        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);
        gameObject.SetActive(true);

        // Stopping by the same string that started the coroutine cancels a pending delayed check,
        // so reopening quickly still yields one CoerceAD run.
        if (cor != null)
        {
            StopCoroutine("showcor");
        }
        cor = StartCoroutine("showcor");
    }

    //视频强制曝光
    IEnumerator showcor()
    {
        //强制广告
        yield return new WaitForSeconds(0.5f);
        if (DataCtrl.Instance.isOpenCoerce == 1)
        {
            CoerceAD();
        }
    }

    [Button]
    public void CoerceAD()
    {
        // Same gate as the other merge panels: past CoerceABtestLevelCount, a shared
        // AllGameClickCount that has reached CoerceABtestMethodCount starts the ad with UpdateCor
        // set; otherwise each show adds one to the counter while isStartQiangZhi is on.
        if (DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            if (DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                isUpClick = true;
                DataCtrl.Instance.UpdateCor = true;
                OnBtnFreeBuy();
            }
            else
            {
                //还没有正常广告曝光
                if (DataCtrl.Instance.isStartQiangZhi)
                {
                    DataCtrl.Instance.AllGameClickCount = DataCtrl.Instance.AllGameClickCount + 1;
                }
            }
        }
    }

    public void OnBtnBuy()
    {
        // The balance is checked before any deduction, so a short balance only shows the message
        // and the panel stays open.
        if (DataCtrl.Instance.StonesAmount < costStones)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.stonesNotEnough);
            return;
        }

        AudioCtrl.Instance.PlaySfx(AudioSFXType.MergeBuy);
        // Stones are spent by adding a negative amount.
        UtilsCtrl.Instance.AddStones(-costStones,true,true);
        BuyCallBack();
    }

    public void OnBtnFreeBuy()
    {
        // A manual tap zeroes the shared counter immediately, while a forced call leaves the reset
        // to the reward branch.
        if (!isUpClick)
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        isUpClick = false;
        // UpdateCor selects the forced or the plain label for the request and send events, and it
        // is cleared only when the ad closes.
        if (DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看购买角色", "合成金币不足", UIManager._instance.LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "购买角色", "合成金币不足", UIManager._instance.LevelNum);
        }
        isRewrad = false;
        ADManager.Instance.ShowRewardAd(() =>
        {
            isRewrad = true;
        }, null,
        () =>
        {
            if (DataCtrl.Instance.UpdateCor)
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "强制曝光观看购买角色", "合成金币不足", UIManager._instance.LevelNum);
                DataCtrl.Instance.UpdateCor = false;
            }
            else
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "购买角色", "合成金币不足", UIManager._instance.LevelNum);
            }
            ADManager.Instance.IsPlayingAD = false;
            // Coins are granted only if the reward callback ran; closing the ad early grants
            // nothing.
            if (isRewrad)
            {
                DataCtrl.Instance.AllGameClickCount = 0;
                BuyCallBack();
            }
        }, null,
        () =>
        {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "购买角色", "合成金币不足", UIManager._instance.LevelNum);
            // Marks an ad as playing once it is shown; the close callback clears the mark.
            ADManager.Instance.IsPlayingAD = true;
        }, null, 0, null, null,
        ADID.MergeCoinShortageVideoBuy);
    }

    public void BuyCallBack()
    {
        // Grants according to the mode: a random quick item on the merge board, or rewardAmount
        // coins.
        if(useItem)
        {
            MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().CreateQuickItemRandomly();
        }
        else
        {
            UtilsCtrl.Instance.AddCoins(rewardAmount, true, true);
        }

        // Hiding the panel and restoring the particles undoes what ShowNoMoreCoins did on open.
        gameObject.SetActive(false);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }

    /// <summary>
    /// Closing grants nothing and leaves the shared forced-ad counter unchanged.
    /// </summary>
    public void OnBtnClose()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        gameObject.SetActive(false);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
