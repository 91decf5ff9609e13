/*
 * Checks the main menu after Play.Enter: its screen texts after a minute, mode switching between
 * the run managers, the roadmap labels, the first-launch gift across a restart, and coin income
 * from one bought weapon. Each test drives the game with host commands through Play.Run, reads
 * state back from DataCtrl, PlayerPrefs and scene components, and ends with Play.Clean.
 */
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheMenuComesUpWithItsTextsAndRunsAMinute()
    {
        Play.Enter();
        Play.Run("click BtnGet", "wait 60");
        // The screen dump is split into lines and each line is trimmed, so the checks compare
        // whole lines.
        string[] screen = GameHost.Run("screen").Split('\n').Select(line => line.Trim()).ToArray();
        Assert.Contains("ModeButton0_1: " + DataCtrl.Instance.LocalizationData.modeLevel, screen);
        // No popup is up, and of the modes' start buttons only the chosen one shows.
        foreach (string hidden in new[] { "UIDrops", "UIOffline", "UISettings", "Dial", "UIDailyAchTaskControl", "MergeNewLevel", "ModeButton1" })
            Assert.DoesNotContain(hidden, screen);
        Play.Clean();
    }

    [Fact]
    public void ChoosingAModeSwitchesTheRunManagerAndItsButton()
    {
        Play.Enter();
        GameManager game = Play.Find<GameManager>();
        Assert.False(game.EndLessManager.activeSelf);
        Play.Run("click BtnMode1", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.CURRENTMODE));
        Assert.True(game.EndLessManager.activeSelf);
        // modeBtns index 4 is the Endless start button and index 3 the Super one. Switching modes
        // swaps both the manager and the button.
        Assert.True(Play.Find<UIMenu>().modeBtns[4].activeSelf);
        Play.Run("click BtnMode2", "wait 1");
        Assert.True(game.SuperManager.activeSelf);
        Assert.False(game.EndLessManager.activeSelf);
        Assert.True(Play.Find<UIMenu>().modeBtns[3].activeSelf);
        Assert.False(Play.Find<UIMenu>().modeBtns[4].activeSelf);
        Play.Run("click BtnMode1", "wait 1");
        Assert.True(game.EndLessManager.activeSelf);
        Assert.False(game.SuperManager.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void TheRoadmapShowsTheNextLevelsAndTheNextCoinLevel()
    {
        Play.Enter();
        UILevelInfo info = Play.Find<UILevelInfo>();
        Assert.Equal("1", info.normalLevels[0].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("5", info.normalLevels[4].transform.GetChild(0).GetComponent<Text>().text);
        GameObject coinLevel = info.specialLevels[info.specialLevels.Length - 1];
        Assert.Equal("第3关", coinLevel.transform.GetChild(2).GetChild(0).GetComponent<Text>().text);
        Play.Clean();
    }

    [Fact]
    public void TheFirstLaunchGiftComesOnce()
    {
        // Play.Enter returns the save folder, which is restarted below to check that a second
        // launch on the same save adds no second gift.
        string folder = Play.Enter();
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.FirstGameGift));
        Assert.Equal(1, DataCtrl.Instance.CleanScreenAmount);
        Play.Run("click BtnGet", "wait 1");
        Assert.Equal(1, DataCtrl.Instance.LifeAmount);

        GameHost.Start(folder);
        Play.Run("wait 3", "click StartgameButton", "wait 3");
        // Both counts are still 1 after the restart, so the gift was paid only at the first
        // launch.
        Assert.Equal(1, DataCtrl.Instance.CleanScreenAmount);
        Assert.Equal(1, DataCtrl.Instance.LifeAmount);
        Play.Clean();
    }

    [Fact]
    public void WeaponsOnTheBoardEarnCoins()
    {
        Play.Enter();
        Play.Run("click BtnGet", "wait 10");
        BigInteger start = DataCtrl.Instance.CoinsAmount;
        Play.Run("tap MergeBase.OnBtnQuickBuy", "wait 1");
        BigInteger afterBuy = DataCtrl.Instance.CoinsAmount;
        // The bound allows up to 9 coins of income during the one-second wait, yet still requires
        // the purchase to have cost coins.
        Assert.True(afterBuy < start + 10);
        Assert.Single(DataCtrl.Instance.MergePosObjLists.FindAll(level => level > 0));
        Play.Run("wait 30");
        Assert.True(DataCtrl.Instance.CoinsAmount > afterBuy);
        // Coins are saved as a string, because the amount is a BigInteger.
        Assert.Equal(DataCtrl.Instance.CoinsAmount.ToString(), PlayerPrefs.GetString("coinsAmountMerge"));
        Play.Clean();
    }
}
