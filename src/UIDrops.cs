/*
 * Shows a reward panel for a list of DropData entries, one entry at a time, always the one at
 * index 0. ShowDrop clears the old icon, builds an icon and amount text for that entry, credits
 * some reward types at once and reports events through TTManager. BtnGet, reached directly or
 * through UseGet, credits the rest, runs the entry's CallBack, removes it and then shows the next
 * entry or closes the panel. BtnDouble plays a rewarded ad whose close path, DoubleCallback,
 * credits a doubled amount before handing over to BtnGet, and Update spins coin icons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDrops : MonoBehaviour
{
    /// <summary>
    /// Pending drops, with index 0 on screen. After ShowDrop with isBegin true this is the caller's
    /// own list object, so BtnGet's RemoveAt(0) also shortens the list the caller holds.
    /// </summary>
    List<DropData> drops = new List<DropData>();

    [Header("标题 本地化")]
    public Text titleLocal;
    [Header("领取 本地化")]
    public Text getLocal;
    [Header("双倍 本地化")]
    public Text doubleLocal;

    [Header("双倍按钮")]
    public GameObject btnDouble;
    [Header("奖励内容父节点")]
    public Transform rewardObject;
    [Header("使用按钮")]
    public GameObject UseButton;

    [Header("数量")]
    public Text rewardAmount;

    public GameObject selectionObj;

    /// <summary>
    /// Degrees added to rewardObject's y rotation each frame while canRotate is set; Start sets it
    /// to 2.
    /// </summary>
    float speed;
    /// <summary>
    /// Set only by the COIN and FREECOIN case; every other handled type clears it. A type with no
    /// case in ShowDrop keeps whatever value the previous drop left.
    /// </summary>
    bool canRotate = false;
    /// <summary>
    /// Set by the ad's first callback in BtnDouble; DoubleCallback credits the doubled reward only
    /// when it is true.
    /// </summary>
    bool isRewarded;
    /// <summary>
    /// Together with isClickADButton, picks the label of the event BtnGet reports. The ad label is
    /// used only when the double offer was marked shown for this drop (COIN, FREECOIN or STONE) and
    /// BtnDouble was pressed.
    /// </summary>
    private bool isShowADButton;
    private bool isClickADButton;

    private void Start()
    {
        speed = 2f;
        SetLocalizeString();
    }

    private void SetLocalizeString()
    {
        titleLocal.text = DataCtrl.Instance.LocalizationData.congratulations;
        getLocal.text = DataCtrl.Instance.LocalizationData.collect;
        doubleLocal.text = DataCtrl.Instance.LocalizationData.collect;
    }

    /// <summary>
    /// 显示奖励内容
    /// 显示所有掉落奖励，因为可能一次掉落了多个补给箱
    /// </summary>
    /// <param name="dropDatas">结算奖励</param>
    public void ShowDrop(List<DropData> dropDatas, bool isBegin = true)
    {
        // With isBegin false the call comes from BtnGet with drops itself, so the list is kept and
        // its new first entry is shown.
        AudioCtrl.Instance.PlaySfx(AudioSFXType.GET);
        AudioCtrl.Instance.PlaySfx(AudioSFXType.DROP);
        gameObject.SetActive(true);
        if (isBegin)
        {
            this.drops.Clear();
            this.drops = dropDatas;
        }

        // 清空上一轮奖励的展示对象，避免重叠
        int childrenCount = rewardObject.childCount;
        for (int i = 0; i < childrenCount; i++)
        {
            Destroy(rewardObject.GetChild(0).gameObject);
        }

        // Only the first entry is displayed, so callers must pass a non-empty list; indexing an
        // empty List throws.
        DropData dropData = dropDatas[0];
        GameObject child = null;

        // 双倍按钮显示控制
        btnDouble.SetActive(dropData.dropType == DropType.COIN
            || dropData.dropType == DropType.STONE ||
            dropData.dropType == DropType.BIGCOINS ||
            dropData.dropType == DropType.MODE);

        //使用按钮显示控制
        UseButton.SetActive(dropData.dropType == DropType.CHARACTER);
        UseButton.transform.GetChild(0).GetComponent<Text>().text = DataCtrl.Instance.LocalizationData.Use;

        // FREECOIN falls through to COIN and gets the same icon, text and immediate credit,
        // although the double button above stays hidden for it.
        switch (dropData.dropType)
        {
            case DropType.FREECOIN:
            case DropType.COIN:
                TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum, "激励视频", dropData.DropPosition+"金币翻倍", dropData.DropPosition, UIManager._instance.LevelNum);
                isShowADButton = true;
                isClickADButton = false;
                child = UIRewads.Instance.GetCoins(0);
                rewardAmount.text = "X" + MergeUtils.Instance.ConvertBigIntToString(dropData.Amount);
                TTManager.Instance.TTEventGetCoins(UIManager._instance.LevelNum, "金币", dropData.DropPosition, dropData.Amount, DataCtrl.Instance.CoinsAmount);
                // COIN and FREECOIN are credited here, when the panel opens, and BtnGet only plays
                // effects for them. A doubled claim adds twice the amount on top of this: Amount
                // 100 ends as 100 + 200.
                UtilsCtrl.Instance.AddCoins(dropData.Amount, true, true);
                canRotate = true;
                break;
            case DropType.CHARACTER:
                // The trial check compares against dropData.id, while the icon, unlock and events
                // below use dropData.secondId. On a match TrialCharId is reset to -1.
                if (DataCtrl.Instance.GetCharacterID(DataCtrl.Instance.TrialCharId) == dropData.id)
                {
                    DataCtrl.Instance.TrialCharId = -1;
                }
                child = UIRewads.Instance.GetCharacter(dropData.secondId);
                // For characters the amount label shows the DropPosition text rather than a count.
                rewardAmount.text = dropData.DropPosition;
                DataCtrl.Instance.SetCharacterNewUnlocked(dropData.secondId);
                DataCtrl.Instance.RemoveCharacterTrilFromList(dropData.secondId);
                RedDotTips.Instance.RefreshSelectionTips();
                canRotate = false;
                TTManager.Instance.SkinUnlock(dropData.secondId);
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得人物皮肤", dropData.secondId.ToString(), dropData.DropPosition, dropData.secondId);
                break;
            // Big coins are not added here; the amount is only shown and reported. BtnGet adds
            // them, and the double path adds twice the amount before it.
            case DropType.BIGCOINS:
                child = new GameObject();
                child.AddComponent<Image>();
                child.GetComponent<Image>().sprite = UIRewads.Instance.CoinSprite;
                child.GetComponent<Image>().SetNativeSize();
                // This sceneChipSize size does not last, because the layout block below calls
                // SetNativeSize for BIGCOINS, STONE, MODE and LIFE. That call replaces it with the
                // sprite's own pixel size.
                child.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(DataCtrl.Instance.CommonData.sceneChipSize[0], DataCtrl.Instance.CommonData.sceneChipSize[1]);
                rewardAmount.text = "X" + MergeUtils.Instance.ConvertBigIntToString(dropData.Amount);
                TTManager.Instance.TTEventGetCoins(UIManager._instance.LevelNum, "大量金币", dropData.DropPosition, dropData.Amount, DataCtrl.Instance.CoinsAmount);
                canRotate = false;
                break;
            case DropType.MODE:
                child = new GameObject();
                child.AddComponent<Image>();
                // MODE, LIFE and STONE use PrizeWheelSprites entries 3, 2 and 1, so that array
                // needs at least four entries.
                child.GetComponent<Image>().sprite = UIRewads.Instance.PrizeWheelSprites[3];
                child.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(DataCtrl.Instance.CommonData.sceneChipSize[0], DataCtrl.Instance.CommonData.sceneChipSize[1]);
                // The label shows dropData.amount, while BtnGet and DoubleCallback credit an
                // amount derived from PrizeWheelLists[3].num instead.
                rewardAmount.text = DataCtrl.Instance.currentLanguage == SystemLanguage.ChineseSimplified ? "特殊模式次数 X" + dropData.amount : "Special Mode X" + dropData.amount;
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得特殊模型入场次数", "入场券", dropData.DropPosition, dropData.amount);
                canRotate = false;
                break;
            case DropType.LIFE:
                child = new GameObject();
                child.AddComponent<Image>();
                child.GetComponent<Image>().sprite = UIRewads.Instance.PrizeWheelSprites[2];
                child.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(DataCtrl.Instance.CommonData.sceneChipSize[0], DataCtrl.Instance.CommonData.sceneChipSize[1]);
                if (dropData.id == 520)//520 receive hot heart
                {
                    rewardAmount.text = DataCtrl.Instance.LocalizationData.helloword;
                }
                else
                {
                    rewardAmount.text = DataCtrl.Instance.currentLanguage == SystemLanguage.ChineseSimplified ? "复活次数 X" + dropData.amount : "Relive Times X" + dropData.amount;
                }
                TTManager.Instance.TTEventGetItems(UIManager._instance.LevelNum, "获得复活次数", "复活心心", dropData.DropPosition, dropData.amount);
                canRotate = false;
                break;
            case DropType.STONE:
                // 钻石类型的掉落显示
                child = new GameObject();
                child.AddComponent<Image>();
                child.GetComponent<Image>().sprite = UIRewads.Instance.PrizeWheelSprites[1];
                child.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(DataCtrl.Instance.CommonData.sceneChipSize[0], DataCtrl.Instance.CommonData.sceneChipSize[1]);
                // STONE shows the raw amount without MergeUtils formatting. Stones are credited
                // later, in BtnGet or DoubleCallback.
                rewardAmount.text = "X" + dropData.amount;
                TTManager.Instance.TTEventGetCoins(UIManager._instance.LevelNum, "钻石", dropData.DropPosition, dropData.amount, DataCtrl.Instance.StonesAmount);
                TTManager.Instance.TTEventAdButtonShow(UIManager._instance.LevelNum, "激励视频", dropData.DropPosition + "钻石翻倍", dropData.DropPosition, UIManager._instance.LevelNum);
                isShowADButton = true;
                isClickADButton = false;
                canRotate = false;
                break;
        }

        // 奖励资源显示
        if (child != null)
        {
            // Assigning transform.parent keeps the world transform, which is why local position,
            // rotation and scale are all set right after.
            child.transform.parent = rewardObject;
            if (dropData.dropType == DropType.COIN||dropData.dropType==DropType.FREECOIN)
            {
                child.transform.localPosition = new Vector3(0, 1f, 0);
                child.transform.localEulerAngles = Vector3.zero;
                child.transform.localScale = Vector3.one * 2f;
            }
            else if (dropData.dropType == DropType.SCENE || dropData.dropType == DropType.SCENECHIP)
            {
                child.transform.localPosition = new Vector3(0, 1.3f, 0);
                child.transform.localEulerAngles = Vector3.zero;
                child.transform.localScale = Vector3.one * 0.01f;
            }
            else if (dropData.dropType == DropType.BIGCOINS || dropData.dropType == DropType.STONE
                || dropData.dropType == DropType.MODE || dropData.dropType == DropType.LIFE)
            {
                // These icons end up at their sprite's native pixel size times 0.018.
                child.transform.localPosition = new Vector3(0, 1.3f, 0);
                child.transform.localEulerAngles = Vector3.zero;
                child.transform.localScale = Vector3.one * 0.018f;
                child.transform.GetComponent<Image>().SetNativeSize();
            }
            else
            {
                child.transform.localPosition = Vector3.zero;
                child.transform.localEulerAngles = Vector3.zero;
                child.transform.localScale = Vector3.one;
            }

            // A non-rotating reward turns the parent to -180 degrees on y. Rotating coins keep
            // whatever angle Update last gave rewardObject.
            if (!canRotate)
            {
                rewardObject.localEulerAngles = new Vector3(0, -180, 0);
            }
        }
    }

    public void UseGet()
    {
        // drops[0].id is used as an index into CharacterLists, and the selection is saved by that
        // entry's secondId. This must run before BtnGet, which removes drops[0].
        DataCtrl.Instance.SelectedCharacter = drops[0].id;
        DataCtrl.Instance.SetCharacterSelectDone(DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId);
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.SELECTEDCHARACTERID,
            DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].secondId);
        // The menu model is refreshed only while no game is running.
        if (!GameManager._instance.isStartGames)
        {
            UtilsCtrl.Instance.ShowMenuMod(DataCtrl.Instance.SelectedCharacter);
        }
        BtnGet();
    }

    public void BtnGet()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio_AD);
        // templateWord stays empty for LIFE, MODE and CHARACTER drops, so their reported label
        // carries no type word.
        string templateWord = "";
        AudioCtrl.Instance.PlaySfx(AudioSFXType.BUY);
        // Coin types get the collect sound, particles and counter here. Of them only BIGCOINS is
        // credited in this method, because ShowDrop already credited COIN and FREECOIN.
        if (drops[0].dropType == DropType.COIN||drops[0].dropType==DropType.FREECOIN||drops[0].dropType == DropType.BIGCOINS)
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.COINSCOLLECT);
            UtilsCtrl.Instance.ShowCoinsParticle();
            CoinAddScirpt.Instance.Show(drops[0].Amount);
            if (drops[0].dropType == DropType.BIGCOINS) UtilsCtrl.Instance.AddCoins(drops[0].Amount, true, true);
            templateWord = drops[0].DropPosition + " 金币";
        }
        else if (drops[0].dropType == DropType.LIFE)
        {
            UtilsCtrl.Instance.AddLife(drops[0].amount, true, true);
        }
        // A new if chain starts here, so the NOTIFY branch below also runs for coin, LIFE and
        // CHARACTER drops; only MODE and STONE skip it.
        if (drops[0].dropType == DropType.MODE)
        {
            // MODE adds half of PrizeWheelLists[3].num to both counters, rounded down by integer
            // division (num 5 gives 2 each). Both values are then written to local storage.
            int n = DataCtrl.Instance.PrizeWheelLists[3].num / 2;
            DataCtrl.Instance.SuperAddedTimes += n;
            DataCtrl.Instance.EndlessAddedTimes += n;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.ENDLESSADDEDTIMES, DataCtrl.Instance.EndlessAddedTimes);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.SUPERADDEDTIMES, DataCtrl.Instance.SuperAddedTimes);
        }
        else if (drops[0].dropType == DropType.STONE)
        {
            int tmp = drops[0].amount;
            UtilsCtrl.Instance.AddStones(tmp, true, true);
            templateWord = drops[0].DropPosition + " 钻石";
        }
        else
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.NOTIFY);
        }
        //回调函数
        if (drops[0].CallBack != null)
        {
            // The callback runs while the drop is still at index 0.
            drops[0].CallBack();
        }
        drops.RemoveAt(0);

        // 当存在多个掉落时，展示下一个品质的奖励
        if (drops.Count > 0)
        {
            if (isShowADButton && isClickADButton)
            {
                TTManager.Instance.TTEventADShow("掉落界面 "+ templateWord + "翻倍", "拉起广告");
            }
            else
            {
                TTManager.Instance.TTEventADShow("掉落界面 " + templateWord + "翻倍", "普通领取");
            }
            isShowADButton = false;
            // Passing drops with isBegin false reuses the shortened list, so its new first entry
            // is shown without replacing it.
            ShowDrop(drops, false);

        }
        // 掉落奖励领取完毕
        else
        {
            // 关闭奖励界面
            GameManager._instance.CloseDropUI();
            if (isShowADButton && isClickADButton)
            {
                TTManager.Instance.TTEventADShow("掉落界面 " + templateWord + "翻倍", "拉起广告");
            }
            else
            {
                TTManager.Instance.TTEventADShow("掉落界面 " + templateWord + "翻倍", "普通领取");
            }
            isShowADButton = false;
            // The panel is hidden after CloseDropUI and the event; CheckDropList then runs with
            // drops empty.
            gameObject.SetActive(false);
            Debug.Log(DataCtrl.Instance.currUIType);
            RedDotTips.Instance.RefreshAllDots();
            UtilsCtrl.Instance.CheckDropList();
        }
    }

    /// <summary>
    /// 双倍按钮回调
    /// </summary>
    public void BtnDouble()
    {
        AudioCtrl.Instance.PlaySfx(AudioSFXType.OnClickBtnVidio);
        // isRewarded is cleared before each ad so a reward from an earlier ad cannot carry over.
        // isClickADButton marks this claim for BtnGet's event label.
        isRewarded = false;
        isClickADButton = true;
        ADID aDID = ADID.AddCoin;
        // ADID defaults to AddCoin and is swapped only on exact DropPosition text matches.
        if (drops[0].DropPosition == "每日任务")
        {
            aDID = ADID.DailyTask;
        }
        if (drops[0].DropPosition == "转盘页面")
        {
            aDID = ADID.TurntableDouble;
        }
        TTManager.Instance.TTEventAdRequest(UIManager._instance.LevelNum, "激励视频", drops[0].DropPosition+"金币翻倍", drops[0].DropPosition, UIManager._instance.LevelNum);
        // The first callback sets isRewarded, DoubleCallback is passed third, and the fifth
        // callback marks IsPlayingAD true.
        ADManager.Instance.ShowRewardAd(
            () => { isRewarded = true; },
            null,
            DoubleCallback,
            null,
            () =>
            {
                TTManager.Instance.TTEventADShow(UIManager._instance.LevelNum, "激励视频", drops[0].DropPosition + "金币翻倍", drops[0].DropPosition, UIManager._instance.LevelNum);
                ADManager.Instance.IsPlayingAD = true;
            },
            null,
            0, null,null, aDID);
    }

    private void DoubleCallback()
    {
        ADManager.Instance.IsPlayingAD = false;
        TTManager.Instance.TTEventAdSend(UIManager._instance.LevelNum, "激励视频", drops[0].DropPosition + "金币翻倍", drops[0].DropPosition, UIManager._instance.LevelNum);
        // IsPlayingAD is cleared and the event is sent whether or not a reward came. Without one
        // the method returns, and the drop stays on screen for a plain claim.
        if (!isRewarded)
        {
            return;
        }
        // The video ad count is recorded only for rewarded views.
        DataCtrl.Instance.AddVideoAdsAmount(ADType.DOUBLE);
        if (drops[0].dropType == DropType.COIN
            || drops[0].dropType == DropType.FREECOIN
            || drops[0].dropType == DropType.BIGCOINS)
        {
            TTManager.Instance.TTEventGetCoins(UIManager._instance.LevelNum, "金币双倍", drops[0].DropPosition, drops[0].Amount*2, DataCtrl.Instance.CoinsAmount);
            // BIGCOINS also gets its base amount from BtnGet afterwards, so Amount 100 yields 200
            // + 100.
            UtilsCtrl.Instance.AddCoins(drops[0].Amount * 2, true, true);
            CoinAddScirpt.Instance.Show(drops[0].Amount * 2);
        }else if (drops[0].dropType == DropType.LIFE)
        {
            // LIFE adds amount here and BtnGet adds it again, so amount 1 gives 2 in total.
            UtilsCtrl.Instance.AddLife(drops[0].amount, true, true);
        }
        if (drops[0].dropType == DropType.MODE)
        {
            // MODE adds 2n here and BtnGet adds n more: with num 4, n is 2 and each counter rises
            // by 4 + 2 = 6.
            int n = DataCtrl.Instance.PrizeWheelLists[3].num / 2;
            DataCtrl.Instance.SuperAddedTimes += (n * 2);
            DataCtrl.Instance.EndlessAddedTimes += (n * 2);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.ENDLESSADDEDTIMES, DataCtrl.Instance.EndlessAddedTimes);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.SUPERADDEDTIMES, DataCtrl.Instance.SuperAddedTimes);
        }
        else if (drops[0].dropType == DropType.STONE)
        {
            // STONE adds twice the amount here and BtnGet adds it once more, so amount 10 gives 30
            // in total.
            int tmp = drops[0].amount;
            TTManager.Instance.TTEventGetCoins(UIManager._instance.LevelNum, "钻石", drops[0].DropPosition, tmp*2, DataCtrl.Instance.StonesAmount);
            UtilsCtrl.Instance.AddStones(tmp * 2, true, true);
        }

        // BtnGet finishes the claim: effects, CallBack, removal and the next drop or closing.
        BtnGet();
    }


    // Update is called once per frame
    void Update()
    {
        // The step is per frame, not per second: at 60 frames per second, speed 2 turns the icon
        // 120 degrees each second.
        if (canRotate)
        {
            Vector3 angles = rewardObject.localEulerAngles;
            angles.y += speed;
            rewardObject.localEulerAngles = angles;
        }
    }
}
