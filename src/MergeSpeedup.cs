/*
 * Offers a timed income speed-up that is bought with stones or granted by a rewarded ad.
 * OnBtnSpeedUp fills the texts from MergeDataCtrl, picks the normal or the extra look, shows the
 * panel and starts showcor, which after half a second may call CoerceAD to start the ad without a
 * tap. Both the stone purchase and a rewarded ad end in SpeedUpCallBack, which sets the buff rate,
 * extends the remaining time, hides the panel and zeroes the shared forced-ad counter. RefreshUI
 * re-runs OnBtnSpeedUp only while the panel is active, so an open panel re-reads its values and
 * restarts the delayed check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class MergeSpeedup : MonoBehaviour
{
    public Image bg;
    public Text titleText;
    public Text descText;
    public Text rateText;
    public Text timeText;
    public Text stonesText;
    public Text freeText;
    public GameObject particle;

    private bool isRewrad;
    //强制广告协程
    public Coroutine cor = null;
    //标记是否点击过强制按钮
    private bool isUpClick;

    // Start is called before the first frame update
    void Start()
    {
        SetLocalizeString();
    }

    void SetLocalizeString()
    {
        titleText.text = DataCtrl.Instance.LocalizationData.incomeSpeedup;
        freeText.text = DataCtrl.Instance.LocalizationData.free;
    }

    public void OnBtnSpeedUp()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);
        // speedupTime is a localized template that GetLocalizeData fills with speedUpTimeAdd.
        timeText.text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.speedupTime, MergeDataCtrl.Instance.speedUpTimeAdd);
        rateText.text = "x" + MergeDataCtrl.Instance.speedUpRate;
        stonesText.text = MergeDataCtrl.Instance.speedUpCostStones.ToString();

        // isSpeedUpExtraShow switches the background colour, the description and the particle
        // together.
        if(MergeDataCtrl.Instance.isSpeedUpExtraShow)
        {
            bg.color = Color.green;
            descText.text = DataCtrl.Instance.LocalizationData.speedupExtraDesc;
        }
        else
        {
            bg.color = Color.white;
            descText.text = DataCtrl.Instance.LocalizationData.speedupDesc;
        }
        particle.SetActive(MergeDataCtrl.Instance.isSpeedUpExtraShow);
        gameObject.SetActive(true);

        // RefreshUI calls back into this method, so each refresh also replays the select sound and
        // restarts the half-second check; stopping by name first keeps only one check pending.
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

    //强制曝光刷新UI
    public void RefreshUI() 
    {
        // activeInHierarchy is also false when a parent is inactive, so a panel under a hidden
        // parent is not reopened.
        if (gameObject.activeInHierarchy)
        {
            OnBtnSpeedUp();
        }
    }

    [Button]
    public void CoerceAD()
    {
        print("111111");
        // Unlike the other panels, this method returns right after starting a forced ad, so the
        // counter log at the end runs only when no ad was forced.
        if (DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            if (DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                isUpClick = true;
                DataCtrl.Instance.UpdateCor = true;
                OnBtnFreeBuy();
                return;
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
        print("曝光点计数=" + DataCtrl.Instance.AllGameClickCount);
    }

    public void OnBtnBuy()
    {
        // The stone price is read from MergeDataCtrl each time, so it matches the value
        // OnBtnSpeedUp displayed.
        if (DataCtrl.Instance.StonesAmount < MergeDataCtrl.Instance.speedUpCostStones)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.stonesNotEnough);
            return;
        }

        AudioCtrl.Instance.PlaySfx(AudioSFXType.MergeBuy);
        UtilsCtrl.Instance.AddStones(-MergeDataCtrl.Instance.speedUpCostStones, true, true);
        // The cost event is sent after the deduction, so the StonesAmount it reports is the
        // balance left.
        TTManager.Instance.TTEventCostCoins(UIManager._instance.LevelNum, "钻石", "商店加速", MergeDataCtrl.Instance.speedUpCostStones, DataCtrl.Instance.StonesAmount);
        SpeedUpCallBack();
    }

    public void OnBtnFreeBuy()
    {
        // A manual tap zeroes the shared counter on entry; after a forced call, SpeedUpCallBack
        // does the reset once the reward is granted.
        if (!isUpClick) 
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        isUpClick = false;
        if (DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看加速收益", "合成加速", UIManager._instance.LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "加速收益", "合成加速", UIManager._instance.LevelNum);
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
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "强制曝光观看加速收益", "合成加速", UIManager._instance.LevelNum);
                DataCtrl.Instance.UpdateCor = false;
            }
            else
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "加速收益", "合成加速", UIManager._instance.LevelNum);
            }
            ADManager.Instance.IsPlayingAD = false;
            // Unlike the other panels, this close path does not reset the counter here, because
            // SpeedUpCallBack does it for both the stone path and the ad path.
            if (isRewrad)
            {
                SpeedUpCallBack();
            }
        }, null,
        () =>
        {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "加速收益", "合成加速", UIManager._instance.LevelNum);
            ADManager.Instance.IsPlayingAD = true;
        }, null, 0, null, null,
        ADID.MergeEarningSixtySec);
    }

    public void SpeedUpCallBack()
    {
        // The buff is set to the rate rather than multiplied, while the time adds up: 30 remaining
        // plus an add of 60 gives 90 at the same rate.
        MergeDataCtrl.Instance.speedUpBuff = MergeDataCtrl.Instance.speedUpRate;
        MergeDataCtrl.Instance.speedUpTimeCount = MergeDataCtrl.Instance.speedUpTimeCount + MergeDataCtrl.Instance.speedUpTimeAdd;
        // MergeBase is told that a speed-up is active; the buff and time values are already
        // written at this point.
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetSpeedUp(true);

        gameObject.SetActive(false);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
        // Zeroing here means a stone purchase also restarts the shared forced-ad count.
        DataCtrl.Instance.AllGameClickCount = 0;
    }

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
