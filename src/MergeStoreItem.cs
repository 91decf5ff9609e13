/*
 * Shows one character level in the merge store and lets the player get a unit of that level by
 * coins, stones or a rewarded ad. ShowItem stores the 1-based level and calls RefreshItem.
 * RefreshItem picks the purchase route from unlock thresholds on the MergeBaseLists row of
 * MergeMaxLevel, toggles the matching button and fills in its price. BtnBuy checks the balance for
 * that route and ends in BuyItem, which hands the route, level, coin price and RefreshCoinsCost to
 * MergeBase to create the unit. buyType, quickBuyCost and quickBuyStones are the state RefreshItem
 * leaves for BtnBuy, so RefreshItem must run first.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class MergeStoreItem : MonoBehaviour
{
    public Image itemImage;
    public Text descText;
    public Text incomeText;
    public GameObject btnCoins;
    public GameObject btnStones;
    public GameObject btnAds;
    public GameObject lockedImage;

    public Sprite defaultIcon;

    /// <summary>
    /// 1-based level shown by this row; every list lookup uses level - 1.
    /// </summary>
    private int level;
    BigInteger quickBuyCost = 0;
    MergeItemBuyType buyType;
    int quickBuyStones;

    /// <summary>
    /// Set by the ad reward callback and read when the ad finishes, so only a granted reward
    /// creates the unit.
    /// </summary>
    bool isRewrad;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ShowItem(int lv)
    {
        level = lv;
        descText.text = "LV:"+ level + " " + DataCtrl.Instance.AmmoLists[level - 1].nameCn;
        btnAds.transform.GetChild(0).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.free;

        RefreshItem();
    }

    public void RefreshItem()
    {
        // Reset first so a route that no longer applies leaves no stale price behind; the locked
        // branch relies on this and keeps COINS with cost 0.
        buyType = MergeItemBuyType.COINS;
        quickBuyCost = 0;
        quickBuyStones = 0;
        // Levels above MergeMaxLevel show ??? and a default icon instead of their income and
        // sprite.
        if (level <= DataCtrl.Instance.MergeMaxLevel)
        {
            incomeText.text = MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.MergeBaseLists[level - 1].exactIncome) + "/" + DataCtrl.Instance.LocalizationData.second;
            // Sprite is looked up by the ammo entry's secondId, which is 1-based against
            // ammoSprites.
            itemImage.sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[level - 1].secondId - 1];
        }
        else
        {
            incomeText.text = "???" + "/" + DataCtrl.Instance.LocalizationData.second;
            itemImage.sprite = defaultIcon;
        }

        // Thresholds come from the row of MergeMaxLevel, so they change as that level rises;
        // MergeMaxLevel must be at least 1 for this index.
        int stoneLevelLimit = DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergeMaxLevel - 1].stoneUnlockLevel;
        int adLevelLimit = DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergeMaxLevel - 1].adUnlockLevel;
        int coinsLevelLimit = DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergeMaxLevel - 1].coinsUnlockLevel;

        // Levels above the coin limit but not above the stone limit are stone-only; with coin
        // limit 5 and stone limit 7, levels 6 and 7 cost stones, 1 to 5 take the coin or ad route,
        // and 8 upward are locked.
        if (level <= stoneLevelLimit && level > coinsLevelLimit)
        {
            //直接钻石获取
            buyType = MergeItemBuyType.STONES;

            btnCoins.SetActive(false);
            btnAds.SetActive(false);
            btnStones.SetActive(true);
            lockedImage.SetActive(false);
            // Stone price is stoneCost scaled by (200 - GetBuffDiscount()) / 100 and rounded; if
            // GetBuffDiscount returned 120, a stoneCost of 50 becomes 50 × 0.8 = 40.
            quickBuyStones = (int)Mathf.Round(DataCtrl.Instance.MergeBaseLists[level - 1].stoneCost * ((200f-DataCtrl.Instance.GetBuffDiscount())/100f));
            btnStones.transform.GetChild(0).GetComponent<Text>().text = quickBuyStones.ToString();
        }
        else if (level <= coinsLevelLimit)
        {
            // Only the level equal to the ad limit is free by ad; every other level up to the coin
            // limit is bought with coins.
            if (level == adLevelLimit)
            {
                //广告免费获取
                buyType = MergeItemBuyType.ADS;

                btnCoins.SetActive(false);
                btnAds.SetActive(true);
                btnStones.SetActive(false);
                lockedImage.SetActive(false);
            }
            else
            {
                //金币快速购买
                buyType = MergeItemBuyType.COINS;

                btnCoins.SetActive(true);
                btnAds.SetActive(false);
                btnStones.SetActive(false);
                lockedImage.SetActive(false);
                RefreshCoinsCost();
            }
        }
        else
        {
            //锁定
            btnCoins.SetActive(false);
            btnAds.SetActive(false);
            btnStones.SetActive(false);
            lockedImage.SetActive(true);
        }
    }

    /// <summary>
    /// Re-reads the coin price for this level and formats it with the K-to-S suffixes; BuyItem also
    /// passes it to MergeBase so MergeBase can call it.
    /// </summary>
    public void RefreshCoinsCost()
    {
        quickBuyCost = DataCtrl.Instance.GetQuickBuyCost(level);
        btnCoins.transform.GetChild(0).GetComponent<Text>().text = MergeUtils.Instance.ConvertBigIntToString(quickBuyCost);
    }

    public void BtnBuy()
    {
        if (buyType == MergeItemBuyType.COINS) //金币购买
        {
            // Coins are only compared here; BuyItem passes quickBuyCost on with the COINS route
            // rather than this class subtracting it.
            if (quickBuyCost > DataCtrl.Instance.CoinsAmount)
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
                Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.buyNoMoreCoins, false);
                return;
            }
            BuyItem();
        }
        else if (buyType == MergeItemBuyType.STONES) //钻石购买
        {
            if (DataCtrl.Instance.MergeBaseLists[level - 1].stoneCost > DataCtrl.Instance.StonesAmount)
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
                Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.stonesNotEnough, false);
                return;
            }

            AudioCtrl.Instance.PlaySfx(AudioSFXType.MergeBuy);
            // The amount taken is quickBuyStones, the discounted price RefreshItem computed.
            UtilsCtrl.Instance.AddStones(-quickBuyStones, true, true);
            TTManager.Instance.TTEventCostCoins(UIManager._instance.LevelNum, "钻石", "商店购买", quickBuyStones, DataCtrl.Instance.StonesAmount);
            TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得人物皮肤", level.ToString(), "合成商店钻石购买", 1);
            BuyItem();
        }
        else if (buyType == MergeItemBuyType.ADS) //广告免费
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "购买角色", "合成商店", UIManager._instance.LevelNum);
            // Cleared before each ad so a reward from an earlier ad cannot carry over.
            isRewrad = false;
            //播放广告
            ADManager.Instance.ShowRewardAd(() =>
            {
                isRewrad = true;
            }, null, () =>
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "购买角色", "合成商店", UIManager._instance.LevelNum);
                ADManager.Instance.IsPlayingAD = false;

                // The unit is created only after the ad ends and only if the reward callback ran.
                if (isRewrad)
                {
                    BuyItem();
                }
            }, null,()=>
            {
                TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "购买角色", "合成商店", UIManager._instance.LevelNum);
                // The show callback marks an ad as playing; the finishing callback clears the flag
                // again.
                ADManager.Instance.IsPlayingAD = true;
            }, null, 0, null, null, ADID.MergeShopBuy);
        }
    }

    private void BuyItem()
    {
        //前端创建
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().CreateStoreItemRandomly(buyType,level,quickBuyCost,RefreshCoinsCost);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
