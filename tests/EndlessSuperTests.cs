// The Endless (night) and Super runs and their results, pause and the reward chest, each
// driven from its entry on the host; then the battery volume rules and the Super reward tiers.
using System.Linq;
using System.Numerics;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EndlessSuperTests
{
    /// <summary>Mode 1, the start button, and the night guide's three steps tapped through (the first time).</summary>
    internal static EndLessLevel StartEndless()
    {
        Play.Run("click BtnMode1", "wait 1", "click ModeButton4", "wait 1");
        if (Play.Find<UIGuideEndless>().guide.activeSelf) Play.Run("click EndlessGuideStep0", "click EndlessGuideStep1", "click EndlessGuideStep2");
        return EndLessLevel.Instance;
    }

    internal static SuperUIMsg StartSuper()
    {
        Play.Run("click BtnMode2", "wait 1", "click ModeButton3", "wait 1");
        return SuperUIMsg._instance;
    }

    static float PlayerZ()
    {
        return GameObject.Find("PLayerNow(Clone)").transform.position.z;
    }

    /// <summary>The gems a result pays: one per 4 seconds survived, at least 5.</summary>
    static int Gems(float seconds)
    {
        return System.Math.Max(5, (int)(seconds / 4));
    }

    /// <summary>The car hits a track library's obstacle; the player declines the revive.</summary>
    static void Crash()
    {
        Play.Run("touch PlayerCar " + Object.FindObjectOfType<LibContorl>().name + " Enemy", "wait 3", "click BtnNoThank", "wait 2");
    }

    [Fact]
    public void ANightRunDrainsTheLightsAndABatteryRefillsThem()
    {
        Play.Enter();
        EndLessLevel endless = StartEndless();
        // The best distance is saved at most every 5 seconds.
        Play.Run("wait 7");
        Assert.True(endless.LightBatteryProgress.fillAmount < 1f);
        Assert.True(DataCtrl.Instance.BestDistance > 100);
        Assert.Equal(DataCtrl.Instance.BestDistance, PlayerPrefs.GetInt(DataObject.BESTDISTANCE));

        // The track lays batteries between its libraries; the car drives through the next small one.
        for (int i = 0; i < 30 && GameObject.Find("NormalBattery(Clone)") == null; i++) Play.Run("wait 1");
        float before = endless.LightBatteryProgress.fillAmount;
        Play.Run("touch NormalBattery(Clone) PlayerCar", "wait 1");
        Assert.Equal(1, endless.PropCount);
        Assert.True(endless.LightBatteryProgress.fillAmount > before);
        Play.Clean();
    }

    [Fact]
    public void TheNightResultPaysGemsAndTripleWithTheVideo()
    {
        Play.Enter();
        EndLessLevel endless = StartEndless();
        Play.Run("wait 8");
        Crash();
        Assert.True(Play.Find<UIManager>().EndLessGameOverUI.activeSelf);
        Assert.True(endless.GetBtn.activeSelf);
        int gems = Gems(endless.TJtime);
        Assert.Equal("X" + gems, endless.EndAddBatteryCoinText.text);
        int stones = DataCtrl.Instance.StonesAmount;
        Play.Run("click EndlessGetBtn", "wait 2");
        Assert.Equal(stones + gems, DataCtrl.Instance.StonesAmount);
        Assert.True(PlayerPrefs.GetInt(DataObject.BESTDISTANCE) > 200);

        // Scene 2 again: a second night run, its gems tripled by the video.
        endless = StartEndless();
        Play.Run("wait 30");
        Crash();
        int tripled = 3 * Gems(endless.TJtime);
        Assert.True(tripled > 3 * 5);
        stones = DataCtrl.Instance.StonesAmount;
        Play.Run("click EndlessDoubleBtn", "wait 2");
        Assert.Equal(stones + tripled, DataCtrl.Instance.StonesAmount);
        Assert.Equal(DataCtrl.Instance.StonesAmount, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        Assert.True(PlayerPrefs.GetInt(DataObject.BESTDISTANCE) > 700);
        Play.Clean();
    }

    [Fact]
    public void ASuperRunScoresDistanceTimeAndPropsAndSavesTheBest()
    {
        Play.Enter();
        SuperUIMsg super = StartSuper();
        string[] props = { "SprintProp(Clone)", "Bulltlargen(Clone)", "ShrinkProp(Clone)", "InvincibleProp(Clone)", "FireBombProp(Clone)" };
        string prop = props.FirstOrDefault(p => GameObject.Find(p) != null);
        Assert.NotNull(prop);
        Play.Run("touch PlayerCar " + prop, "wait 5");
        Assert.Equal(1, super.PropCount);
        // The score is the whole metres driven, read by the car a frame ago, and the prop's points.
        Assert.InRange(super.CurrentScore - super.PropNum, (int)PlayerZ() - 2, PlayerZ());
        Assert.Equal((int)(((int)super.CurrentScore + (int)super.TJtime + 1) * Mathf.Pow(1.2f, DataCtrl.Instance.ContinuousPassLV)), super.AllScoreNum);
        Assert.True(super.MaxScore > 100);
        Assert.Equal((int)super.MaxScore, PlayerPrefs.GetInt(DataObject.BESTDISTANCESUPER));
        Play.Clean();
    }

    [Fact]
    public void TheSuperResultPaysGemsAndTripleWithTheVideoThenReloads()
    {
        Play.Enter();
        SuperUIMsg super = StartSuper();
        Play.Run("wait 8");
        Crash();
        Assert.True(super.GameOver5.activeSelf);
        Assert.True(super.GetBtn.activeSelf);
        Assert.Equal(((int)super.MaxScore).ToString(), super.SuperMaxDicText.text);
        int stones = DataCtrl.Instance.StonesAmount;
        int gems = Gems(super.TJtime);
        Assert.Equal("+" + gems, super.GameOverMoneyText.text);
        Play.Run("click SuperGetBtn", "wait 1");
        Assert.Equal(stones + gems, DataCtrl.Instance.StonesAmount);
        Assert.NotSame(super, SuperUIMsg._instance);

        // A run past the top chest tier: the chest is offered over the result, and skipped.
        super = StartSuper();
        Play.Run("wait 36");
        Crash();
        GameObject chestPanel = Play.Find<UIChest>().transform.parent.gameObject;
        Assert.True(chestPanel.activeSelf);
        Play.Run("tap UIChest.OnBtnSkip");
        Assert.False(chestPanel.activeSelf);
        int tripled = 3 * Gems(super.TJtime);
        Assert.True(tripled > 3 * 5);
        stones = DataCtrl.Instance.StonesAmount;
        Play.Run("click SuperDoubleBtn", "wait 1");
        Assert.Equal(stones + tripled, DataCtrl.Instance.StonesAmount);
        Assert.Equal(DataCtrl.Instance.StonesAmount, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        Assert.NotSame(super, SuperUIMsg._instance);
        Play.Clean();
    }

    [Fact]
    public void PauseStopsTheRunAndATapOnTheScreenResumesIt()
    {
        Play.Enter();
        StartEndless();
        Play.Run("wait 2", "click PauseButton", "wait 0.5");
        UIPause pause = Play.Find<UIPause>();
        Assert.False(pause.pauseObj.activeSelf);
        Assert.True(pause.pauseMask.color.a > 0f);
        Play.Run("wait 0.5");
        Assert.True(pause.pauseObj.activeSelf);
        float z = PlayerZ();
        Play.Run("wait 2");
        Assert.Equal(z, PlayerZ());
        // "Tap to continue": the panel lets the tap through, anywhere on the screen.
        Play.Run("mouse down 540 900", "wait 0.1", "mouse up 540 900", "wait 2");
        Assert.False(pause.pauseObj.activeSelf);
        Assert.Equal(0f, pause.pauseMask.color.a);
        Assert.True(PlayerZ() > z + 10f);
        Play.Clean();
    }

    [Fact]
    public void ASuperRunPastTheTopChestTierOffersTheChestAndItsVideoOpensItForCoins()
    {
        Play.Enter();
        SuperUIMsg super = StartSuper();
        Play.Run("wait 36");
        Crash();
        Assert.True(super.CurrentScore >= DataCtrl.Instance.CommonData.superRewardChest3[0]);
        UIChest chest = Play.Find<UIChest>();
        Assert.True(chest.transform.parent.gameObject.activeSelf);
        BigInteger coins = DataCtrl.Instance.CoinsAmount;
        Play.Run("tap UIChest.OnBtnChestOpen", "wait 1");
        Assert.False(chest.openBtn.activeSelf);
        Assert.False(chest.skipBtn.activeSelf);
        // The opening animation's event.
        Play.Run("event UIChest ChestOpen", "wait 1");
        Assert.False(chest.transform.parent.gameObject.activeSelf);
        int[] parms = DataCtrl.Instance.BoxRewardLists.Select(r => r.parm).ToArray();
        Assert.Contains((int)(DataCtrl.Instance.CoinsAmount - coins), parms);
        Play.Clean();
    }
}

public class EndlessSuperRuleTests
{
    static float Battery(EndLessLevel endless)
    {
        return (float)typeof(EndLessLevel).GetField("batteryAmount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(endless);
    }

    [Fact]
    public void BatteriesRefillTheLightsAndDistanceDrainsThem()
    {
        Play.Enter();
        EndLessLevel endless = EndlessSuperTests.StartEndless();
        float normal = DataCtrl.Instance.SmallBatteryLists[DataCtrl.Instance.LVSmallBattery].power;
        float fullPower = DataCtrl.Instance.BigBatteryLists[DataCtrl.Instance.LVBigBattery].power;
        // One unit per this many metres: the two batteries' distances less the first phase's.
        float metres = DataCtrl.Instance.SmallBatteryLists[DataCtrl.Instance.LVSmallBattery].distanceone
            + DataCtrl.Instance.BigBatteryLists[DataCtrl.Instance.LVBigBattery].distancetwo
            - JsonUtility.FromJson<EndLessList>(Resources.Load<TextAsset>("EndlessList").text).data[0].movedistance;

        float z = GameObject.Find("PLayerNow(Clone)").transform.position.z;
        Play.Run("wait 9");
        float moved = GameObject.Find("PLayerNow(Clone)").transform.position.z - z;
        float drained = 100f - Battery(endless);
        // A unit goes each time the car is more than that distance on, measured frame by frame.
        Assert.InRange(drained, moved / (metres + 1f) - 1f, moved / metres + 1f);

        float left = Battery(endless);
        endless.AddNormalBatteryVolum();
        Assert.Equal(left + normal, Battery(endless));
        endless.AddNormalBatteryVolum();
        Assert.Equal(100f, Battery(endless));

        // A big battery fills the lights and holds them full for its time.
        Play.Run("wait 2");
        endless.AddSuperBatteryVolum();
        Assert.Equal(100f, Battery(endless));
        Play.Run("wait " + (fullPower - 0.5f));
        Assert.Equal(100f, Battery(endless));
        Play.Run("wait 1.5");
        Assert.True(Battery(endless) < 100f);
        Play.Clean();
    }

    [Fact]
    public void SuperRewardsFollowTheScoreTiers()
    {
        Play.Enter();
        DataCtrl data = DataCtrl.Instance;
        // Common's bands: 1 coin per 2 points up to 500, per 5 up to 1000, per 10 above.
        Assert.Equal(150, data.GetSuperRewardCoins(300));
        Assert.Equal(250 + 40, data.GetSuperRewardCoins(700));
        Assert.Equal(250 + 100 + 20, data.GetSuperRewardCoins(1200));

        // No chest below the first tier; the top tier always drops one, a coin row of BoxRewardList.
        Assert.Empty(data.GetChestDropData(99));
        // Each coin row drops as often as its weight says.
        var rows = data.BoxRewardLists.Where(r => r.type == 1).ToList();
        int[] parms = rows.Select(r => r.parm).ToArray();
        int[] drops = new int[rows.Count];
        const int draws = 3000;
        for (int i = 0; i < draws; i++)
        {
            DropData drop = Assert.Single(data.GetChestDropData(1000));
            Assert.Equal(DropType.COIN, drop.dropType);
            Assert.Contains((int)drop.Amount, parms);
            drops[System.Array.IndexOf(parms, (int)drop.Amount)]++;
        }
        double weights = rows.Sum(r => r.weight);
        for (int i = 0; i < rows.Count; i++)
            Assert.InRange(drops[i] / (double)draws, rows[i].weight / weights - 0.04, rows[i].weight / weights + 0.04);

        // A score under the first band's threshold earns nothing rather than a debt.
        data.CommonData.superRewardCoins1[0] = 100;
        Assert.Equal(0, data.GetSuperRewardCoins(50));
        Play.Clean();
    }
}
