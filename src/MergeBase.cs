/*
 * Runs the merge board: a grid of 12 slots whose integer codes, kept in
 * DataCtrl.Instance.MergePosObjLists, mark a slot as locked (-1), empty (0), holding a drop box or
 * holding an item level. Every change to the board goes through ShowOneItem, which writes the code
 * to the shared list, saves it and takes a pooled object to draw it. Slots get filled by quick
 * buys, store purchases, random drops and auto-merge. Pointer drags are handled in two halves:
 * SetDrag starts and ends a drag, and Update moves the drag image and, on release, recycles,
 * merges, moves or swaps items. A check that runs once a second shows a hint after 15 idle
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.Numerics;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

public class MergeBase : MonoBehaviour
{
    public Transform[] mergePositions;
    public GameObject[] mergePosObjs;
    public GameObject[] mergerParticleObjs;
    public GameObject QucikBuyButton;
    public GameObject QucikBuyCoinsButton;
    public Text QucikBuyCoinsButtonCoinText;
    public Text speedUpTextLocal;
    public Text quickBuyTextLocal;
    public Text storeTextLocal;
    public Text incomeText;
    public Text buffIncomeText;
    public Text buffSpeedUpText;
    public Text buffDiscountText;
    public Text quickCostText;
    public GameObject speedUpExtra;
    public Image quickImage;
    public Image imageDrag;
    public GameObject roleObj;
    public Image recycleImage;
    public GameObject newMaxLevelObj;
    public GameObject noMoreCoinsObj;
    public GameObject itemPoolObj;
    public Text speedUpText;
    public Text incomeSpeedUpText;
    public Text discountSpeedUpText;
    public GameObject coinsParticle;
    public GameObject bigDropObj;
    public GameObject storeObj;
    public GameObject ufoObj;
    public GameObject particleStage;
    public GameObject particleRecycle;
    public Transform mergePoolObj;
    public GameObject idleQuickBuyGuide;
    public GameObject speedUpObj;
    public Transform idleMergeGuide;
    public Text autoMergeText;
    public Text autoMergeTimeText;
    public GameObject autoMergeParticle;

    /// <summary>
    /// The price of the next quick buy. ShowQuickBuyCost and ShowQucikBuyCoinsBtn set it, and the
    /// buy and hint checks compare it against CoinsAmount.
    /// </summary>
    private BigInteger quickBuyCost = 0;
    /// <summary>
    /// The item level that quick buy and CreateQuickItemRandomly place. It is read again from
    /// DataCtrl only when ShowQuickBuy runs.
    /// </summary>
    private int quickBuyLevel = 1;
    /// <summary>
    /// Counts the purchases since the quick-buy level and price were last refreshed. After two
    /// purchases it resets to 0 and ShowQuickBuy runs again.
    /// </summary>
    private int buyTimes = 0;

    /// <summary>
    /// True between SetDrag(true) and SetDrag(false). While it is set, Update moves the drag image
    /// with the pointer.
    /// </summary>
    private bool isDraging = false;
    /// <summary>
    /// Set by SetDrag(false) and cleared by Update once that release has been handled, so a single
    /// mouse-up is processed one time.
    /// </summary>
    private bool isRelease = false;
    /// <summary>
    /// AutoMerge sets this so that the release it forces with SetDrag(false) does not trigger the
    /// drop handling in Update. The next SetDrag(true) clears it.
    /// </summary>
    private bool isDragReset = false;
    /// <summary>
    /// The slot the current or last drag started from. Update reads it after the release.
    /// </summary>
    private int dragIdx = 0;

    /// <summary>
    /// Counts up by one on each CheckIdleGuide call, which runs once a second, so it holds idle
    /// seconds.
    /// </summary>
    private float idleTimeCount;
    private bool idleGuidePlaying;
    /// <summary>
    /// The number of big drop boxes on the board. ShowOneItem increments it and OpenDropItems
    /// decrements it. CreateOneDrop uses it to cap big boxes at fewer than 2 while auto-merge is
    /// on.
    /// </summary>
    private int bigDropCount = 0;
    private bool isRewarded = false;
    public bool isDropable { get; set; }
    public bool isUFODropable { get; set; }

    /// <summary>
    /// The order matters: ShowQuickBuy must set quickBuyCost before CheckQucickBuyMoney compares it
    /// with the coin balance.
    /// </summary>
    void Start()
    {
        ResetIdleTimeCount();
        SetLocalizeString();
        SetDropable();
        ShowBuffText();
        ShowIncomeText();
        ShowMergePosObjs();
        ShowQuickBuy();
        CheckQucickBuyMoney();
        speedUpExtra.SetActive(MergeDataCtrl.Instance.isSpeedUpExtraShow);
        imageDrag.gameObject.SetActive(false);
        OnBtnIdle();
        ShowCoinsParticle();
        autoMergeParticle.SetActive(MergeDataCtrl.Instance.isAutoMerge);
        AmmoMod.Instance.ShowAmmo(DataCtrl.Instance.SelectedAmmo);
        UserGuideCtrl.Instance.StartUserGuide();
        // CheckIdleGuide is started by name with no delay and repeats every 1 second, so renaming
        // that method silently stops the idle hints.
        InvokeRepeating("CheckIdleGuide", 0f, 1f);
    }

    private void SetLocalizeString()
    {
        speedUpTextLocal.text = DataCtrl.Instance.LocalizationData.speedup;
        incomeSpeedUpText.text = DataCtrl.Instance.LocalizationData.ufoIncome;
        discountSpeedUpText.text = DataCtrl.Instance.LocalizationData.ufoDiscount;
        quickBuyTextLocal.text = DataCtrl.Instance.LocalizationData.quickBuy;
        storeTextLocal.text = DataCtrl.Instance.LocalizationData.store;
        autoMergeText.text = DataCtrl.Instance.LocalizationData.autoMerge;
    }

    /// <summary>
    /// Eggs can drop only when the highest merged level is above 0 and that level's drop table has
    /// a positive first drop level. UFO drops need level 5 or higher.
    /// </summary>
    private void SetDropable()
    {
        //关卡刚刚开局和合成进度不足1无法掉落蛋
        isDropable = DataCtrl.Instance.MergeMaxLevel > 0;
        // The && short-circuits, so when MergeMaxLevel is 0 the lookup at index MergeMaxLevel - 1
        // (which would be -1) is never made.
        isDropable = isDropable && DataCtrl.Instance.MergeDropLists[DataCtrl.Instance.MergeMaxLevel - 1].randLevel1 > 0;
        isUFODropable = DataCtrl.Instance.MergeMaxLevel >= 5;
    }

    public void ShowBuffText()
    {
        buffIncomeText.text = DataCtrl.Instance.LocalizationData.income + DataCtrl.Instance.GetBuffIncome().ToString() + "%";
        buffSpeedUpText.text = DataCtrl.Instance.LocalizationData.speedup + DataCtrl.Instance.GetBuffSpeedUp().ToString() + "%";
        buffDiscountText.text = DataCtrl.Instance.LocalizationData.discount + DataCtrl.Instance.GetBuffDiscount().ToString() + "%";
    }

    public void UnlockNextBuff(int buffIdx, MergeBuffType buffType)
    {
        storeObj.GetComponent<MergeStore>().UnlockBuff(buffIdx, buffType);
        ShowQuickBuyCost();
    }

    public void ShowIncomeText()
    {
        incomeText.text = MergeUtils.Instance.ConvertBigIntToString(DataCtrl.Instance.GetIncomePerSecond()) + "/" + DataCtrl.Instance.LocalizationData.second;
    }

    /// <summary>
    /// Draws the saved board. Locked slots are faded to alpha 10/255 and have their level label
    /// hidden, empty slots only hide the label, and all other codes are handed to ShowOneItem.
    /// </summary>
    void ShowMergePosObjs()
    {
        // The loop is fixed at 12, so mergePosObjs, mergePositions and MergePosObjLists each need
        // at least 12 entries.
        for (var i = 0; i < 12; i++)
        {
            if (DataCtrl.Instance.MergePosObjLists[i] == -1)//不可用
            {
                Color color = mergePosObjs[i].GetComponent<Image>().color;
                color.a = 10f / 255f;
                mergePosObjs[i].GetComponent<Image>().color = color;
                mergePosObjs[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else if (DataCtrl.Instance.MergePosObjLists[i] == 0)//可用无方块
            {
                mergePosObjs[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                ShowOneItem(i, DataCtrl.Instance.MergePosObjLists[i]);
            }
        }
    }

    /// <summary>
    /// Writes the code to the in-memory list and to saved data before drawing it. If the pool
    /// returns null, the data is still written but no object is shown and mergeItemLists keeps its
    /// old entry.
    /// </summary>
    void ShowOneItem(int idx, int level)
    {
        DataCtrl.Instance.MergePosObjLists[idx] = level;
        DataCtrl.Instance.SetMergePosObj(idx, level);
        // Codes below MERGESMALLBOX draw as a small drop box and codes below MERGEBIGBOX draw as a
        // big drop box. Any other code is a regular item with a visible level label.
        if (level < DataObject.MERGESMALLBOX)
        { 
            mergePosObjs[idx].transform.GetChild(0).gameObject.SetActive(false);
            GameObject obj = MergeItemPool.Instance.GetPooledSmallObject(mergePositions[idx].localPosition);
            if (obj != null)
            {
                obj.GetComponent<MergeDropItem>().ShowDropItem(idx);
                obj.SetActive(true);
                MergeUtils.Instance.mergeItemLists[idx] = obj;
            }
        }
        else if (level < DataObject.MERGEBIGBOX)
        {
            mergePosObjs[idx].transform.GetChild(0).gameObject.SetActive(false);
            GameObject obj = MergeItemPool.Instance.GetPooledBigObject(mergePositions[idx].localPosition);
            if (obj != null)
            {
                obj.GetComponent<MergeDropItem>().ShowDropItem(idx);
                obj.SetActive(true);
                MergeUtils.Instance.mergeItemLists[idx] = obj;
                // The count goes up only when a pooled big box was actually obtained.
                bigDropCount++;
            }
        }
        else
        {
            // Regular items show their level number on the slot's label child, and the Animator
            // replays its create trigger starting from state 0.
            mergePosObjs[idx].transform.GetChild(0).gameObject.SetActive(true);
            mergePosObjs[idx].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = level.ToString();
            GameObject obj = MergeItemPool.Instance.GetPooledObject(mergePositions[idx].localPosition);
            if (obj != null)
            {
                obj.GetComponent<Animator>().enabled = true;
                obj.GetComponent<Animator>().SetTrigger("CreateTrigger");
                obj.GetComponent<Animator>().SetInteger("AnimState", 0);
                obj.GetComponent<MergeItem>().ShowItemImage(idx);
                obj.SetActive(true);
                MergeUtils.Instance.mergeItemLists[idx] = obj;
            }
        }
    }

    void RefreshLevel()
    {
        for (var i = 0; i < 12; i++)
        {
            if (DataCtrl.Instance.MergePosObjLists[i] <= 0)//不可用或无方块
            {
                mergePosObjs[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                mergePosObjs[i].transform.GetChild(0).gameObject.SetActive(true);
                mergePosObjs[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = DataCtrl.Instance.MergePosObjLists[i].ToString();
            }
        }
    }

    /// <summary>
    /// Called after a merge has placed newLevel at idx. When the merge sets a new record, the
    /// method saves it, unlocks and selects the matching ammo, opens one locked slot and returns
    /// early, so the record popup plays instead of the merge particle and sound.
    /// </summary>
    void SetMergeMaxLevel(int idx, int level)
    {
        if (level > DataCtrl.Instance.MergeMaxLevel)
        {
            DataCtrl.Instance.MergeMaxLevel = level;
            PlayerPrefs.SetInt(AllKeyCtrl.Unlock_GunNum_Key, level);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.MERGEMAXLEVEL, level);
            // AmmoLists is indexed by level minus one, so reaching level 4 unlocks and selects
            // entry 3.
            DataCtrl.Instance.SetAmmoUnlocked(DataCtrl.Instance.AmmoLists[DataCtrl.Instance.MergeMaxLevel - 1].secondId);
            //突破新高自动选中
            DataCtrl.Instance.SelectedAmmo = DataCtrl.Instance.MergeMaxLevel - 1;
            DataCtrl.Instance.SetAmmoSelectDone(DataCtrl.Instance.AmmoLists[DataCtrl.Instance.MergeMaxLevel - 1].secondId);
            //设置解锁选中红点
            RedDotTips.Instance.RefreshSelectionAmmoTips();
            AmmoMod.Instance.ShowAmmo(DataCtrl.Instance.SelectedAmmo);
            newMaxLevelObj.GetComponent<MergeNewLevel>().ShowNewMax();
            // Only the first slot found with code -1 is faded in and set to 0, because of the
            // break. Each new record opens at most one slot.
            for (var i = 0; i < 12; i++)
            {
                if (DataCtrl.Instance.MergePosObjLists[i] == -1)//可用
                {
                    Color color = mergePosObjs[i].GetComponent<Image>().color;
                    color.a = 1;
                    mergePosObjs[i].GetComponent<Image>().color = color;
                    DataCtrl.Instance.MergePosObjLists[i] = 0;
                    DataCtrl.Instance.SetMergePosObj(i, 0);
                    break;
                }
            }
            // Drop availability depends on MergeMaxLevel, so it is recomputed after the record
            // changes.
            SetDropable();
            OpenNewUserContent.Instance.CheckUnlockContent();
            return;
        }

        // Here and in the other sound calls below, the merge sound plays only when the game state
        // is not GAMING.
        if (DataCtrl.Instance.GameState != GameStatus.GAMING)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.Merge);
        }
        ShowMergeParticle(idx);
    }

    void ShowQuickBuy()
    {
        quickBuyLevel = DataCtrl.Instance.GetQuickBuyLevel();
        ShowQuickBuyCost();
        // The sprite index is the item's secondId minus one, so secondId values count from 1.
        quickImage.sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[quickBuyLevel - 1].secondId-1];
    }

    void ShowQuickBuyCost()
    {
        quickBuyCost = DataCtrl.Instance.GetQuickBuyCost(quickBuyLevel);
        quickCostText.text = MergeUtils.Instance.ConvertBigIntToString(quickBuyCost);
    }

    /// <summary>
    /// Only under the new ad version: when the player cannot afford quickBuyCost, the ad button
    /// that grants coins replaces the regular buy button.
    /// </summary>
    void CheckQucickBuyMoney()
    {
        if (DataCtrl.Instance.ADABVersion == ADShowVersion.veersionnew)
        {
            if (quickBuyCost > DataCtrl.Instance.CoinsAmount)
            {
                ShowQucikBuyCoinsBtn();
            }
            else
            {
                ShowQucikBuyBtn();
            }
        }
    }

    void ShowQucikBuyCoinsBtn()
    {
        // Recomputes the cost before showing it, so the ad button shows the current price even if
        // quickBuyCost was out of date.
        quickBuyCost = DataCtrl.Instance.GetQuickBuyCost(quickBuyLevel);
        QucikBuyCoinsButtonCoinText.text = MergeUtils.Instance.ConvertBigIntToString(quickBuyCost);
        QucikBuyButton.SetActive(false);
        QucikBuyCoinsButton.SetActive(true);
    }

    void ShowQucikBuyBtn()
    {
        QucikBuyButton.SetActive(true);
        QucikBuyCoinsButton.SetActive(false);
    }

    /// <summary>
    /// Logs the ad request, shows a rewarded ad and, once the ad finishes, grants coins and brings
    /// back the regular quick-buy button.
    /// </summary>
    public void OnBtnQuickBuyCoins()
    {
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", "购买武器按钮",
            "主界面", UIManager._instance.LevelNum);

        isRewarded = false;
        ADManager.Instance.ShowRewardAd(() =>
        {
            // The completion callback only reads this flag. It is cleared before each ad is shown,
            // so only a finished ad grants the reward.
            isRewarded = true;
        }, null,
        () =>
        {
            if (isRewarded)
            {
                //广告埋点打点
                TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", "购买武器按钮",
                    "主界面", UIManager._instance.LevelNum);

                DropData dropData = default(DropData);//奖励
                dropData.dropType = DropType.COIN;
                dropData.id = 1;
                dropData.secondId = 1;
                dropData.amount = 0;
                // The reward is 120 seconds of income with a floor of 2000. For example, 50 per
                // second gives 6000, while 10 per second gives 1200, which is raised to 2000.
                dropData.Amount = DataCtrl.Instance.GetIncomePerSecond() * 120;
                if (dropData.Amount < 2000)
                {
                    dropData.Amount = 2000;
                }
                dropData.DropPosition = "主界面上方看广告获得";
                dropData.CallBack = null;
                List<DropData> dropDatas = new List<DropData>();
                dropDatas.Add(dropData);
                UtilsCtrl.Instance.ShowDrop(dropDatas, false);

                ShowQucikBuyBtn();
            }
        },
        null,
        () => {
            //弹窗打点
            TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", "购买武器按钮", "主界面", UIManager._instance.LevelNum);
            // Marks an ad as playing when the ad-shown callback fires.
            ADManager.Instance.IsPlayingAD = true;
        }, 
        null, 0, null, null, ADID.AddCoin);
    }

    /// <summary>
    /// The checks run in order: a full board first, then the coin balance, then the purchase. A
    /// purchase charges the coins, records the buy, places the item in a random empty slot and
    /// refreshes income.
    /// </summary>
    public void OnBtnQuickBuy()
    {
        ResetIdleTimeCount();
        int randIdx = DataCtrl.Instance.GetRandNullMergePos();
        if (randIdx < 0)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHRIGIBODY);
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.buyNoMorePos, false);
        }
        else if (quickBuyCost > DataCtrl.Instance.CoinsAmount)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHRIGIBODY);
            // Under the new ad version, a player short of coins gets the ad button instead of the
            // message and the no-coins popup.
            if (DataCtrl.Instance.ADABVersion == ADShowVersion.veersionnew)
            {
                ShowQucikBuyCoinsBtn();
                return;
            }
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.buyNoMoreCoins, false);
            noMoreCoinsObj.GetComponent<MergeNoMoreCoins>().ShowNoMoreCoins(quickBuyLevel, quickBuyCost);
        }
        else
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.Merge);
            // The cost is passed as a negative amount to deduct it.
            UtilsCtrl.Instance.AddCoins(-quickBuyCost, true, true);
            DataCtrl.Instance.SetMergeBuyTimes(quickBuyLevel);
            //TD tt金币使用情况
            TTManager.Instance.TTEventCostCoins(UIManager._instance.LevelNum, "金币", "商店快捷购买",
                                quickBuyCost, DataCtrl.Instance.CoinsAmount);
            //TD tt 武器购买计数
            TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得人物皮肤", quickBuyLevel.ToString(), "合成商店金币购买", 1);

            ShowOneItem(randIdx, quickBuyLevel);
            buyTimes++;
            if (buyTimes >= 2)
            {
                buyTimes = 0;
                ShowQuickBuy();
            }
            ShowIncomeText();
            UserGuideCtrl.Instance.SetUserGuideStep();
        }
    }

    /// <summary>
    /// Places a free quick-buy-level item in a random empty slot. Nothing happens when the board is
    /// full, and coins and buyTimes are left unchanged.
    /// </summary>
    public void CreateQuickItemRandomly()
    {
        if (DataCtrl.Instance.GameState != GameStatus.GAMING)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.Merge);
        }
        int randIdx = DataCtrl.Instance.GetRandNullMergePos();
        if (randIdx >= 0)
        {
            ShowOneItem(randIdx, quickBuyLevel);
            ShowIncomeText();
        }
    }

    /// <summary>
    /// Shows a message and charges nothing when no slot is empty. Only the COINS buy type deducts
    /// cost, records the buy and runs callBack, which happens before the item is placed. Every
    /// other buy type only places the item.
    /// </summary>
    public void CreateStoreItemRandomly(MergeItemBuyType buyType, int level, BigInteger cost, System.Action callBack)
    {
        int randIdx = DataCtrl.Instance.GetRandNullMergePos();
        if (randIdx < 0)
        {
            Msg.Instance.ShowMsg(DataCtrl.Instance.LocalizationData.buyNoMorePos, false);
        }
        else
        {
            if (DataCtrl.Instance.GameState != GameStatus.GAMING)
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.Merge);
            }
            if (buyType == MergeItemBuyType.COINS)
            {
                UtilsCtrl.Instance.AddCoins(-cost, true, true);
                //TD tt金币使用情况
                TTManager.Instance.TTEventCostCoins(UIManager._instance.LevelNum, "金币", "商店购买",
                                    cost, DataCtrl.Instance.CoinsAmount);
                DataCtrl.Instance.SetMergeBuyTimes(level);
                //TD tt 武器购买计数
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得人物皮肤", level.ToString(), "合成商店金币购买", 1);

                if (callBack != null)
                {
                    callBack();
                }
            }
            ShowOneItem(randIdx, level);
            buyTimes++;
            if (buyTimes >= 2)
            {
                buyTimes = 0;
                ShowQuickBuy();
            }
            ShowIncomeText();
        }
    }

    public void ShowUFO(bool isShow)
    {
        ufoObj.GetComponent<MergeUFO>().ShowUFO(isShow);
    }

    public void ShowBigDrop(int idx)
    {
        bigDropObj.GetComponent<MergeDrop>().ShowBigDrop(idx);
    }

    /// <summary>
    /// Places one drop box in a random empty slot and returns whether it did. The box level comes
    /// from the drop table for the current MergeMaxLevel, so that level must be at least 1.
    /// </summary>
    public bool CreateOneDrop(int dropTimes)
    {
        bool result = false;
        int randIdx = DataCtrl.Instance.GetRandNullMergePos();
        if (randIdx >= 0)
        {
            if (DataCtrl.Instance.GameState != GameStatus.GAMING)
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.MergePrsentEgg);
            }
            int dropLevel = -1;
            int randLevel1 = DataCtrl.Instance.MergeDropLists[DataCtrl.Instance.MergeMaxLevel - 1].randLevel1;
            int randLevel2 = DataCtrl.Instance.MergeDropLists[DataCtrl.Instance.MergeMaxLevel - 1].randLevel2;
            int randLevel1Rate = DataCtrl.Instance.MergeDropLists[DataCtrl.Instance.MergeMaxLevel - 1].randRate1;
            int randLevel2Rate = DataCtrl.Instance.MergeDropLists[DataCtrl.Instance.MergeMaxLevel - 1].randRate2;
            // A negative second rate is treated as 0.
            randLevel2Rate = randLevel2Rate > 0 ? randLevel2Rate : 0;
            // Unity's integer Random.Range excludes the upper bound. With rates 70 and 30, rolls 0
            // to 69 pick the first level, which is a 70 percent chance. When both rates are 0,
            // Range returns 0, so the second level is picked.
            if (UnityEngine.Random.Range(0, randLevel1Rate + randLevel2Rate) < randLevel1Rate)
            {
                dropLevel = randLevel1;
            }
            else
            {
                dropLevel = randLevel2;
            }
            int dropObjLevel = 0;
            // Even dropTimes give a big box unless auto-merge is on and 2 or more big boxes are
            // already on the board. Odd dropTimes always give a small box.
            if (dropTimes % 2 == 0 && (!MergeDataCtrl.Instance.isAutoMerge || (MergeDataCtrl.Instance.isAutoMerge && bigDropCount < 2)))
            {
                // The drop level is stored as an offset from the box constant. For drop level 3
                // the code is MERGEBIGBOX - 3, and the open methods recover 3 by subtracting the
                // constant again and taking the absolute value.
                dropObjLevel = DataObject.MERGEBIGBOX - dropLevel;
            }
            else
            {
                dropObjLevel = DataObject.MERGESMALLBOX - dropLevel;
            }
            ShowOneItem(randIdx, dropObjLevel);
            result = true;
        }
        return result;
    }

    public void OpendOneDropItem(int idx)
    {
        if (DataCtrl.Instance.GameState != GameStatus.GAMING)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.Merge);
        }
        // Reverses the small-box encoding: a code of MERGESMALLBOX - 3 becomes |(MERGESMALLBOX -
        // 3) - MERGESMALLBOX| = 3, and the item replaces the box in the same slot.
        int level = (int)Mathf.Abs(DataCtrl.Instance.MergePosObjLists[idx] - DataObject.MERGESMALLBOX);
        ShowOneItem(idx, level);
        ShowMergeParticle(idx);
        ShowIncomeText();
    }

    /// <summary>
    /// Opens a big box into amount items of the decoded level. The first goes into the box's own
    /// slot and the others go into random empty slots while any remain. Items that find no empty
    /// slot are dropped.
    /// </summary>
    public void OpenDropItems(int idx, int amount)
    {
        if (DataCtrl.Instance.GameState != GameStatus.GAMING)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.Merge);
        }
        int level = (int)Mathf.Abs(DataCtrl.Instance.MergePosObjLists[idx] - DataObject.MERGEBIGBOX);
        ShowOneItem(idx, level);
        if (amount > 1)
        {
            for (var i = 0; i < amount - 1; i++)
            {
                int randIdx = DataCtrl.Instance.GetRandNullMergePos();
                if (randIdx >= 0)
                {
                    ShowOneItem(randIdx, level);
                }
            }
        }
        ShowIncomeText();
        // Lowers the big-box count once per opened box, however many items came out of it.
        bigDropCount--;
    }

    public void AddCoinsAnim(int idx)
    {
        if (MergeUtils.Instance.mergeItemLists[idx] != null)
        {
            MergeUtils.Instance.mergeItemLists[idx].GetComponent<MergeItem>().AddCoins();
        }
    }

    /// <summary>
    /// Switching on shows the countdown. Switching off resets the speed-up multiplier to 1 and also
    /// ends any limited-time speed-up offer.
    /// </summary>
    public void SetSpeedUp(bool isSpeedUp)
    {
        speedUpText.gameObject.SetActive(isSpeedUp);
        MergeDataCtrl.Instance.isSpeedUp = isSpeedUp;
        ShowCoinsParticle();
        if (isSpeedUp )
        {
            ShowBuffText();
            RefreshSpeedUpText();
        }
        else
        {
            MergeDataCtrl.Instance.speedUpBuff = 1;
            ShowBuffText();
            ResetSpeedUpExtra();
        }
    }

    /// <summary>
    /// Shows the limited-time offer and loads its rate, added time and stone cost into the active
    /// speed-up values. ResetSpeedUpExtra puts the normal values back.
    /// </summary>
    public void ShowSpeedUpExtra()
    {
        MergeDataCtrl.Instance.isSpeedUpExtraShow = true;
        speedUpExtra.SetActive(MergeDataCtrl.Instance.isSpeedUpExtraShow);
        speedUpExtra.transform.GetChild(0).GetComponent<Text>().text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.limitedTime, MergeDataCtrl.Instance.speedUpRateExtra);
        MergeDataCtrl.Instance.speedUpRate = MergeDataCtrl.Instance.speedUpRateExtra;
        MergeDataCtrl.Instance.speedUpTimeAdd = MergeDataCtrl.Instance.speedUpTimeAddExtra;
        MergeDataCtrl.Instance.speedUpCostStones = MergeDataCtrl.Instance.speedUpCostStonesExtra;
        speedUpObj.GetComponent<MergeSpeedup>().RefreshUI();
    }

    public void ResetSpeedUpExtra()
    {
        MergeDataCtrl.Instance.isSpeedUpExtraShow = false;
        MergeDataCtrl.Instance.timeSpeedUpExtraPassed = 0;
        speedUpExtra.SetActive(false);
        MergeDataCtrl.Instance.speedUpRate = MergeDataCtrl.Instance.speedUpRateNormal;
        MergeDataCtrl.Instance.speedUpTimeAdd = MergeDataCtrl.Instance.speedUpTimeAddNormal;
        MergeDataCtrl.Instance.speedUpCostStones = MergeDataCtrl.Instance.speedUpCostStonesNormal;
        speedUpObj.GetComponent<MergeSpeedup>().RefreshUI();
    }

    public void SetIncomeSpeedUp(bool isSpeedUp)
    {
        incomeSpeedUpText.gameObject.SetActive(isSpeedUp);
        MergeDataCtrl.Instance.isIncomeSpeedUp = isSpeedUp;
        ShowCoinsParticle();
        if (isSpeedUp)
        {
            ShowBuffText();
            RefreshIncomeSpeedUpText();
        }
        else
        {
            MergeDataCtrl.Instance.incomeSpeedUpBuff = 1;
            ShowBuffText();
        }
    }

    /// <summary>
    /// The discount changes the quick-buy price, so the cost is recalculated in both directions. On
    /// switch-off, the multiplier is reset first so the new price no longer includes the discount.
    /// </summary>
    public void SetDiscountSpeedUp(bool isSpeedUp)
    {
        discountSpeedUpText.gameObject.SetActive(isSpeedUp);
        MergeDataCtrl.Instance.isDiscountSpeedUp = isSpeedUp;
        ShowCoinsParticle();
        if (isSpeedUp)
        {
            ShowBuffText();
            ShowQuickBuyCost();
            RefreshDiscountSpeedUpText();
        }
        else
        {
            MergeDataCtrl.Instance.discountSpeedUpBuff = 1;
            ShowBuffText();
            ShowQuickBuyCost();
        }
    }

    public void RefreshSpeedUpText()
    {
        speedUpText.gameObject.SetActive(true);
        // CeilToInt rounds partial seconds up, so 4.2 seconds remaining shows as 5 and the display
        // reaches 0 only when no time is left.
        string time = UtilsCtrl.Instance.FormatTimeNoHour(Mathf.CeilToInt(MergeDataCtrl.Instance.speedUpTimeCount));
        speedUpText.text = time;
    }

    public void RefreshIncomeSpeedUpText()
    {
        incomeSpeedUpText.gameObject.SetActive(true);
        string time = UtilsCtrl.Instance.FormatTimeNoHour(Mathf.CeilToInt(MergeDataCtrl.Instance.incomeSpeedUpTimeCount));
        incomeSpeedUpText.text = time;
    }

    public void RefreshDiscountSpeedUpText()
    {
        discountSpeedUpText.gameObject.SetActive(true);
        string time = UtilsCtrl.Instance.FormatTimeNoHour(Mathf.CeilToInt(MergeDataCtrl.Instance.discountSpeedUpTimeCount));
        discountSpeedUpText.text = time;
    }

    /// <summary>
    /// Opens the board: shows the item pool and this panel and sets the shared MergeItemActive
    /// flag. OnBtnClose also hides the UFO and undoes each of these steps.
    /// </summary>
    public void OnBtnIdle()
    {
        itemPoolObj.SetActive(true);
        gameObject.SetActive(true);
        MergeDataCtrl.Instance.MergeItemActive = true;
    }

    public void OnBtnClose()
    {
        ShowUFO(false);
        itemPoolObj.SetActive(false);
        gameObject.SetActive(false);
        MergeDataCtrl.Instance.MergeItemActive = false;
    }

    /// <summary>
    /// While dragging, every other unlocked slot whose code differs from the dragged one is faded
    /// to alpha 100/255. Slots holding items are also marked as different, so only same-level slots
    /// stay highlighted.
    /// </summary>
    void ShowSameItemObj(int idx)
    {
        for (var i = 0; i < 12; i++)
        {
            if (i != idx
                && DataCtrl.Instance.MergePosObjLists[i] != -1
                && DataCtrl.Instance.MergePosObjLists[i] != DataCtrl.Instance.MergePosObjLists[idx])
            {
                Color color = mergePosObjs[i].GetComponent<Image>().color;
                color.a = 100f / 255f;
                mergePosObjs[i].GetComponent<Image>().color = color;
                if (DataCtrl.Instance.MergePosObjLists[i] > 0 && MergeUtils.Instance.mergeItemLists[i] != null)
                {
                    MergeUtils.Instance.mergeItemLists[i].GetComponent<MergeItem>().SetAsDiffrent();
                }
            }
        }
    }

    /// <summary>
    /// Puts back full opacity on every unlocked slot and calls ResumeItem(0) on each item, which
    /// covers everything ShowSameItemObj changed.
    /// </summary>
    void ResetSameItemObj()
    {
        for (var i = 0; i < 12; i++)
        {
            if (DataCtrl.Instance.MergePosObjLists[i] != -1 )
            {
                Color color = mergePosObjs[i].GetComponent<Image>().color;
                color.a = 1;
                mergePosObjs[i].GetComponent<Image>().color = color;
                if (DataCtrl.Instance.MergePosObjLists[i] > 0 && MergeUtils.Instance.mergeItemLists[i] != null)
                {
                    MergeUtils.Instance.mergeItemLists[i].GetComponent<MergeItem>().ResumeItem(0);
                }
            }
        }
    }

    /// <summary>
    /// Starting a drag expects the slot at idx to hold an item level of at least 1, because that
    /// level minus one indexes AmmoLists for the drag sprite. Ending a drag sets isRelease so that
    /// Update handles the drop on mouse-up.
    /// </summary>
    public void SetDrag(bool isDrag, int idx = 0)
    {
        isDraging = isDrag;
        dragIdx = idx;
        if (isDraging)
        {
            isDragReset = false;
            isRelease = false;
            imageDrag.sprite = UIRewads.Instance.ammoSprites[DataCtrl.Instance.AmmoLists[DataCtrl.Instance.MergePosObjLists[idx] - 1].secondId - 1];
            ShowSameItemObj(idx);
        }
        else
        {
            isRelease = true;
            ResetSameItemObj();
        }
        imageDrag.gameObject.SetActive(isDraging);
    }

    bool IsRectContainsPoint(RectTransform rect)
    {
        // Tests the current pointer position against the rect, using the main camera for the
        // screen-to-UI conversion.
        return RectTransformUtility.RectangleContainsScreenPoint(rect, Input.mousePosition, Camera.main);
    }

    /// <summary>
    /// If the particle is already playing, it is stopped and played again so the effect restarts
    /// from the start instead of being ignored.
    /// </summary>
    void ShowMergeParticle(int idx)
    {
        if (!mergerParticleObjs[idx].activeInHierarchy)
        {
            mergerParticleObjs[idx].SetActive(true);
            mergerParticleObjs[idx].GetComponent<ParticleSystem>().Play();
        }
        else
        {
            mergerParticleObjs[idx].GetComponent<ParticleSystem>().Stop();
            mergerParticleObjs[idx].GetComponent<ParticleSystem>().Play();
        }
    }

    void ShowRecycleParticle()
    {
        if (!particleRecycle.activeInHierarchy)
        {
            particleRecycle.SetActive(true);
            particleRecycle.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            particleRecycle.GetComponent<ParticleSystem>().Stop();
            particleRecycle.GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// The coin particle stays visible while any of the three boosts is active.
    /// </summary>
    void ShowCoinsParticle()
    {
        coinsParticle.SetActive(MergeDataCtrl.Instance.isSpeedUp || MergeDataCtrl.Instance.isIncomeSpeedUp 
            || MergeDataCtrl.Instance.isDiscountSpeedUp);
    }

    public void ShowStageParticle(bool isShow)
    {
        particleStage.SetActive(isShow);
    }

    /// <summary>
    /// Returns the first pair of slots with the same positive code, scanning i upward and checking
    /// j only after i. For codes [0,3,2,3] it returns i=1, j=3. When there is no pair, both indices
    /// stay -1.
    /// </summary>
    SameIJ GetSameIJ()
    {
        SameIJ result;
        result.i = -1;
        result.j = -1;
        for (var i = 0; i < DataCtrl.Instance.MergePosObjLists.Count - 1; i++)
        {
            if (DataCtrl.Instance.MergePosObjLists[i] > 0)
            {
                for (var j = i + 1; j < DataCtrl.Instance.MergePosObjLists.Count; j++)
                {
                    if (DataCtrl.Instance.MergePosObjLists[i] == DataCtrl.Instance.MergePosObjLists[j])
                    {
                        result.i = i;
                        result.j = j;
                        return result;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Prefers a merge hint: the hint hand starts on the first item of a matching pair, moves to
    /// the second in 1 second, snaps back in 0.1 seconds and repeats 100 times. When there is no
    /// pair, it shows the quick-buy hint instead, but only if a slot is empty and the player can
    /// afford the buy.
    /// </summary>
    void IdleMergeGuide()
    {
        bool canBeGuided = false;
        SameIJ sameIJ = GetSameIJ();
        if (sameIJ.i >= 0 && sameIJ.j >= 0)
        {
            canBeGuided = true;
            idleGuidePlaying = true;
            idleMergeGuide.localPosition = MergeUtils.Instance.mergeItemLists[sameIJ.i].transform.localPosition;
            idleMergeGuide.gameObject.SetActive(true);
            // KillAll stops every active DOTween tween in the scene, not only the hint's, before
            // the new sequence starts.
            DG.Tweening.DOTween.KillAll();
            Sequence mySequence = DOTween.Sequence();
            mySequence.Append(idleMergeGuide.DOLocalMove(MergeUtils.Instance.mergeItemLists[sameIJ.j].transform.localPosition, 1f, false));
            mySequence.Append(idleMergeGuide.DOLocalMove(MergeUtils.Instance.mergeItemLists[sameIJ.i].transform.localPosition, 0.1f, false));
            mySequence.SetLoops(100).Play();
        }
        if (!canBeGuided && DataCtrl.Instance.GetRandNullMergePos() >= 0 && DataCtrl.Instance.CoinsAmount >= quickBuyCost)
        {
            idleGuidePlaying = true;
            idleQuickBuyGuide.SetActive(true);
        }
    }

    /// <summary>
    /// Hides both hints and restarts the idle count. A manual quick buy and turning on auto-merge
    /// both call this.
    /// </summary>
    public void ResetIdleTimeCount()
    {
        idleTimeCount = 0;
        idleGuidePlaying = false;
        idleQuickBuyGuide.SetActive(false);
        idleMergeGuide.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs only after the user guide is finished and while auto-merge is off. The hint starts once
    /// 15 seconds have passed without a reset, and the quick-buy hint is cleared as soon as the
    /// board fills.
    /// </summary>
    void CheckIdleGuide()
    {
        if (DataCtrl.Instance.UserGuideDone && !MergeDataCtrl.Instance.isAutoMerge)
        {
            idleTimeCount++;
            if (!idleGuidePlaying && idleTimeCount >= 15)
            {
                IdleMergeGuide();
            }
            if (idleQuickBuyGuide.activeInHierarchy && DataCtrl.Instance.GetRandNullMergePos() < 0)
            {
                ResetIdleTimeCount();
            }
        }
    }

    public void SetAutoMerge(bool isAuto)
    {
        autoMergeTimeText.gameObject.SetActive(isAuto);
        MergeDataCtrl.Instance.isAutoMerge = isAuto;
        autoMergeParticle.SetActive(MergeDataCtrl.Instance.isAutoMerge);
        if (isAuto)
        {
            ResetIdleTimeCount();
            RefreshAutoMerteTime();
        }
    }

    /// <summary>
    /// The remaining auto-merge time is rounded up to whole seconds, in the same way as the boost
    /// countdowns.
    /// </summary>
    public void RefreshAutoMerteTime()
    {
        autoMergeTimeText.gameObject.SetActive(true);
        string time = UtilsCtrl.Instance.FormatTimeNoHour(Mathf.CeilToInt(MergeDataCtrl.Instance.autoMergeTimeCount));
        autoMergeTimeText.text = time;
    }

    /// <summary>
    /// Runs one auto-merge pass: it opens every small drop box, merges the first matching pair into
    /// the lower slot, then makes one quick buy if a slot is empty and coins allow. At most one
    /// merge and one purchase happen per call.
    /// </summary>
    public void AutoMerge()
    {
        if (MergeDataCtrl.Instance.isAutoMerge)
        {
            for (var i = 0; i < DataCtrl.Instance.MergePosObjLists.Count; i++)
            {
                if (DataCtrl.Instance.MergePosObjLists[i] < DataObject.MERGESMALLBOX && MergeUtils.Instance.mergeItemLists[i] != null)
                {
                    MergeUtils.Instance.mergeItemLists[i].GetComponent<MergeDropItem>().OpenOneDrop();
                }
            }
            SameIJ sameIJ = GetSameIJ();
            if (sameIJ.i >= 0 && sameIJ.j >= 0)
            {
                Debug.Log("自动合成");
                int oldLevel = DataCtrl.Instance.MergePosObjLists[sameIJ.i];
                if (MergeUtils.Instance.mergeItemLists[sameIJ.i] != null)
                {
                    MergeUtils.Instance.mergeItemLists[sameIJ.i].GetComponent<MergeItem>().ResumeItem(1);
                }
                if (MergeUtils.Instance.mergeItemLists[sameIJ.j] != null)
                {
                    MergeUtils.Instance.mergeItemLists[sameIJ.j].GetComponent<MergeItem>().ResumeItem(1);
                }
                // The merged item goes into slot i, and the record check runs after it has been
                // placed.
                int newLevel = MergeUtils.Instance.GetNextLevel(oldLevel);
                ShowOneItem(sameIJ.i, newLevel);
                ShowIncomeText();
                SetMergeMaxLevel(sameIJ.i, newLevel);
                TTManager.Instance.TTEventMergeCharacter(oldLevel, newLevel);
                // Ends any manual drag that is in progress. Setting isDragReset first stops Update
                // from treating this forced release as a drop onto the board, which has just
                // changed.
                isDragReset = true;
                SetDrag(false);
                RefreshLevel();
            }
            int randIdx = DataCtrl.Instance.GetRandNullMergePos();
            if (randIdx >= 0 && quickBuyCost <= DataCtrl.Instance.CoinsAmount)
            {
                if (DataCtrl.Instance.GameState != GameStatus.GAMING)
                {
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.Merge);
                }
                UtilsCtrl.Instance.AddCoins(-quickBuyCost, true, true);
                DataCtrl.Instance.SetMergeBuyTimes(quickBuyLevel);
                //TD tt金币使用情况
                TTManager.Instance.TTEventCostCoins(UIManager._instance.LevelNum, "金币", "商店快捷购买",
                                    quickBuyCost, DataCtrl.Instance.CoinsAmount);
                //TD tt 武器购买计数
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得人物皮肤", quickBuyLevel.ToString(), "合成商店金币购买", 1);
                ShowOneItem(randIdx, quickBuyLevel);
                buyTimes++;
                if (buyTimes >= 2)
                {
                    buyTimes = 0;
                    ShowQuickBuy();
                }
                ShowIncomeText();
            }
        }
    }

    /// <summary>
    /// Runs each frame: it moves the drag image and handles the single release flagged by
    /// SetDrag(false). The drop target is checked in order: role area, recycle area, then the grid
    /// slots.
    /// </summary>
    void Update()
    {
        //鼠标拖拽头像跟随
        if (Input.GetMouseButton(0) && isDraging)
        {
            Vector2 pos = Vector2.zero;
            // Converts the screen pointer into this panel's local space so that the anchored drag
            // image stays under the pointer.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, Input.mousePosition, Camera.main, out pos);
            imageDrag.rectTransform.anchoredPosition = pos;
        }
        //拖拽头像判断落点是否为另一个方块
        if (Input.GetMouseButtonUp(0) && !isDraging && isRelease && !isDragReset)
        {
            // Cleared first, so later mouse-ups are ignored until another drag ends.
            isRelease = false;
            if (IsRectContainsPoint(roleObj.GetComponent<RectTransform>()))
            {
                Debug.Log("更换角色");
                //恢复
                if (MergeUtils.Instance.mergeItemLists[dragIdx] != null)
                {
                    MergeUtils.Instance.mergeItemLists[dragIdx].GetComponent<MergeItem>().ResumeItem(0);
                }
            }
            else if (IsRectContainsPoint(recycleImage.GetComponent<RectTransform>()))
            {
                Debug.Log("回收");
                // Recycling is allowed only once the highest level is above 1. It pays the
                // recycleCoins set for the dragged item's level, read at index level minus one.
                if (DataCtrl.Instance.MergeMaxLevel > 1)
                {
                    if (DataCtrl.Instance.GameState != GameStatus.GAMING)
                    {
                        AudioCtrl.Instance.PlaySfx(AudioSFXType.MergeAddCoin);
                    }
                    UtilsCtrl.Instance.AddCoins(DataCtrl.Instance.MergeBaseLists[DataCtrl.Instance.MergePosObjLists[dragIdx] - 1].recycleCoins, true, true);
                    ShowRecycleParticle();
                    if (MergeUtils.Instance.mergeItemLists[dragIdx] != null)
                    {
                        MergeUtils.Instance.mergeItemLists[dragIdx].GetComponent<MergeItem>().ResumeItem(1);
                    }
                    ShowIncomeText();
                }
            }
            else
            {
                bool haveDrop = false;
                int ammoLevel = DataCtrl.Instance.MergePosObjLists[dragIdx];
                for (var i = 0; i < 12; i++)
                {
                    // Only unlocked slots other than the source that contain the pointer count as
                    // targets. The first match is handled and the loop stops.
                    if (DataCtrl.Instance.MergePosObjLists[i] >= 0 //可用
                        && i != dragIdx
                        && RectTransformUtility.RectangleContainsScreenPoint(mergePositions[i].GetComponent<RectTransform>(),
                                    Input.mousePosition, Camera.main))
                    {
                        haveDrop = true;
                        if (DataCtrl.Instance.MergePosObjLists[i] == DataCtrl.Instance.MergePosObjLists[dragIdx])
                        {
                            Debug.Log("合成");
                            UserGuideCtrl.Instance.SetUserGuideStep();
                            //恢复
                            if (MergeUtils.Instance.mergeItemLists[dragIdx] != null)
                            {
                                MergeUtils.Instance.mergeItemLists[dragIdx].GetComponent<MergeItem>().ResumeItem(1);
                            }
                            if (MergeUtils.Instance.mergeItemLists[i] != null)
                            {
                                MergeUtils.Instance.mergeItemLists[i].GetComponent<MergeItem>().ResumeItem(1);
                            }
                            // Two equal items merge into the target slot at the next level, and
                            // the record check follows.
                            int newLevel = MergeUtils.Instance.GetNextLevel(ammoLevel);
                            ShowOneItem(i, newLevel);
                            ShowIncomeText();
                            SetMergeMaxLevel(i, newLevel);
                            TTManager.Instance.TTEventMergeCharacter(ammoLevel, newLevel);
                        }
                        else if (DataCtrl.Instance.MergePosObjLists[i] == 0)//如果空，只是移动
                        {
                            Debug.Log("移动");
                            // While the highest level is 1 or less, moving an item to an empty
                            // slot is blocked.
                            if (DataCtrl.Instance.MergeMaxLevel <= 1)
                            {
                                break;
                            }
                            if (MergeUtils.Instance.mergeItemLists[dragIdx] != null)
                            {
                                MergeUtils.Instance.mergeItemLists[dragIdx].GetComponent<MergeItem>().ResumeItem(1);
                            }
                            ShowOneItem(i, ammoLevel);
                        }
                        else//不相同则交换
                        {
                            Debug.Log("交换");
                            if (DataCtrl.Instance.MergeMaxLevel <= 1)
                            {
                                break;
                            }
                            //恢复
                            int oldLevel = DataCtrl.Instance.MergePosObjLists[i];
                            if (MergeUtils.Instance.mergeItemLists[dragIdx] != null)
                            {
                                MergeUtils.Instance.mergeItemLists[dragIdx].GetComponent<MergeItem>().ResumeItem(1);
                            }
                            if (MergeUtils.Instance.mergeItemLists[i] != null)
                            {
                                MergeUtils.Instance.mergeItemLists[i].GetComponent<MergeItem>().ResumeItem(1);
                            }
                            ShowOneItem(i, ammoLevel);
                            ShowOneItem(dragIdx, oldLevel);
                        }
                        break;
                    }
                }
                //恢复
                if (!haveDrop && MergeUtils.Instance.mergeItemLists[dragIdx] != null)
                {
                    MergeUtils.Instance.mergeItemLists[dragIdx].GetComponent<MergeItem>().ResumeItem(0);
                }
            }
            // Updates the level labels on every slot after any release, whatever the outcome.
            RefreshLevel();
        }
    }
}
