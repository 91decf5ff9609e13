/*
 * Runs the store panel, which has two tabs, character items and buffs, each filled with rows
 * instantiated from a prefab under its own scroll parent. OnBtnStore shows the panel and starts
 * ShowItem, which refreshes existing character rows and builds the missing ones a few per frame.
 * OnBtnDiscount switches to the buff tab and starts ShowBuff, which builds buff rows only on its
 * first run. currTab records the active tab so ShowTab can mark the matching button, and
 * UnlockBuff redraws the single buff row that matches a given type and index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MergeStore : MonoBehaviour
{
    public Text titleText;
    public Text charText;
    public Text discountText;
    public GameObject storeItem;
    public GameObject storeBuffItem;
    public Transform scrollCharParent;
    public Transform scrollBuffParent;
    public GameObject btnItemSelected;
    public GameObject btnBuffSelected;

    /// <summary>
    /// 0 means the character tab and 1 the buff tab; OnBtnStore does not reset it, so the store
    /// reopens with the tab marker last chosen.
    /// </summary>
    private int currTab = 0;

    private void Start()
    {
        titleText.text = DataCtrl.Instance.LocalizationData.store;
        charText.text = DataCtrl.Instance.LocalizationData.storeItem;
        discountText.text = DataCtrl.Instance.LocalizationData.storeBuff;
    }
    IEnumerator ShowItem()
    {
        // Rows are created one per merge level starting at 1; later opens refresh existing rows
        // and build any still missing, so the level count must not change after the first build.
        if (scrollCharParent.childCount < DataCtrl.Instance.MergeLevelTotalCount)
        {
            // Existing rows are refreshed before new ones are added, so rows built on earlier
            // opens show the current state.
            for (int i = 0; i < scrollCharParent.childCount; i++)
            {
                scrollCharParent.GetChild(i).GetComponent<MergeStoreItem>().RefreshItem();
            }
            // i continues from the child count plus one, so with 4 rows and a total of 10 this
            // builds levels 5 to 10.
            for (int i = scrollCharParent.childCount + 1; i <= DataCtrl.Instance.MergeLevelTotalCount; i++)
            {
                GameObject itemObj = Instantiate(storeItem);
                // SetParent keeps the world position by default, so the local position, rotation
                // and scale are reset afterwards to fit the layout.
                itemObj.transform.SetParent(scrollCharParent);
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localEulerAngles = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;
                itemObj.GetComponent<MergeStoreItem>().ShowItem(i);

                // Yields a frame after each even level to spread the work; building levels 5 to 10
                // pauses after 6, 8 and 10.
                if(i % 2 == 0)
                {
                    yield return null;
                }
            }
        }
        else
        {
            for (int i = 0; i < scrollCharParent.childCount; i++)
            {
                scrollCharParent.GetChild(i).GetComponent<MergeStoreItem>().RefreshItem();
            }
        }
    }

    public void OnBtnStore()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(false);
        gameObject.SetActive(true);
        // The coroutine runs on this object, so it must be started after SetActive(true), because
        // Unity cannot start coroutines on an inactive object.
        StartCoroutine(ShowItem());
        ShowTab();
    }

    private void ShowTab()
    {
        // Any currTab value other than 0 or 1 leaves both selection markers as they were.
        if(currTab == 0)
        {
            btnItemSelected.SetActive(true);
            btnBuffSelected.SetActive(false);
        }
        else if(currTab == 1)
        {
            btnItemSelected.SetActive(false);
            btnBuffSelected.SetActive(true);
        }
    }

    public void OnBtnChar()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        currTab = 0;
        ShowTab();
        scrollCharParent.gameObject.SetActive(true);
        scrollBuffParent.gameObject.SetActive(false);
    }

    IEnumerator ShowBuff()
    {
        // Rows are built only while the buff list is empty; after that, UnlockBuff updates single
        // rows, and later tab switches build nothing.
        if (scrollBuffParent.childCount == 0)
        {
            int times = 0;
            // Each list starts at the player's current level for that buff, so an income level of
            // 2 with a total of 5 builds rows for indices 2, 3 and 4.
            int incomeIdx = DataCtrl.Instance.MergeBuffIncomeLevel;
            int discountIdx = DataCtrl.Instance.MergeBuffDiscountLevel;
            int speedIdx = DataCtrl.Instance.MergeBuffSpeedLevel;
            // Each pass adds at most one income, one discount and one speed row in that order, and
            // skips a type once it runs out.
            while (incomeIdx < DataCtrl.Instance.MergeBuffIncomeTotalCount || discountIdx < DataCtrl.Instance.MergeBuffDiscountTotalCount || speedIdx < DataCtrl.Instance.MergeBuffSpeedTotalCount)
            {
                if(incomeIdx < DataCtrl.Instance.MergeBuffIncomeTotalCount)
                {
                    GameObject itemObj = Instantiate(storeBuffItem);
                    itemObj.transform.SetParent(scrollBuffParent);
                    itemObj.transform.localPosition = Vector3.zero;
                    itemObj.transform.localEulerAngles = Vector3.zero;
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<MergeStoreBuffItem>().ShowItem(incomeIdx, MergeBuffType.INCOME);
                    incomeIdx++;
                    times++;
                }

                if (discountIdx < DataCtrl.Instance.MergeBuffDiscountTotalCount)
                {
                    GameObject itemObj = Instantiate(storeBuffItem);
                    itemObj.transform.SetParent(scrollBuffParent);
                    itemObj.transform.localPosition = Vector3.zero;
                    itemObj.transform.localEulerAngles = Vector3.zero;
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<MergeStoreBuffItem>().ShowItem(discountIdx, MergeBuffType.DISCOUNT);
                    discountIdx++;
                    times++;
                }

                if (speedIdx < DataCtrl.Instance.MergeBuffSpeedTotalCount)
                {
                    GameObject itemObj = Instantiate(storeBuffItem);
                    itemObj.transform.SetParent(scrollBuffParent);
                    itemObj.transform.localPosition = Vector3.zero;
                    itemObj.transform.localEulerAngles = Vector3.zero;
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.GetComponent<MergeStoreBuffItem>().ShowItem(speedIdx, MergeBuffType.SPEED);
                    speedIdx++;
                    times++;
                }

                // times counts every row built, so a pass that builds three rows pauses each time;
                // once a type runs out, passes build fewer rows and the pauses fall on whichever
                // pass lands on a multiple of three.
                if(times % 3==0)
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Matches on both buffType and index and stops at the first hit; it does nothing if the rows
    /// are not built yet or no row matches.
    /// </summary>
    public void UnlockBuff(int buffIdx, MergeBuffType buffType)
    {
        for (int i = 0; i < scrollBuffParent.childCount; i++)
        {
            MergeStoreBuffItem buffItem = scrollBuffParent.GetChild(i).GetComponent<MergeStoreBuffItem>();
            if(buffItem.buffType == buffType && buffItem.index == buffIdx)
            {
                buffItem.ShowItem(buffIdx, buffType);
                break;
            }
        }
    }

    public void OnBtnDiscount()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        currTab = 1;
        ShowTab();
        scrollCharParent.gameObject.SetActive(false);
        scrollBuffParent.gameObject.SetActive(true);
        // ShowBuff is started on every switch to this tab, but it only builds rows the first time.
        StartCoroutine(ShowBuff());
    }

    public void OnBtnClose()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
        // Closing restores the stage particles that OnBtnStore hid; the rows stay in place for the
        // next open.
        gameObject.SetActive(false);
        MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowStageParticle(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
