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
        return CallButton(name, One<UIManager>().MenuUI.transform, calls);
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

        // The task panel's pages, in tab order: sign-in, daily tasks, achievements; its tabs open
        // them, and the sign-in page has the get button (shown while today is unsigned).
        UIDailyAchTaskControl tasks = One<UIDailyAchTaskControl>();
        tasks.content = Ui("DailyContent", null, daily.transform, null, null, null).transform;
        tasks.signButton.onClick.AddPersistentListener(() => tasks.BtnClick(1));
        tasks.dailyTaskButton.onClick.AddPersistentListener(() => tasks.BtnClick(2));
        tasks.achButton.onClick.AddPersistentListener(() => tasks.BtnClick(3));
        daily.btnGet = CallButton("btnGet", tasks.content.GetChild(0), daily.BtnGet);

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
        // The start button that shows (the chosen mode's) starts the run; the mode chooser has one
        // button per mode (level, endless, super).
        UIMenu menu = One<UIMenu>();
        foreach (GameObject start in menu.modeBtns) start.GetComponent<Button>().onClick.AddPersistentListener(One<GameManager>().GameStart);
        for (int mode = 0; mode < 3; mode++)
        {
            int chosen = mode;
            MenuButton("BtnMode" + mode, () => menu.BtnMode(chosen));
        }

        // The reward popup's double, get and use buttons (with their labels); the wheel's double,
        // normal and skip buttons; the free-currency page's free and close buttons.
        UIDrops drops = One<UIDrops>();
        drops.btnDouble = CallButton("btnDouble", drops.transform, drops.BtnDouble).gameObject;
        drops.doubleLocal = Add<Text>("doubleLocal", drops.btnDouble.transform);
        drops.getLocal = Add<Text>("getLocal", CallButton("BtnGet", drops.transform, drops.BtnGet).transform);
        drops.UseButton.GetComponent<Button>().onClick.AddPersistentListener(drops.UseGet);
        Dial dial = One<Dial>();
        dial.Double = CallButton("Double", dial.transform, dial.DoubleButtonClick);
        dial.Normal = CallButton("Normal", dial.transform, dial.NormalButtonClick);
        dial.Skiped = CallButton("Skiped", dial.transform, dial.SkipButtonClick);
        UIMoney money = One<UIMoney>();
        money.AD_Image = Hidden("AD_Image", money.transform);
        money.BtnFreeBtn = Add<Button>("BtnFreeBtn", money.AD_Image.transform);
        money.CloseAD_Image = CallButton("CloseAD_Image", money.AD_Image.transform, money.OnClickCloseAD_Image);

        // The popups and panels that the game opens itself start hidden: the reward popup and its
        // use button, offline earnings, settings, the wheel, the task panel, each mode's start
        // button but the chosen one (UIMenu shows it) and each weapon model (AmmoMod shows one).
        foreach (GameObject hidden in new[] { drops.gameObject, drops.UseButton, One<UIOffline>().gameObject, One<UISettings>().gameObject,
            One<Dial>().gameObject, tasks.gameObject }.Concat(menu.modeBtns))
            hidden.SetActive(false);
        foreach (Transform weapon in One<AmmoMod>().weapons) weapon.gameObject.SetActive(false);
    }
}
