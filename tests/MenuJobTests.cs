// The menu jobs: offline earnings, the reward popup, free currency, sign-in, daily tasks,
// achievements, the prize wheel, mode tickets, clean-screen bombs, leaderboard and settings; then the
// rules they rest on (sign-in day, offline time, the wheel's draw, achievement progress).
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots its own save through the host, and the shared statics (PlayerPrefs,
/// GameServer.ClockOffset, Console.Out, DataCtrl.Instance) are only safe because test
/// parallelization is turned off for the assembly; most menu tests end with Play.Clean, so any
/// exception the engine printed fails the test.
/// </summary>
public class MenuJobTests
{
    /// <summary>A fresh game in the menu at that level, with the first-launch gift collected.</summary>
    static string Menu(int level = 1)
    {
        // The level is written after the host starts but before the boot commands run, so it is
        // already in the save when the menu first reads it.
        string folder = Play.Fresh();
        PlayerPrefs.SetInt(DataObject.LevelNum_Key, level);
        // Boot wait, privacy accept, boot wait, then BtnGet collects the first-launch gift so that
        // popup does not cover the buttons the tests click later.
        Play.Run("wait 3", "click AcceptButton", "wait 3", "click BtnGet", "wait 1");
        return folder;
    }

    /// <summary>The game started again on the same save, with the time server's clock moved by offset.</summary>
    static void Restart(string folder, TimeSpan offset)
    {
        // The save is flushed first so the restarted host reads what the test wrote straight into
        // PlayerPrefs.
        PlayerPrefs.Save();
        // The offset is active only while the host boots and the start button is pressed, so only
        // the server time read during those commands is moved.
        GameServer.ClockOffset = offset;
        try
        {
            GameHost.Start(folder);
            Play.Run("wait 3", "click StartgameButton", "wait 3");
        }
        finally { GameServer.ClockOffset = TimeSpan.Zero; }
    }

    [Fact]
    public void OfflineEarningsComeOnTheNextStartAndTheVideoTriplesThem()
    {
        string folder = Menu();
        // A quick buy gives the save merge income, so the offline payout works out above zero.
        Play.Run("tap MergeBase.OnBtnQuickBuy", "wait 1");
        PlayerPrefs.SetInt(DataObject.USERGUIDEDONE, 1);
        // Away a day and half an hour: the whole time is shown, and the capped minutes are paid.
        Restart(folder, TimeSpan.FromMinutes(24 * 60 + 30));

        UIOffline offline = Play.Find<UIOffline>();
        Assert.True(offline.gameObject.activeSelf);
        // The text shows the whole absence, 1470 minutes read as 24 hours and 30 minutes, even
        // though the coins are paid only for the capped minutes.
        Assert.Equal(UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.LocalizationData.offlineTime, 24, 30), offline.offlineTimeText.text);
        // The expected payout is computed at the cap (offlineTimeCountMax minutes), because 1470
        // minutes is taken to be past the cap.
        BigInteger earned = DataCtrl.Instance.GetOfflineCoins(DataCtrl.Instance.CommonData.offlineTimeCountMax);
        Assert.True(earned > 0);
        Assert.Equal("X" + MergeUtils.Instance.ConvertBigIntToString(earned), offline.coinsText.text);
        BigInteger before = DataCtrl.Instance.CoinsAmount;
        // Console output is captured to read the ad SDK's log line, and the finally restores the
        // real writer so later tests still print.
        System.IO.TextWriter stdout = Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        Console.SetOut(log);
        try { Play.Run("tap UIOffline.OnBtnDouble", "wait 1"); }
        finally { Console.SetOut(stdout); }
        // The SDK is asked for the offline slot whole, and reports the reward on that slot.
        Assert.Contains("广告奖励发放 " + (long)ADID.Offline, log.ToString());
        // The coins are captured after the popup opens, so the double button alone adds three
        // times the offline earnings.
        Assert.Equal(before + earned * 3, DataCtrl.Instance.CoinsAmount);
        Assert.False(offline.gameObject.activeSelf);
        // Claiming moves LoginTime to the current server time, which restarts the offline count
        // from zero.
        Assert.Equal(DataCtrl.Instance.TimeNow, DataCtrl.Instance.LoginTime);
        Play.Clean();
    }

    [Fact]
    public void TheRewardPopupPaysCoinsDoublesThemAndEquipsACharacter()
    {
        Menu();
        UIDrops drops = Play.Find<UIDrops>();
        BigInteger start = DataCtrl.Instance.CoinsAmount;
        // Coins are paid as soon as the popup shows, before any button is pressed.
        UtilsCtrl.Instance.ShowDrop(new List<DropData> { new DropData { dropType = DropType.COIN, id = 1, secondId = 1, Amount = 500, DropPosition = "test" } });
        Assert.Equal("X500", drops.rewardAmount.text);
        Assert.Equal(start + 500, DataCtrl.Instance.CoinsAmount);
        Play.Run("click btnDouble", "wait 1");
        // The double button adds 1000 more, so 500 becomes 1500 in total: triple the shown amount.
        Assert.Equal(start + 1500, DataCtrl.Instance.CoinsAmount);
        Assert.False(drops.gameObject.activeSelf);

        CharacterList hero = DataCtrl.Instance.CharacterLists[1];
        UtilsCtrl.Instance.ShowDrop(new List<DropData> { new DropData { dropType = DropType.CHARACTER, id = hero.id, secondId = hero.secondId, amount = 1, DropPosition = "test" } });
        Assert.True(drops.UseButton.activeSelf);
        // The character is already unlocked when the popup shows; UseButton only selects it.
        Assert.False(DataCtrl.Instance.GetCharacterNewLocked(hero.secondId));
        Play.Run("click UseButton", "wait 1");
        Assert.Equal(hero.secondId, PlayerPrefs.GetInt(DataObject.SELECTEDCHARACTERID));
        Play.Clean();
    }

    [Fact]
    public void TheTopBarGivesFreeCoinsGemsAndLives()
    {
        Menu();
        UIMoney money = Play.Find<UIMoney>();
        BigInteger coins = DataCtrl.Instance.CoinsAmount;
        int stones = DataCtrl.Instance.StonesAmount, lives = DataCtrl.Instance.LifeAmount;
        // Slot 0 pays a fixed 2000 coins, while slots 1 and 2 are checked against
        // storeItemAddAmount.
        Play.Run("tap UIMoney.AddMoney 0", "wait 1", "click BtnGet", "wait 1");
        Assert.Equal(coins + 2000, DataCtrl.Instance.CoinsAmount);
        Assert.Equal(MergeUtils.Instance.ConvertBigIntToString(coins + 2000), money.coinsText.text);
        Play.Run("tap UIMoney.AddMoney 1", "wait 1", "click BtnGet", "wait 1");
        Assert.Equal(stones + DataCtrl.Instance.CommonData.storeItemAddAmount[1], PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        Play.Run("tap UIMoney.AddMoney 2", "wait 1", "click BtnGet", "wait 1");
        Assert.Equal(lives + DataCtrl.Instance.CommonData.storeItemAddAmount[2], PlayerPrefs.GetInt(DataObject.LIFEAMOUNT));
        Assert.Equal(DataCtrl.Instance.LifeAmount.ToString(), money.lifeText.text);
        Play.Clean();
    }

    [Fact]
    public void SignInPaysOncePerServerDayAndTheVideoTriples()
    {
        string folder = Menu();
        UIDaily daily = Play.Find<UIDaily>();
        int stones = DataCtrl.Instance.StonesAmount;
        // The first claim pays award 0, the second claim award 1: the award index follows the
        // count of claims so far.
        Play.Run("click SignInButton", "click btnGet", "wait 1", "click BtnGet", "wait 1");
        int first = DataCtrl.Instance.SignAwards[0].award;
        Assert.Equal(stones + first, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        // DAILYREWARD counts claims, and LASTSIGNINTIME stores the server date that the
        // one-per-day check compares against.
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.DAILYREWARD));
        Assert.Equal(DataCtrl.Instance.DateNow, PlayerPrefs.GetString(DataObject.LASTSIGNINTIME));
        Assert.False(daily.btnGet.gameObject.activeSelf);

        // One server day later the button can be claimed again without any change to the save.
        Restart(folder, TimeSpan.FromDays(1));
        stones = DataCtrl.Instance.StonesAmount;
        // DoubleBtnGet pays three times the award, for example 3 × 20 = 60 gems if award 1 were
        // 20.
        Play.Run("click SignInButton", "tap UIDaily.DoubleBtnGet", "wait 1", "click BtnGet", "wait 1");
        Assert.Equal(stones + 3 * DataCtrl.Instance.SignAwards[1].award, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        Assert.Equal(2, PlayerPrefs.GetInt(DataObject.DAILYREWARD));
        Play.Clean();
    }

    [Fact]
    public void ADailyTaskCountsClaimsAndResetsOnANewDay()
    {
        // From level 10 the menu shows the task button.
        string folder = Menu(10);
        // Three bomb videos complete the task in slot 2, whose goal is 3.
        for (int i = 0; i < 3; i++) Play.Run("click CleanScreenButton", "wait 1");
        Play.Run("click TaskButton", "wait 0.1");
        UIDailyTask tasks = Play.Find<UIDailyTask>();
        Assert.Equal("3/3", tasks.progressTextLocal[2].text);
        Assert.True(tasks.getButtonLocal[2].gameObject.activeSelf);
        int stones = DataCtrl.Instance.StonesAmount;
        // The listener is invoked directly on this slot's button instead of clicking it by name
        // through the host.
        tasks.getButtonLocal[2].onClick.Invoke();
        Play.Run("wait 1", "click BtnGet", "wait 1");
        // This task pays 10 gems, and DAYTHREEGET records that it was claimed today.
        Assert.Equal(stones + 10, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.DAYTHREEGET));
        Assert.True(tasks.getIconLocal[2].gameObject.activeSelf);

        // The last local login is moved to yesterday's midnight, so the restart with no clock
        // offset still counts as a new day.
        PlayerPrefs.SetString(DataObject.LOCALLASTLOGINTIME, DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 00:00:00");
        Restart(folder, TimeSpan.Zero);
        // On a new day the daily counters (video views and the task-claim flag) return to zero,
        // both in memory and in the save.
        Assert.Equal(0, DataCtrl.Instance.DayLookADNums);
        Assert.Equal(0, DataCtrl.Instance.DayThreeGet);
        Assert.Equal(0, PlayerPrefs.GetInt(DataObject.DAYTHREEGET));
        Play.Clean();
    }

    [Fact]
    public void AchievementsClaimOneThenAllDoubled()
    {
        string folder = Menu();
        // Level 1 passed and back two days later: the level-2 gift is one character unlocked (track 4)
        // and the third login day meets track 5; no other track has progress.
        PlayerPrefs.SetInt(DataObject.CURRENTLEVEL, 2);
        // Two server days later is the third login day, which fills track 5.
        Restart(folder, TimeSpan.FromDays(2));
        Play.Run("click SignInButton", "click achButton");
        UIAchievement panel = Play.Find<UIAchievement>();
        // The panel has one row per achievement in the data.
        Assert.Equal(DataCtrl.Instance.AchievementLists.Count, panel.scrollParent.childCount);
        int stones = DataCtrl.Instance.StonesAmount;
        // Claiming track 4 alone pays its 10 gems and marks it claimed.
        Play.Run("tap UIAchievement.OnBtnGet 4", "wait 1", "click BtnGet", "wait 1");
        Assert.Equal(stones + 10, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.ACHIEVEMENT + 4));

        // The double button pays every remaining claimable track twice: track 5 gives 10 × 2 = 20,
        // and track 4 is not paid again.
        Play.Run("tap UIAchievement.OnBtnDouble", "wait 1", "click BtnGet", "wait 1");
        Assert.Equal(stones + 10 + 10 * 2, PlayerPrefs.GetInt(DataObject.STONESAMOUNT));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.ACHIEVEMENT + 4));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.ACHIEVEMENT + 5));
        // Tracks 0 to 3 have no progress, so the double claim leaves them unmarked.
        for (int track = 0; track < 4; track++) Assert.Equal(0, PlayerPrefs.GetInt(DataObject.ACHIEVEMENT + track));
        Play.Clean();
    }

    [Fact]
    public void ThePrizeWheelGivesFiveSpinsThenLocksForFourHours()
    {
        // From level 4 the menu shows the wheel's button.
        string folder = Menu(4);
        Play.Run("click DialButton");
        Dial dial = Play.Find<Dial>();
        // The wheel's hero is read before spinning, and the first spin must unlock that hero.
        int hero = DataCtrl.Instance.GetRadomDialCharacterMergeMode();
        for (int spin = 1; spin <= 5; spin++)
        {
            // A second press while the wheel turns finds Double off.
            Play.Run("click Double", "wait 0.3", "click Double", "wait 7");
            // mainViewOpenDialRotateAmount counts the spins used, so after spin n it reads n.
            Assert.Equal(spin, DataCtrl.Instance.mainViewOpenDialRotateAmount);
            if (spin == 1) Assert.False(DataCtrl.Instance.GetCharacterNewLocked(hero));
            // Only some prizes open the reward popup, and it has to be closed before the next
            // spin.
            if (Play.Find<UIDrops>().gameObject.activeSelf) Play.Run("click BtnGet", "wait 1");
        }
        Assert.False(dial.gameObject.activeSelf);
        // After the fifth spin the time is stored, and the wheel and its menu button both lock.
        Assert.NotEqual("", PlayerPrefs.GetString(DataObject.LASTOPENMAINVIEWDIALTIME + "4"));
        Assert.False(Play.Find<OpenNewUserContent>().DialButton.interactable);
        Play.Run("click DialButton", "wait 1");
        Assert.False(dial.gameObject.activeSelf);
        Assert.Equal(5, DataCtrl.Instance.mainViewOpenDialRotateAmount);

        // A spin older than 4 hours is free again.
        PlayerPrefs.SetString(DataObject.LASTOPENMAINVIEWDIALTIME, DateTime.Now.AddHours(-5).ToString("yyyy-MM-dd HH:mm:ss"));
        Restart(folder, TimeSpan.Zero);
        // The stored time is five hours old, past the four-hour lock, so one of the five spins is
        // given back and the count drops from 5 to 4.
        Assert.Equal(4, DataCtrl.Instance.mainViewOpenDialRotateAmount);
        Assert.True(Play.Find<OpenNewUserContent>().DialButton.interactable);
        Play.Clean();
    }

    [Fact]
    public void ADroppedTicketEntersEndlessByVideo()
    {
        string folder = Menu();
        // The ticket flag is set before the restart so the ticket popup shows on start.
        PlayerPrefs.SetInt(DataObject.BoxDropHeiYe, 1);
        Restart(folder, TimeSpan.Zero);
        DropBoxTicKet ticket = Play.Find<DropBoxTicKet>();
        Assert.True(ticket.gameObject.activeSelf);
        Play.Run("tap DropBoxTicKet.LookTVGet", "wait 1");
        Assert.False(ticket.gameObject.activeSelf);
        // Using the ticket clears the flag, sets mode 1 and opens the endless game.
        Assert.Equal(0, PlayerPrefs.GetInt(DataObject.BoxDropHeiYe));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.CURRENTMODE));
        Assert.True(Play.Find<GameManager>().EndLessManager.activeSelf);
        Play.Clean();
    }

    [Fact]
    public void AVideoAddsACleanScreenBomb()
    {
        // From level 3 the menu shows the bomb's button.
        Menu(3);
        int bombs = DataCtrl.Instance.CleanScreenAmount;
        Play.Run("click CleanScreenButton", "wait 1");
        // Each video adds one bomb, which is saved and shown on the button's count text.
        Assert.Equal(bombs + 1, PlayerPrefs.GetInt(DataObject.CLEANSCREENAMOUNT));
        Assert.Equal((bombs + 1).ToString(), Play.Find<CleanScreenButton>().Amount.text);
        Play.Clean();
    }

    [Fact]
    public void TheLeaderboardSaysComingSoonAndScoresPostSignedOut()
    {
        // From level 15 the menu shows the leaderboard's button.
        Menu(15);
        Play.Run("click SortBoardButton");
        // The leaderboard button only shows the coming-soon message.
        Assert.Equal(DataCtrl.Instance.LocalizationData.comingSoon, Msg.Instance.msgText.text);
        ELVOFENGameManager.Instance.PostEndlessDistanceToLeaderboard(100);
        ELVOFENGameManager.Instance.PostSuperScoreToLeaderboard(100);
        ELVOFENGameManager.Instance.PostLevelToLeaderboard();
        // The three posts run while signed out; Play.Clean then checks that none of them printed
        // an exception.
        Assert.False(ELVOFENGameManager.Instance.Authenticated);
        Play.Clean();
    }

    [Fact]
    public void SettingsTurnMusicSoundAndVibrationOffAndOn()
    {
        Menu();
        AudioCtrl audio = AudioCtrl.Instance;
        // The playing music source is the one indexed by the current background-music type.
        AudioSource music = audio.audioBGMSources[(int)DataCtrl.Instance.currBgmType];
        Assert.True(music.isPlaying);
        Play.Run("click SettingsButton", "tap UISettings.BtnSound", "tap UISettings.BtnSfx", "tap UISettings.BtnVibrate");
        Assert.False(music.isPlaying);
        // All three toggles are saved as 1 when turned off; for vibration, 1 is also saved under
        // VIBRATE.
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.SOUNDOFF));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.SFXOFF));
        Assert.Equal(1, PlayerPrefs.GetInt(DataObject.VIBRATE));
        Assert.Equal(DataCtrl.Instance.LocalizationData.off, Play.Find<UISettings>().sfxOnLocal.text);
        // The select sound is stopped here so the next check shows that, with effects off, a
        // toggle tap plays no select sound.
        audio.audioSFXSources[(int)AudioSFXType.SELECT].Stop();
        Play.Run("tap UISettings.BtnVibrate");
        Assert.False(audio.audioSFXSources[(int)AudioSFXType.SELECT].isPlaying);
        // Turning sound back on starts the music again, and OnBtnBack closes the panel.
        Play.Run("tap UISettings.BtnSound", "tap UISettings.OnBtnBack");
        Assert.True(music.isPlaying);
        Assert.False(Play.Find<UISettings>().gameObject.activeSelf);
        Play.Clean();
    }

    // ---- rules ----

    [Fact]
    public void SignInNeedsTheServerDateAndOneDayPerClaim()
    {
        Play.Enter();
        DataCtrl data = DataCtrl.Instance;
        // IsGotTime marks that the server time was received; without it, sign-in is refused
        // whatever the dates.
        data.IsGotTime = true;
        data.DailyReward = 3;
        data.LastSignInTime = "2024-03-05 00:00:00";
        data.DateNow = "2024-03-05 00:00:00";
        // With three claims made and the last one on the same date as now, sign-in is refused; a
        // date one day later allows it.
        Assert.False(data.CanSignIn());
        data.DateNow = "2024-03-06 00:00:00";
        Assert.True(data.CanSignIn());
        data.IsGotTime = false;
        Assert.False(data.CanSignIn());
        data.IsGotTime = true;
        data.DailyReward = 0;
        data.DateNow = "2024-03-05 00:00:00";
        // With zero claims, sign-in is allowed even when the last sign-in date equals now.
        Assert.True(data.CanSignIn());
    }

    [Fact]
    public void OfflineTimeIsTheServerGapLessPlayedTimeCappedInMinutes()
    {
        Play.Enter();
        DataCtrl data = DataCtrl.Instance;
        data.IsGotTime = true;
        data.LoginTime = "2024-03-05 10:00:00";
        data.TimeNow = "2024-03-05 11:30:15";
        // Seconds already played in the merge game are taken off the gap.
        MergeDataCtrl.Instance.gamePassedSeconds = 600;
        // The gap 10:00:00 to 11:30:15 is 5415 s, read as 1 h 30 min 15 s; minutes are (5415 −
        // 600) / 60 = 80.25, floored to 80.
        Assert.Equal(new List<int> { 1, 30, 15, 80, 5415 }, data.GetOfflineTimeCount());
        data.TimeNow = "2024-03-05 15:00:00";
        // A five-hour gap gives (18000 − 600) / 60 = 290 minutes, which this assertion expects to
        // be cut to offlineTimeCountMax.
        Assert.Equal(data.CommonData.offlineTimeCountMax, data.GetOfflineTimeCount()[3]);
        data.IsGotTime = false;
        // Without server time every entry is 0, so no offline payout can be made.
        Assert.Equal(new List<int> { 0, 0, 0, 0, 0 }, data.GetOfflineTimeCount());
    }

    [Fact]
    public void TheWheelGivesTheHeroOnItsCountThenNeverRepeatsLivesTicketsOrHeroes()
    {
        Play.Enter();
        Dial dial = Play.Find<Dial>();
        // GetRandomReward is private, so it is called through reflection.
        MethodInfo draw = typeof(Dial).GetMethod("GetRandomReward", BindingFlags.Instance | BindingFlags.NonPublic);
        // On a fresh save the first draw gives prize 5 (the hero), with DialGetCharNums at 3.
        Assert.Equal(5, (int)draw.Invoke(dial, null));
        Assert.Equal(3, DataCtrl.Instance.DialGetCharNums);
        // Once the wheel's hero is unlocked it can no longer be drawn, so every later draw falls
        // in 0 to 4.
        DataCtrl.Instance.SetCharacterNewUnlocked(DataCtrl.Instance.GetRadomDialCharacterMergeMode());
        int last = -1;
        for (int i = 0; i < 300; i++)
        {
            int prize = (int)draw.Invoke(dial, null);
            Assert.InRange(prize, 0, 4);
            // Over 300 draws, prizes 2 and 3 never come twice in a row, while the other prizes may
            // repeat.
            Assert.False(prize == last && (prize == 2 || prize == 3), "prize " + prize + " twice in a row");
            last = prize;
        }
    }

    [Fact]
    public void TheWheelsBigCoinsAndTicketArePaidOnGet()
    {
        Menu(4);
        Play.Run("click DialButton");
        MethodInfo show = typeof(Dial).GetMethod("ShowReward", BindingFlags.Instance | BindingFlags.NonPublic);
        UIDrops drops = Play.Find<UIDrops>();
        DataCtrl data = DataCtrl.Instance;
        BigInteger coins = data.CoinsAmount;
        // Big coins are the merge income times entry 4's num, with a floor of 2000; for example,
        // income 100 × num 5 = 500 is raised to 2000.
        BigInteger big = BigInteger.Max(2000, data.GetMergeCoinIncome() * data.PrizeWheelLists[4].num);
        // ShowReward is private; it gets the prize type and null for its second argument.
        show.Invoke(Play.Find<Dial>(), new object[] { (int)PrizeWheelRewardType.bigCoins, null });
        Assert.Equal("X" + MergeUtils.Instance.ConvertBigIntToString(big), drops.rewardAmount.text);
        Play.Run("click BtnGet", "wait 1");
        Assert.Equal(coins + big, data.CoinsAmount);
        int endless = data.EndlessAddedTimes, super = data.SuperAddedTimes;
        show.Invoke(Play.Find<Dial>(), new object[] { (int)PrizeWheelRewardType.mode, null });
        Play.Run("click BtnGet", "wait 1");
        Assert.Equal(endless + 1, PlayerPrefs.GetInt(DataObject.ENDLESSADDEDTIMES));
        // The mode prize adds one extra play to both the endless and the super counters.
        Assert.Equal(super + 1, PlayerPrefs.GetInt(DataObject.SUPERADDEDTIMES));
        Play.Clean();
    }

    [Fact]
    public void AchievementProgressShowsCountOverGoalUntilMet()
    {
        Play.Enter();
        DataCtrl data = DataCtrl.Instance;
        data.CurrentLevel = 3;
        // Levels cleared are CurrentLevel − 1, so level 3 reads "2/5".
        Assert.Equal("2/5", data.GetAchievementProgress(AchievementType.LEVELCLEAR, 5));
        data.CurrentLevel = 6;
        // At level 6, five levels are cleared and the goal is met, so the progress text is empty.
        Assert.Equal("", data.GetAchievementProgress(AchievementType.LEVELCLEAR, 5));
        data.LoginDays = 2;
        // Login days are shown as they stand: 2 of a goal of 3 reads "2/3".
        Assert.Equal("2/3", data.GetAchievementProgress(AchievementType.ALLSIGNINTIMES, 3));
    }
}
