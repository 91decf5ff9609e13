/*
 * Runs the auto-merge popup. ShowAutoMerge opens it and, half a second later, may run CoerceAD,
 * which counts openings and, past a set level and threshold, plays the reward ad with no button
 * press. OnBtnAutoMerge shows a rewarded video and logs request, show and close events, with
 * labels that separate forced views from clicked ones. Only if the reward callback fired does the
 * close callback call AutoCallBack, which adds auto-merge time and turns auto-merge on in
 * MergeBase. DataCtrl.Instance.UpdateCor carries the forced-or-clicked choice from CoerceAD into
 * those callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MergeAuto : MonoBehaviour {

    public Text title;
    public Text titleText;
    public Text desc;

    private bool isRewrad;
    public Coroutine cor;
    /// <summary>
    /// Set only by CoerceAD just before it calls OnBtnAutoMerge, so a forced call keeps
    /// AllGameClickCount instead of resetting it.
    /// </summary>
    private bool isUpClick;


    // Use this for initialization
    void Start () {
        title.text = DataCtrl.Instance.LocalizationData.autoMerge;
        titleText.text = DataCtrl.Instance.LocalizationData.autoMergeTitle;
        // The description is a localized template filled with the two auto-merge settings.
        desc.text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.autoMergeDesc,
            MergeDataCtrl.Instance.autoMergeTimeDuration,
            MergeDataCtrl.Instance.autoMergeTime);
	}

	/// <summary>
	/// 自动合成弹窗显示
	/// </summary>
    public void ShowAutoMerge()
    {
        //美术要求
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);
        gameObject.SetActive(true);

        // A delay left from an earlier opening is stopped first, so one CoerceAD check runs per
        // opening. Stopping by name works because the coroutine was started by name.
        if (cor != null)
            StopCoroutine("showcor");

        cor = StartCoroutine("showcor");
    }
    IEnumerator showcor()
    {
        yield return new WaitForSeconds(0.5f);
        // Only the value 1 enables the forced path. With any other value the popup just stays
        // open.
        if (DataCtrl.Instance.isOpenCoerce == 1)
        {
            CoerceAD();
        }
    }

    /// <summary>
    /// 强制曝光视频广告
    /// </summary>
    public void CoerceAD()
    {
        //是否在新手引导当中
        if (DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            //当曝光点到达定值时
            if (DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                // Example with CoerceABtestMethodCount 3 and counting on: openings one to three
                // raise the count to 3, and the fourth forces the ad. The count is cleared only
                // once the reward is earned.
                isUpClick = true;
                DataCtrl.Instance.UpdateCor = true;

                OnBtnAutoMerge();
                return;
            }
            else
            {
                //计数
                if (DataCtrl.Instance.isStartQiangZhi)
                {
                    // Nothing is counted while isStartQiangZhi is off, nor at or below
                    // CoerceABtestLevelCount.
                    DataCtrl.Instance.AllGameClickCount++;
                }
            }

        }
        print("曝光点计数=" + DataCtrl.Instance.AllGameClickCount);
    }


    public void OnBtnAutoMerge()
    {
        // A player's own click resets the count at once. A forced call skips this, and the flag is
        // then cleared so the next click resets as usual.
        if (!isUpClick)
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        isUpClick = false;

        // UpdateCor picks the label for the request and close events. The close callback clears it
        // after a forced view.
        if (DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看加速收益", "合成加速", UIManager._instance.LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "加速收益", "合成加速", UIManager._instance.LevelNum);
        }

        // isRewrad starts false. Only the reward callback sets it, and
        // auto-merge is granted on close only if it became true.
        isRewrad = false;
        // The first callback only marks the reward. The third sends the close event, clears
        // IsPlayingAD and grants auto-merge if rewarded. The fifth logs the show and sets
        // IsPlayingAD.
        ADManager.Instance.ShowRewardAd(() => {
            isRewrad = true;
        },null,()=> {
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
            if (isRewrad)
            {
                DataCtrl.Instance.AllGameClickCount = 0;
                AutoCallBack();
            }
        },null, ()=> {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "加速收益", "合成加速", UIManager._instance.LevelNum);
            ADManager.Instance.IsPlayingAD = true;
        },null,0,null,null,ADID.MergeEarningSixtySec);
    }

    /// <summary>
    /// The elapsed timer restarts from 0 only if auto-merge is not already running. The time always
    /// adds up, so a count of 30 plus an autoMergeTime of 60 gives 90.
    /// </summary>
    void AutoCallBack()
    {
        if (!MergeDataCtrl.Instance.isAutoMerge)
        {
            //停顿时间设置为0s
            MergeDataCtrl.Instance.autoMergeTimePassed = 0;
        }

        MergeDataCtrl.Instance.autoMergeTimeCount += MergeDataCtrl.Instance.autoMergeTime;
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetAutoMerge(true);
        gameObject.SetActive(false);
        //美术要求
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }

    /// <summary>
    /// Closing grants nothing. It only plays the select sound, hides the popup and restores the
    /// stage particles.
    /// </summary>
    public void OnBtnClose()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        gameObject.SetActive(false);
        //美术要求
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
