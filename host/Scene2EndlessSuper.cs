// Scene 2, the Endless and Super runs' jobs (the night run and its batteries, the super run and its
// props, both results, pause, the reward chest): the road and battery prefabs the night run lays, its
// full-power effect, the super run's props, the result panels, the pause panel and the chest's panel.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    static partial void EndlessSuperJobs()
    {
        // The night run: road pieces laid end to end by mesh length, and the two batteries it pools.
        EndLessLevel endless = One<EndLessLevel>();
        endless.RoadPrefab = Prefab("EndlessRoad", typeof(MeshRenderer));
        endless.NormalBatteryPrefab = EndlessBattery("NormalBattery", BatteryType.Normal);
        endless.SuperBatteryPrefab = EndlessBattery("SuperBattery", BatteryType.Super);
        // The super battery's full-power effect.
        endless.EndLessFullPower = Add<EndLessFullPower>("EndLessFullPower");
        // The result panel shows at the end of the run: the video button, and a moment later the
        // collect button.
        GameObject endlessOver = Make("EndLessGameOverUI");
        endlessOver.SetActive(false);
        One<UIManager>().EndLessGameOverUI = endlessOver;
        endless.EndDoubleButton = Add<Button>("EndlessDoubleBtn", endlessOver.transform);
        endless.EndGetCoinButton = Add<Button>("EndlessGetBtn", endlessOver.transform);
        endless.GetBtn = endless.EndGetCoinButton.gameObject;
        endless.GetBtn.SetActive(false);
        // The light bar's frame flashes through its animator when the battery runs empty.
        endless.LightBatteryBG = Ui("LightBatteryBG", typeof(Image)).AddComponent<Animator>().GetComponent<Image>();

        // The super run's props, in the order of SuperPropList's prop_1 to prop_5 and the props'
        // timer icons (sprint, big bullets, shrink, shield, fire bombs), then the empty draw.
        SuperUIMsg super = One<SuperUIMsg>();
        string[] props = { "SprintProp", "Bulltlargen", "ShrinkProp", "InvincibleProp", "FireBombProp" };
        super.AllSpecialObj = Many(props.Length + 1, i => i < props.Length
            ? EngineLoop.BuildAsset(() => new GameObject(props[i]) { tag = props[i] })
            : Prefab("NoProp"));
        // A prop's pickup banner (background and name pictures) and its timer icon's fill (child 1).
        super.PropHintPrefabs = EngineLoop.BuildAsset(() => Ui("PropHint", typeof(Image), null, typeof(Image)));
        super.PropBG = new Sprite[3];
        super.PropNameImg = new Sprite[props.Length];
        super.EnglishPropNameImg = new Sprite[props.Length];
        foreach (GameObject icon in super.AllSpcialImg)
        {
            icon.transform.GetChild(1).gameObject.AddComponent<Image>();
            icon.SetActive(false);
        }
        // A prop adds 10 to the score. Sprint: speed 60 for 5 s, slowing down over its last second,
        // then 2 s more invincible; big bullets, the shrink (to half size), the shield and the fire
        // bombs last 5 s each.
        super.PropNum = 10;
        CarMove car = One<CarMove>();
        car.SprintCarMoveSpeed = 60f;
        car.SprintCarMoveSpeedTime = 5f;
        car.SprintdecreaseTime = 1f;
        car.SprintInvionMoveTime = 2f;
        car.BulletlargenTime = 5f;
        car.PLayerShrinkMultiple = 2f;
        car.PLayerShrinkMultipleTime = 5f;
        car.PLayerInvincibleTime = 5f;
        car.BulletBoomTime = 5f;
        // The fire bombs, pooled from Prefabs/BulletBoom and fired by their physics body.
        Resources.Prefabs["Prefabs/BulletBoom"] = () =>
        {
            GameObject shot = new GameObject("BulletBoom");
            shot.AddComponent<Rigidbody>();
            return shot;
        };
        // The shrink prop narrows the trail under each of the car's effects.
        foreach (Transform effect in car.transform.Find("Effects")) Make("Trail", effect).AddComponent<TrailRenderer>();
        // The super run lays copies of the scene's road piece end to end by its mesh length.
        super.Bumo_road = One<UIManager>().Bumo_road;
        // Its result panel, as the night run's.
        super.GameOver5 = Make("GameOver5");
        super.GameOver5.SetActive(false);
        super.BtnDoubleGet = Add<Button>("SuperDoubleBtn", super.GameOver5.transform);
        super.BtnGet = Add<Button>("SuperGetBtn", super.GameOver5.transform);
        super.GetBtn = super.BtnGet.gameObject;
        super.GetBtn.SetActive(false);

        // The pause panel: its mask, clear until a pause, fades in, then the panel shows.
        UIPause pause = Add<UIPause>("UIPause");
        pause.pauseMask = Ui("pauseMask", typeof(Image)).GetComponent<Image>();
        pause.pauseMask.color = new Color(0f, 0f, 0f, 0f);
        pause.pauseObj = Make("pauseObj");
        pause.pauseObj.SetActive(false);
        // The run's screens (normal, endless, super), shown as the run starts, each with the pause button.
        One<UIManager>().CommonUIManager = Hidden("CommonUIManager");
        endless.EndLessUI = Hidden("EndLessUI");
        super.SuperUIManager = Hidden("SuperUIManager");
        foreach (GameObject screen in new[] { One<UIManager>().CommonUIManager, endless.EndLessUI, super.SuperUIManager })
            CallButton("PauseButton", screen.transform, pause.GamePause);

        // The reward chest sits in its panel (shown and hidden whole) and opens through its animator.
        UIChest chest = One<UIChest>();
        GameObject chestPanel = Make("ChestPanel");
        chest.transform.SetParent(chestPanel.transform, false);
        chest.gameObject.AddComponent<Animator>();
        chestPanel.SetActive(false);
    }

    /// <summary>A battery: it hides its mesh and plays its particle when picked up.</summary>
    static GameObject EndlessBattery(string name, BatteryType type)
    {
        return EngineLoop.BuildAsset(() =>
        {
            GameObject battery = new GameObject(name);
            battery.AddComponent<MeshRenderer>();
            battery.AddComponent<EndLessLevelBattery>().batteryTyp = type;
            return battery;
        });
    }
}
