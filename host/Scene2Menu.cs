// Scene 2, the menu jobs (offline earnings, reward popup, free currency, sign-in, daily tasks,
// achievements, prize wheel, mode tickets, clean-screen bombs, leaderboard, settings): the shapes
// their panels read.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>Slots on the sign-in page: a week, one per SignAward row.</summary>
    const int SignDays = 7;

    /// <summary>A button on the menu whose OnClick makes these calls.</summary>
    static Button MenuButton(string name, params UnityEngine.Events.UnityAction[] calls)
    {
        Button button = Add<Button>(name, One<UIManager>().MenuUI.transform);
        foreach (UnityEngine.Events.UnityAction call in calls) button.onClick.AddPersistentListener(call);
        return button;
    }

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
        daily.days = Many(SignDays, i => Ui("SignDay" + i, typeof(Image), daily.transform));
        daily.bgSprites = new Sprite[3];

        // The task panel's pages, in tab order: sign-in, daily tasks, achievements.
        One<UIDailyAchTaskControl>().content = Ui("DailyContent", null, daily.transform, null, null, null).transform;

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

        // The menu's buttons, on the menu that a run hides: those that open with the player's
        // level (the character store, speed-up, shop, tasks, auto-merge, the wheel and the tip shown
        // while its spins are used up, the clean-screen bomb, where an ad adds a bomb, and the
        // leaderboard), and the sign-in and settings buttons.
        Transform menuUI = One<UIManager>().MenuUI.transform;
        OpenNewUserContent gates = One<OpenNewUserContent>();
        UIDailyAchTaskControl tasks = One<UIDailyAchTaskControl>();
        gates.CharacterStoreButton = MenuButton("CharacterStoreButton", One<UICharacterList>().OnBtnList);
        gates.SpeedEarnButton = MenuButton("SpeedEarnButton", One<MergeSpeedup>().OnBtnSpeedUp);
        gates.ShopButton = MenuButton("ShopButton", One<MergeStore>().OnBtnStore);
        gates.TaskButton = MenuButton("TaskButton", () => tasks.onBtnDAT(2));
        gates.AutoMergeButton = MenuButton("AutoMergeButton", One<MergeAuto>().ShowAutoMerge);
        gates.DialButton = MenuButton("DialButton", gates.DialButtonClick, One<Dial>().ShowDial);
        gates.DialTimeText = Add<Text>("DialTimeText", gates.DialButton.transform);
        gates.DialTipButton = MenuButton("DialTipButton", gates.DialCantClickTip);
        CleanScreenButton bomb = Add<CleanScreenButton>("CleanScreenButton", menuUI);
        bomb.isMainUI = true;
        bomb.Amount = Add<Text>("Amount", bomb.transform);
        gates.CleanScreenButton = bomb.gameObject.AddComponent<Button>();
        gates.CleanScreenButton.onClick.AddPersistentListener(bomb.MainUIClick);
        UIRank rank = Add<UIRank>("SortBoardButton", menuUI);
        rank.rankText = Add<Text>("rankText", rank.transform);
        gates.SortBoardButton = rank.gameObject.AddComponent<Button>();
        gates.SortBoardButton.onClick.AddPersistentListener(rank.OnBtnRank);
        MenuButton("SignInButton", () => tasks.onBtnDAT(1));
        MenuButton("SettingsButton", One<UISettings>().OnBtnSettings);

        // The popups and panels that the game opens itself start hidden: the reward popup and its
        // use button, offline earnings, settings, the wheel, the task panel, each mode's start
        // button but the chosen one (UIMenu shows it) and each weapon model (AmmoMod shows one).
        UIDrops drops = One<UIDrops>();
        foreach (GameObject hidden in new[] { drops.gameObject, drops.UseButton, One<UIOffline>().gameObject, One<UISettings>().gameObject,
            One<Dial>().gameObject, tasks.gameObject }.Concat(One<UIMenu>().modeBtns))
            hidden.SetActive(false);
        foreach (Transform weapon in One<AmmoMod>().weapons) weapon.gameObject.SetActive(false);
    }
}
