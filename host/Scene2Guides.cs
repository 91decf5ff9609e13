// Scene 2, the guides' and the legacy and admin panels' jobs (new-player tutorial, mode intro tips, skill
// tutorial, achievement panel, online earnings, admin panel): the panels each one shows and hides, the
// guide buttons the tutorial shares with the store and the ammo panel, and the legacy panels' rows.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>An object that starts hidden.</summary>
    static GameObject Hidden(string name, Transform parent = null, System.Type component = null)
    {
        GameObject go = Ui(name, component, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>A hidden guide panel with its hidden steps, each showing its text; a tap on a step goes on.</summary>
    static GameObject[] GuideSteps(string name, Transform parent, UnityEngine.Events.UnityAction next, out GameObject guide, out Text[] texts)
    {
        GameObject panel = Hidden(name, parent);
        GameObject[] steps = Many(3, i => Hidden(name + "Step" + i, panel.transform, typeof(Button)));
        foreach (GameObject step in steps) step.GetComponent<Button>().onClick.AddPersistentListener(next);
        texts = steps.Select(step => Add<Text>("Text", step.transform)).ToArray();
        guide = panel;
        return steps;
    }

    static partial void GuideJobs()
    {
        // The new-player tutorial lifts the store's and the ammo panel's guide buttons, which those
        // panels hook to their second item.
        UserGuideCtrl tutorial = One<UserGuideCtrl>();
        Button charStep = Hidden("btnGuideStep", null, typeof(Button)).GetComponent<Button>();
        Button ammoStep = Hidden("btnAmmoStep", null, typeof(Button)).GetComponent<Button>();
        One<UICharacterList>().btnGuideStep = charStep;
        One<AmmoSelection>().btnGuideStep = ammoStep;
        tutorial.btnGuideStep = charStep.transform;
        tutorial.btnAmmoStep = ammoStep.transform;
        // It lifts the menu's store and ammo buttons above its mask, and puts them back.
        GameObject menuUI = One<UIManager>().MenuUI;
        tutorial.Exchange = menuUI.transform.Find("CharacterStoreButton");
        tutorial.ExchangeAmmo = menuUI.transform.Find("AmmoButton");
        tutorial.ExchangeParent = tutorial.ExchangeAmmoParent = menuUI.transform;

        // The level intro: three steps (steer, shoot, reach the end), each with the level's tip picture
        // (levels 1 and 2: the skill tutorial follows level 2's tip).
        UIGuideLevel level = One<UIGuideLevel>();
        level.steps = GuideSteps("LevelGuide", null, level.OnBtnNext, out level.guide, out Text[] levelTexts);
        level.step1Text = levelTexts[0];
        level.step2Text = levelTexts[1];
        level.step3Text = levelTexts[2];
        level.androidObj = level.steps.Select(step => Hidden("Android", step.transform, typeof(Image))).ToArray();
        level.iosObj = level.steps.Select(step => Hidden("Ios", step.transform)).ToArray();
        level.TipsSprites = new Sprite[2];

        // The night intro: three steps (batteries, big batteries, empty light).
        UIGuideEndless night = One<UIGuideEndless>();
        night.steps = GuideSteps("EndlessGuide", night.transform, night.OnBtnNext, out night.guide, out Text[] nightTexts);
        night.step1Text = nightTexts[0];
        night.step2Text = nightTexts[1];
        night.step3Text = nightTexts[2];

        // The skill tutorial's hints; the small hint shows its text.
        GameManager game = One<GameManager>();
        game.SkillGuideBG = Hidden("SkillGuideBG");
        game.HintOne = Hidden("HintOne");
        game.HintTwo = Hidden("HintTwo", game.SkillGuideBG.transform);
        game.FagerUIAni = Hidden("FagerUIAni", game.SkillGuideBG.transform);
        game.OneBtn = Hidden("OneBtn", null, typeof(Button));
        game.OneBtn.GetComponent<Button>().onClick.AddPersistentListener(game.CloseGuideOne);
        game.LittleHint = Ui("LittleHint", typeof(Text), game.SkillGuideBG.transform);
        // Releasing the skill at the end of the tutorial plays the release effect.
        CarMove car = One<CarMove>();
        if (car.GestureSkillEff == null) car.GestureSkillEff = Ui("GestureSkillEff", typeof(ParticleSystem));

        // The legacy achievement panel: the table loads first; nine rows (goal text 1, progress text 2,
        // reward text 4, claim button 5, hidden until a tier is reached) inside the hidden panel.
        GameObject message = Make("GameMessage");
        message.AddComponent<TaslAnalysis>();
        message.AddComponent<GameMessage>();
        TaskUIManager tasks = Add<TaskUIManager>("TaskUIManager");
        tasks.TaskBG = Hidden("TaskBG", tasks.transform);
        tasks.TaskParents = Make("TaskParents", tasks.TaskBG.transform);
        tasks.AllTaskPrefabs = Many(9, i => Ui("Task" + i, null, tasks.TaskParents.transform, null, typeof(Text), typeof(Text), null, typeof(Text), typeof(Button)));
        foreach (GameObject row in tasks.AllTaskPrefabs) row.transform.GetChild(5).gameObject.SetActive(false);

        // A claim reads the pressed button from the scene's EventSystem.
        if (One<EventSystem>() == null) Add<EventSystem>("EventSystem");

        // The legacy online earnings: the hidden earnings popup.
        Add<UserUIManager>("UserUIManager").EarningsImg = Hidden("EarningsImg");

        // The admin panel stays hidden until its tap code: level select (with the run's debug inputs),
        // mode, invincible and infinite-skill buttons, and the A/B inputs with their texts.
        SuperMode admin = One<SuperMode>();
        admin.LevelSelect = Hidden("LevelSelect", admin.transform);
        UIMenu menu = One<UIMenu>();
        menu.DebugLevel = Add<Text>("DebugLevel", admin.LevelSelect.transform);
        menu.SceneNum = Add<Text>("SceneNum", admin.LevelSelect.transform);
        menu.Shaketext = Add<Text>("Shaketext", admin.LevelSelect.transform);
        menu.Skilltext = Add<Text>("Skilltext", admin.LevelSelect.transform);
        admin.Dark = Hidden("Dark", admin.transform, typeof(Button)).GetComponent<Button>();
        admin.Super = Hidden("Super", admin.transform, typeof(Button)).GetComponent<Button>();
        admin.Wudi = Hidden("Wudi", admin.transform, typeof(Button)).GetComponent<Button>();
        admin.Wuxian = Hidden("Wuxian", admin.transform, typeof(Button)).GetComponent<Button>();
        admin.WudiText = Add<Text>("WudiText", admin.Wudi.transform);
        admin.WuxianText = Add<Text>("WuxianText", admin.Wuxian.transform);
        admin.ABENDLESSInput = Hidden("ABENDLESSInput", admin.transform);
        admin.ABSTAGEInput = Hidden("ABSTAGEInput", admin.transform);
        admin.SaveABButton = Hidden("SaveABButton", admin.transform, typeof(Button));
        admin.SaveABButton.GetComponent<Button>().onClick.AddPersistentListener(admin.SaveABConfig);
        admin.Wudi.onClick.AddPersistentListener(admin.wudiClick);
        admin.Wuxian.onClick.AddPersistentListener(admin.wuxianClick);
        // The six hidden spots that take the tap code.
        for (int spot = 0; spot < 6; spot++)
        {
            int index = spot;
            CallButton("CodeButton" + spot, admin.transform, () => admin.ButtonClick(index));
        }
        admin.ABENDLESS = Add<Text>("ABENDLESS", admin.ABENDLESSInput.transform);
        admin.ABSTAGE = Add<Text>("ABSTAGE", admin.ABSTAGEInput.transform);
    }
}
