// The merge-idle board: buy, merge, recycle, crates, new level, shop, buffs, speed-up,
// UFO and auto-merge, each driven from its entry on the host; then the price, level-up and income rules.
using System.Globalization;
using System.Linq;
using System.Numerics;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests begin from a save shaped by Enter and drive the board through host commands. The last
/// three call the DataCtrl and MergeUtils price, level and income methods directly and check their
/// numbers.
/// </summary>
public class MergeTests
{
    /// <summary>A fresh start into scene 2 with these saved values (a returning player's save).</summary>
    static void Enter(params (string key, object value)[] saved)
    {
        Play.Fresh();
        foreach ((string key, object value) in saved)
        {
            // Strings go to SetString (coins, which are BigInteger amounts saved as text). Every
            // other value is unboxed as int, so a long or a bool here throws InvalidCastException.
            if (value is string s) PlayerPrefs.SetString(key, s);
            else PlayerPrefs.SetInt(key, (int)value);
        }
        Play.Run("wait 3", "click AcceptButton", "wait 3");
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.ActiveSceneIndex);
    }

    static string At(UnityEngine.Vector3 p)
    {
        return p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture);
    }

    static UnityEngine.Vector3 Slot(int i)
    {
        // The screen position of slot i's transform, in the same indexing that Board and
        // mergeItemLists use.
        return Play.Find<MergeBase>().mergePositions[i].position;
    }

    /// <summary>Drags the weapon the pointer finds first to that screen point; returns its slot.</summary>
    static int Drag(System.Func<int, UnityEngine.Vector3> target)
    {
        // The source slot is passed to target, so a caller can choose a destination other than the
        // source. It is also returned for the checks that follow.
        int from = MergeUtils.Instance.mergeItemLists.IndexOf(GameObject.Find("MergeItem(Clone)"));
        string start = At(Slot(from)), end = At(target(from));
        Play.Run("mouse down " + start, "pointer down MergeItem(Clone) " + start, "wait 0.1",
            "mouse move " + end, "pointer up MergeItem(Clone) " + end, "mouse up " + end, "wait 0.1");
        return from;
    }

    static int[] Board()
    {
        // ToArray copies the list, so a board snapshot taken before a drag keeps its values after
        // it. Slot values are the weapon level, 0 for an empty slot and -1 for a locked one.
        return DataCtrl.Instance.MergePosObjLists.ToArray();
    }

    /// <summary>
    /// The flag a finished tutorial saves (see GuideTests), preset so these boards start past the
    /// tutorial.
    /// </summary>
    const string Done = "UserGuideDone";

    /// <summary>The character that merge level 2 unlocks, which a returning player has already had.</summary>
    static readonly (string, object) Level2Character = ("characterStateNew2", 1);

    [Fact]
    public void QuickBuyPutsWeaponsOnFreeSlotsAndRaisesThePriceEverySecondBuy()
    {
        Enter((Done, 1));
        Play.Run("tap MergeBase.OnBtnQuickBuy", "wait 0.1", "tap MergeBase.OnBtnQuickBuy", "wait 0.1");
        Assert.Equal(new BigInteger(1800), DataCtrl.Instance.CoinsAmount);
        int[] slots = Enumerable.Range(0, 12).Where(i => Board()[i] == 1).ToArray();
        Assert.Equal(2, slots.Length);
        // Both weapons must land among slots 1, 2, 5 and 6, the free slots of a fresh board.
        Assert.Subset(new System.Collections.Generic.HashSet<int> { 1, 2, 5, 6 }, new System.Collections.Generic.HashSet<int>(slots));
        Assert.All(slots, i => Assert.Equal(1, PlayerPrefs.GetInt("MergePosObj" + i)));
        Assert.Equal(2, PlayerPrefs.GetInt("MergeBuyTimes1"));
        // After two buys the next price is 114 = round(1.07^2 × 100), the rule the price test
        // traces.
        Assert.Equal("114", Play.Find<MergeBase>().quickCostText.text);
        Play.Clean();
    }

    [Fact]
    public void ShortOfCoinsTheVideoGivesThreeTimesTheQuickBuyPrice()
    {
        Enter((Done, 1), ("coinsAmountMerge", "50"));
        Play.Run("tap MergeBase.OnBtnQuickBuy", "wait 0.1");
        // Short of coins, the quick buy opens the no-coins popup and places no weapon.
        Assert.True(Play.Find<MergeBase>().noMoreCoinsObj.activeSelf);
        Assert.DoesNotContain(1, Board());
        Play.Run("tap MergeNoMoreCoins.OnBtnFreeBuy", "wait 1");
        // 350 is the saved 50 plus three times the unraised price of 100.
        Assert.Equal(new BigInteger(350), DataCtrl.Instance.CoinsAmount);
        Assert.False(Play.Find<MergeBase>().noMoreCoinsObj.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void ShortOfCoinsTheCoinButtonGivesTwoMinutesOfIncomeAtLeast2000()
    {
        // adabversion 1 is the variant in which the coin button shows in place of the quick buy.
        Enter((Done, 1), ("coinsAmountMerge", "50"), ("adabversion", 1));
        MergeBase board = Play.Find<MergeBase>();
        Assert.True(board.QucikBuyCoinsButton.activeSelf);
        Play.Run("tap MergeBase.OnBtnQuickBuyCoins", "wait 1");
        // 2050 is the saved 50 plus 2000, the minimum the test name gives for two minutes of
        // income.
        Assert.Equal(new BigInteger(2050), DataCtrl.Instance.CoinsAmount);
        Assert.Equal("2050", PlayerPrefs.GetString("coinsAmountMerge"));
        Assert.True(board.QucikBuyButton.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void DraggingAWeaponOntoItsTwinMergesThemAndTheNewLevelLetsWeaponsMove()
    {
        Enter((Done, 1));
        Play.Run("tap MergeBase.OnBtnQuickBuy", "wait 0.1", "tap MergeBase.OnBtnQuickBuy", "wait 0.1");
        int[] before = Board();
        int twin = -1;
        // The target lambda sets twin as a side effect: the first level-1 slot that is not the
        // source. twin stays -1 until Drag calls it.
        int from = Drag(f => Slot(twin = Enumerable.Range(0, 12).First(i => before[i] == 1 && i != f)));
        int[] after = Board();
        Assert.Equal(0, after[from]);
        Assert.Equal(2, after[twin]);
        Assert.Equal(2, DataCtrl.Instance.MergeMaxLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("MergeMaxLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("ammoState2"));
        // A new maximum opens one locked slot and the new-weapon reward.
        Assert.Equal(before.Count(l => l == -1) - 1, after.Count(l => l == -1));
        Assert.Equal("+15", Play.Find<MergeNewLevel>().stoneText.text);

        // A level-2 weapon dragged onto an empty slot moves there and leaves its old slot at 0,
        // with no merge.
        int empty = System.Array.IndexOf(after, 0);
        Drag(f => Slot(empty));
        Assert.Equal(2, Board()[empty]);
        Assert.Equal(0, Board()[twin]);
        Play.Clean();
    }

    [Fact]
    public void RecyclingAWeaponPaysItsRecycleCoins()
    {
        // A level-2 weapon is preset on slot 5. Level2Character stops merge level 2 from unlocking
        // its character again.
        Enter((Done, 1), ("MergeMaxLevel", 2), Level2Character, ("MergePosObj5", 2));
        UnityEngine.Vector3 recycle = Play.Find<MergeBase>().recycleImage.transform.position;
        BigInteger coins = DataCtrl.Instance.CoinsAmount;
        Drag(f => recycle);
        Assert.Equal(0, Board()[5]);
        Assert.Equal(0, PlayerPrefs.GetInt("MergePosObj5"));
        // A level-2 weapon recycles for 150 coins.
        Assert.Equal(coins + 150, DataCtrl.Instance.CoinsAmount);
        Play.Clean();
    }

    [Fact]
    public void SupplyCratesDropAndOpen()
    {
        Enter((Done, 1), ("MergeMaxLevel", 2), Level2Character);
        Play.Run("wait 31");
        int small = System.Array.IndexOf(Board(), DataObject.MERGESMALLBOX - 1);
        Assert.True(small >= 0);
        // A pointer down on the crate alone opens it, and it becomes a level-1 weapon in the same
        // slot.
        Play.Run("pointer down MergeSmallBoxItem(Clone) " + At(Slot(small)), "wait 0.1");
        Assert.Equal(1, Board()[small]);
        Assert.Equal(1, PlayerPrefs.GetInt("MergePosObj" + small));

        Play.Run("wait 30");
        int big = System.Array.IndexOf(Board(), DataObject.MERGEBIGBOX - 1);
        Assert.True(big >= 0);
        Play.Run("pointer down MergeBigBoxItem(Clone) " + At(Slot(big)), "wait 0.1");
        Assert.True(Play.Find<MergeBase>().bigDropObj.activeSelf);
        // The video opens the crate five times over, as far as the free slots go.
        Play.Run("tap MergeDrop.OnBtnDouble", "wait 1");
        // All four free slots hold level-1 weapons after the video, so the five openings are
        // capped by the space.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { 1, 2, 5, 6 }.Select(i => Board()[i]));
        Assert.False(Play.Find<MergeBase>().bigDropObj.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void ANewTopWeaponPaysDoubleGemsAfterTheVideo()
    {
        Enter((Done, 1), ("MergeMaxLevel", 2), Level2Character, ("MergePosObj1", 2), ("MergePosObj6", 2));
        // Two level-2 weapons sit on slots 1 and 6, and each is dragged onto the other's slot.
        Drag(f => Slot(f == 1 ? 6 : 1));
        Assert.Equal(3, DataCtrl.Instance.MergeMaxLevel);
        MergeBase board = Play.Find<MergeBase>();
        Assert.Equal("+20", board.newMaxLevelObj.GetComponent<MergeNewLevel>().stoneText.text);
        Play.Run("tap MergeNewLevel.OnBtnDouble", "wait 1");
        Assert.Equal(60, DataCtrl.Instance.StonesAmount);
        Assert.Equal(60, PlayerPrefs.GetInt("stonesAmountMerge"));
        Assert.Equal(1, PlayerPrefs.GetInt("ammoState3"));
        Assert.False(board.newMaxLevelObj.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void TheShopSellsAWeaponForCoinsGemsOrAVideo()
    {
        Enter(("MergeMaxLevel", 5), Level2Character, ("stonesAmountMerge", 40));
        Play.Run("click ShopButton", "wait 1");
        MergeStoreItem first = Play.Find<MergeStoreItem>();
        Assert.True(first.btnCoins.activeSelf);
        Assert.Equal("100", first.btnCoins.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        Play.Run("click btnCoins", "wait 0.1");
        Assert.Equal(new BigInteger(1900), DataCtrl.Instance.CoinsAmount);
        Assert.Single(Board(), level => level == 1);
        Assert.Equal(1, PlayerPrefs.GetInt("MergeBuyTimes1"));
        // After one buy the shown price is 107 = round(1.07^1 × 100).
        Assert.Equal("107", first.btnCoins.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        // Level 4 sells for its 40 gems, level 2 for a video, each from its own row.
        Play.Run("click btnStones", "wait 0.1", "click btnAds", "wait 1");
        // The saved 40 gems go on the level-4 weapon, leaving 0.
        Assert.Equal(0, PlayerPrefs.GetInt("stonesAmountMerge"));
        Assert.Contains(4, Board());
        Assert.Contains(2, Board());
        Play.Clean();
    }

    [Fact]
    public void AnIncomeCardCostsGemsAndRaisesTheIncomeLevel()
    {
        Enter(("MergeMaxLevel", 5), Level2Character);
        Play.Run("click ShopButton", "wait 1", "tap MergeStore.OnBtnDiscount", "wait 1", "click btnCoins", "wait 0.1");
        Assert.Equal(0, DataCtrl.Instance.StonesAmount);
        Assert.Equal(1, DataCtrl.Instance.MergeBuffIncomeLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("MergeBuffIncomeLevel"));
        // The income buff is 100 plus 10 per income level: level 1 gives 110 and level 2 gives 120
        // further down.
        Assert.Equal(110, DataCtrl.Instance.GetBuffIncome());
        MergeBase board = Play.Find<MergeBase>();
        Assert.EndsWith("110%", board.buffIncomeText.text);
        // The next income card can now be bought.
        MergeStoreBuffItem next = Object.FindObjectsOfType<MergeStoreBuffItem>().First(card => card.buffType == MergeBuffType.INCOME);
        Assert.Equal(1, next.index);
        Assert.True(next.btnCoins.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void ASpeedUpCostsGemsAndRunsForTwoMinutes()
    {
        Enter(("MergeMaxLevel", 3), Level2Character, ("stonesAmountMerge", 50));
        Play.Run("click SpeedEarnButton", "wait 0.1", "tap MergeSpeedup.OnBtnBuy", "wait 0.1");
        // The speed-up costs 30 gems: 50 − 30 = 20. The wait of 121 seconds is just past its two
        // minutes.
        Assert.Equal(20, DataCtrl.Instance.StonesAmount);
        Assert.True(MergeDataCtrl.Instance.isSpeedUp);
        Assert.Equal("02:00", Play.Find<MergeBase>().speedUpText.text);
        Play.Run("wait 121");
        Assert.False(MergeDataCtrl.Instance.isSpeedUp);
        Play.Clean();
    }

    [Fact]
    public void TheUfoComesAndItsDropBoostsIncomeOrDiscount()
    {
        Enter(("MergeMaxLevel", 5), Level2Character);
        MergeBase board = Play.Find<MergeBase>();
        Assert.False(board.ufoObj.activeSelf);
        // The UFO is inactive on entry and active 46 seconds later.
        Play.Run("wait 46");
        Assert.True(board.ufoObj.activeSelf);
        Play.Run("tap MergeUFO.OnBtnUFO", "wait 0.1", "tap MergeUFODrop.OnBtnBuy", "wait 0.1");
        Assert.False(board.ufoObj.activeSelf);
        Assert.Equal(0, DataCtrl.Instance.StonesAmount);
        // The drop gives one of two boosts. The income boost makes 100 × 5 = 500 at income level
        // 0, and the discount boost makes the discount 70.
        Assert.True(MergeDataCtrl.Instance.isIncomeSpeedUp ? DataCtrl.Instance.GetBuffIncome() == 500 : DataCtrl.Instance.GetBuffDiscount() == 70f);
        Play.Clean();
    }

    [Fact]
    public void AutoMergeMergesAndBuysByItself()
    {
        // From level 11 the menu shows the auto-merge button.
        Enter((Done, 1), (DataObject.LevelNum_Key, 11), ("currentLevel", 11), ("MergePosObj1", 1), ("MergePosObj2", 1));
        // Two level-1 weapons are preset on slots 1 and 2, so auto-merge has a pair to join and
        // then buys another level-1 weapon.
        Play.Run("click AutoMergeButton", "wait 0.1", "tap MergeAuto.OnBtnAutoMerge", "wait 3");
        Assert.True(MergeDataCtrl.Instance.isAutoMerge);
        Assert.Equal(2, DataCtrl.Instance.MergeMaxLevel);
        // The new level pays its gems at once, with no popup.
        Assert.Equal(35, DataCtrl.Instance.StonesAmount);
        Assert.Contains(2, Board());
        Assert.Contains(1, Board());
        Play.Clean();
    }

    [Fact]
    public void TheQuickBuyPriceGrowsWithEachBuyAndFallsWithTheDiscounts()
    {
        Enter((Done, 1), ("MergeBuyTimes1", 2));
        // firstCost / 100 times round(costRate ^ buys x 100 x discount / 100): 1 x round(1.07^2 x 100).
        Assert.Equal(new BigInteger(114), DataCtrl.Instance.GetQuickBuyCost(1));
        DataCtrl.Instance.SetMergeBuyTimes(1);
        Assert.Equal(3, PlayerPrefs.GetInt("MergeBuyTimes1"));
        // With a third buy saved the price becomes round(1.07^3 × 100) = round(122.5) = 123. Level
        // 4 has a firstCost of 2700, so with no buys it costs 27 × 100.
        Assert.Equal(new BigInteger(123), DataCtrl.Instance.GetQuickBuyCost(1));
        Assert.Equal(new BigInteger(2700), DataCtrl.Instance.GetQuickBuyCost(4));
        // The discount card's level 1 takes 10% off, the UFO's discount a further 7/10.
        DataCtrl.Instance.MergeBuffDiscountLevel = 1;
        // A discount-card level of 1 gives round(122.5 × 90 / 100) = round(110.25) = 110.
        Assert.Equal(new BigInteger(110), DataCtrl.Instance.GetQuickBuyCost(1));
        MergeDataCtrl.Instance.discountSpeedUpBuff = 0.7f;
        // Adding the UFO's 0.7 gives round(122.5 × 0.9 × 0.7) = round(77.2) = 77, and for level 4
        // it gives 27 × round(100 × 0.63) = 27 × 63.
        Assert.Equal(new BigInteger(77), DataCtrl.Instance.GetQuickBuyCost(1));
        Assert.Equal(new BigInteger(27 * 63), DataCtrl.Instance.GetQuickBuyCost(4));
    }

    [Fact]
    public void AMergeGivesTheNextLevelUpToTheTopOne()
    {
        Play.Enter();
        int top = DataCtrl.Instance.MergeLevelTotalCount;
        Assert.Equal(2, MergeUtils.Instance.GetNextLevel(1));
        Assert.Equal(top, MergeUtils.Instance.GetNextLevel(top - 1));
        // The next level is capped at the top level: both top − 1 and top itself give top.
        Assert.Equal(top, MergeUtils.Instance.GetNextLevel(top));
    }

    [Fact]
    public void EachWeaponPaysItsIncomeTimesTheIncomeCardAndTheUfoBoost()
    {
        Enter((Done, 1), ("MergePosObj1", 1), ("MergeBuffIncomeLevel", 2));
        // Income level 2 gives 120. The UFO boost set to 5 multiplies it to 600.
        Assert.Equal(120, DataCtrl.Instance.GetBuffIncome());
        MergeDataCtrl.Instance.incomeSpeedUpBuff = 5;
        Assert.Equal(600, DataCtrl.Instance.GetBuffIncome());
        // A level 1 weapon pays 5 coins a time, here 5 x 600 / 100 = 30.
        BigInteger start = DataCtrl.Instance.CoinsAmount;
        Play.Run("wait 10");
        BigInteger earned = DataCtrl.Instance.CoinsAmount - start;
        // Each payout is 5 × 600 / 100 = 30, so the coins earned over ten seconds must be a
        // positive multiple of 30.
        Assert.True(earned > 0 && earned % 30 == 0, earned.ToString());
        Play.Clean();
    }
}
