// The normal and boss runs: start a level from the mode's button, play its track (auto-fire,
// steering, pickups, skill, wingman, clean-screen bomb), win or fight its boss, take the reward, revive
// or give up; each driven on the host from its entry. Then the rules: the level layouts, the boss
// put-off after repeated deaths and the reward arithmetic.
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

static class RunPlay
{
    /// <summary>A fresh start into scene 2 with these saved values (a returning player's save).</summary>
    public static void Enter(params (string key, int value)[] saved)
    {
        Play.Fresh();
        foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
        Play.Run("wait 3", "click AcceptButton", "wait 3");
        Assert.Equal(2, SceneManager.ActiveSceneIndex);
    }

    /// <summary>A returning player at this level.</summary>
    public static void EnterAt(int level, params (string key, int value)[] saved)
    {
        Enter(saved.Append((DataObject.LevelNum_Key, level)).ToArray());
    }

    /// <summary>The menu's start button (the one that shows); the level's intro tips, if they show, are tapped away.</summary>
    public static void Start()
    {
        Play.Run("click " + Play.Find<UIMenu>().modeBtns.First(start => start.activeSelf).name, "wait 0.5");
        UIGuideLevel guide = Play.Find<UIGuideLevel>();
        for (int step = 0; step < guide.steps.Length && guide.guide.activeSelf; step++)
            Play.Run("click " + guide.steps.First(shown => shown.activeSelf).name);
        Play.Run("wait 1");
    }

    public static Transform Player => GameObject.Find("PLayerNow(Clone)").transform;

    /// <summary>Runs frames until the player has passed the object.</summary>
    public static void RunTo(string name)
    {
        float z = GameObject.Find(name).transform.position.z;
        for (int i = 0; i < 200 && Player.position.z < z; i++) Play.Run("wait 0.2");
        Assert.True(Player.position.z >= z, "the player did not reach " + name);
    }

    /// <summary>The player runs into a block of the track.</summary>
    public static void Crash()
    {
        Play.Run("touch PlayerCar Front CubeBarrier", "wait 1");
        Assert.True(Play.Find<UIManager>().isGameOver);
    }

    /// <summary>The player reaches the end of the track and the win sequence plays out.</summary>
    public static void Win()
    {
        RunTo("End(Clone)");
        Play.Run("touch PlayerCar End(Clone)", "wait 8");
    }

    /// <summary>Bullets hit the first coin pig until it breaks (ten hits).</summary>
    public static void BreakCoinPig()
    {
        for (int i = 0; i < 10; i++) Play.Run("touch Green0(Clone) pig");
    }

    /// <summary>An animation reaches its event (the stand-in animator plays no clips): the message
    /// to the animated object, as Unity sends it.</summary>
    public static void AnimationEvent(GameObject animated, string method)
    {
        animated.SendMessage(method);
    }
}

public class RunLevelTests
{
    [Fact]
    public void AFreshPlayerPlaysTheFirstLevelThroughToTheNextLevel()
    {
        Play.Enter();
        RunPlay.Start();
        // The track: one library per row of the level's layout, the end marker past the last one.
        Assert.Equal(InitData.levelData.bumpgostagelist.Count, GameObject.Find("LibParents").transform.childCount);
        Assert.NotNull(GameObject.Find("End(Clone)"));
        Assert.Equal(CarState.Run, CarMove._instance.state);
        // Auto-fire, and steering with the drag.
        Assert.NotNull(GameObject.Find("Green0(Clone)"));
        Transform car = CarMove._instance.transform;
        Play.Run("mouse down 540 900", "wait 0.2", "mouse move 800 900", "wait 0.3", "mouse up 800 900");
        Assert.True(car.localPosition.x > 1f);
        // A block knocked off the track scores.
        Play.Run("touch DestroyGame Front Enemy");
        Assert.Equal(1, Play.Find<UIManager>().DropEnemyCount);

        RunPlay.Win();
        Assert.Equal(CarState.Win, CarMove._instance.state);
        Assert.Equal(2, PlayerPrefs.GetInt(DataObject.LevelNum_Key));
        Assert.Equal(2, PlayerPrefs.GetInt(DataObject.CURRENTLEVEL));
        Assert.True(PlayerPrefs.GetInt(DataObject.PassLVrecord) > 0);
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.DAYTHROUGHLEVEL));
        Assert.True(Play.Find<CommonEndManager>().AllBtn[0].activeSelf);
        Play.Clean();
    }

    [Fact]
    public void APlayerAtLevel24SeesTheRoadmapAndPlaysOnPastTheBossAtLevel25()
    {
        RunPlay.EnterAt(24, (DataObject.CURRENTLEVEL, 24));
        // The roadmap reads four levels ahead: 24 to 28, the boss at 25 in view, so the last slot
        // names the next coin level.
        UILevelInfo info = Play.Find<UILevelInfo>();
        Assert.Equal("27", info.normalLevels[3].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("第28关", info.specialLevels[info.specialLevels.Length - 1].transform.GetChild(2).GetChild(0).GetComponent<Text>().text);
        Play.Run("click ModeButton0", "wait 0.5", "tap UIGuideLevel.Close", "wait 1");
        RunPlay.Win();
        Assert.Equal(25, PlayerPrefs.GetInt(DataObject.LevelNum_Key));
        // Level 25, the boss level: its track and boss gate; the video skips it.
        Play.Run("click BtnGetMoney", "wait 3", "click ModeButton2", "wait 0.5", "tap UIGuideLevel.Close", "wait 1");
        Assert.NotNull(GameObject.Find("BossEnchantment(Clone)"));
        RunPlay.Crash();
        Play.Run("tap UIManager.BtnOnclickLookMVPassLevel", "wait 1");
        Assert.Equal(26, PlayerPrefs.GetInt(DataObject.LevelNum_Key));
        // Level 26 reuses the first level's layout.
        Play.Run("click BtnGetMoney", "wait 3", "click ModeButton0", "wait 0.5", "tap UIGuideLevel.Close", "wait 1");
        Assert.Equal(1, InitData.levelData.bumpgostagelist[0].level_id);
        Assert.Equal(InitData.levelData.bumpgostagelist.Count, GameObject.Find("LibParents").transform.childCount);
        Assert.Equal(CarState.Run, CarMove._instance.state);
        Play.Clean();
    }
}

public class RunSkillTests
{
    [Fact]
    public void BreakingCoinPigsChargesTheSkillAndReleasingItPowersTheBullets()
    {
        RunPlay.EnterAt(4);
        RunPlay.Start();
        PlayerSkill skill = GameManager._instance.playerskill;
        Assert.Equal(SkillType.BulletLargen, skill.CurrentSkill);
        RunPlay.BreakCoinPig();
        RunPlay.BreakCoinPig();
        Assert.Equal(1f, Play.Find<UIManager>().Skill_bar.fillAmount);
        // Released with a tap.
        Play.Run("mouse down 540 900", "wait 0.1", "mouse up 540 900", "wait 0.1");
        Assert.True(skill.IsFull);
        Assert.True(skill.isRapidBulletEff);
        Assert.Equal((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[0].BossAttack), GameManager._instance.UseSkillReduceBossHp());
        // The skill's banner starts its timer; the bullets return to normal after it.
        RunPlay.AnimationEvent(GameObject.Find("SkillHint(Clone)"), "OnSkill");
        Play.Run("wait " + (Test._instance.BulletlargenTime + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.False(skill.isRapidBulletEff);
        Play.Clean();
    }
}

public class RunWingmanTests
{
    [Fact]
    public void FromLevelSixAWingmanJoinsAfterTheVideo()
    {
        RunPlay.EnterAt(6);
        Play.Run("click ModeButton0", "wait 0.5");
        Assert.True(WingWanManager._instance.WingManUI.activeSelf);
        Assert.Equal(CarState.stay, CarMove._instance.state);
        Play.Run("tap UIGuideLevel.BtnUse_left", "wait 3");
        Assert.False(WingWanManager._instance.WingManUI.activeSelf);
        GameObject wingman = GameManager._instance.LJman_One;
        Assert.NotNull(wingman);
        Assert.Equal(RunPlay.Player, wingman.transform.parent);
        Assert.NotNull(GameManager._instance.LJman_Two);
        Assert.Equal(CarState.Run, CarMove._instance.state);
        Play.Clean();
    }
}

public class RunPickupTests
{
    [Fact]
    public void TheRoadGoldBoxDropsTheTicketOfTheBoxSequenceAndPropsArePickedUp()
    {
        // A returning player whose box sequence stands at its third entry (the trial ticket).
        RunPlay.EnterAt(6, (DataObject.HypocrisyBoxNum, 2));
        Play.Run("click ModeButton0", "wait 0.5", "tap UIGuideLevel.Close", "wait 1");
        GameObject box = GameObject.Find("RoadSurface(Clone)");
        Play.Run("touch Green0(Clone) RoadSurface(Clone)", "wait 1");
        Assert.False(box.activeSelf);
        Assert.Equal("BoxShiYong(Clone)", GameManager._instance.GoldBoxTarget.name);
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.BoxDropShiYong));
        // A shield prop on the road.
        Play.Run("touch PlayerCar Front InvincibleProp");
        Assert.Equal(CarState.Invincible, CarMove._instance.state);
        Assert.True(CarMove._instance.ShieldEffect.activeSelf);
        // The sequence moves on with the level.
        RunPlay.Win();
        Assert.Equal(3, PlayerPrefs.GetInt(DataObject.HypocrisyBoxNum));
        Play.Clean();
    }
}

public class RunCleanScreenTests
{
    [Fact]
    public void TheBombClearsTheRoadAheadAndIsSpent()
    {
        RunPlay.EnterAt(4);
        RunPlay.Start();
        int bombs = DataCtrl.Instance.CleanScreenAmount;
        Assert.True(bombs > 0);
        GameObject buttonObject = GameManager._instance.CleanScreenButtonNormal;
        Assert.True(buttonObject.activeSelf);
        int pigs = Pigs();
        // The run's bomb button (the menu's is hidden with the menu).
        Play.Run("tap CleanScreenButton.GameClick");
        Assert.Equal(CarState.Invincible, CarMove._instance.state);
        Play.Run("wait 1.5");
        Assert.Equal(bombs - 1, PlayerPrefs.GetInt(DataObject.CLEANSCREENAMOUNT));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.BROKENBOOMS));
        // The coin pigs in reach are collected, 3 coins each.
        int collected = pigs - Pigs();
        Assert.True(collected > 0);
        Assert.Equal(3 * collected, Play.Find<UIManager>().DropCubeNum);
        Play.Clean();
    }

    static int Pigs()
    {
        return Object.FindObjectsOfType<MoneyLib>().Length;
    }
}

public class RunBossTests
{
    /// <summary>A boss: its BossTypeNum, the object bullets hit, when it is down, the animation event
    /// that ends its fall (if any), the defeat counter it raises and the boss that comes next.</summary>
    record Boss(int Type, string Body, System.Func<GameObject, bool> Down, string DeathEvent, string Counter, int Next);

    static bool ColliderOff(GameObject body) { return !body.GetComponent<BoxCollider>().enabled; }

    static readonly Boss[] Bosses =
    {
        new Boss(0, "Tank", b => b.GetComponent<BossTank>().CurrentBlood <= 0, "DieCallBack", DataObject.TanksBossdefeatCount, 3),
        new Boss(1, "PigBossBody", b => b.GetComponent<BossPig>().CurrentBlood <= 0, "DieCallBack", DataObject.PigBossdefeatCount, 1),
        new Boss(2, "BOSS_TuZ(Clone)", ColliderOff, null, DataObject.TuZiBossdefeatCount, 2),
        new Boss(3, "PLaneBoss(Clone)", ColliderOff, null, DataObject.PLaneBossdefeatCount, 4),
        new Boss(5, "BOSS_TuZSuper(Clone)", ColliderOff, null, DataObject.TuZiSuperdefeatCount, 5),
        new Boss(4, "MonkeyBossBody", b => b.GetComponent<BossMonkey>().CurrentBlood <= 0, "FailedRun", DataObject.MonkeyBossdefeatCount, 7),
        new Boss(7, "YuJingBoss(Clone)", b => b.GetComponent<YuJingBoss>().isDie, null, DataObject.YuJingdefeatCount, 0),
    };

    [Fact]
    public void EachOfTheSevenBossesIsFoughtToItsEndAndTheNextBossIsSaved()
    {
        foreach (Boss boss in Bosses)
        {
            // A returning player at the first boss level, with this boss due.
            RunPlay.EnterAt(5, (DataObject.BossTypeNum, boss.Type));
            RunPlay.Start();
            RunPlay.RunTo("BossEnchantment(Clone)");
            Play.Run("touch PlayerCar BossEnchantment(Clone)", "wait 1");
            Assert.True(CarMove._instance.BossComeWarming.activeSelf);
            RunPlay.AnimationEvent(CarMove._instance.BossComeWarming, "BossInstance");
            Assert.True(CarMove._instance.isBossBired);
            // The player's bullets hit the boss until it is down.
            GameObject body = null;
            for (int i = 0; i < 600 && (body == null || !boss.Down(body)); i++)
            {
                body = GameObject.Find(boss.Body);
                if (body == null || GameObject.Find("Green0(Clone)") == null) Play.Run("wait 0.05");
                else Play.Run("touch " + boss.Body + " Green0(Clone)", "wait 0.05");
            }
            Assert.True(body != null && boss.Down(body), "boss " + boss.Type + " is not down");
            if (boss.DeathEvent != null) Play.Run("wait 0.5");
            if (boss.DeathEvent != null) RunPlay.AnimationEvent(body, boss.DeathEvent);
            Play.Run("wait 14");
            Assert.Equal(CarState.Win, CarMove._instance.state);
            Assert.True(Play.Find<UIManager>().GameSuccess.activeSelf);
            Assert.Equal(6, PlayerPrefs.GetInt(DataObject.LevelNum_Key));
            Assert.Equal(1, PlayerPrefs.GetInt(boss.Counter));
            Assert.Equal(boss.Next, PlayerPrefs.GetInt(DataObject.BossTypeNum));
            Play.Clean();
        }
    }
}

public class RunRewardTests
{
    [Fact]
    public void TheLevelRewardPaysGemsAndTheCoinsKnockedDown()
    {
        RunPlay.EnterAt(2);
        RunPlay.Start();
        RunPlay.BreakCoinPig();
        BigInteger coins = DataCtrl.Instance.CoinsAmount, income = DataCtrl.Instance.GetMergeCoinIncome();
        int stones = DataCtrl.Instance.StonesAmount;
        RunPlay.Win();
        UIManager run = Play.Find<UIManager>();
        Assert.Equal("1", run.DropMoneyText.text);
        Play.Run("click BtnGetMoney", "wait 1");
        // A clean run (no more than 50 blocks missed) pays 3 gems.
        Assert.Equal(stones + 3, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        Assert.Equal((coins + income).ToString(), PlayerPrefs.GetString("coinsAmountMerge"));
        // Scene 2 is loaded afresh.
        Assert.True(run == null);
        Play.Clean();
    }
}

public class RunReviveTests
{
    [Fact]
    public void ALifeRevivesThePlayer()
    {
        RunPlay.EnterAt(2, (DataObject.LIFEAMOUNT, 1));
        RunPlay.Start();
        RunPlay.Crash();
        Assert.True(Play.Find<UIManager>().LittleHeart.activeInHierarchy);
        Play.Run("click BtnResurgence", "wait 4");
        Assert.Equal(0, PlayerPrefs.GetInt(DataObject.LIFEAMOUNT));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.REVIVETIMES));
        Assert.False(Play.Find<UIManager>().isGameOver);
        Assert.True(RunPlay.Player.gameObject.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void AVideoRevivesThePlayerWithoutALife()
    {
        RunPlay.EnterAt(2);
        RunPlay.Start();
        RunPlay.Crash();
        Assert.True(Play.Find<UIManager>().LookTvUI.activeInHierarchy);
        Play.Run("click BtnResurgence", "wait 4");
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.VIDEOADSAMOUNT));
        Assert.True(PlayerPrefs.GetInt(DataObject.REVIVETIMES) > 0);
        Assert.False(Play.Find<UIManager>().isGameOver);
        Assert.True(RunPlay.Player.gameObject.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void GivingUpEndsTheRunAndReturnsToTheMenu()
    {
        RunPlay.EnterAt(2, (DataObject.ContinuousPassLV, 3));
        RunPlay.Start();
        RunPlay.Crash();
        UIManager run = Play.Find<UIManager>();
        Play.Run("wait 3", "click BtnNoThank", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.LEVELLOSEPASS));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.LEVELFAILEDTIMES));
        Assert.Equal(0, PlayerPrefs.GetInt(DataObject.ContinuousPassLV));
        Assert.Equal(2, PlayerPrefs.GetInt(DataObject.LevelNum_Key));
        // Back to the menu: scene 2 is loaded afresh.
        Assert.True(run == null);
        Assert.Equal(CarState.stay, CarMove._instance.state);
        Play.Clean();
    }

    [Fact]
    public void AVideoSkipsTheFailedLevel()
    {
        RunPlay.EnterAt(2);
        RunPlay.Start();
        RunPlay.Crash();
        Play.Run("tap UIManager.BtnOnclickLookMVPassLevel", "wait 1");
        Assert.Equal(3, PlayerPrefs.GetInt(DataObject.LevelNum_Key));
        Assert.Equal(3, PlayerPrefs.GetInt(DataObject.CURRENTLEVEL));
        Assert.True(Play.Find<UIManager>().GameSuccess.activeSelf);
        Play.Clean();
    }
}

public class RunRuleTests
{
    static LevelEditorConfig Layout(string row)
    {
        LevelEditorConfig config = ScriptableObject.CreateInstance<LevelEditorConfig>();
        config.txt = new TextAsset("row,c1,c2,c3,c4,c5,c6,c7,c8,c9,c10,c11\n" + row);
        return config;
    }

    [Fact]
    public void AHandMadeLayoutCellReadsAsLibraryScaleCountMaterialAndType()
    {
        // id-scale#count!material*type; a bare id takes the defaults; "b" marks a boss piece (id + 40);
        // an empty cell or separators alone are no piece.
        System.Collections.Generic.List<float>[,] cells = Layout("1,5-2#3!1*0,,7,3b,-#,,,,,,").ReadTxt();
        Assert.Equal(new float[] { 5, 2, 3, 1, 0 }, cells[0, 0]);
        Assert.Equal(new float[] { -1, -1, -1, -1, -1 }, cells[0, 1]);
        Assert.Equal(new float[] { 7, 1, 1, -1, 1 }, cells[0, 2]);
        Assert.Equal(new float[] { 43, 1, 1, -1, 1 }, cells[0, 3]);
        Assert.Equal(new float[] { -1, -1, -1, -1, -1 }, cells[0, 4]);
        Assert.Equal(11, cells.GetLength(1));
    }

    [Fact]
    public void EachStageTypeBuildsItsOwnTrack()
    {
        // A normal level (type 1): one library per row of its layout, coin piles along it.
        RunPlay.EnterAt(1);
        Play.Run("click ModeButton0", "wait 0.5");
        Assert.Equal(1, InitData.stageData.StageList[0].type);
        Assert.Equal(InitData.levelData.bumpgostagelist.Count, GameObject.Find("LibParents").transform.childCount);
        Assert.NotEmpty(Object.FindObjectsOfType<MoneyLib>());
        Assert.Null(GameObject.Find("BossEnchantment(Clone)"));
        // A coin level (type 2): no coin piles; failing it skips it.
        RunPlay.EnterAt(3);
        RunPlay.Start();
        Assert.Equal(2, InitData.stageData.StageList[2].type);
        Assert.Empty(Object.FindObjectsOfType<MoneyLib>());
        RunPlay.Crash();
        Play.Run("wait 2", "click BtnNoThank", "wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt(DataObject.LevelNum_Key));
        // A boss level (type 4): the boss gate stands on the library at 40% of the layout.
        RunPlay.EnterAt(5);
        Play.Run("click ModeButton0", "wait 0.5");
        Assert.Equal(4, InitData.stageData.StageList[4].type);
        Assert.NotNull(GameObject.Find("BossEnchantment(Clone)"));
        Play.Clean();
    }

    [Fact]
    public void AfterRepeatedDeathsAtABossTheBossIsPutOffForARandomCourse()
    {
        // The player died three times, the last at the tank.
        RunPlay.EnterAt(5, (DataObject.PLayerDiedCount, 3), (DataObject.IsBossLvPLayDie, 1), (DataObject.BossTypeNum, 0));
        Play.Run("click ModeButton0", "wait 0.5");
        Assert.True(Play.Find<UIManager>().isRanWanZun);
        Assert.Equal(DataCtrl.Instance.SaveFaceNum, Play.Find<UIManager>().AllRandomLibPrefabs.Count);
        Assert.Null(GameObject.Find("BossEnchantment(Clone)"));
        Assert.True(GameObject.Find("LibParents").transform.childCount > 0);
        // The tank is skipped: the plane is next.
        Assert.Equal(3, PlayerPrefs.GetInt(DataObject.BossTypeNum));
        Assert.Equal(0, PlayerPrefs.GetInt(DataObject.IsBossLvPLayDie));
        Play.Clean();
    }

    [Fact]
    public void TheVideoMultipliesTheGemsOfTheRunButNotItsCoins()
    {
        Play.Enter();
        BigInteger income = DataCtrl.Instance.GetMergeCoinIncome();
        // (ticket for gems, clean run, boss down, boss gems, multiplier) -> gems added.
        (int gemTicket, bool perfect, bool boss, int bossGems, int multiple, int gems)[] cases =
        {
            (0, false, false, 0, 3, 2 * 3),
            (1, false, false, 0, 5, 7 * 5),
            (1, true, false, 0, 10, 8 * 10),
            (0, true, false, 0, 3, 3 * 3),
            (1, false, true, 4, 3, (4 + 2 + 5) * 2),
            (0, false, true, 4, 3, (4 + 2) * 2),
        };
        foreach (var c in cases)
        {
            UIManager ui = Play.Find<UIManager>();
            GameManager._instance.ZuanShiTicket = c.gemTicket;
            CarMove._instance.isPerfect = c.perfect;
            CarMove._instance.isBossBired = c.boss;
            CarMove._instance.BossDiamondNum = c.bossGems;
            ui.multipleNums = c.multiple;
            ui.DropMoneyText.text = "4";
            int stones = DataCtrl.Instance.StonesAmount;
            BigInteger coins = DataCtrl.Instance.CoinsAmount;
            ui.DoubleMoneyLV();
            Assert.Equal(stones + c.gems, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
            Assert.Equal(coins + income * 4, DataCtrl.Instance.CoinsAmount);
            // Scene 2 is loaded afresh and settles.
            Play.Run("wait 3");
        }
        Play.Clean();
    }
}
