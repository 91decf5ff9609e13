/*
 * Shows one row of the merge store's buff upgrade list and sells the next level of that buff for
 * stones. ShowItem picks the row's entry out of the flat MergeBuffLists. In that list the income
 * entries come first, then discount, then speed. Only the row whose index equals the current level
 * of its buff type gets a buy button and a cost, and all other rows show the lock. BtnBuy spends
 * the stones, raises and saves that buff level, asks MergeBase to refresh its buff text and unlock
 * the following row, then removes this row. ShowItem must run before BtnBuy, since BtnBuy reads
 * the index, type and cost it stores.
 */
using UnityEngine;
using UnityEngine.UI;

public class MergeStoreBuffItem : MonoBehaviour
{
    public Image buffImage;
    public Text lvText;
    public Text descText;
    public GameObject btnCoins;
    public GameObject lockedImage;

    public Sprite buffIncomeSprite;
    public Sprite buffDiscountSprite;
    public Sprite buffSpeedSprite;

    /// <summary>
    /// Zero-based position within its buff type; the shown level is index + 1, and it equals the
    /// saved buff level only on the row that can be bought.
    /// </summary>
    [HideInInspector]
    public int index { set; get; }
    [HideInInspector]
    public MergeBuffType buffType { set; get; }

    /// <summary>
    /// Stone price of this row, left at 0 by ShowItem unless the row is the purchasable one, so
    /// BtnBuy on a locked row compares and subtracts 0.
    /// </summary>
    private int cost;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ShowItem(int idx, MergeBuffType type)
    {
        index = idx;
        buffType = type;
        cost = 0;
        int lv = index + 1;
        if (buffType == MergeBuffType.INCOME)
        {
            lvText.text = "LV:" + lv + "  " + DataCtrl.Instance.LocalizationData.incomeCard;
            buffImage.sprite = buffIncomeSprite;
            // Description is the entry's text followed by its rate and a percent sign; index is
            // used directly because income entries start at position 0 of the list.
            descText.text = DataCtrl.Instance.MergeBuffLists[index].buffDesc + DataCtrl.Instance.MergeBuffLists[index].buffRate + "%";
            // A row is purchasable only when its index equals the saved income level, which BtnBuy
            // raises by one per purchase; rows below and above it both show the lock.
            if (index == DataCtrl.Instance.MergeBuffIncomeLevel)
            {
                btnCoins.SetActive(true);
                lockedImage.SetActive(false);
                cost = DataCtrl.Instance.MergeBuffLists[index].buffCost;
            }
            else
            {
                btnCoins.SetActive(false);
                lockedImage.SetActive(true);
            }
        }
        else if (buffType == MergeBuffType.DISCOUNT)
        {
            lvText.text = "LV:" + lv + "  " + DataCtrl.Instance.LocalizationData.discountCard;
            buffImage.sprite = buffDiscountSprite;
            // Discount entries follow all income entries, so the list position is shifted by
            // MergeBuffIncomeTotalCount; with 5 income entries, discount index 2 reads entry 7.
            descText.text = DataCtrl.Instance.MergeBuffLists[DataCtrl.Instance.MergeBuffIncomeTotalCount + index].buffDesc + DataCtrl.Instance.MergeBuffLists[DataCtrl.Instance.MergeBuffIncomeTotalCount + index].buffRate + "%";
            if (index == DataCtrl.Instance.MergeBuffDiscountLevel)
            {
                btnCoins.SetActive(true);
                lockedImage.SetActive(false);
                cost = DataCtrl.Instance.MergeBuffLists[DataCtrl.Instance.MergeBuffIncomeTotalCount + index].buffCost;
            }
            else
            {
                btnCoins.SetActive(false);
                lockedImage.SetActive(true);
            }
        }
        else if (buffType == MergeBuffType.SPEED)
        {
            lvText.text = "LV:" + lv + "  " + DataCtrl.Instance.LocalizationData.speedCard;
            buffImage.sprite = buffSpeedSprite;
            // Speed entries follow income and discount, so the shift is both totals; with 5 and 5,
            // speed index 2 reads entry 12.
            descText.text = DataCtrl.Instance.MergeBuffLists[DataCtrl.Instance.MergeBuffIncomeTotalCount + DataCtrl.Instance.MergeBuffDiscountTotalCount + index].buffDesc + DataCtrl.Instance.MergeBuffLists[DataCtrl.Instance.MergeBuffIncomeTotalCount + DataCtrl.Instance.MergeBuffDiscountTotalCount + index].buffRate + "%";
            if (index == DataCtrl.Instance.MergeBuffSpeedLevel)
            {
                btnCoins.SetActive(true);
                lockedImage.SetActive(false);
                cost = DataCtrl.Instance.MergeBuffLists[DataCtrl.Instance.MergeBuffIncomeTotalCount + DataCtrl.Instance.MergeBuffDiscountTotalCount + index].buffCost;
            }
            else
            {
                btnCoins.SetActive(false);
                lockedImage.SetActive(true);
            }
        }

        // The price label under btnCoins is only rewritten for a nonzero cost, so a locked row
        // keeps whatever text the label already had.
        if (cost > 0)
        {
            btnCoins.transform.GetChild(0).GetComponent<Text>().text = cost.ToString();
        }
    }

    public void BtnBuy()
    {
        // A cost above the balance only plays a click and shows the not-enough message, leaving
        // level and stones unchanged.
        if (cost > DataCtrl.Instance.StonesAmount)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.SELECT);
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.stonesNotEnough, false);
            return;
        }

        AudioCtrl.Instance.PlaySfx(AudioSFXType.MergeBuy);
        // AddStones gets the negated price so the cost is taken off the balance.
        UtilsCtrl.Instance.AddStones(-cost, true, true);

        if (buffType == MergeBuffType.INCOME)
        {
            DataCtrl.Instance.MergeBuffIncomeLevel ++;
            // The raised level is written under its own key right away, and it is the value
            // ShowItem compares row indexes against.
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.MERGEBUFFINCOMELEVEL, DataCtrl.Instance.MergeBuffIncomeLevel);

            MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowBuffText();
            // Once the new level reaches the income total there is no further row to unlock, so
            // UnlockNextBuff is skipped; with 5 income levels, buying index 4 raises the level to
            // 5 and stops here.
            if (DataCtrl.Instance.MergeBuffIncomeLevel < DataCtrl.Instance.MergeBuffIncomeTotalCount) //若还有的解锁
            {
                MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().UnlockNextBuff(index + 1, MergeBuffType.INCOME);
            }
            // Detaching before Destroy takes the row out of its parent at once, since Unity only
            // destroys the object at the end of the frame, so layouts and child counts see it gone
            // immediately.
            transform.SetParent(null);
            Destroy(gameObject);
        }
        else if (buffType == MergeBuffType.DISCOUNT)
        {
            DataCtrl.Instance.MergeBuffDiscountLevel++;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.MERGEBUFFDISCOUNTLEVEL, DataCtrl.Instance.MergeBuffDiscountLevel);

            MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowBuffText();
            // Same rule as income, checked against the discount total.
            if (DataCtrl.Instance.MergeBuffDiscountLevel < DataCtrl.Instance.MergeBuffDiscountTotalCount) //若还有的解锁
            {
                MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().UnlockNextBuff(index + 1, MergeBuffType.DISCOUNT);
            }
            transform.SetParent(null);
            Destroy(gameObject);
        }
        else if (buffType == MergeBuffType.SPEED)
        {
            DataCtrl.Instance.MergeBuffSpeedLevel++;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.MERGEBUFFSPEEDLEVEL, DataCtrl.Instance.MergeBuffSpeedLevel);

            MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().ShowBuffText();
            // Same rule again, checked against the speed total.
            if (DataCtrl.Instance.MergeBuffSpeedLevel < DataCtrl.Instance.MergeBuffSpeedTotalCount) //若还有的解锁
            {
                MergeUtils.Instance.GetMergeBaseObj().GetComponent<MergeBase>().UnlockNextBuff(index + 1, MergeBuffType.SPEED);
            }
            transform.SetParent(null);
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
