// The guides, the legacy panels and the admin panel: the new-player tutorial, the mode
// intro tips, the skill tutorial on level 2, the legacy achievement panel, the legacy online earnings and
// the admin panel behind its tap code, each driven from its entry on the host.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Each test opens its own session through Enter, RunPlay.EnterAt or Play.Enter and closes it with
/// Play.Clean, and checks results through saved PlayerPrefs keys, DataCtrl values and the active
/// state of scene objects.
/// </summary>
public class GuideTests
{
    /// <summary>A fresh start into scene 2 with these saved values (a returning player's save).</summary>
    static void Enter(params (string key, int value)[] saved)
    {
        // The saved pairs are written after Play.Fresh and before the startup commands, so the
        // waits and the accept click that follow already run against them.
        Play.Fresh();
        // With no pairs nothing is written, which gives a brand-new player. With a repeated key
        // the later pair wins, because SetInt overwrites.
        foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
        Play.Run("wait 3", "click AcceptButton", "wait 3");
        // The test stops here if the accept click did not reach scene index 2, so a later failure
        // points at the test's own steps.
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.ActiveSceneIndex);
    }

    /// <summary>Level 1 passed: the player's save as the first win leaves it.</summary>
    static readonly (string, int)[] Level2 = { ("currentLevel", 2), ("LevelNum_Key", 2), ("levelGuideCount", 1) };

    /// <summary>
    /// Only x and y are sent, formatted with the invariant culture so the decimal separator is
    /// always a dot. Under a comma-decimal culture 540.5 would become "540,5" and change the
    /// space-separated command arguments.
    /// </summary>
    static string At(Vector3 p)
    {
        return p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Drags the weapon the pointer finds first onto the other weapon's slot.</summary>
    static void MergeTheTwo()
    {
        MergeBase board = Play.Find<MergeBase>();
        // GameObject.Find returns whichever clone it meets first, and its index in mergeItemLists
        // is taken as the source slot.
        int from = MergeUtils.Instance.mergeItemLists.IndexOf(GameObject.Find("MergeItem(Clone)"));
        // The code assumes the two weapons sit in slots 1 and 2. From slot 1 the target is 2, and
        // from any other index, including -1, it is 1.
        int to = from == 1 ? 2 : 1;
        // mergePositions and mergeItemLists are indexed by the same slot number, so the source's
        // own slot position is where the press starts.
        string start = At(board.mergePositions[from].position), end = At(board.mergePositions[to].position);
        // Raw mouse events wrap the item's pointer events: mouse down before pointer down, pointer
        // up before mouse up. Both input paths therefore see a whole press, move and release.
        Play.Run("mouse down " + start, "pointer down MergeItem(Clone) " + start, "wait 0.1",
            "mouse move " + end, "pointer up MergeItem(Clone) " + end, "mouse up " + end, "wait 0.1");
    }

    /// <summary>The admin panel's tap code: each of its six hidden buttons tapped so many times.</summary>
    static void TapCode(params int[] code)
    {
        // The buttons are tapped in order 0 to 5, each its full count before the next one.
        // TapCode(9, 7, ...) clicks CodeButton0 nine times, then CodeButton1 seven times. A count
        // of 0 skips that button, and fewer than six counts throws IndexOutOfRangeException.
        for (int button = 0; button < 6; button++)
            for (int tap = 0; tap < code[button]; tap++) Play.Run("click CodeButton" + button);
    }

    static int Step()
    {
        // -1 stands for a step that was never saved, so "not started" is kept apart from step 0.
        return PlayerPrefs.GetInt("UserGuideStep", -1);
    }

    /// <summary>
    /// The saved step is checked after each stage: 0 at the first run, 2 after two buys, 3 after
    /// the merge, 4 after the claim, 6 after the store, 9 after the ammo pick, 10 after closing and
    /// 11 at the second run. Steps 1, 5, 7 and 8 are not asserted.
    /// </summary>
    [Fact]
    public void TheNewPlayerTutorialLeadsFromTheFirstRunThroughTheBoardAndPanelsToTheSecondRun()
    {
        Enter();
        UserGuideCtrl tutorial = Play.Find<UserGuideCtrl>();
        // The tutorial's Play transform is a child of the tutorial object here, and again at the
        // end once every panel is closed.
        Assert.Equal(tutorial.transform, tutorial.Play.parent);
        // Level 1: play (the intro tips first), win and take the reward.
        Play.Run("click ModeButton0", "wait 1");
        Assert.Equal(0, Step());
        // The three intro tips are tapped, then touching the car against the End clone finishes
        // level 1.
        Play.Run("click LevelGuideStep0", "click LevelGuideStep1", "click LevelGuideStep2", "wait 5",
            "touch PlayerCar End(Clone)", "wait 10", "click BtnGetMoney", "wait 3");
        Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
        // The checks after the first run use the instance found after the win, not the one found
        // before it.
        tutorial = Play.Find<UserGuideCtrl>();
        // Back on the board: buy twice, merge, claim the new weapon.
        Play.Run("tap MergeBase.OnBtnQuickBuy", "wait 0.1", "tap MergeBase.OnBtnQuickBuy", "wait 0.1");
        Assert.Equal(2, Step());
        MergeTheTwo();
        Assert.Equal(3, Step());
        // MergeMaxLevel 2 shows that the two level-1 weapons became a level-2 weapon.
        Assert.Equal(2, DataCtrl.Instance.MergeMaxLevel);
        Play.Run("tap MergeNewLevel.OnBtnDouble", "wait 0.5");
        Assert.Equal(4, Step());
        // The store, on the menu since level 2 gave character 49: open it from its button, switch to
        // that character through the guide button, back.
        Play.Run("click CharacterStoreButton", "wait 1");
        // The store's guide button is active while this step waits and is inactive once tapped.
        Assert.True(tutorial.btnGuideStep.gameObject.activeSelf);
        Play.Run("click btnGuideStep", "wait 0.5");
        Assert.Equal(6, Step());
        Assert.Equal(49, PlayerPrefs.GetInt(DataObject.SELECTEDCHARACTERID));
        Assert.False(tutorial.btnGuideStep.gameObject.activeSelf);
        Play.Run("tap UICharacterList.OnBtnClose", "wait 0.5");
        // The ammo panel: open, pick the new weapon through the guide button, back.
        Play.Run("click AmmoButton", "wait 1");
        Assert.True(tutorial.btnAmmoStep.gameObject.activeSelf);
        Play.Run("click btnAmmoStep", "wait 0.5");
        Assert.Equal(9, Step());
        Assert.Equal(1, DataCtrl.Instance.SelectedAmmo);
        Play.Run("tap AmmoSelection.OnBtnClose", "wait 0.5");
        // Closing the ammo panel is enough to move the step from 9 to 10.
        Assert.Equal(10, Step());
        Assert.Equal(tutorial.transform, tutorial.Play.parent);
        // Play: the tutorial ends.
        Play.Run("click ModeButton0", "wait 1");
        Assert.Equal(11, Step());
        Assert.Equal(1, PlayerPrefs.GetInt("UserGuideDone"));
        Assert.False(tutorial.maskObj.activeSelf);
        Play.Clean();
    }

    /// <summary>
    /// Two sessions run one after another. The second Enter gives a fresh save, so the night guide
    /// is seen as if for the first time.
    /// </summary>
    [Fact]
    public void TheLevelAndNightIntrosShowTheirStepsOnceAndAreSaved()
    {
        Enter();
        UIGuideLevel level = Play.Find<UIGuideLevel>();
        Play.Run("click ModeButton0", "wait 1");
        Assert.True(level.guide.activeSelf);
        Assert.Equal(DataCtrl.Instance.LocalizationData.levelStep1, level.step1Text.text);
        Assert.Same(level.TipsSprites[0], level.androidObj[0].GetComponent<UnityEngine.UI.Image>().sprite);
        Play.Run("click LevelGuideStep0", "wait 1");
        // After the first tip the car is not yet in CarState.Run. It is in that state only after
        // the last tip.
        Assert.NotEqual(CarState.Run, CarMove._instance.state);
        Play.Run("click LevelGuideStep1", "click LevelGuideStep2", "wait 1");
        Assert.False(level.guide.activeSelf);
        Assert.Equal(CarState.Run, CarMove._instance.state);
        Assert.Equal(1, PlayerPrefs.GetInt("levelGuideCount"));
        Play.Clean();

        Enter();
        // These are the same clicks as EndlessSuperTests.StartEndless, without its guide taps, so
        // the night guide stays open for the checks.
        Play.Run("click BtnMode1", "wait 1", "click ModeButton4", "wait 1");
        UIGuideEndless night = Play.Find<UIGuideEndless>();
        Assert.True(night.guide.activeSelf);
        Assert.True(night.steps[0].activeSelf);
        Play.Run("click EndlessGuideStep0", "click EndlessGuideStep1", "click EndlessGuideStep2", "wait 1");
        Assert.False(night.guide.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("endlessGuide"));
        Play.Clean();
    }

    [Fact]
    public void TheSkillTutorialOnLevelTwoPausesTheRunUntilTheSkillIsReleased()
    {
        // The Level2 save makes this run level 2, the level the skill tutorial is on.
        Enter(Level2);
        GameManager game = Play.Find<GameManager>();
        Play.Run("click ModeButton0", "wait 1",
            "click LevelGuideStep0", "click LevelGuideStep1", "click LevelGuideStep2", "wait 2");
        Assert.True(game.OneBtn.activeSelf);
        // A timeScale of 0 holds the run while OneBtn waits for its tap.
        Assert.Equal(0f, Time.timeScale);
        Play.Run("click OneBtn", "wait 0.5");
        Assert.True(game.HintTwo.activeSelf);
        // After OneBtn the run moves at 0.01 speed, not fully stopped, while the second hint
        // shows.
        Assert.Equal(0.01f, Time.timeScale);
        // Two taps at screen point 540 900 release the skill. After them timeScale is back to 1
        // and PassSkillGuide is saved.
        Play.Run("mouse down 540 900", "wait 0.1", "mouse up 540 900", "wait 0.1", "mouse down 540 900", "wait 0.1", "mouse up 540 900", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.SkillGuideBG.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("PassSkillGuide"));
        Play.Clean();
    }

    [Fact]
    public void TheLegacyAchievementPanelShowsItsTracksAndPaysAReachedTier()
    {
        // A returning player wins level 6 (the wingman offer declined): six levels cleared.
        RunPlay.EnterAt(6);
        Play.Run("click ModeButton0", "wait 0.5", "tap UIGuideLevel.Close", "wait 1");
        RunPlay.Win();
        Play.Run("click BtnGetMoney", "wait 3");
        TaskUIManager tasks = Play.Find<TaskUIManager>();
        Play.Run("click ToTask", "wait 0.1");
        Assert.True(tasks.TaskBG.activeSelf);
        Transform cleared = tasks.AllTaskPrefabs[0].transform;
        // Child 4 holds the reward and child 2 the progress: "6/5" means six levels cleared
        // against a target of 5. Child 5, the claim button, is active on this row only.
        Assert.Equal("100", cleared.GetChild(4).GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("6/5", cleared.GetChild(2).GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(cleared.GetChild(5).gameObject.activeSelf);
        Assert.All(tasks.AllTaskPrefabs.Skip(1), row => Assert.False(row.transform.GetChild(5).gameObject.activeSelf));
        // The claim button is made the EventSystem's current selection before the click on Task0_5
        // runs.
        EventSystem.current.SetSelectedGameObject(cleared.GetChild(5).gameObject);
        Play.Run("click Task0_5", "wait 0.1");
        Assert.Equal(100, PlayerPrefs.GetInt("User_MoneyNum_Key"));
        Assert.Equal(1, PlayerPrefs.GetInt("Finish_Level_ClassNow_Key"));
        // After the claim the tier key is 1 and the same count is shown against the next target:
        // "6/5" becomes "6/10".
        Assert.Equal("6/10", cleared.GetChild(2).GetComponent<UnityEngine.UI.Text>().text);
        Play.Run("click BtnCloseTask", "wait 0.1");
        Assert.False(tasks.TaskBG.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void OnlineEarningsAccrueOnTheMenuAndPayThreefold()
    {
        Enter();
        UserUIManager earnings = Play.Find<UserUIManager>();
        // Two samples are taken: 10 on entry and 20 after five seconds on the menu.
        Assert.Equal(10, PlayerPrefs.GetInt("User_BtnEarnNum_Key"));
        Play.Run("wait 5");
        Assert.Equal(20, PlayerPrefs.GetInt("User_BtnEarnNum_Key"));
        Play.Run("click BtnNowEarnings", "wait 0.1");
        Assert.True(earnings.EarningsImg.activeSelf);
        Assert.Equal("20", earnings.EarningsText.text);
        // BtnGet_3 pays three times the shown 20, which is 60 money, and resets the accrued amount
        // to 0.
        Play.Run("click BtnGet_3", "wait 0.1");
        Assert.Equal(60, PlayerPrefs.GetInt("User_MoneyNum_Key"));
        Assert.Equal(0, PlayerPrefs.GetInt("User_BtnEarnNum_Key"));
        Assert.False(earnings.EarningsImg.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void TheAdminPanelOpensOnlyWithItsTapCodeAndSetsTheNextRun()
    {
        Enter();
        SuperMode admin = Play.Find<SuperMode>();
        Assert.False(admin.LevelSelect.activeSelf);
        // A snapshot of every character's locked state, taken before the panel opens, to compare
        // with after it closes.
        var owned = DataCtrl.Instance.CharacterLists.Select(c => DataCtrl.Instance.GetCharacterNewLocked(c.secondId)).ToList();
        TapCode(9, 7, 6, 3, 5, 8);
        Assert.True(admin.LevelSelect.activeSelf);
        // While the panel is open, character 59's state key reads 1 and the task button is active.
        Assert.Equal(1, PlayerPrefs.GetInt("characterStateNew59"));
        Assert.True(Play.Find<OpenNewUserContent>().TaskButton.gameObject.activeSelf);
        Play.Run("click Wudi");
        Assert.Equal(-1, admin.Invinicible);
        Assert.Equal("无敌不死关", admin.WudiText.text);
        // The text put in ABENDLESS is saved as adabversion when SaveABButton is clicked.
        admin.ABENDLESS.text = "1";
        Play.Run("click SaveABButton");
        Assert.Equal(1, PlayerPrefs.GetInt("adabversion"));
        // Hidden again: the characters owned before, and no others.
        TapCode(8, 5, 3, 6, 7, 9);
        Assert.False(admin.LevelSelect.activeSelf);
        Assert.Equal(owned, DataCtrl.Instance.CharacterLists.Select(c => DataCtrl.Instance.GetCharacterNewLocked(c.secondId)).ToList());
        // DebugLevel's text decides the next run's level: "3" starts level 3.
        Play.Find<UIMenu>().DebugLevel.text = "3";
        Play.Run("click ModeButton0", "wait 1");
        Assert.Equal(3, Play.Find<UIManager>().LevelNum);
        Play.Clean();
    }
}
