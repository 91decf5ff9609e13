/*
 * Runs the chest reward popup. ShowChest loads the drops for a score and opens the parent panel.
 * OnBtnChestOpen plays a rewarded ad, and ChestCallback, passed to that ad call, starts the
 * opening animation only when the reward lambda has set isRewarded. ChestOpen then closes the
 * panel and hands the stored dropDatas to UtilsCtrl.ShowDrop, while OnBtnSkip closes it and grants
 * nothing. The two ad-button flags decide which analytics label is sent when the panel closes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIChest : MonoBehaviour {

    [Header("打开 本地化")]
    public Text openLocal;
    [Header("跳过 本地化")]
    public Text skipLocal;
    [Header("打开")]
    public GameObject openBtn;
    [Header("跳过")]
    public GameObject skipBtn;

    /// <summary>
    /// Drops for the current chest, replaced on every ShowChest call and granted only by ChestOpen.
    /// </summary>
    List<DropData> dropDatas;
    bool isRewarded;

    bool isShowADButton = false;
    bool isClickADButton = false;

    void Start () {
        SetLocalizeString();
    }

    void SetLocalizeString () {
        openLocal.text = DataCtrl.Instance.LocalizationData.open;
        skipLocal.text = DataCtrl.Instance.LocalizationData.skip;
    }

    /// <summary>
    /// 显示宝箱
    /// </summary>
    /// <param name="score"></param>
    public void ShowChest (int score) {
        dropDatas = new List<DropData>();
        dropDatas.Clear();
        dropDatas.AddRange(DataCtrl.Instance.GetChestDropData(score));

        // The panel opens only when the score yields at least one drop, but the ad-button event
        // below is sent either way.
        if (dropDatas.Count > 0) {
            transform.parent.gameObject.SetActive(true);
        } 
        TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum, "激励视频", "打开宝箱", "宝箱掉落界面", UIManager._instance.LevelNum);

        isShowADButton = true;
        isClickADButton = false;
    }

    /// <summary>
    /// 打开宝箱
    /// </summary>
    public void OnBtnChestOpen () {

        isClickADButton = true;
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);

        // Cleared before each ad so that a reward earned on an earlier ad cannot open this chest.
        isRewarded = false;

        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "开启宝箱", "宝箱界面", UIManager._instance.LevelNum);

        ADManager.Instance.ShowRewardAd(() => {
            isRewarded = true;
        }, null, ChestCallback, null, () => {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "开启宝箱", "宝箱界面", UIManager._instance.LevelNum);
            ADManager.Instance.IsPlayingAD = true;
        }, null, 0, null, null, ADID.OpenChest);

    }

    /// <summary>
    /// 跳过开宝箱
    /// </summary>
    public void OnBtnSkip () {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);

        // Sends the ad-pulled label only when the ad button was shown and also clicked during this
        // showing; otherwise it sends the close-page label.
        if (isShowADButton && isClickADButton) {
            TTManager.Instance.TTEventADShow("打开宝箱", "拉起广告");
        } else {
            TTManager.Instance.TTEventADShow("打开宝箱", "关闭页面");
        }

        isShowADButton = false;
        transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 开启宝箱
    /// </summary>
    public void ChestOpen () {

        if (isShowADButton && isClickADButton) {
            TTManager.Instance.TTEventADShow("打开宝箱", "拉起广告");
        } else {
            TTManager.Instance.TTEventADShow("打开宝箱", "关闭页面");
        }

        isShowADButton = false;
        transform.parent.gameObject.SetActive(false);
        
        UtilsCtrl.Instance.ShowDrop(dropDatas, false);
    }

    void ChestCallback () {

        ADManager.Instance.IsPlayingAD = false;

        TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "开启宝箱", "宝箱界面", UIManager._instance.LevelNum);

        // Without the reward both buttons stay visible, so the player can try the ad again or
        // skip.
        if (!isRewarded) {
            return;
        }
        openBtn.SetActive(false);
        skipBtn.SetActive(false);
        DataCtrl.Instance.AddVideoAdsAmount(ADType.VIDEO);

        // AnimState 1 drives the opening animation; the drops are granted only in ChestOpen, not
        // here.
        GetComponent<Animator>().SetInteger("AnimState", 1);
    }

    void Update () {
        
    }
}
