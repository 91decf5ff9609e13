// Scene 2, the menu jobs (offline earnings, reward popup, free currency, sign-in, daily tasks,
// achievements, prize wheel, mode tickets, clean-screen bombs, leaderboard, settings): the shapes
// their panels read.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>Slots on the sign-in page: a week, one per SignAward row.</summary>
    const int SignDays = 7;

    static partial void MenuJobs()
    {
        // The sign-in page: per day a label, a highlight, a reward image and amount, a signed mark and
        // a background whose sprite is one of three (signed or plain, today, character day).
        UIDaily daily = One<UIDaily>();
        daily.daysLocal = new Text[SignDays];
        daily.selected = new GameObject[SignDays];
        daily.rewardImages = new Image[SignDays];
        daily.rewardAmounts = new Text[SignDays];
        daily.signed = new GameObject[SignDays];
        daily.days = Many(SignDays, i => Ui("SignDay" + i, typeof(Image)));
        daily.bgSprites = new Sprite[3];

        // The task panel's pages, in tab order: sign-in, daily tasks, achievements.
        One<UIDailyAchTaskControl>().content = Ui("DailyContent", null, null, null, null, null).transform;

        // Achievements: one row per track, built from a row prefab whose children the panel indexes
        // (1 condition, 3 progress bar and text, 4 mode icon, 5 reward, 6 collect, 7 done, 8 go).
        UIAchievement achievement = One<UIAchievement>();
        achievement.itemPrefab = EngineLoop.BuildAsset(() =>
        {
            GameObject row = Ui("AchievementItem", null, null, null, typeof(Text), null, typeof(Image), typeof(Image), null, typeof(Button), null, typeof(Button));
            foreach (int i in new[] { 3, 5, 6, 8 }) Add<Text>("Label", row.transform.GetChild(i));
            return row;
        });
        achievement.ResRefConfig = ScriptableObject.CreateInstance<ResRefConfig>();
        achievement.ResRefConfig.Textures = new Sprite[AchModeTextureType.CoinIcon + 1];

        // The mode-ticket popup: GameManager.Awake opens it when a dropped ticket is pending.
        GameObject ticket = One<DropBoxTicKet>().gameObject;
        ticket.SetActive(false);
        One<GameManager>().DropBoxTicket = ticket;

        // The menu's clean-screen button (an ad adds a bomb).
        Add<CleanScreenButton>("MenuCleanScreenButton").isMainUI = true;

        // The leaderboard button.
        Add<UIRank>("UIRank");
    }
}
