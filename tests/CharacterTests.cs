// Characters and weapons: the character store, equip, video unlock, random buy, upgrade,
// milestone unlocks, trial, ammo and the car carousel, each driven from its entry; then the unlock
// conditions and the upgrade price.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterTests
{
    /// <summary>A fresh start into scene 2 with these saved values (a returning player's save).</summary>
    static void Enter(params (string key, int value)[] saved)
    {
        // The saved values are written after the fresh start and before the script runs, so the
        // game reads them as an existing save.
        Play.Fresh();
        foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
        Play.Run("wait 3", "click AcceptButton", "wait 3");
        // Every test that enters through this helper depends on the script ending in build index
        // 2; any other scene fails here before the test's own steps begin.
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.ActiveSceneIndex);
    }

    /// <summary>A returning player who owns a second character, so the menu shows the store's button,
    /// with these saved values; the store opened from that button.</summary>
    static void Store(params (string key, int value)[] saved)
    {
        // The owned-character key is appended after the caller's values, so it wins if a caller
        // passes the same key, because the later SetInt overwrites the earlier one.
        Enter(saved.Append(("characterStateNew2", 1)).ToArray());
        Play.Run("click CharacterStoreButton", "wait 1");
    }

    static DataCtrl Data => DataCtrl.Instance;

    /// <summary>The store's items in one tab, in table order.</summary>
    static Transform[] Items(GameObject tab)
    {
        // The content's children are taken in sibling order, so an index here is the item's
        // position in the tab's table.
        return tab.GetComponent<ScrollRect>().content.Cast<Transform>().ToArray();
    }

    static void Click(Transform button)
    {
        // Invoking onClick directly skips pointer handling, so a hidden or covered button still
        // reacts. The wait afterwards lets the effects of the click show before the caller
        // asserts.
        button.GetComponent<Button>().onClick.Invoke();
        Play.Run("wait 1");
    }

    /// <summary>Character 3 (secondId 3), bought with gems before: its own music and rapid fire.</summary>
    const string Rocky = "characterStateNew3";

    [Fact]
    public void TheStoreListsEveryCharacterInItsTabAndCloses()
    {
        Store();
        UICharacterList list = Play.Find<UICharacterList>();
        Assert.True(list.gameObject.activeSelf);
        // The expected counts are for the stone, achievement, wheel and daily tabs, in that order:
        // 4, 7, 1 and 1 items.
        Assert.Equal(new[] { 4, 7, 1, 1 }, new[] { list.scrollViewStone, list.scrollViewAchi, list.scrollViewWheel, list.scrollViewDaily }.Select(t => Items(t).Length));
        Play.Run("tap UICharacterList.OnBtnType 1");
        Assert.True(list.scrollViewAchi.activeSelf);
        Assert.False(list.scrollViewStone.activeSelf);
        Play.Run("tap UICharacterList.OnBtnClose", "wait 1");
        Assert.False(list.gameObject.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void EquippingAnOwnedCharacterBringsItsModelMusicAndSkill()
    {
        Store((Rocky, 1));
        UICharacterList list = Play.Find<UICharacterList>();
        // Item 2 of the stone tab is the one the assertions tie to character 3 and to model slot
        // 2. Reordering the table would break this index.
        Click(Items(list.scrollViewStone)[2]);
        Assert.Equal(3, PlayerPrefs.GetInt(DataObject.SELECTEDCHARACTERID));
        GameObject[] models = UtilsCtrl.Instance.charObject;
        Assert.True(models[2].activeSelf);
        Assert.False(models[0].activeSelf);
        Assert.Equal((AudioBGMType)9, Data.currBgmType);
        Assert.EndsWith(UtilsCtrl.Instance.GetSkillName((int)SkillType.RapidFire), list.CQua.text);
        Play.Run("tap UICharacterList.OnBtnClose", "wait 1");
        // SelectedCharacter is checked only after the store closes; until then the test relies on
        // the saved id alone.
        Assert.Equal(3, Data.SelectedCharacter);
        Play.Clean();
    }

    [Fact]
    public void ThreeVideosUnlockTheVideoCharacter()
    {
        Store();
        UICharacterList list = Play.Find<UICharacterList>();
        Play.Run("tap UICharacterList.OnBtnType 1");
        // Single requires exactly one achievement item whose child 3 (the video button) is active.
        // Zero or several such items make it throw.
        Transform item = Items(list.scrollViewAchi).Single(i => i.GetChild(3).gameObject.activeSelf);
        Click(item.GetChild(3));
        // Each click counts one video. After the first click the label reads X2 (two more to go),
        // and the third click unlocks character 11, selects it and hides the button.
        Assert.Equal("X2", item.GetChild(3).GetChild(0).GetComponent<Text>().text);
        Assert.True(Data.GetCharacterNewLocked(11));
        Click(item.GetChild(3));
        Click(item.GetChild(3));
        Assert.False(Data.GetCharacterNewLocked(11));
        Assert.Equal(11, PlayerPrefs.GetInt(DataObject.SELECTEDCHARACTERID));
        Assert.False(item.GetChild(3).gameObject.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void ARandomBuySpendsGemsUnlocksAGemCharacterAndDoublesThePrice()
    {
        // With 150 gems, one random buy costs 100 (leaving 50) and doubles the price to 200. The
        // second tap, with 50 gems against 200, must change nothing.
        Store((DataObject.STONESAMOUNT, 150));
        Play.Run("tap UICharacterList.OnBtnRandom", "wait 1");
        Assert.Equal(50, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        int bought = PlayerPrefs.GetInt(DataObject.SELECTEDCHARACTERID);
        Assert.Contains(bought, new[] { 3, 4 });
        Assert.False(Data.GetCharacterNewLocked(bought));
        Assert.Equal(200, Data.CharacterRandCost);
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.CHARACTERDISCOUNTBUYTIMES));
        Play.Run("tap UICharacterList.OnBtnRandom", "wait 1");
        Assert.Equal(50, Data.StonesAmount);
        Play.Clean();
    }

    [Fact]
    public void UpgradingWithGemsAndWithAVideoRaisesTheLevel()
    {
        // 60 gems pay exactly for character 1's first level, leaving 0. The video upgrade then
        // raises the level to 2 without touching gems.
        Store((DataObject.STONESAMOUNT, 60));
        Play.Run("click btnUpgrade", "wait 1");
        Assert.Equal(0, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.CHARACTERLVUP + 1));
        Play.Run("click btnUpgradeAD", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt(DataObject.CHARACTERLVUP + 1));
        Assert.Equal(0, Data.StonesAmount);
        Play.Clean();
    }

    [Fact]
    public void AReachedMilestoneDropsItsCharacterOnTheMenu()
    {
        Enter();
        // MergeMaxLevel 2 meets character 2's milestone but not character 5's, so only the first
        // is dropped.
        Data.MergeMaxLevel = 2;
        Play.Run("tap UtilsCtrl.CheckDropList", "wait 1");
        Assert.True(Play.Find<UIDrops>().gameObject.activeSelf);
        Assert.False(Data.GetCharacterNewLocked(2));
        Assert.True(Data.GetCharacterNewLocked(5));
        Play.Clean();
    }

    [Fact]
    public void ATrialTicketAndAVideoLendACharacterForOneRun()
    {
        // BoxDropShiYong 1 is the ticket that makes CheckDropList show the trial panel; the trial
        // consumes it, setting it back to 0.
        Enter((DataObject.BoxDropShiYong, 1));
        UITrial trial = Play.Find<UITrial>();
        Play.Run("tap UtilsCtrl.CheckDropList", "wait 1");
        Assert.True(trial.gameObject.activeSelf);
        Play.Run("tap UITrial.OnBtnTrial", "wait 1");
        int lent = Data.TrialCharId;
        Assert.Equal(lent, PlayerPrefs.GetInt(DataObject.TRIALCHARID));
        Assert.Equal(lent.ToString(), PlayerPrefs.GetString(DataObject.CHARACTERTRIALLIST));
        // The selected entry's secondId matches the lent id while that character itself stays
        // locked. It is borrowed for this run, not bought.
        Assert.Equal(lent, Data.CharacterLists[Data.SelectedCharacter].secondId);
        Assert.True(Data.GetCharacterNewLocked(lent));
        Assert.Equal(0, PlayerPrefs.GetInt(DataObject.BoxDropShiYong));
        Assert.False(trial.gameObject.activeSelf);
        RunPlay.Start();
        RunPlay.Crash();
        Play.Run("wait 2", "click BtnNoThank", "wait 1");
        // After the crash and BtnNoThank, the lent id is cleared to -1 and the trial list to an
        // empty string, so the next run goes back to an owned character.
        Assert.Equal(-1, PlayerPrefs.GetInt(DataObject.TRIALCHARID));
        Assert.Equal("", PlayerPrefs.GetString(DataObject.CHARACTERTRIALLIST));
        Play.Clean();
    }

    [Fact]
    public void ChoosingAnUnlockedWeaponSelectsItAndShowsItsModel()
    {
        Enter(("ammoState2", 1));
        AmmoSelection ammo = Play.Find<AmmoSelection>();
        Play.Run("click AmmoButton", "wait 1");
        Transform[] items = ammo.ammoScrollParent.Cast<Transform>().ToArray();
        Assert.Equal(Data.AmmoLists.Count, items.Length);
        // Weapon 2 is still locked, so clicking it leaves SelectedAmmo at 0. Item 1, the one the
        // save unlocked via ammoState2, then selects index 1, whose secondId is 2.
        Click(items[2]);
        Assert.Equal(0, Data.SelectedAmmo);
        Click(items[1]);
        Assert.Equal(1, Data.SelectedAmmo);
        Assert.Equal(2, PlayerPrefs.GetInt(DataObject.SELECTEDAMMOSECONDID));
        Assert.True(AmmoMod.Instance.weapons.GetChild(1).gameObject.activeSelf);
        Assert.False(AmmoMod.Instance.weapons.GetChild(0).gameObject.activeSelf);
        Play.Run("tap AmmoSelection.OnBtnClose");
        Assert.False(ammo.gameObject.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void TheCarCarouselStepsBetweenItsPicturesAndStopsAtTheEnds()
    {
        Enter();
        ChoseCarUI cars = Play.Find<ChoseCarUI>();
        Play.Run("tap ChoseCarUI.BtnToRight", "tap ChoseCarUI.BtnToRight");
        Assert.Same(cars.AllCarSpr[1], cars.CirCarSprite.sprite);
        Play.Run("tap ChoseCarUI.BtnToLeft", "tap ChoseCarUI.BtnToLeft");
        Assert.Same(cars.AllCarSpr[0], cars.CirCarSprite.sprite);
        Play.Clean();
    }

    [Fact]
    public void EachMilestoneUnlocksOnlyOnceItsCountIsReached()
    {
        Enter();
        // CheckAutoUnlocked reports the milestones already met by characters that are still
        // locked. The three videos for 11 never put it in this list.
        Data.ReviveTimes = 3;
        Data.SumPassLVrecord = 999;
        Data.BestDistance = 500;
        Data.BestDistanceSuper = 499;
        Data.MergeMaxLevel = 1;
        Data.SetCharacterVideoAds(11);
        Data.SetCharacterVideoAds(11);
        Data.SetCharacterVideoAds(11);
        Assert.Equal(new[] { 5, 9 }, Data.CheckAutoUnlocked().Select(d => d.id));
        // Unlocking 5 removes it from the list. Raising SumPassLVrecord from 999 to 1000,
        // BestDistanceSuper from 499 to 500 and MergeMaxLevel from 1 to 2 adds 2, 7 and 10, while
        // 9 stays listed because it is still locked.
        Data.SetCharacterNewUnlocked(5);
        Data.SumPassLVrecord = 1000;
        Data.BestDistanceSuper = 500;
        Data.MergeMaxLevel = 2;
        Assert.Equal(new[] { 2, 7, 9, 10 }, Data.CheckAutoUnlocked().Select(d => d.id));
        Play.Clean();
    }

    [Fact]
    public void TheUpgradePriceGrowsTenGemsALevelAndUpgradesStopAtLevelMax()
    {
        // The price is 60 gems plus 10 per level: level 0 costs 60 and level 9 costs 150. So 149
        // gems is one short, and the gem upgrade is refused.
        Store((DataObject.CHARACTERLVUP + 1, 9), (DataObject.STONESAMOUNT, 149));
        UICharacterList list = Play.Find<UICharacterList>();
        Assert.Equal("X150", list.btnUpgrade.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Play.Run("click btnUpgrade", "wait 1");
        Assert.Equal(9, Data.GetCharacterLvUp(1));
        Assert.Equal(149, Data.StonesAmount);
        Assert.True(list.btnUpgrade.gameObject.activeSelf);
        Play.Run("click btnUpgradeAD", "wait 1");
        Assert.Equal(10, Data.GetCharacterLvUp(1));
        // Level 10 is the cap: once the video upgrade reaches it, both upgrade buttons are hidden.
        Assert.False(list.btnUpgrade.gameObject.activeSelf);
        Assert.False(list.btnUpgradeAD.gameObject.activeSelf);
        Play.Clean();
    }
}
