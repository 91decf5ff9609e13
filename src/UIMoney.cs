/*
 * Keeps the currency bar at the top of the main screen in step with DataCtrl, and offers extra
 * coins, stones or revives for a rewarded ad. The three refresh methods rewrite their counter and
 * play a short scale pulse. AddMoney records the chosen currency in moneyType, clears isRewarded
 * and shows the ad. The ad's first callback sets isRewarded, and the third grants the reward
 * through AdsCallback only if that flag is set. AdsCallback therefore reads the moneyType chosen
 * by the latest AddMoney call.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 用来控制主界面上方的货币显示组件
/// </summary>
public class UIMoney : MonoBehaviour
{
    [Header("金币数量")] public Text coinsText;
    [Header("宝石数量")] public Text stonesText;
    [Header("复活道具数量")] public Text lifeText;
    [Header("三种图标")] public Sprite[] ThreeIcon;
    [Header("看视频获得页面")] public GameObject AD_Image;
    [Header("免费看视频的按钮")] public Button BtnFreeBtn;
    [Header("读取信息的图标")] public Image Image_obj;
    [Header("获得奖励的数量文本")] public Text CountText;
    [Header("关闭免费领取页面的按钮")] public Button CloseAD_Image;

    /// <summary>
    /// Currency picked by the latest AddMoney call: 0 for coins, 1 for stones, 2 for revives.
    /// AdsCallback branches on it.
    /// </summary>
    private int moneyType;
    private bool isRewarded;

    private void Start()
    {
        RefreshCoins();
        RefreshStones();
        RefreshLife();
    }

    /// <summary>
    /// 更新金币显示
    /// </summary>
    public void RefreshCoins()
    {
        // Coins are a big integer, so they go through ConvertBigIntToString rather than ToString.
        coinsText.text = MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.CoinsAmount);

        // The pulse starts only when no tween is running on the text, so quick repeated refreshes
        // update the number without stacking animations. It grows to 1.3 times size in 0.2 s and
        // shrinks back in 0.3 s.
        if (!coinsText.transform.IsTweening())
        {
            coinsText.transform.localScale = UnityEngine.Vector3.one;
            Sequence coinsSeq = DOTween.Sequence();
            coinsSeq.Append(coinsText.transform.DOScale(UnityEngine.Vector3.one * 1.3f, 0.2f));
            coinsSeq.Append(coinsText.transform.DOScale(UnityEngine.Vector3.one, 0.3f));
            coinsSeq.Play();
        }
    }

    /// <summary>
    /// 根据数据刷新钻石显示
    /// </summary>
    public void RefreshStones()
    {
        stonesText.text = DataCtrl.Instance.StonesAmount.ToString();
        if (!stonesText.transform.IsTweening())
        {
            stonesText.transform.localScale = UnityEngine.Vector3.one;
            Sequence stoneSeq = DOTween.Sequence();
            stoneSeq.Append(stonesText.transform.DOScale(UnityEngine.Vector3.one * 1.3f, 0.2f));
            stoneSeq.Append(stonesText.transform.DOScale(UnityEngine.Vector3.one, 0.3f));
            stoneSeq.Play();
        }

        // Selection red dots are refreshed after a stone change, but only while the game is in the
        // menu state.
        if (DataCtrl.Instance.GameState == GameStatus.MENU)
        {
            RedDotTips.Instance.RefreshSelectionTips();
        }
    }

    /// <summary>
    /// 根据数据刷新复活道具显示
    /// </summary>
    public void RefreshLife()
    {
        lifeText.text = DataCtrl.Instance.LifeAmount.ToString();
        if (!lifeText.transform.IsTweening())
        {
            lifeText.transform.localScale = UnityEngine.Vector3.one;
            Sequence lifeSeq = DOTween.Sequence();
            lifeSeq.Append(lifeText.transform.DOScale(UnityEngine.Vector3.one * 1.3f, 0.2f));
            lifeSeq.Append(lifeText.transform.DOScale(UnityEngine.Vector3.one, 0.3f));
            lifeSeq.Play();
        }
    }

    #region 按钮事件

    public void AddMoney(int type)
    {
        moneyType = type;
        print("当前显示的是" + type);
        string ADMsg = "";
        // These defaults apply when type is not 0 to 2: an empty analytics label and the
        // Achievement ad id. All three known types share the AddCoin id and differ only in the
        // label.
        ADID id = ADID.Achievement;
        if (moneyType == 0) // 增加金币
        {
            ADMsg = "增加金币";
            id = ADID.AddCoin;
        }
        else if (moneyType == 1) // 增加钻石
        {
            ADMsg = "增加钻石";
            id = ADID.AddCoin;
        }
        else if (moneyType == 2) // 免费复活
        {
            ADMsg = "增加复活";
            id = ADID.AddCoin;
        }

        // The same label and level number tag the request, show and send analytics events.
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", ADMsg, "主界面", UIManager._instance.LevelNum);
        isRewarded = false;
        ADManager.Instance.ShowRewardAd(() =>
        {
            isRewarded = true;
        },
        null,
        () =>
        {
            // isRewarded is cleared before each ad is shown, so only a reward earned in this ad
            // grants on close.
            if (isRewarded)
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", ADMsg, "主界面", UIManager._instance.LevelNum);
                AdsCallback();
            }
        },
        null,
         () =>
         {
             // The fifth callback logs the show event and marks an ad as playing.
             TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", ADMsg, "主界面", UIManager._instance.LevelNum);
             ADManager.Instance.IsPlayingAD = true;
         }, null, 0, null, null, id);
    }

    /// <summary>
    /// 根据这个去增加对应的金币
    /// </summary>
    public void AdsCallback()
    {
        // The character list's weapon view is hidden first, whenever that list exists.
        if (UICharacterList.Instance != null)
        {
            UICharacterList.Instance.HideWeapon();
        }
        if (moneyType == 0) // 免费金币 加上2分钟的收益
        {
            DropData drop = new DropData();

            drop.dropType = DropType.COIN;
            drop.id = 1;
            drop.secondId = 1;
            drop.amount = 0;
            // Coins are two minutes of income with a floor of 2000. At 10 per second that gives
            // 1200, raised to 2000; at 50 per second it gives 6000. The value goes in Amount while
            // amount stays 0.
            drop.Amount = DataCtrl.Instance.GetIncomePerSecond() * 120; // 增加两分钟收益!
            if (drop.Amount < 2000) // 限制下看广告的收益 不足2000金币按2000金币奖励
            {
                drop.Amount = 2000;
            }
            drop.DropPosition = "主界面上方看广告获得";
            drop.CallBack = null;

            List<DropData> dropList = new List<DropData>(); ;
            dropList.Add(drop);
            UtilsCtrl.Instance.ShowDrop(dropList, false);
        }
        else if (moneyType == 1) // 免费钻石
        {
            DropData drop = new DropData();
            drop.dropType = DropType.STONE;
            drop.id = 1;
            drop.secondId = 1;
            // Stones and revives use a fixed amount from storeItemAddAmount, indexed by the same
            // moneyType (1 or 2).
            drop.amount = DataCtrl.Instance.CommonData.storeItemAddAmount[moneyType];
            drop.DropPosition = "主界面上方看广告获得";
            drop.CallBack = null;

            List<DropData> dropList = new List<DropData>(); ;
            dropList.Add(drop);
            UtilsCtrl.Instance.ShowDrop(dropList, false);
        }
        else if (moneyType == 2) // 免费复活
        {
            DropData drop = new DropData();
            drop.dropType = DropType.LIFE;
            drop.id = 1;
            drop.secondId = 1;
            drop.amount = DataCtrl.Instance.CommonData.storeItemAddAmount[moneyType];
            drop.DropPosition = "主界面上方看广告获得";
            drop.CallBack = null;

            List<DropData> dropList = new List<DropData>(); ;
            dropList.Add(drop);
            UtilsCtrl.Instance.ShowDrop(dropList, false);
        }
        // 取消原先按钮方法 关闭广告窗口
        BtnFreeBtn.onClick.RemoveAllListeners();
        AD_Image.SetActive(false);
    }

    public void OnClickCloseAD_Image()
    {
        // Closes the ad panel without a reward, with the same listener cleanup as AdsCallback.
        AD_Image.SetActive(false);
        BtnFreeBtn.onClick.RemoveAllListeners();
    }

    #endregion

    private void Update()
    {

    }
}
