/*
 * Shows the panel for a newly reached highest merge level, where the player collects that level's
 * stone reward either once or doubled through a rewarded ad. ShowNewMax fills the images and texts
 * from tables indexed by MergeMaxLevel, then starts showCor. After half a second showCor may call
 * CoerceAD, which either counts toward a click threshold shared with other panels or calls
 * OnBtnDouble itself. Every collect path ends in GetStones, which pays, hides the panel and turns
 * the stage particle back on. isUpClick and the shared UpdateCor flag record that an ad request
 * came from CoerceAD rather than from a tap.
 */
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class MergeNewLevel : MonoBehaviour
{
    public Image leftImage;
    public Image rightImage;
    public Image newMaxImage;
    public Text titleText;
    public Text getText;
    public Text stoneText;
    public Text descText;
    public GameObject ammoAttrObj;

    private bool isRewrad;
    /// <summary>
    /// Handle of the last showCor run; it is only checked to decide whether a pending run must be
    /// stopped before a new one starts.
    /// </summary>
    public Coroutine cor = null;
    //标记是否点击过强制按钮
    private bool isUpClick;

    void Start()
    {
        // These texts are set once in Start, and ShowNewMax does not touch them again.
        titleText.text = DataCtrl.Instance.LocalizationData.newTank;
        getText.text = DataCtrl.Instance.LocalizationData.collect;
    }

    public void ShowNewMax()
    {
        // With auto-merge on, the panel is never shown: the single, undoubled stone reward for the
        // new level is granted directly and no ad flow starts.
        if(MergeDataCtrl.Instance.isAutoMerge)
        {
            if(DataCtrl.Instance.GameState != GameStatus.GAMING)
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.GET);
            }

            // The tables are 0-based while levels start at 1, so level L reads index L-1; for
            // example, MergeMaxLevel 5 pays MergeBaseLists[4].adStones.
            UtilsCtrl.Instance.AddStones(DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergeMaxLevel - 1].adStones, true, true);
            return;
        }

        // Both source images show the level just below the new max (index MergeMaxLevel-2), and
        // the result image shows the new max (index MergeMaxLevel-1); the sprite index is
        // secondId-1. This requires MergeMaxLevel to be at least 2.
        leftImage.sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[DataCtrl.Instance.MergeMaxLevel - 2].secondId - 1];
        rightImage.sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[DataCtrl.Instance.MergeMaxLevel - 2].secondId - 1];
        newMaxImage.sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[DataCtrl.Instance.MergeMaxLevel - 1].secondId - 1];
        stoneText.text = "+" + DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergeMaxLevel - 1].adStones;
        descText.text = "LV:" + DataCtrl.Instance.MergeMaxLevel + "  " + DataCtrl.Instance.AmmoLists[DataCtrl.Instance.MergeMaxLevel - 1].nameCn;
        GetComponent<Animator>().SetTrigger("AnimTrigger");
        GetComponent<Animator>().SetInteger("AnimState", 0);
        // Stage particles stay hidden while the panel is up; GetStones shows them again.
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);
        ammoAttrObj.GetComponent<AmmoAttr>().ShowAmmoAttr(DataCtrl.Instance.MergeMaxLevel);
        gameObject.SetActive(true);

        // StopCoroutine with a string only stops coroutines started with that same string, so
        // showCor is also started by name; reopening within half a second then leaves a single
        // pending CoerceAD check.
        if (cor != null)
        {
            StopCoroutine("showCor");
        }
        cor = StartCoroutine("showCor");
    }

    IEnumerator showCor()
    {
        //强制广告
        yield return new WaitForSeconds(0.5f);
        // The forced-ad check runs only when isOpenCoerce is exactly 1.
        if (DataCtrl.Instance.isOpenCoerce == 1)
        {
            CoerceAD();
        }
    }

    [Button]
    public void CoerceAD()
    {
        // Forced ads apply only once the current level passes CoerceABtestLevelCount; with a count
        // of 3, level 4 qualifies and level 3 does not.
        if (DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            // With CoerceABtestMethodCount 2 and isStartQiangZhi on, successive shows move the
            // counter from 0 to 1, then from 1 to 2, and the third show starts the ad.
            if (DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                // isUpClick stops OnBtnDouble from zeroing the counter on entry, and UpdateCor
                // switches the analytics labels to the forced variant until the ad closes.
                isUpClick = true;
                DataCtrl.Instance.UpdateCor = true;
                OnBtnDouble();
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

    public void OnBtnGet()
    {
        GetStones(1);
    }

    public void OnBtnDouble()
    {
        // A real tap zeroes the shared counter at once, while a forced call keeps it until the
        // reward arrives; isUpClick is cleared so the next call counts as a tap.
        if(!isUpClick) 
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        isUpClick = false;
        // At level 2 the doubled reward is paid with no ad, and the user guide advances one step.
        if(DataCtrl.Instance.MergeMaxLevel == 2)
        {
            GetStones(2);
            UserGuideCtrl.Instance.SetUserGuideStep();
            return;
        }

        // UpdateCor picks the forced or the plain label for the request event; the close callback
        // clears it after sending its own event.
        if(DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看钻石翻倍", "合成获得新角色", UIManager._instance.LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "钻石翻倍", "合成获得新角色", UIManager._instance.LevelNum);
        }
        // isRewrad is cleared before the ad and set by the reward callback; the close callback
        // pays only if it fired.
        isRewrad = false;
        ADManager.Instance.ShowRewardAd(() =>
        {
            isRewrad = true;
        }, null,
        () =>
        {
            if (DataCtrl.Instance.UpdateCor)
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "强制曝光观看钻石翻倍", "合成获得新角色", UIManager._instance.LevelNum);
                DataCtrl.Instance.UpdateCor = false;
            }
            else
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "钻石翻倍", "合成获得新角色", UIManager._instance.LevelNum);
            }
            // The third callback sets IsPlayingAD to true when the ad shows, and it is cleared
            // here when the ad closes.
            ADManager.Instance.IsPlayingAD = false;
            if (isRewrad)
            {
                // The counter is zeroed again on reward, which covers forced calls that skipped
                // the reset on entry.
                DataCtrl.Instance.AllGameClickCount = 0;
                GetStones(2);
            }
        }, null,
        () =>
        {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "钻石翻倍", "合成获得新角色", UIManager._instance.LevelNum);
            ADManager.Instance.IsPlayingAD = true;
        }, null, 0, null, null,
        ADID.MergeStoneDoubleNewLevelUnlock);
    }

    /// <summary>
    /// rate multiplies the level's adStones: OnBtnGet passes 1 and the doubled paths pass 2, so
    /// adStones 50 at rate 2 adds 100. The sound plays only outside GameStatus.GAMING.
    /// </summary>
    private void GetStones(int rate)
    {
        if(DataCtrl.Instance.GameState != GameStatus.GAMING)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.MergeAddCoin);
        }
        UtilsCtrl.Instance.AddStones(DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergeMaxLevel-1].adStones * rate,true,true);
        gameObject.SetActive(false);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }

    /// <summary>
    /// Plays the GET sound only when the game state is not GAMING, the same check the auto-merge
    /// path uses.
    /// </summary>
    public void FuncCallback()
    {
        if (DataCtrl.Instance.GameState != GameStatus.GAMING)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.GET);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
