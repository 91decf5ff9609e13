// Scene 2, the game: menu, merge board and every run mode. Each part makes the objects and components
// the code finds, and gives inspector arrays and children as many elements as the code and data imply.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static partial class Scenes
{
    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>An object with these components, and one child per entry of kids holding that component.</summary>
    static GameObject Ui(string name, Type component = null, Transform parent = null, params Type[] kids)
    {
        // Make supplies the named object; the component added here and each kid below attach to
        // the object it returns.
        GameObject go = Make(name, parent);
        if (component != null) go.AddComponent(component);
        // Kid i is named name_i and a null entry still makes a bare child, so child indices stay
        // fixed; for example, Ui("Special0", null, null, typeof(Image), typeof(Image), null) gives
        // Special0_0 and Special0_1 with Images and a bare Special0_2, which Menu later gives a
        // Text label.
        for (int i = 0; i < kids.Length; i++)
        {
            GameObject kid = Make(name + "_" + i, go.transform);
            if (kids[i] != null) kid.AddComponent(kids[i]);
        }
        return go;
    }

    /// <summary>A prefab (not in the scene) with these components, for an inspector prefab field.</summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        return EngineLoop.BuildAsset(() =>
        {
            GameObject go = new GameObject(name);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        });
    }

    /// <summary>
    /// Calls make once per index, from 0 up to count - 1, so the element at i is make(i); a count
    /// of 0 gives an empty array.
    /// </summary>
    static T[] Many<T>(int count, Func<int, T> make)
    {
        T[] items = new T[count];
        for (int i = 0; i < count; i++) items[i] = make(i);
        return items;
    }

    /// <summary>
    /// The largest enum value plus one, the length an array needs to be indexed by every value;
    /// values 0, 1 and 5 give 6. Cast&lt;int&gt; throws for an enum that is not int-based, and Max
    /// throws for an enum with no values.
    /// </summary>
    static int Count<TEnum>() where TEnum : Enum
    {
        return Enum.GetValues(typeof(TEnum)).Cast<int>().Max() + 1;
    }

    /// <summary>The character table's secondIds (1 to 49): one model, sprite and skill holder per secondId.</summary>
    const int Characters = 49;

    /// <summary>The numbers BossTypeNum takes: 0 to 7, the seven bosses' numbers.</summary>
    const int Bosses = 8;

    /// <summary>Scene 2: the game: menu, merge board and every run mode.</summary>
    public static void Game()
    {
        // The order matters: Managers finds SceneNamePos (made by World) and the CarMove object
        // (made by Player), Audio and Menu need the UIManager that Managers adds, and Wire and the
        // job groups read components that the earlier parts made.
        World();
        Player();
        GameManager game = Managers();
        Audio();
        Menu();
        Merge();
        Runs(game);
        Wire();
        MenuJobs();
        CharacterJobs();
        MergeJobs();
        RunJobs();
        EndlessSuperJobs();
        GuideJobs();
    }

    // What each group of jobs adds to the scene (one file each: Scene2Menu.cs, Scene2Characters.cs, ...).
    static partial void MenuJobs();
    /// <summary>
    /// A partial method with no body anywhere is dropped together with its call in Game, so each
    /// job group only acts where its file supplies the body.
    /// </summary>
    static partial void CharacterJobs();
    static partial void MergeJobs();
    static partial void RunJobs();
    static partial void EndlessSuperJobs();
    static partial void GuideJobs();

    /// <summary>The scene's component of that type, on an active or a hidden object.</summary>
    static T One<T>() where T : Component
    {
        // Returns the first match in SceneObjects order, active or not, or null when none; callers
        // such as Wire dereference it at once, so the part that makes the component must already
        // have run.
        return EngineLoop.SceneObjects().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>Inspector references from one part of the scene to another.</summary>
    static void Wire()
    {
        // Every One<T>() here must find its component, since a null result fails on .transform or
        // .gameObject.
        UtilsCtrl utils = One<UtilsCtrl>();
        utils.dropObject = One<UIDrops>().transform;
        utils.chestObject = One<UIChest>().gameObject;
        utils.moneyObject = One<UIMoney>().gameObject;
        utils.trialObj = One<UITrial>().gameObject;
        utils.uiMenuObj = One<UIMenu>().gameObject;
        utils.offlineObj = One<UIOffline>().gameObject;
        // coinsParticle is a new object made here with a ParticleSystem, not one that Menu or
        // Merge built.
        utils.coinsParticle = Ui("coinsParticle", typeof(ParticleSystem));
        MergeBase board = One<MergeBase>();
        board.newMaxLevelObj = One<MergeNewLevel>().gameObject;
        board.noMoreCoinsObj = One<MergeNoMoreCoins>().gameObject;
        board.itemPoolObj = One<MergeItemPool>().gameObject;
        board.storeObj = One<MergeStore>().gameObject;
        board.ufoObj = One<MergeUFO>().gameObject;
        board.speedUpObj = One<MergeSpeedup>().gameObject;
        board.bigDropObj = One<MergeDrop>().gameObject;
        // MergeUFO's own ufoObj is the MergeUFODrop object, unlike board.ufoObj above, which is
        // the MergeUFO object itself.
        One<MergeUFO>().ufoObj = One<MergeUFODrop>().gameObject;
        // A single AmmoAttr object is shared by the no-coins, new-level and drop panels.
        GameObject ammoAttr = One<AmmoAttr>().gameObject;
        One<MergeNoMoreCoins>().ammoAttrObj = ammoAttr;
        One<MergeNewLevel>().ammoAttrObj = ammoAttr;
        One<MergeDrop>().ammoAttrObj = ammoAttr;
        One<GameManager>().DialObj = One<Dial>().gameObject;
    }

    static void World()
    {
        // Camera.main finds the camera by the MainCamera tag.
        Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        Make("Directional Light").AddComponent<Light>();
        GameObject canvas = Make("Canvas");
        Make("SpownText", Make("AllUIspecial", canvas.transform).transform).AddComponent<Text>();
        // Managers finds SceneNamePos by name with GameObject.Find, which sees only active
        // objects, so it has to exist and be active before Managers runs.
        foreach (string name in new[] { "AllRoad", "LibParents", "SceneNamePos", "OBJCamera", "SceneNameParent", "AllEffPool" }) Make(name);
    }

    static void Player()
    {
        GameObject player = Make("PLayerNow(Clone)");
        player.tag = "PlayerReal";
        player.AddComponent<Car>();
        GameObject car = Make("PlayerCar", player.transform);
        car.tag = "PlayerChild";
        car.AddComponent<BoxCollider>();
        car.AddComponent<CarMove>();
        // AllMan has to be the car's first child: Managers takes it with GetChild(0) and places
        // the character models under it.
        Make("AllMan", car.transform);
        // Effects gets one child; EndlessSuperJobs puts a Trail under every child of Effects.
        Ui("Effects", null, car.transform, typeof(Transform));
    }

    static GameManager Managers()
    {
        GameObject manager = Make("GameManager");
        UIManager ui = manager.AddComponent<UIManager>();
        ui.LevelNum = 1;
        ui.PlanebossBumo_road = Ui("PlanebossBumo_road", typeof(MeshRenderer));
        ui.Bumo_road = Ui("Bumo_road", typeof(MeshRenderer));
        ui.mound = Ui("mound", typeof(MeshRenderer));
        ui.SceneNamePos = GameObject.Find("SceneNamePos");
        // Six track libraries (ids 1 to 6 in the layouts), each with its length in AllLibraryNum.
        ui.AllGameobject = Make("AllGameobject");
        // Many makes six entries of 20, one length per library.
        ui.AllGameobject.AddComponent<AllLibraryNum>().num.AddRange(Many(6, i => 20f));
        GameManager game = manager.AddComponent<GameManager>();
        // The character models, one per character row, each with its skill: the car's first child.
        game.AllMan = One<CarMove>().transform.GetChild(0).gameObject;
        game.FirstBoad = Ui("FirstBoad", typeof(MeshRenderer));
        manager.AddComponent<UIGuideLevel>();

        Make("TestScene").AddComponent<TestScene>().testtype = Testtype.formal;
        Make("Test").AddComponent<Test>().type = GameType.test;
        Make("LibsManager").AddComponent<LibsManager>();
        UIRewads rewards = Rewards(Make("UIRewads"));
        // Only the lengths are set and every element stays null: 6 libraries, 49 (Characters) per
        // character array, 8 (Bosses) per boss-number array.
        rewards.Libs = new GameObject[6];
        rewards.CharSelectSprites = new Sprite[Characters];
        rewards.characterSprites = new Sprite[Characters];
        rewards.GameCharSprites = new Sprite[Characters];
        rewards.materials = new Material[Characters];
        rewards.ammoSprites = new Sprite[Characters];
        rewards.runtimeAnimatorControllers = new RuntimeAnimatorController[1];
        rewards.PrizeWheelSprites = new Sprite[4];
        rewards.levelBgSmall = new Sprite[2];
        rewards.leveSpecialBg = new Sprite[3];
        rewards.levelProgressBg = new Sprite[3];
        rewards.levelBossIcon = new Sprite[Bosses];
        rewards.GameBossIcon = new Sprite[Bosses];

        HpManager hp = Add<HpManager>("HpManager");
        // The health image gets one Image child, and the next line puts the Gradient under that
        // child.
        hp.PLayerHpImage = Ui("PLayerHpImage", typeof(Image), null, typeof(Image));
        Add<Image>("Gradient", hp.PLayerHpImage.transform.GetChild(0));
        CommonEndManager end = Add<CommonEndManager>("CommonEndManager");
        end.AllPingJia = new Sprite[6];
        Add<UILanguage>("UILanguage");
        UtilsCtrl utils = Add<UtilsCtrl>("UtilsCtrl");
        utils.charParent = game.AllMan.transform;
        // Makes 49 models, Character0 to Character48, under AllMan, each with an Animator, and the
        // next line gives each a PlayerSkill.
        utils.charObject = Many(Characters, i => Ui("Character" + i, typeof(Animator), game.AllMan.transform));
        foreach (GameObject model in utils.charObject) model.AddComponent<PlayerSkill>();
        Add<Msg>("Msg").gameObject.AddComponent<Animator>();
        Add<BulletManager>("BulletManager");
        Add<RewardManager>("RewardManager");
        Add<WingWanManager>("WingWanManager").CurrentMan = new Image[2];
        Add<CoinAddScirpt>("CoinAddScirpt");
        return game;
    }

    static void Audio()
    {
        AudioCtrl audio = Add<AudioCtrl>("AudioCtrl");
        audio.BGM = Make("BGM");
        // DataCtrl.GetRandomBGM draws from the sources past the 38 effect tracks: 40 in all.
        for (int i = 0; i < 40; i++) audio.BGM.AddComponent<AudioSource>();
        audio.SFX = Make("SFX");
        // One SFX source for each index up to the largest AudioSFXType value, as Count works it
        // out.
        for (int i = 0; i < Count<AudioSFXType>(); i++) audio.SFX.AddComponent<AudioSource>();
    }

    static void Menu()
    {
        UIMenu menu = Add<UIMenu>("UIMenu");
        // The menu that a run hides, with each mode's start button.
        GameObject menuUI = One<UIManager>().MenuUI = Make("MenuUI");
        // Five mode buttons, each with a bare child 0 and a Text on child 1.
        menu.modeBtns = Many(5, i => Ui("ModeButton" + i, typeof(Button), menuUI.transform, null, typeof(Text)));
        menu.logos = new GameObject[2];
        UIDrops drops = Add<UIDrops>("UIDrops");
        drops.UseButton = Ui("UseButton", typeof(Button), drops.transform, typeof(Text));
        Add<UIChest>("UIChest");
        Add<UIMoney>("UIMoney");
        Add<UITrial>("UITrial");
        Add<UIOffline>("UIOffline");
        UILevelInfo info = Add<UILevelInfo>("UILevelInfo");
        // Each Level object has an Image and a Text child, and an Animator is added; the chain
        // returns its Image for the array.
        info.normalLevels = Many(5, i => Ui("Level" + i, typeof(Image), null, typeof(Text)).AddComponent<Animator>().GetComponent<Image>());
        info.specialLevels = Many(5, i => Ui("Special" + i, null, null, typeof(Image), typeof(Image), null));
        // Child 2 of each special level is the bare kid from the line above, and it gets the Label
        // Text.
        foreach (GameObject special in info.specialLevels) Add<Text>("Label", special.transform.GetChild(2));
        info.specialDesc = new Text[5];
        UISettings settings = Add<UISettings>("UISettings");
        settings.stateSprites = new Sprite[2];
        settings.soundOn = Ui("soundOn", typeof(Image), settings.transform);
        settings.sfxOn = Ui("sfxOn", typeof(Image), settings.transform);
        settings.vibrateOn = Ui("vibrateOn", typeof(Image), settings.transform);
        GameObject daily = Make("UIDailyAchTaskControl");
        UIDailyAchTaskControl tabs = daily.AddComponent<UIDailyAchTaskControl>();
        // Each tab button has a bare child 0 and a Text on child 1, the same shape as the mode
        // buttons.
        tabs.dailyTaskButton = Ui("dailyTaskButton", typeof(Button), daily.transform, null, typeof(Text)).GetComponent<Button>();
        tabs.signButton = Ui("signButton", typeof(Button), daily.transform, null, typeof(Text)).GetComponent<Button>();
        tabs.achButton = Ui("achButton", typeof(Button), daily.transform, null, typeof(Text)).GetComponent<Button>();
        // UIDaily, UIDailyTask and UIAchievement sit on the same object as the tab control.
        daily.AddComponent<UIDaily>();
        UIDailyTask tasks = daily.AddComponent<UIDailyTask>();
        tasks.tasks = new GameObject[6];
        tasks.taskLocal = new Text[6];
        tasks.progressLocal = new Image[6];
        tasks.progressTextLocal = new Text[6];
        tasks.taskRewardTextLocal = new Text[6];
        tasks.getButtonLocal = new Button[6];
        tasks.goButtonLocal = new Button[6];
        tasks.getIconLocal = new Image[6];
        tasks.getButtonTextLocal = new Text[6];
        tasks.goButtonTextLocal = new Text[6];
        daily.AddComponent<UIAchievement>();
        AmmoMod ammo = Add<AmmoMod>("AmmoMod");
        // The params array of 49 Transform types gives Weapons one child per character.
        ammo.weapons = Ui("Weapons", null, null, Many(Characters, i => typeof(Transform))).transform;
        Add<OpenNewUserContent>("OpenNewUserContent");
        Add<RedDotTips>("RedDotTips");
        Add<UserGuideCtrl>("UserGuideCtrl");
        Add<SuperMode>("SuperMode");
        Add<Dial>("Dial");
        Add<DropBoxTicKet>("DropBoxTicKet");
        Add<UICharacterList>("UICharacterList");
        Add<CleanScreen>("CleanScreen");
    }

    static void Merge()
    {
        MergeBase board = Add<MergeBase>("MergeBase");
        // Twelve positions and twelve slots; each slot has an Image child, and the next line puts
        // a Level Text under that child.
        board.mergePositions = Many(12, i => Make("MergePos" + i).transform);
        board.mergePosObjs = Many(12, i => Ui("MergePosObj" + i, typeof(Image), null, typeof(Image)));
        foreach (GameObject slot in board.mergePosObjs) Add<Text>("Level", slot.transform.GetChild(0));
        Add<MergeUtils>("MergeUtils").mergeBaseObj = board.gameObject;
        Add<MergeDataCtrl>("MergeDataCtrl");
        MergeItemPool pool = Add<MergeItemPool>("MergeItemPool");
        // These three are prefabs, outside the scene, for the item pool to copy from.
        pool.mergeItem = Prefab("MergeItem", typeof(MergeItem), typeof(Animator));
        pool.mergeSmallBoxItem = Prefab("MergeSmallBoxItem", typeof(MergeDropItem), typeof(Animator));
        pool.mergeBigBoxItem = Prefab("MergeBigBoxItem", typeof(MergeDropItem), typeof(Animator));
        Add<MergeIdle>("MergeIdle");
        Add<MergeNewLevel>("MergeNewLevel");
        Add<MergeNoMoreCoins>("MergeNoMoreCoins");
        Add<MergeDrop>("MergeDrop");
        Add<MergeStore>("MergeStore");
        Add<MergeUFO>("MergeUFO");
        Add<MergeSpeedup>("MergeSpeedup");
        Add<MergeAuto>("MergeAuto");
        Add<MergeUFODrop>("MergeUFODrop");
        AmmoAttr attr = Add<AmmoAttr>("AmmoAttr");
        attr.attrDescs = new Text[4];
        attr.attrBars = new Image[4];
        attr.attrValues = new Text[4];
    }

    static void Runs(GameManager game)
    {
        GameObject endless = Make("EndLessLevelGameManger");
        // The tag is set before the components, on the object GameManager later holds as
        // EndLessManager.
        endless.tag = "EndLessLevelControl";
        // One landscape per scene environment (SceneEnvData ids 1 to 11), laid end to end by mesh length.
        endless.AddComponent<EndLessLevel>().LandScapePrefabs = Many(GameDefaultDataManager.Instance.SceneEnvData.Length, i => Prefab("LandScape" + i, typeof(MeshRenderer)));
        endless.AddComponent<UIGuideEndless>();
        SuperUIMsg super = Add<SuperUIMsg>("SuperManager");
        super.landScapePrefab = Prefab("SuperLandScape", typeof(MeshRenderer));
        game.EndLessManager = endless;
        game.SuperManager = super.gameObject;
        // Each special image has bare children 0 and 1 and a Text on child 2; EndlessSuperJobs
        // adds the fill Image to child 1 and hides the icon.
        super.AllSpcialImg = Many(5, i => Ui("SpecialImg" + i, typeof(Image), null, null, null, typeof(Text)));
    }
}
