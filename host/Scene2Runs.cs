// Scene 2, the normal and boss runs' jobs (start and play a level, skill, wingman, pickups, clean-screen
// bomb, bosses, reward, revive, game over, skip): the shapes the run reads of the character models,
// wingmen, bullets and boss prefabs, and the scene values the revive reads.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>A field the scene leaves empty (Unity's None, set by the code at run time): the
    /// stand-in fills null fields with blanks, but keeps a destroyed object, which reads as null.</summary>
    static GameObject None()
    {
        GameObject none = new GameObject("None");
        Object.DestroyImmediate(none);
        return none;
    }

    static partial void RunJobs()
    {
        // The camera looks at the start of the track from behind the player (the steering drag
        // is measured at the player's depth from it).
        Camera.main.transform.position = new Vector3(0, 21.2f, -25f);
        Camera.main.transform.eulerAngles = new Vector3(20f, 0f, 0f);

        // The player: the root moves along the track (PLayerModle), its first child is the car
        // (CarMoveObj, a physics body), and the car's first child holds the character models
        // (AllMan): the menu's models, one per character, each with its skill, animator and
        // model kind; the run shows a model's third child (the skill charge picture).
        GameManager game = One<GameManager>();
        UtilsCtrl utils = One<UtilsCtrl>();
        CarMove car = One<CarMove>();
        car.gameObject.AddComponent<Rigidbody>();
        car.gameObject.AddComponent<Animator>();
        game.PLayerModle = car.transform.parent.gameObject;
        game.CarMoveObj = car.gameObject;
        foreach (GameObject model in utils.charObject)
        {
            model.AddComponent<PLayerModleAnimator>().modletype = ModleType.Ohter;
            while (model.transform.childCount < 3) Make(model.name + "_" + model.transform.childCount, model.transform);
        }
        // The car's effects past the trails (child 1): the run ends hide children 18 to 26.
        for (int i = car.transform.childCount; i <= 26; i++) Make("CarEffect" + i, car.transform);
        // The wingmen the player picks before the run.
        game.LJman_One = None();
        game.LJman_Two = None();

        UIManager ui = One<UIManager>();
        // The player the revive hides and shows again.
        ui.ParentObj = game.PLayerModle;
        // The level's end marker, found by its name and hit by its tag.
        ui.EndOBJ = Prefab("End");
        ui.EndOBJ.tag = "EndSuccess";
        // The three coin piles laid along the track, each a coin pig that the bullets break.
        ui.MoneyLV = Many(3, i => EngineLoop.BuildAsset(() =>
        {
            GameObject pile = new GameObject("MoneyLV" + i);
            Add<MoneyLib>("pig", pile.transform).gameObject.AddComponent<BoxCollider>();
            return pile;
        }));
        // Revives are offered (0; with 1 every death is final).
        ui.ResurgenceCount = 0;
        // The revive panel, shown a moment after a death: its button, marked with a life or a video.
        ui.gameover = Hidden("gameover");
        ui.BtnResurgence = Add<Button>("BtnResurgence", ui.gameover.transform);
        ui.LittleHeart = Hidden("LittleHeart", ui.BtnResurgence.transform);
        ui.LookTvUI = Hidden("LookTvUI", ui.BtnResurgence.transform);
        // Its other buttons: no thanks (the countdown shows it at 3), play again, the last level
        // and back to the menu.
        ui.BtnNoThank = CallButton("BtnNoThank", ui.gameover.transform, ui.FHtoGameOver);
        ui.BtnNoThank.gameObject.SetActive(false);
        ui.BtnAgain = CallButton("BtnAgain", ui.gameover.transform, ui.BtnAgainGame);
        ui.BtnLastLevel = CallButton("BtnLastLevel", ui.gameover.transform, ui.DirectToLastLevel);
        ui.GameOverBtnBack = CallButton("GameOverBtnBack", ui.gameover.transform, ui.Gameover);
        // The offer to pass a level lost too often: watch a video, or not.
        ui.GameOverLosePassBG = Hidden("GameOverLosePassBG");
        ui.LookMVPassLevle = CallButton("LookMVPassLevle", ui.GameOverLosePassBG.transform, ui.BtnOnclickLookMVPassLevel);
        ui.No_LookMVPassLevel = CallButton("No_LookMVPassLevel", ui.GameOverLosePassBG.transform, ui.BtnOnClick_No_LookMvPassLevel);
        // The end-of-level camera rigs.
        ui.GameOverCamera = Prefab("GameOverCamera", typeof(GameOverCamera));
        ui.PerfectGameOverCamera = Prefab("PerfectGameOverCamera", typeof(GameOverCamera));
        // The coins knocked down this run, as the scene's counter starts.
        ui.DropMoneyText = Add<Text>("DropMoneyText");
        ui.DropMoneyText.text = "0";
        // A released skill's banner (background and name pictures) and its icons, by the sprite
        // numbers the skills use (0 to 17).
        ui.PropHintPrefabs = EngineLoop.BuildAsset(() => Ui("SkillHint", typeof(Image), null, typeof(Image)).AddComponent<PropHint>().gameObject);
        ui.PropBG = new Sprite[3];
        ui.PropNameImg = new Sprite[18];
        ui.AllSkillSprite = new Sprite[18];
        ui.AllSkilSpriteBlick = new Sprite[18];
        // The two flickers of a charged skill.
        ui.SkillSkillFlicker = new GameObject[2];

        // The level-end tally: its rating animation, its claim button and three stars.
        CommonEndManager end = One<CommonEndManager>();
        end.ShowEvaluate = Ui("ShowEvaluate", typeof(Animator));
        end.AllBtn = new GameObject[1];
        end.AllStar = new GameObject[3];

        // The claim button's pictures: ×3, ×5 and ×10.
        One<UIRewads>().claimSprites = new Sprite[3];

        // The road's gold box: a bullet opens it (it animates) and it drops the ticket of the
        // box sequence's entry: coins, gems, ×10, night, super or trial (the entry's ID - 1).
        string[] tickets = { "BoxJinBi", "BoxZuanShi", "TenMustipleTicket", "BoxHeiYe", "BoxChaoJi", "BoxShiYong" };
        ui.RoadSurface = EngineLoop.BuildAsset(() =>
        {
            GameObject box = new GameObject("RoadSurface") { tag = "GoldBox" };
            box.AddComponent<Animator>();
            box.AddComponent<BoxCollider>();
            box.AddComponent<GoldBox>().DropObj = Many(tickets.Length, i => EngineLoop.BuildAsset(() =>
            {
                GameObject ticket = new GameObject(tickets[i]) { tag = tickets[i] };
                ticket.AddComponent<ObjMove>();
                return ticket;
            }));
            return box;
        });

        // The clean-screen bomb: the run's button (shown from level 3) fires the bomb the player
        // carries, which charges (child 1) and blasts (child 0) ahead of the car.
        CleanScreen bomb = One<CleanScreen>();
        bomb.transform.SetParent(car.transform, false);
        for (int i = 0; i < 2; i++) Add<ParticleSystem>("CleanScreen" + i, bomb.transform);
        CleanScreenButton button = Add<CleanScreenButton>("CleanScreenButtonNormal");
        button.CleanScreen = bomb.gameObject;
        button.Amount = Add<Text>("Amount", button.transform);
        game.CleanScreenButtonNormal = button.gameObject;
        button.gameObject.SetActive(false);

        // A boss level's gate: passing it sounds the warning, whose animation brings the boss in.
        ui.BossEnchantment = Prefab("BossEnchantment");
        ui.BossEnchantment.tag = "BossOrigin";
        car.BossComeWarming = Ui("BossComeWarming", typeof(bosswaning));
        car.BossComeWarming.SetActive(false);

        // The bosses' health bar: its picture, the current fill (child 0) and its gradient.
        HpManager hp = One<HpManager>();
        hp.BossHpImage = Ui("BossHpImage", typeof(Image), null, typeof(Image));
        Add<Image>("Gradient", hp.BossHpImage.transform.GetChild(0));
        // The boss's motto banner (its text on child 0).
        car.BossCoupletText = Ui("BossCoupletText", null, null, typeof(Text));
        car.BossCoupletText.SetActive(false);
        // The bosses in turn, as their ends write the next one: tank (0), plane (3), monkey (4),
        // fish (7), tank again; the pig (1) and the rabbits (2, 5) keep coming once reached.
        car.MonkeyBossNum = 4;
        car.TankBoss = TankBoss();
        car.PLaneBoss = PlaneBoss();
        car.PigBoss = PigBoss();
        car.MonkeyBoss = MonkeyBoss();
        car.boss = RabbitBoss<boss>("BOSS_TuZ");
        car.superTuZiBoss = RabbitBoss<SuperBossTuZi>("BOSS_TuZSuper");
        car.YuJingBoss = FishBoss();
        // The road boards: each has a fence (child 0) that rises for the rabbits' arena.
        Make("Fence", ui.Bumo_road.transform).SetActive(false);
        // The rabbits' shield bar (its fill on child 0).
        ui.BossShield = Ui("BossShield", null, null, typeof(Image));
        // The gem a rabbit leaves at the end of its fight (hidden as the level ends).
        Make("BossZuanShi");
        // The plane's bouncing balls, pooled from Prefabs/BossJumpBoll.
        Resources.Prefabs["Prefabs/BossJumpBoll"] = () =>
        {
            GameObject ball = new GameObject("BossJumpBoll") { tag = "BossJumpBullet" };
            ball.AddComponent<MeshRenderer>();
            ball.AddComponent<SphereCollider>();
            ball.AddComponent<Rigidbody>();
            return ball;
        };
        // The plane's shield bar (its fill on child 0).
        ui.PlaneBossShield = Ui("PlaneBossShield", null, null, typeof(Image));
        ui.PlaneBossShield.SetActive(false);
        // A hit's damage number, pooled from Prefabs/CubeHp.
        Resources.Prefabs["Prefabs/CubeHp"] = () => Ui("CubeHp", typeof(Text)).AddComponent<EffectPool>().gameObject;
        // The level-complete panel (its third child: the boss title), hidden until a win.
        ui.GameSuccess = Ui("GameSuccess", null, null, null, null, null);
        ui.GameSuccess.SetActive(false);
        // Its buttons: take the reward, or watch a video for the multiple (its picture and text).
        ui.BtnGetMoney = CallButton("BtnGetMoney", ui.GameSuccess.transform, ui.GetMoney);
        ui.BtnDoubleGetMoney = CallButton("BtnDoubleGetMoney", ui.GameSuccess.transform, ui.DoubleGetMoney);
        ui.DoubleGetBtn = ui.BtnDoubleGetMoney.gameObject.AddComponent<Image>();
        ui.DoubleBtnGetMoney = Add<Text>("DoubleBtnGetMoney", ui.BtnDoubleGetMoney.transform);
        // The plane boss's own road: its boards are laid again ahead of the player.
        end.BossdiejiaRoad = Make("BossdiejiaRoad");
        ui.boards = Many(ui.StartInitBoardNums, i => Ui("BossRoadBoard" + i, typeof(MeshRenderer), end.BossdiejiaRoad.transform));
        end.BossdiejiaRoad.SetActive(false);

        // The wingmen, one per character: each fires from its first child's first child and turns
        // by its first child's WingManRotate.
        WingWanManager wing = One<WingWanManager>();
        wing.AllMan = Many(Characters, i => EngineLoop.BuildAsset(() =>
        {
            GameObject man = new GameObject("WingMan" + i);
            man.AddComponent<WingMan>();
            Ui("Body", typeof(WingManRotate), man.transform, null, null);
            return man;
        }));
        wing.AllManSprite = new Sprite[Characters];
        wing.WingManHudun = Ui("WingManHudun", typeof(Animator));
        // The scoring trigger the player carries: blocks knocked into it count for the level.
        Make("DestroyGame", game.PLayerModle.transform).AddComponent<DestroyGame>();
        // The wingmen's places: two follow points beside the player, an orbit around the car.
        game.FollowPosOne = Make("FollowPosOne", game.PLayerModle.transform);
        game.FollowPosOne.transform.localPosition = new Vector3(-3, 0, 0);
        game.FollowPosTwo = Make("FollowPosTwo", game.PLayerModle.transform);
        game.FollowPosTwo.transform.localPosition = new Vector3(3, 0, 0);
        wing.RotateTarget = Make("RotateTarget", car.transform);
        wing.RotateWingMan = Make("RotateWingMan", car.transform);
        wing.RotateWingMan.transform.localPosition = new Vector3(3, 0, 0);

        // The bullets, one pool per ammo (Green<secondId - 1>); the skills animate them and show
        // and hide their nine children.
        for (int n = 0; n < DataCtrl.Instance.AmmoLists.Count; n++)
            Resources.Prefabs["Prefabs/Green" + n] = () =>
            {
                GameObject shot = new GameObject("Green");
                shot.AddComponent<MeshRenderer>();
                shot.AddComponent<BoxCollider>();
                shot.AddComponent<Rigidbody>();
                shot.AddComponent<Animator>();
                shot.AddComponent<bullet>();
                shot.tag = "Bullet";
                for (int i = 0; i < 9; i++) Make("Skill" + i, shot.transform);
                return shot;
            };
    }

    /// <summary>The tank: the rig that plays its entrance (the tank's parent) under the root that keeps
    /// its distance; the tank itself (hit by bullets, tagged BossTank) with its body mesh (child 0),
    /// its laser's collider holding the laser effect, its shells and the road pieces it drops.</summary>
    static GameObject TankBoss()
    {
        return EngineLoop.BuildAsset(() =>
        {
            GameObject root = new GameObject("TankBoss");
            GameObject rig = Ui("TankRig", typeof(Animator), root.transform);
            GameObject tankObject = Ui("Tank", typeof(Animator), rig.transform, typeof(MeshRenderer), typeof(BoxCollider));
            tankObject.tag = "BossTank";
            tankObject.AddComponent<BoxCollider>();
            tankObject.AddComponent<Rigidbody>();
            BossTank tank = tankObject.AddComponent<BossTank>();
            tank.animator = tankObject.GetComponent<Animator>();
            tank.skillEffect = Add<ParticleSystem>("Laser", tankObject.transform.GetChild(1));
            tank.BehavioursPro = new[] { 0.4f, 0.4f, 0.1f, 0.1f };
            tank.BossBulletPrefab = EngineLoop.BuildAsset(() =>
            {
                GameObject shell = new GameObject("TankShell") { tag = "BossTankBullet" };
                shell.AddComponent<BoxCollider>();
                shell.AddComponent<BossTankBullet>();
                return shell;
            });
            tank.WheelPrefabs = new[] { EngineLoop.BuildAsset(() =>
            {
                GameObject wheel = new GameObject("TankWheel");
                wheel.AddComponent<MeshRenderer>();
                wheel.AddComponent<PrefabLib>();
                return wheel;
            }) };
            return root;
        });
    }

    /// <summary>The plane (tagged PLaneBoss, hit by bullets): its body (child 0), skin (child 1, holding
    /// the two pieces that fly off when it dies), the four dizzy effects (2 to 5) and the flame (6);
    /// the jump pad it drops (landing on the pad's child 7) with the spring that jumps onto it, the
    /// small plane of its fall, the road pieces and the four colours of the balls it throws.</summary>
    static GameObject PlaneBoss()
    {
        return EngineLoop.BuildAsset(() =>
        {
            GameObject root = new GameObject("PLaneBoss") { tag = "PLaneBoss" };
            root.AddComponent<Animator>();
            root.AddComponent<BoxCollider>();
            root.AddComponent<MeshRenderer>();
            PLaneBoss plane = root.AddComponent<PLaneBoss>();
            Make("Body", root.transform);
            GameObject skin = Ui("Skin", typeof(SkinnedMeshRenderer), root.transform);
            for (int i = 2; i <= 6; i++) Make((i < 6 ? "Dizzy" : "Flame") + i, root.transform).SetActive(false);
            plane.deadBody = Add<DeadEffect>("DeadBody", skin.transform).transform;
            plane.deadHand = Add<DeadEffect>("DeadHand", skin.transform).transform;
            GameObject pad = EngineLoop.BuildAsset(() => Ui("JumpPad", null, null, new System.Type[8]));
            plane.firstJump = pad;
            plane.SecondJump = new[] { pad };
            plane.ThirdJump = new[] { pad };
            plane.BoomTanHuang = Prefab("BoomTanHuang", typeof(PLaneBossJumpBoom));
            GameObject lib = Prefab("PlaneLib", typeof(PrefabLib));
            plane.FirestLibs = new[] { lib };
            plane.SecondLibs = new[] { lib };
            plane.ThridLibs = new[] { lib };
            plane.JumpBollMaterial = new Material[4];
            plane.BollYinYing = Prefab("BollYinYing", typeof(BollYinYing));
            return root;
        });
    }

    /// <summary>A boss that keeps its distance through its parent (the root): the boss itself, tagged
    /// BossTank as the clean-screen bomb finds it, with its body mesh on child 0.</summary>
    static T GroundBoss<T>(string name, out GameObject root) where T : Component
    {
        root = new GameObject(name);
        GameObject bossObject = Ui(name + "Body", typeof(Animator), root.transform, typeof(MeshRenderer));
        bossObject.tag = "BossTank";
        bossObject.AddComponent<BoxCollider>();
        return bossObject.AddComponent<T>();
    }

    /// <summary>The gold pig (timed, it runs away): the coin pigs it throws and their hit effects,
    /// its two behaviours (wait, throw).</summary>
    static GameObject PigBoss()
    {
        return EngineLoop.BuildAsset(() =>
        {
            BossPig pig = GroundBoss<BossPig>("PigBoss", out GameObject root);
            pig.animator = pig.GetComponent<Animator>();
            pig.BehavioursPro = new[] { 0.5f, 0.5f };
            pig.BossPigBulletPrefab = EngineLoop.BuildAsset(() => Ui("PigBullet", typeof(MeshRenderer)).AddComponent<BossPigBullet>().gameObject);
            pig.HitEffectPrefab = EngineLoop.BuildAsset(() => Ui("PigHit", typeof(ParticleSystem)).AddComponent<BossPigHitEffect>().gameObject);
            return root;
        });
    }

    /// <summary>The monkey: the bananas it throws, the buckets (a mesh on child 0) and banana road
    /// it drops, its five behaviours (wait, throw, buckets, drop, eat) at full and at low health.</summary>
    static GameObject MonkeyBoss()
    {
        return EngineLoop.BuildAsset(() =>
        {
            BossMonkey monkey = GroundBoss<BossMonkey>("MonkeyBoss", out GameObject root);
            monkey.animator = monkey.GetComponent<Animator>();
            monkey.BehavioursPro = new[] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };
            monkey.LowBloodBehavioursPro = new[] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };
            monkey.BulletPrefab = Prefab("Banana", typeof(BossMonkeyBullet));
            monkey.BucketPrefab = EngineLoop.BuildAsset(() => Ui("Bucket", typeof(BossMonkeyBucket), null, typeof(MeshRenderer)));
            monkey.BananaLibPrefab = Prefab("BananaLib", typeof(BossMonkeyBananaLib));
            return root;
        });
    }

    /// <summary>A rabbit (tagged Boss, hit by bullets): its dizzy effect (child 0), shield (1) and the
    /// shield's top (2), its skin that flashes when hit, holding the two pieces that fly off when it
    /// dies; its bullets, the row of orbs and the last rain (tagged as the player's collisions read
    /// them), seven materials it colours; the super rabbit's hat-riding numbers and jump traps.</summary>
    static GameObject RabbitBoss<T>(string name) where T : Component
    {
        return EngineLoop.BuildAsset(() =>
        {
            GameObject root = Ui(name, typeof(Animator), null, null, null, null);
            root.tag = "Boss";
            root.AddComponent<BoxCollider>();
            T rabbit = root.AddComponent<T>();
            GameObject skin = Ui("Skin", typeof(SkinnedMeshRenderer), root.transform);
            Transform deadBody = Add<DeadEffect>("DeadBody", skin.transform).transform;
            Transform deadHand = Add<DeadEffect>("DeadHand", skin.transform).transform;
            GameObject bullet = RabbitBullet("BossBullet", "BossBullet");
            GameObject rain = RabbitBullet("BossEndBullet", "bossEndBullet");
            rain.GetComponent<BossBullet>().isBossEndBullet = true;
            if (rabbit is boss plain)
            {
                plain.BOSS_bulletColor = skin;
                plain.deadBody = deadBody;
                plain.deadHand = deadHand;
                plain.bossMaterialSelf = new Material[7];
                plain.BOSS_bullet = bullet;
                plain.BOSS_bulletEndFire = rain;
                plain.RowBossBullet = EngineLoop.BuildAsset(() =>
                {
                    GameObject row = new GameObject("RowBossBullet");
                    for (int i = 0; i < 5; i++) RabbitBullet("BossBullet", "BossBullet").transform.SetParent(row.transform, false);
                    return row;
                });
            }
            else if (rabbit is SuperBossTuZi super)
            {
                super.BOSS_bulletColor = skin;
                super.deadBody = deadBody;
                super.deadHand = deadHand;
                super.bossMaterialSelf = new Material[7];
                super.BOSS_bullet = bullet;
                super.BOSS_bulletEndFire = rain;
                super.BOSS_bullet_Rig = RabbitBullet("BossBulletRig", "BossSuperTuZibulletRig");
                // The health number that follows its hats, and the traps its jumps drop.
                super.FollowText = Prefab("FollowText", typeof(TEXTfOLLOW));
                super.AllNarrowLibs = new[] { Prefab("NarrowLib") };
                super.AllDropLibs = new[] { Prefab("DropLib") };
            }
            return root;
        });
    }

    static GameObject RabbitBullet(string name, string tag)
    {
        return EngineLoop.BuildAsset(() =>
        {
            GameObject shot = new GameObject(name) { tag = tag };
            shot.AddComponent<SphereCollider>();
            shot.AddComponent<Rigidbody>();
            BossBullet bossBullet = shot.AddComponent<BossBullet>();
            // The boss it belongs to is set when the super rabbit fires its rain.
            bossBullet.Boss = None();
            // Its health, shown on the two sides of the shot.
            bossBullet.TitleHptext = Add<TextMesh>("HpText", shot.transform);
            bossBullet.TitleHptext_2 = Add<TextMesh>("HpText2", shot.transform);
            return shot;
        });
    }

    /// <summary>The fish (tagged BossYuJing, hit by bullets): its model's animator on child 0, the
    /// part that flashes when hit, the bullets it fires and the lucky bag it leaves.</summary>
    static GameObject FishBoss()
    {
        return EngineLoop.BuildAsset(() =>
        {
            GameObject root = Ui("YuJingBoss", typeof(BoxCollider), null, typeof(Animator));
            root.tag = "BossYuJing";
            YuJingBoss fish = root.AddComponent<YuJingBoss>();
            fish.BeHitMan = Ui("BeHitMan", typeof(MeshRenderer), root.transform);
            fish.BossBullet = Prefab("YuJingBullet", typeof(YuJingBullet));
            fish.FuDaiitem = Prefab("FuDai");
            return root;
        });
    }
}
