/*
 * Shows the offline earnings popup and pays it out. ShowOffline, called from the menu on the first
 * visit after launch, and OnBackGameOffline read the minutes away from index 3 of the time list.
 * From ten minutes up they compute coins, fill the texts and open the popup. The player then
 * either collects the shown amount through OnBtnGet, or watches a rewarded ad through OnBtnDouble,
 * whose third callback DoubleCallback pays three times that amount. Close pays out, resets the
 * login time and hands control to the pending drop list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

/// <summary>
/// 离线奖励界面
/// </summary>
public class UIOffline : MonoBehaviour
{
    [Header("标题 本地化")] public Text titleLocal;
    [Header("双倍 本地化")] public Text doubleLocal;
    [Header("领取 本地化")] public Text getLocal;
    [Header("离线时间")] public Text offlineTimeText;
    [Header("数量")] public Text coinsText;

    /// <summary>
    /// Amount computed when the popup opened; both payout paths start from it.
    /// </summary>
    private BigInteger coinsAmount;
    private bool isRewarded;
    /// <summary>
    /// Set when a popup opens and when the ad button is pressed. Close uses the pair to choose
    /// which analytics label to log.
    /// </summary>
    bool isShowADButton;
    bool isClickADButton;
    private void Start()
    {
        SetLocalizeString();
    }

    private void SetLocalizeString()
    {
        titleLocal.text = DataCtrl.Instance.LocalizationData.offlineReward;
        doubleLocal.text = DataCtrl.Instance.LocalizationData.collect;
        getLocal.text = DataCtrl.Instance.LocalizationData.collect;
    }

    public void ShowOffline(List<int> offlineTime)
    {
        // The popup opens only from the menu. In any other state the call does nothing, not even
        // the drop list check.
        if (DataCtrl.Instance.GameState != GameStatus.MENU)
        {
            return;
        }
        DataCtrl.Instance.currUIType = UIType.OFFLINE;
        int minutes = offlineTime[3];
        BigInteger coins = 0;
        // Under ten minutes no reward is shown: with 9 minutes the popup is hidden and the pending
        // drop list is processed right away. With 30 minutes coins come from GetOfflineCoins(30),
        // and indices 0 and 1 fill the time text.
        if (minutes >= 10)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.DROP);
            coins = DataCtrl.Instance.GetOfflineCoins(minutes);
            TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum, "激励视频", "离线金币翻倍", "离线界面", UIManager._instance.LevelNum);
            isShowADButton = true;
            isClickADButton = false;
            coinsAmount = coins;
            coinsText.text = "X" + MergeUtils.Instance.ConvertBigIntToString(coins);
            offlineTimeText.text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.offlineTime, offlineTime[0],offlineTime[1]);
            gameObject.SetActive(true);
            
        }
        else
        {
            gameObject.SetActive(false);
            UtilsCtrl.Instance.CheckDropList();
        }
    }

    /// <summary>
    /// Works like ShowOffline, except it does not set currUIType and does nothing at all under ten
    /// minutes, leaving the popup and drop list untouched.
    /// </summary>
    public void OnBackGameOffline(List<int> offlineTime)
    {
        if (DataCtrl.Instance.GameState != GameStatus.MENU)
        {
            return;
        }


        int minutes = offlineTime[3];
        BigInteger coins = 0;
        if (minutes >= 10)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.DROP);
            coins = DataCtrl.Instance.GetOfflineCoins(minutes);
            TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum, "激励视频", "离线金币翻倍", "离线界面", UIManager._instance.LevelNum);
            isShowADButton = true;
            isClickADButton = false;
            coinsAmount = coins;
            coinsText.text = "X" + MergeUtils.Instance.ConvertBigIntToString(coins);
            offlineTimeText.text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.offlineTime, offlineTime[0], offlineTime[1]);
            gameObject.SetActive(true);
        }
    }
    #region 按钮事件

    /// <summary>
    /// 双倍收益按钮
    /// </summary>
    public void OnBtnDouble()
    {
        isRewarded = false;
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "离线金币翻倍", "离线界面", UIManager._instance.LevelNum);
        isClickADButton = true;
        ADManager.Instance.ShowRewardAd(() =>
        {
            isRewarded = true;
        },
        null,
        DoubleCallback,
        null,
        () =>
        {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "离线金币翻倍", "离线界面", UIManager._instance.LevelNum);
        },null, 0, null, null, ADID.Offline);
    }

    public void OnBtnGet()
    {
        Close(coinsAmount);
    }

    private void DoubleCallback()
    {
        // The playing flag is cleared and the send event is logged whether or not the reward was
        // earned. Without the reward the popup stays open, so the player can still collect the
        // normal amount.
        ADManager.Instance.IsPlayingAD = false;
        TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "离线金币翻倍", "离线界面", UIManager._instance.LevelNum);
        if (!isRewarded)
        {
            return;
        }
        // The ad path counts a video under the DOUBLE type and pays three times the displayed
        // amount.
        DataCtrl.Instance.AddVideoAdsAmount(ADType.DOUBLE);
        Close(coinsAmount * 3);
    }

    private void Close(BigInteger coins)
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.COINSCOLLECT);
        UtilsCtrl.Instance.AddCoins(coins, true, true);
        UtilsCtrl.Instance.ShowCoinsParticle();

        // LoginTime is set to the current time and saved, alongside the reset of passed seconds.
        DataCtrl.Instance.LoginTime = DataCtrl.Instance.TimeNow;
        MergeDataCtrl.Instance.gamePassedSeconds = 0; //离线时结算, 重置秒数
        DataCtrl.Instance.WriteUserLocalStringData(DataObject.LOGINTIME, DataCtrl.Instance.LoginTime);
        if (isShowADButton && isClickADButton)
        {
            TTManager.Instance.TTEventADShow("离线金币翻倍", "观看广告");
        }
        else
        {
            TTManager.Instance.TTEventADShow("离线金币翻倍", "没有观看广告" );

        }
        // Clearing the shown flag means a later close without a fresh popup logs the no-ad label.
        // The drop list is checked only after the popup hides.
        isShowADButton = false;
        gameObject.SetActive(false);
        UtilsCtrl.Instance.CheckDropList();
    }

    #endregion

    private void Update()
    {
    }
}
