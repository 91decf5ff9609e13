/*
 * Shows the reward popup for a big drop box on the merge board and grants its contents.
 * ShowBigDrop derives an ammo level from the box's stored value, sets the icon and attribute
 * panel, and hides the stage particles. It then starts a half-second coroutine that may run the
 * rewarded-ad path on its own. The Get button grants one item. The Double button plays a rewarded
 * ad and grants five only if the reward callback fired before the ad closed. Both end in
 * GetCallback, which opens the drop items, restores the particles and hides the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;
using DG.Tweening;

public class MergeDrop : MonoBehaviour {

    [SerializeField]
    public Text titleText;
    [SerializeField]
    public Text getText;
    [SerializeField]
    public Text doubleText;
    [SerializeField]
    public Text dropDesc;
    [SerializeField]
    public Image dropImage;
    [SerializeField]
    public GameObject ammoAttrObj;

    private int index;
    private bool isRewrad;

    public static MergeDrop instance;
    
    public Coroutine cor;

    bool isUpClick;

    // Use this for initialization
    void Start() {

        SetLocalizeString();

    }
    private void Awake()
    {
        instance = this;
    }

    void SetLocalizeString()
    {
        titleText.text = DataCtrl.Instance.LocalizationData.congratulations;
        getText.text = DataCtrl.Instance.LocalizationData.collect;
        doubleText.text = DataCtrl.Instance.LocalizationData.collect;
        dropDesc.text = DataCtrl.Instance.LocalizationData.bigDropDesc;
    }

    public void ShowBigDrop(int idx)
    {
        index = idx;
        // The board value is offset from MERGEBIGBOX, and the floored absolute distance is the
        // ammo level. For example, a stored value three away from MERGEBIGBOX gives cost 3, which
        // reads AmmoLists[2]. cost must be at least 1 because both lookups subtract 1 from it.
        int cost = Mathf.FloorToInt(Mathf.Abs(DataCtrl.Instance.MergePosObjLists[idx] - DataObject.MERGEBIGBOX));
        dropImage.sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[cost - 1].secondId - 1];

        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);
        ammoAttrObj.GetComponent<AmmoAttr>().ShowAmmoAttr(cost);
        gameObject.SetActive(true);


        // Stopping by method name ends an earlier run that is still waiting, so a second
        // ShowBigDrop within half a second does not start the automatic ad twice.
        if (cor != null)
            StopCoroutine("showCor");

        cor = StartCoroutine("showCor");

    }

    IEnumerator showCor()
    {
        yield return new WaitForSeconds(0.5f);
        if (DataCtrl.Instance.isOpenCoerce == 1)
            instance.CoerceAD();
    }

    public void CoerceAD()
    {
        // The automatic path runs only above the level threshold. Once the shared click count
        // reaches the configured count, it marks the request as forced and plays the double ad;
        // otherwise it only counts this showing while isStartQiangZhi is set.
        if(DataCtrl.Instance.CurrentLevel > DataCtrl.Instance.CoerceABtestLevelCount)
        {
            if (DataCtrl.Instance.AllGameClickCount >= DataCtrl.Instance.CoerceABtestMethodCount)
            {
                isUpClick = true;
                DataCtrl.Instance.UpdateCor = true;
                OnBtnDouble();
                return;
            }
            else
            {
                if (DataCtrl.Instance.isStartQiangZhi)
                {
                    DataCtrl.Instance.AllGameClickCount++;
                }
            }
        }
    }

    public void OnBtnGet()
    {
        GetCallback(1);
    }

    public void OnBtnDouble()
    {
        // A manual press resets the shared click counter. A forced call from CoerceAD sets
        // isUpClick first, so the counter survives until the reward arrives, and the flag is then
        // cleared for the next call.
        if(!isUpClick)
        {
            DataCtrl.Instance.AllGameClickCount = 0;
        }
        isUpClick = false;

        if (DataCtrl.Instance.UpdateCor)
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "强制曝光观看翻倍领取", "合成超级空投", UIManager._instance.LevelNum);
        }
        else
        {
            TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "翻倍领取", "合成超级空投", UIManager._instance.LevelNum);
        }

        // isRewrad is cleared before each ad so a reward from an earlier ad cannot carry over into
        // this ad's close callback.
        isRewrad = false;
        ADManager.Instance.ShowRewardAd(() =>
        {
            isRewrad = true;

        }, null, () => {
            // The close callback reports under the same label used for the request, then clears
            // UpdateCor so the next ad is reported as a manual one.
            if (DataCtrl.Instance.UpdateCor)
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "强制曝光观看翻倍领取", "合成超级空投", UIManager._instance.LevelNum);
                DataCtrl.Instance.UpdateCor = false;
            }
            else
            {
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "翻倍领取", "合成超级空投", UIManager._instance.LevelNum);
            }
            ADManager.Instance.IsPlayingAD = false;
            if (isRewrad)
            {
                DataCtrl.Instance.AllGameClickCount = 0;
                // The reward is granted in the close callback, and only when the reward callback
                // set isRewrad first.
                GetCallback(5);
            }
        }, null, () => {
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "翻倍领取", "合成超级空投", UIManager._instance.LevelNum);
                ADManager.Instance.IsPlayingAD = true;
        }, null, 0, null, null, ADID.MergeGifePackage);
    }

    /// <summary>
    /// amount goes to OpenDropItems with the stored slot index: 1 for the plain collect, 5 after a
    /// completed rewarded ad.
    /// </summary>
    void GetCallback(int amount)
    {
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().OpenDropItems(index, amount);

        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);


        gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
	}
}
