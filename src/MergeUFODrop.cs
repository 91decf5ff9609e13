/*
 * Runs the reward panel that appears after the UFO is tapped: it rolls one of two timed buffs,
 * shows it, and grants it for stones or after a rewarded ad. ShowUFODrop picks index and splits
 * the entry's parm into sArray. GetCallback later reads both to set the buff, so a grant must
 * follow a ShowUFODrop. Both paid routes end in GetCallback, which hides the panel and turns stage
 * particles back on, as OnBtnClose does without granting. A delayed coroutine may also start the
 * ad by itself through CoerceAD, and OnBtnDouble tells that apart with isUpClick and the shared
 * UpdateCor flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MergeUFODrop : MonoBehaviour
{
    public Text titleText;
    public Text descText;
    public Text stonesText;
    public Text freeText;
    public Text rateText;
    public Image imageReward;

    public Sprite[] rewardSprites;

    /// <summary>
    /// Stone price of the drop, also written into stonesText once by Start.
    /// </summary>
    private int costStones = 20;
    private int index;
    /// <summary>
    /// Fields of the chosen drop's parm split on '|'; element 0 is the rate and element 1 the time
    /// added, so parm needs at least two parts.
    /// </summary>
    private string[] sArray;

    bool isRewrad;

    public Coroutine cor;

    /// <summary>
    /// True only while CoerceAD is starting the ad, so OnBtnDouble keeps the click count instead of
    /// zeroing it.
    /// </summary>
    bool isUpClick;

    // Start is called before the first frame update
    void Start()
    {
        SetLocalizeString();
    }

    private void SetLocalizeString()
    {
        titleText.text = DataCtrl.Instance.LocalizationData.congratulations;
        stonesText.text = costStones.ToString();
        freeText.text = DataCtrl.Instance.LocalizationData.collect;
    }

    public void ShowUFODrop()
    {
        index = 0;
        // Integer Random.Range excludes 100, so 70 to 99 give index 1 and 0 to 69 keep index 0: a
        // 30% to 70% split.
        if (Random.Range(0,100) >= 70)
        {
            index = 1;
        }
        imageReward.sprite = rewardSprites[index];

        string parm = DataCtrl.Instance.MergeUFODropLists[index].parm;
        sArray = parm.Split('|');
        descText.text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.MergeUFODropLists[index].desc, sArray[0], sArray[1]);
        if (index == 0)
        {
            rateText.text = "x"+ sArray[0];
        }
        else if (index == 1)
        {
            // Label is 100 minus ten times the first field; a field of 7 shows 30%, matching the
            // 0.7 factor GetCallback stores.
            rateText.text = DataCtrl.Instance.LocalizationData.discount + "\n" + (100 - int.Parse(sArray[0]) * 10) + "%";
        }

        // Stage particles are switched off while the panel is open; every way out turns them back
        // on.
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);

        gameObject.SetActive(true);
        // Any earlier delayed check is stopped by name before a new one starts, so reopening
        // within half a second does not run CoerceAD twice.
        if (cor != null)
            StopCoroutine("showCor");
        cor = StartCoroutine("showCor");
    }

    IEnumerator showCor()
    {
        // Waits half a second of scaled game time after the panel opens.
        yield return new WaitForSeconds(0.5f);

        if (DataCtrl.Instance.isOpenCoerce == 1)
        {
            //强制曝光
            CoerceAD();
        }
    }

    public void OnBtnBuy()
    {
        // The check uses the fixed costStones, and a shortfall only shows the not-enough message.
        if (DataCtrl.Instance.StonesAmount < costStones)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.stonesNotEnough, false);
            return;
        }

        AudioCtrl.Instance.PlaySfx(AudioSFXType.MergeBuy);
        UtilsCtrl.Instance.AddStones(-costStones, true, true);
        //发奖
        GetCallback();
    }

    public void OnBtnClose()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);

        gameObject.SetActive(false);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }

    public void CoerceAD()
    {
        // Forced ads apply only past CoerceABtestLevelCount; until the click count reaches
        // CoerceABtestMethodCount each opening just adds one while isStartQiangZhi is set.
        if (DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            if (DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                isUpClick = true;
                DataCtrl.Instance.UpdateCor = true;
                OnBtnDouble();
            }
            else
            {
                if (DataCtrl.Instance.isStartQiangZhi)
                {
                    DataCtrl.Instance.AllGameClickCount += 1;
                }
            }
        }
    }

    public void OnBtnDouble() {
        // A player tap resets the shared click count while a forced call keeps it; the flag is
        // cleared so the next call counts as a tap.
        if (!isUpClick)
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        isUpClick = false;

        string adPosition = "";
        ADID adId = ADID.MergeAirDropSevenPercentOff;
        if (index == 0)
        {
            adPosition = "ufo收益加倍";
            adId = ADID.MergeAirDropSevenPercentOff;
        }
        else if (index == 1)
        {
            adPosition = "ufo折扣加倍";
            adId = ADID.MergeAirDropSevenPercentOff;
        }
        // UpdateCor selects the forced label for logging and is cleared when the ad's finishing
        // callback runs.
        if (DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看" + adPosition, "合成UFO掉落", UIManager._instance.LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", adPosition, "合成UFO掉落", UIManager._instance.LevelNum);
        }
        isRewrad = false;
        //播放广告
        ADManager.Instance.ShowRewardAd(() => {
            isRewrad = true;
            
        }, null, () =>
        {
            if (DataCtrl.Instance.UpdateCor)
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "强制曝光观看" + adPosition, "合成UFO掉落", UIManager._instance.LevelNum);
                DataCtrl.Instance.UpdateCor = false;
            }
            else
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", adPosition, "合成UFO掉落", UIManager._instance.LevelNum);
            }
            ADManager.Instance.IsPlayingAD = false;

            if (isRewrad)
            {
                // A granted reward also restarts the click count before the buff is applied.
                DataCtrl.Instance.AllGameClickCount = 0;
                GetCallback();
            }
        }, null,()=>
        {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", adPosition, "合成UFO掉落", UIManager._instance.LevelNum);
            ADManager.Instance.IsPlayingAD = true;
        }, null, 0, null, null, adId);
    }

    private void GetCallback()
    {
        if (index == 0)
        {
            //1.增加收益
            MergeDataCtrl.Instance.incomeSpeedUpBuff = int.Parse(sArray[0]);
            // The multiplier is overwritten but the time adds up, so taking the drop again while
            // it runs extends its duration at the latest rate.
            MergeDataCtrl.Instance.incomeSpeedUpTimeCount += float.Parse(sArray[1]);
            MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetIncomeSpeedUp(true);

            TTManager.Instance.TTEventCostCoins(UIManager._instance.LevelNum, "钻石", "60秒5倍收益空投", costStones, DataCtrl.Instance.StonesAmount);
        }
        else if (index == 1)
        {
            //2.增加折扣
            MergeDataCtrl.Instance.discountSpeedUpBuff = float.Parse(sArray[0])/10f;
            // The first field becomes a factor by dividing by 10, so 7 gives 0.7; as with income,
            // the duration accumulates.
            MergeDataCtrl.Instance.discountSpeedUpTimeCount += float.Parse(sArray[1]);
            MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().SetDiscountSpeedUp(true);

            TTManager.Instance.TTEventCostCoins(UIManager._instance.LevelNum, "钻石", "七折空投", costStones, DataCtrl.Instance.StonesAmount);
        }

        //隐藏
        gameObject.SetActive(false);
        // Hiding and restoring particles here matches OnBtnClose, so both exits leave the stage
        // the same way.
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
