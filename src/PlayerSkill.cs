/*
 * Runs the player's charged skill. Update watches the UI skill bar, shows the full-charge effects
 * once its fill reaches 1, and on a mouse or touch release applies the effect chosen by
 * CurrentSkill and by the selected character's skill_se variant. Each effect changes state held on
 * other singletons: bullet and speed values on Test._instance, the state and fire pattern on
 * CarMove._instance, and the text, banner and icon on UIManager._instance. The public ending
 * coroutines put those values back to their GameManager or ammo defaults. They then go through
 * AllSkillevent, whose delayed call to SkillCDevent clears IsFull so another release can happen.
 * The CD methods drain the bar with a DOTween tween, and boss fights take separate paths that
 * damage the boss through SkillReduceBossHp.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Several effects reach sibling objects by index through transform.parent.parent.GetChild(n),
/// using indices 18, 19, 20, 24, 25 and 26. The child order under this object's grandparent must
/// stay fixed for those effects to toggle the right objects.
/// </summary>
public class PlayerSkill : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other components can read it from their Start onward; a later instance
    /// replaces an earlier one.
    /// </summary>
    public static PlayerSkill _instance;
    /// <summary>
    /// Energy count that SkillCDevent resets after each skill: 300 when SuperMode.Infinite is 1,
    /// otherwise 0.
    /// </summary>
    public float AddEnergyNum = 1;
    /// <summary>
    /// Divisor that turns AddEnergyNum into a bar fraction in SkillCDevent; with the defaults, 1 /
    /// 50 gives 0.02.
    /// </summary>
    public float SumEnergyNum = 50;
    /// <summary>
    /// Selects the branch of the release switch in Update. None, EnergyUp, ScoreUp and MoneyUp get
    /// only the shared release steps and no effect of their own.
    /// </summary>
    public SkillType CurrentSkill;
    /// <summary>
    /// Latch for a running skill. It is set true on release and cleared only in SkillCDevent, so
    /// while it is true Update ignores further releases even though the bar still reads full.
    /// </summary>
    public bool IsFull;
    public bool isScatter;
    /// <summary>
    /// Base run speed, set to 30 in Start. ChongCi multiplies it for the sprint, and
    /// RecoverMoveSpeed returns the speed to it.
    /// </summary>
    float LastCarMoveSpeed;
    public GameObject EnergyObj;
    /// <summary>
    /// Raised by the firing skills on release, and by DestroyObj after a delay. The coroutines that
    /// restore normal bullets lower it again.
    /// </summary>
    public bool isRapidBulletEff;
    /// <summary>
    /// Gates SkillFullEff in Update while the bar is full. Both sprints and the Psyesis variants
    /// with skill_se 2 or 3 turn it off; the double-gun, scatter, rapid-fire, scattering-fire and
    /// other Psyesis variants turn it back on.
    /// </summary>
    public bool isReleaseBQs = true;
    public GameObject ShieldEffect;
    public GameObject Skillbar_parent;
    public bool isBoomSelfStartBoom;
    public bool isAddEnergy;
    public bool isNum;

    /// <summary>
    /// Start value of every CD tween. The tweens only read it and write to the bar fill, so it
    /// keeps its value of 1.
    /// </summary>
    public float ReadTime = 1;

    void Awake()
    {
        // Awake runs before any Start, so _instance is ready when other components start.
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The sprint speed and its restore both depend on this value; for example, ChongCi with
        // SprintCarMoveSpeed 2 gives 30 × 2 = 60.
        LastCarMoveSpeed = 30;
        // Each run begins with an empty bar, so the full-charge branch in Update stays off until
        // the bar fills.
        UIManager._instance.Skill_bar.fillAmount = 0;
    }

    public Coroutine ShrinkPropCor;
    public Coroutine InvinciblePropCor;

    // Update is called once per frame
    void Update()
    {
        // While the boss whose type equals YuJingBossNum is present, the whole skill system
        // pauses: no camera follow, no full-charge UI and no release.
        if (DataCtrl.Instance.BossTypeNum == CarMove._instance.YuJingBossNum && CarMove._instance.isBossBired)
        {
            return;
        }

        // While SkillChongCi runs, the camera is placed every frame at height 21.2 and 25.5 units
        // behind the player model on z. A DOMove with duration 0 reaches its target at once.
        // SprintBoss clears the flag when its one-second dash ends.
        if (isBossLvSprint)
        {
            //跟随相机移动
            Camera.main.transform.DOMove(new Vector3(0, 21.2f, GameManager._instance.PLayerModle.transform.position.z - 25.5f), 0);
        }

        // When the new-user flow forbids skills, the charge display below is neither shown nor
        // hidden, so it keeps whatever state it had.
        if(!OpenNewUserContent.Instance.CanUseSkill())
        {
            return;
        }
        // Full-charge display. It runs on every frame while the fill is at least 1 and turns on
        // the hint, icon and flicker objects. The else branch turns off only three of them;
        // AllSkillevent hides the rest.
        if (UIManager._instance.Skill_bar.fillAmount >= 1)
        {
            // On level 2, with the skill guide not yet passed, the guide is shown on every frame
            // the bar is full. CloseGuideTwoEnd runs on the frame of release.
            if (DataCtrl.Instance.PassSkillGuide == 0 && UIManager._instance.LevelNum == 2 )//新手指导技能
            {
                GameManager._instance.ShowGuideTwo();
            }
            CarMove._instance.SkillHintAni.SetActive(true);//Bossbuff技能充满显示
            UIManager._instance.UISkillIcon.SetActive(true);//充满技能显示
            UIManager._instance.SkillFlicker.SetActive(true);//充满闪烁的UI
            UIManager._instance.SkillShanShuo.SetActive(true);//小怪的UI闪烁
            CarMove._instance.SkillUIthunder.SetActive(true);
            // After a sprint or a Psyesis variant with skill_se 2 or 3, this keeps the effect
            // hidden on the next full charge until some skill sets isReleaseBQs true again.
            if (isReleaseBQs)
            {
                CarMove._instance.SkillFullEff.SetActive(true);
            }
            // For the model named body_mod_39, the full-charge effect is moved to a fixed local
            // offset; other models keep its current position.
            if (transform.name == "body_mod_39")
            {
                CarMove._instance.SkillFullEff.transform.localPosition = new Vector3(0, 7.6f, -1.52f);
            }
            // Plays the charge-complete sound once per charge. AllSkillevent clears isXuLiFull so
            // the next full charge plays it again.
            if (!isXuLiFull)
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.XuLiFull);
                isXuLiFull = true;
            }
        }
        else
        {
            CarMove._instance.SkillHintAni.SetActive(false);//Bossbuff技能充满显示
            CarMove._instance.SkillUIthunder.SetActive(false);
            UIManager._instance.SkillShanShuo.SetActive(false);//小怪的UI闪烁
        }
        // Release needs all of these: a full bar, no skill running (IsFull false), the frame on
        // which mouse button 0 is released, no block from CarMove.NoCanRelease, and no guide in
        // progress. GetMouseButtonUp is true on one frame only, so one release triggers once.
        if (UIManager._instance.Skill_bar.fillAmount >= 1 && !IsFull && Input.GetMouseButtonUp(0) && !CarMove._instance.NoCanRelease
            && !GameManager._instance.isGuide)
        {
            if (DataCtrl.Instance.PassSkillGuide == 0 && UIManager._instance.LevelNum == 2)
            {
                GameManager._instance.CloseGuideTwoEnd();
            }
            // Marks a skill in progress; AllSkillevent clears it.
            isshifangjineng = true;
            CarMove._instance.GestureSkillEff.gameObject.SetActive(true);
            CarMove._instance.GestureSkillEff.GetComponent<ParticleSystem>().Play();
            // After 0.2 seconds, one of two flicker UI objects is picked at random and shown.
            StartCoroutine(showUIeff());
            // Model body_mod_16 has an extra child at index 3. It is shown for the skill and
            // hidden again in AllSkillevent.
            if (GameManager._instance.playerskillMan.name == "body_mod_16")
            {
                GameManager._instance.playerskillMan.transform.GetChild(3).gameObject.SetActive(true);
            }
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BigAttack);
            // From here until SkillCDevent, IsFull blocks a second release even though the bar
            // still reads full.
            IsFull = true;
            UIManager._instance.SkillPassiveEff.SetActive(true);

            // Each branch sets the description text, a PropUI banner (background and name indices)
            // and the icon through ShowAllUIsprites, then adjusts shared bullet or movement
            // values. With the default text version the text is localized. With any other version,
            // skill_se 2 and 3 mostly get their own literal text and banner index.
            switch (CurrentSkill)
            {
                case SkillType.None:
                case SkillType.EnergyUp:
                case SkillType.ScoreUp:
                case SkillType.MoneyUp:
                    break;
                // Sprint. With a boss present, the car body is made kinematic, and for the plane
                // boss its constraints are set to FreezeAll. recoverInv later relaxes FreezeAll to
                // FreezeRotation and turns kinematic off again.
                case SkillType.Sprint:
                    if (CarMove._instance.isBossBired)
                    {
                        if(DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
                        {
                            GameManager._instance.CarMoveObj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                        }
                        GameManager._instance.CarMoveObj.GetComponent<Rigidbody>().isKinematic = true;
                    }
                    // The same four Close calls come before the no-boss flash jump; both skills
                    // then set their own CarMove state.
                    CarMove._instance.CloseJumpStageInv();
                    CleanScreen._instance.CloseCleanInv();

                    CarMove._instance.CloseInv();
                    UIManager._instance.CloseInv();
                    // Choice of sprint. With the plane boss, a dizzy boss gets the boss dash
                    // (SkillChongCi) and an active one gets the plain sprint (ChongCi). Any other
                    // boss always gets the boss dash, and with no boss the plain sprint runs.
                    if (CarMove._instance.isBossBired)
                    {
                        if (DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
                        {
                            if(GameManager._instance.BossTarget.transform.GetComponent<PLaneBoss>().isDizziness)
                            {
                                SkillChongCi();
                            }
                            else
                            {
                                ChongCi();
                            }
                        }
                        else
                        {
                            SkillChongCi();
                        }
                    }
                    else
                    {
                        ChongCi();
                    }
                    break;
                // Double-gun skill. skill_se 2 and 3 set BulletInstance to generation × 0.8 and ×
                // 3; with generation 0.5 that gives 0.4 or 1.5. BulletChange later resets these
                // two to generation. skill_se 1 and unknown variants leave BulletInstance
                // unchanged.
                case SkillType.BulletLargen: //双枪
                    // The version is compared with its default value as well as with
                    // versionDefault, so an unset version takes the localized-text path.
                    if (DataCtrl.Instance.GameSkillTextVersion == default(GameSkillTextVersion) || DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
                    {
                        UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.bullettext;
                        PropUI(1, 0);
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            ShowAllUIsprites(1);

                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            ShowAllUIsprites(12);
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 0.8f;
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            ShowAllUIsprites(13);
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 3;
                        }
                        else
                        {
                            ShowAllUIsprites(1);
                        }
                    }
                    else
                    {
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            ShowAllUIsprites(1);
                            PropUI(1, 0);
                            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.bullettext;
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            // In this text version, skill_se 2 and 3 use literal description
                            // strings and their own banner name index (12 or 13) instead of banner
                            // 0.
                            UIManager._instance.SkillDes.text = "螺旋弹";
                            PropUI(1, 12);
                            ShowAllUIsprites(12);
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 0.8f;
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            UIManager._instance.SkillDes.text = "金雷";
                            PropUI(1, 13);
                            ShowAllUIsprites(13);
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 3;
                        }
                        else
                        {
                            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.bullettext;
                            ShowAllUIsprites(1);
                            PropUI(1, 0);
                        }
                    }
                    // isAddHeavy and isRapidBulletEff stay on until BulletChange clears them after
                    // BulletlargenTime.
                    CarMove._instance.isAddHeavy = true;
                    isRapidBulletEff = true;
                    UtilsCtrl.Instance.Vibrate(0);
                    isReleaseBQs = true;
                    break;
                // Scatter skill. It picks a fire pattern by skill_se (BulletFirePosType 3, 2 or 5)
                // and a BulletInstance, then sets speed 150 and lifetime 1.5 for every variant.
                // ThreeBulletToCommonBullt later restores pattern 1, throwFoce speed, the ammo's
                // fade time and generation.
                case SkillType.ScatBullet:
                    isRapidBulletEff = true;
                    if (DataCtrl.Instance.GameSkillTextVersion == default(GameSkillTextVersion) || DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
                    {
                        UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Morebullets;
                        PropUI(0, 1);
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            ShowAllUIsprites(2);
                            CarMove._instance.BulletFirePosType = 3;
                            // skill_se 1 and unknown variants use a fixed 0.3 instead of a
                            // multiple of generation.
                            Test._instance.BulletInstance = 0.3f;
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            ShowAllUIsprites(14);
                            CarMove._instance.BulletFirePosType = 2;
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 0.6f;
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            ShowAllUIsprites(15);
                            CarMove._instance.BulletFirePosType = 5;
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 1.5f;
                        }
                        else
                        {
                            ShowAllUIsprites(2);
                            CarMove._instance.BulletFirePosType = 3;
                            Test._instance.BulletInstance = 0.3f;
                        }
                    }
                    else
                    {
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Morebullets;
                            ShowAllUIsprites(2);
                            PropUI(0, 1);
                            CarMove._instance.BulletFirePosType = 3;
                            Test._instance.BulletInstance = 0.3f;
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            // The alternate text version gives skill_se 2 and 3 literal text and
                            // banners 14 and 15. skill_se 1 and unknown variants keep the
                            // localized text and banner 1.
                            UIManager._instance.SkillDes.text = "月弧";
                            ShowAllUIsprites(14);
                            PropUI(0, 14);
                            CarMove._instance.BulletFirePosType = 2;
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 0.6f;
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            UIManager._instance.SkillDes.text = "耀光";
                            ShowAllUIsprites(15);
                            PropUI(0, 15);
                            CarMove._instance.BulletFirePosType = 5;
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 1.5f;
                        }
                        else
                        {
                            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Morebullets;
                            ShowAllUIsprites(2);
                            PropUI(0, 1);
                            CarMove._instance.BulletFirePosType = 3;
                            Test._instance.BulletInstance = 0.3f;
                        }
                    }
                   
                    Test._instance.BulletSpeed = 150;
                    Test._instance.BulletDestroyTime = 1.5f;
                    UtilsCtrl.Instance.Vibrate(0);
                    isReleaseBQs = true;
                    break;
                // Rapid fire, as (BulletInstance, BulletSpeed, BulletDestroyTime). The body_mod_16
                // model always gets (0.02, 350, 0.4), whatever skill_se is. Other models get
                // (0.05, 280, 0.4) for skill_se 1 or unknown, (generation × 0.7, 280, 0.4) for 2,
                // and (0.02, 500, 0.2) for 3. ReturnRapidFire restores all three later.
                case SkillType.RapidFire:
                    if (DataCtrl.Instance.GameSkillTextVersion == default(GameSkillTextVersion) || DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
                    {
                        UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.RapidFire;
                        PropUI(0, 2);
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            ShowAllUIsprites(3);
                            // This test uses this object's own name, while the release code above
                            // tests GameManager.playerskillMan's name.
                            if (transform.name == "body_mod_16")
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 350;
                                Test._instance.BulletDestroyTime = 0.4f;

                            }
                            else
                            {
                                Test._instance.BulletInstance = 0.05f;
                                Test._instance.BulletSpeed = 280;
                                Test._instance.BulletDestroyTime = 0.4f;
                            }
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            ShowAllUIsprites(10);
                            if (transform.name == "body_mod_16")
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 350;
                                Test._instance.BulletDestroyTime = 0.4f;

                            }
                            else
                            {
                                Test._instance.BulletInstance = (GameManager._instance.generation) * 0.7f;
                                Test._instance.BulletSpeed = 280;
                                Test._instance.BulletDestroyTime = 0.4f;
                            }
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            ShowAllUIsprites(11);
                            if (transform.name == "body_mod_16")
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 350;
                                Test._instance.BulletDestroyTime = 0.4f;

                            }
                            else
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 500;
                                Test._instance.BulletDestroyTime = 0.2f;
                            }
                        }
                        else
                        {
                            ShowAllUIsprites(3);
                            if (transform.name == "body_mod_16")
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 350;
                                Test._instance.BulletDestroyTime = 0.4f;

                            }
                            else
                            {
                                Test._instance.BulletInstance = 0.05f;
                                Test._instance.BulletSpeed = 280;
                                Test._instance.BulletDestroyTime = 0.4f;
                            }
                        }
                    }
                    else
                    {
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.RapidFire;
                            ShowAllUIsprites(3);
                            PropUI(0, 2);
                            if (transform.name == "body_mod_16")
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 350;
                                Test._instance.BulletDestroyTime = 0.4f;

                            }
                            else
                            {
                                Test._instance.BulletInstance = 0.05f;
                                Test._instance.BulletSpeed = 280;
                                Test._instance.BulletDestroyTime = 0.4f;
                            }
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            // Alternate-version banners are 10 and 11 for skill_se 2 and 3; the
                            // default path uses banner 2 for every variant.
                            UIManager._instance.SkillDes.text = "闪电连射";
                            ShowAllUIsprites(10);
                            PropUI(0, 10);
                            if (transform.name == "body_mod_16")
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 350;
                                Test._instance.BulletDestroyTime = 0.4f;

                            }
                            else
                            {
                                Test._instance.BulletInstance = (GameManager._instance.generation) * 0.7f;
                                Test._instance.BulletSpeed = 280;
                                Test._instance.BulletDestroyTime = 0.4f;
                            }
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            UIManager._instance.SkillDes.text = "爆裂冲击";
                            ShowAllUIsprites(11);
                            PropUI(0, 11);
                            if (transform.name == "body_mod_16")
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 350;
                                Test._instance.BulletDestroyTime = 0.4f;

                            }
                            else
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 500;
                                Test._instance.BulletDestroyTime = 0.2f;
                            }
                        }
                        else
                        {
                            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.RapidFire;
                            ShowAllUIsprites(3);
                            PropUI(0, 2);
                            if (transform.name == "body_mod_16")
                            {
                                Test._instance.BulletInstance = 0.02f;
                                Test._instance.BulletSpeed = 350;
                                Test._instance.BulletDestroyTime = 0.4f;

                            }
                            else
                            {
                                Test._instance.BulletInstance = 0.05f;
                                Test._instance.BulletSpeed = 280;
                                Test._instance.BulletDestroyTime = 0.4f;
                            }
                        }
                    }
                    isRapidBulletEff = true;
                    
                    UtilsCtrl.Instance.Vibrate(0);
                    isReleaseBQs = true;
                    break;
                // Scattering fire has a single form for every variant and text version: pattern 5
                // and lifetime 1, with BulletInstance and speed left unchanged. The ScatteringFire
                // coroutine restores pattern 1, generation, throwFoce and the ammo fade time.
                case SkillType.ScatteringFire:
                    PropUI(1, 3);
                    ShowAllUIsprites(4);
                    UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Scatteringbullets;
                    CarMove._instance.BulletFirePosType = 5;
                    Test._instance.BulletDestroyTime = 1;
                    isRapidBulletEff = true;
                    isReleaseBQs = true;
                    break;
                // Psyesis. BulletInstance becomes 0.05 for every variant. skill_se 3 shows
                // grandparent child 20 and skill_se 2 shows child 24, both with icon 17 and with
                // isReleaseBQs off; PsyesisNomorl hides those children again.
                case SkillType.Psyesis:
                    isRapidBulletEff = true;
                    Test._instance.BulletInstance = 0.05f;
                    if (DataCtrl.Instance.GameSkillTextVersion == default(GameSkillTextVersion) || DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
                    {
                        UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Psyesis;
                        PropUI(1, 17);
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            ShowAllUIsprites(17);
                            isReleaseBQs = false;
                            transform.parent.parent.GetChild(20).gameObject.SetActive(true);
                            break;
                        }
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            isReleaseBQs = false;
                            transform.parent.parent.GetChild(24).gameObject.SetActive(true);
                            ShowAllUIsprites(17);
                            // This break leaves the whole switch, so skill_se 2 keeps icon 17 and
                            // isReleaseBQs false. Other skill_se values continue to the two
                            // lines below, which set icon 5 and isReleaseBQs true.
                            break;
                        }
                        ShowAllUIsprites(5);
                        isReleaseBQs = true;
                    }
                    else
                    {
                        // In the alternate text version, skill_se 2 and 3 share one literal
                        // description and banner 17. Other variants get the localized text and
                        // banner 6, whereas the default path uses banner 17 for every variant.
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            UIManager._instance.SkillDes.text = "晋升";
                            PropUI(1, 17);
                            ShowAllUIsprites(17);
                            isReleaseBQs = false;
                            transform.parent.parent.GetChild(20).gameObject.SetActive(true);
                            break;
                        }
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            isReleaseBQs = false;
                            transform.parent.parent.GetChild(24).gameObject.SetActive(true);
                            PropUI(1, 17);
                            ShowAllUIsprites(17);
                            UIManager._instance.SkillDes.text = "晋升";
                            break;
                        }
                        UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Psyesis;
                        ShowAllUIsprites(5);
                        PropUI(1, 6);
                        isReleaseBQs = true;
                    }
                    break;
                // Annihilate. DestroyObj raises isRapidBulletEff 0.5 seconds after release instead
                // of at once. skill_se 1 switches to pattern 2 with BulletInstance generation × 2
                // (generation 0.5 gives 1.0); other variants keep their pattern and use 0.1. Every
                // variant then gets lifetime 1.2 and speed 180, and the Annihilate coroutine puts
                // these back.
                case SkillType.Annihilate:
                    StartCoroutine(DestroyObj());
                    if (DataCtrl.Instance.GameSkillTextVersion == default(GameSkillTextVersion) || DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
                    {
                        UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Annihilate;
                        PropUI(1, 9);
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            ShowAllUIsprites(9);
                            CarMove._instance.BulletFirePosType = 2;
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 2;
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            ShowAllUIsprites(6);
                            Test._instance.BulletInstance = 0.1f;
                        }
                        else
                        {
                            ShowAllUIsprites(6);
                            Test._instance.BulletInstance = 0.1f;
                        }
                    }
                    else
                    {
                        // The alternate version uses banner 9 only for skill_se 1 and banner 7
                        // otherwise; the default path uses banner 9 for all variants.
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Annihilate;
                            ShowAllUIsprites(9);
                            PropUI(1, 9);
                            CarMove._instance.BulletFirePosType = 2;
                            Test._instance.BulletInstance = (GameManager._instance.generation) * 2;
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            UIManager._instance.SkillDes.text = "紫炎";
                            ShowAllUIsprites(6);
                            PropUI(1, 7);
                            Test._instance.BulletInstance = 0.1f;
                        }
                        else
                        {
                            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Annihilate;
                            ShowAllUIsprites(6);
                            PropUI(1, 7);
                            Test._instance.BulletInstance = 0.1f;
                        }
                    }
                    Test._instance.BulletDestroyTime = 1.2f;
                    Test._instance.BulletSpeed = 180;
                    break;
                // Flash strike. With a boss present, the car is made kinematic, its Animator is
                // enabled and its state becomes Invincible, and flyBoss deals the damage 1.2
                // seconds later. Without a boss the skill becomes the jump-and-slam below.
                case SkillType.flashBeforeOne:
                    if (CarMove._instance.isBossBired)
                    {
                        UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.flashBeforeOne;
                        GameManager._instance.CarMoveObj.GetComponent<Rigidbody>().isKinematic = true;
                        if (transform.name == "body_mod_39")
                        {
                            CarMove._instance.ZhiZhuSi.gameObject.SetActive(false);
                        }
                        PropUI(2, 4);
                        ShowAllUIsprites(7);
                        GameManager._instance.CarMoveObj.transform.GetComponent<Animator>().enabled = true;
                        CarMove._instance.state = CarState.Invincible;
                        StartCoroutine("flyBoss");
                        break;
                    }

                    CarMove._instance.CloseJumpStageInv();
                    CleanScreen._instance.CloseCleanInv();
                    CarMove._instance.CloseInv();
                    UIManager._instance.CloseInv();
                    // A burst prefab is spawned at the take-off point, plus a pooled effect chosen
                    // by skill_se: Boom_E for 1 and zhuixing1 for 2. Other variants get no pooled
                    // effect here.
                    Instantiate(GameManager._instance.QiangXiBoom).transform.position= transform.position;
                    if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                    {
                        var obj = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);
                        if (obj == null)
                        {
                            obj= BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);
                        }
                        obj.transform.position = transform.position;
                    }
                    if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                    {
                        var obj = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.zhuixing1);
                        if (obj == null)
                        {
                            obj= BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.zhuixing1);
                        }
                        obj.transform.position = transform.position;
                    }
                    UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.flashBeforeOne;

                    // 34 is the same speed CloseShanXian sets after landing, before
                    // HuiFuPLayerSpeed restores GameManager.speed.
                    Test._instance.PLayerMoveSpeed = 34;
                    if (transform.name == "body_mod_39")
                    {
                        CarMove._instance.ZhiZhuSi.gameObject.SetActive(false);
                    }


                    // When a level end object exists, the jump happens only if this object's
                    // parent is more than 70 units from it. Closer than that, only the burst,
                    // sound, text and speed change above take effect. With no end object, the jump
                    // below always runs.
                    if (GameObject.Find("End(Clone)") != null)
                    {
                        AudioCtrl.Instance.PlaySfx(AudioSFXType.GaoTiao);
                        //判断是否运行到离终点
                        float FarDisTance = Vector3.Distance(GameObject.Find("End(Clone)").transform.position, transform.parent.transform.position);
                        if (FarDisTance > 70)
                        {
                            // Jump sequence: stop the run animation, push nearby cubes, start
                            // firing, and make the player invincible and kinematic. Then tilt the
                            // camera to 45 degrees and lift the player root to y = 30 over 0.3
                            // seconds; Startdecline starts when the lift finishes. The camera
                            // rises 30 and moves 26 on z in step with the lift.
                            GameManager._instance.playerskill.GetComponent<Animator>().SetBool("Run", false);
                            JumpAnddecline_Boom();
                            UIManager._instance.isFireBullet = true;
                            // The player root is looked up by its object name, so it must be named
                            // PLayerNow(Clone) at this moment.
                            GameObject PLayer = GameObject.Find("PLayerNow(Clone)");
                            CarMove plCarMove = PLayer.transform.GetChild(0).GetComponent<CarMove>();
                            plCarMove.state = CarState.Invincible;
                            PropUI(2, 4);
                            ShowAllUIsprites(7);
                            PLayer.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = true;
                            Camera.main.transform.DORotate(new Vector3(45, 0, 0), 0.3f);
                            GameObject.Find("PLayerNow(Clone)").gameObject.transform.DOMoveY(30, 0.3f).OnComplete(() =>
                            {
                                StartCoroutine(Startdecline());
                            });
                            Camera.main.transform.DOMoveY(Camera.main.transform.position.y + 30, 0.3f);
                            Camera.main.transform.DOMoveZ(Camera.main.transform.position.z + 26, 0.3f);
                        }
                        break;
                    }
                    // The same jump as above, for levels with no end object.
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.GaoTiao);
                    GameManager._instance.playerskill.GetComponent<Animator>().SetBool("Run", false);
                    JumpAnddecline_Boom();
                    UIManager._instance.isFireBullet = true;
                    GameObject PLayer1 = GameObject.Find("PLayerNow(Clone)");
                    CarMove plCarMove1 = PLayer1.transform.GetChild(0).GetComponent<CarMove>();
                    plCarMove1.state = CarState.Invincible;
                    PropUI(2, 4);
                    ShowAllUIsprites(7);
                    PLayer1.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = true;
                    Camera.main.transform.DORotate(new Vector3(45, 0, 0), 0.3f);
                    GameObject.Find("PLayerNow(Clone)").gameObject.transform.DOMoveY(30, 0.3f).OnComplete(() =>
                    {
                        StartCoroutine(Startdecline());
                    });
                    Camera.main.transform.DOMoveY(Camera.main.transform.position.y + 30, 0.3f);
                    Camera.main.transform.DOMoveZ(Camera.main.transform.position.z + 26, 0.3f);
                    break;
                // SiBaDa sets BulletInstance to 1 for every variant. SiBaDaBulletChange returns it
                // to generation after Test.sibada seconds, and SiBaDaCD drains the bar over a
                // fixed 3 seconds.
                case SkillType.SiBaDa:
                    /* 死吧打*/
                    PropUI(2, 8);
                    UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.Implosion;
                    ShowAllUIsprites(8);
                    Test._instance.BulletInstance = 1;
                    isRapidBulletEff = true;
                    break;
            }


        }
    }


    /// <summary>
    /// Plain sprint. Speed becomes LastCarMoveSpeed × SprintCarMoveSpeed (for example 30 × 2 = 60),
    /// or 70% of that (42) for skill_se 2 and 3. The player fires and is SprintInvincible, and
    /// grandparent child 18 plus a variant child (19, 25 or 26) are shown. RecoverMoveSpeed undoes
    /// these visual and speed changes after SprintSpeedTime.
    /// </summary>
    public void ChongCi()
    {
        // SprintCarMoveSpeed is read once here, so a later change to it does not alter a sprint
        // already running.
        float SpeedOne = LastCarMoveSpeed * Test._instance.SprintCarMoveSpeed;

        UIManager._instance.isFireBullet = true;

        CarMove._instance.state = CarState.SprintInvincible;
        transform.parent.parent.GetChild(18).gameObject.SetActive(true);
        if (DataCtrl.Instance.GameSkillTextVersion == default(GameSkillTextVersion) || DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
        {
            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.pressanattack;
            PropUI(0, 5);
            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
            {
                ShowAllUIsprites(0);
                Test._instance.PLayerMoveSpeed = SpeedOne;
                transform.parent.parent.GetChild(19).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
            {
                ShowAllUIsprites(16);
                Test._instance.PLayerMoveSpeed = SpeedOne * 0.7f;
                // skill_se 2 and 3 double the model's scale and set child 18 to (18, 4, 3).
                // RecoverMoveSpeed sets these back to 1 and (9, 4, 3).
                transform.localScale = new Vector3(2f, 2f, 2f);
                transform.parent.parent.GetChild(18).gameObject.transform.localScale = new Vector3(18f, 4f, 3f);
                transform.parent.parent.GetChild(25).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
            {
                ShowAllUIsprites(16);
                Test._instance.PLayerMoveSpeed = SpeedOne * 0.7f;
                transform.localScale = new Vector3(2f, 2f, 2f);
                transform.parent.parent.GetChild(18).gameObject.transform.localScale = new Vector3(18f, 4f, 3f);
                transform.parent.parent.GetChild(26).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else
            {
                ShowAllUIsprites(0);
                Test._instance.PLayerMoveSpeed = SpeedOne;
                transform.parent.parent.GetChild(19).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
        }
        else
        {
            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
            {
                UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.pressanattack;
                ShowAllUIsprites(0);
                PropUI(0, 5);
                Test._instance.PLayerMoveSpeed = SpeedOne;
                transform.parent.parent.GetChild(19).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
            {
                UIManager._instance.SkillDes.text = "金钟护身";
                ShowAllUIsprites(16);
                PropUI(0, 16);
                Test._instance.PLayerMoveSpeed = SpeedOne * 0.7f;
                transform.localScale = new Vector3(2f, 2f, 2f);
                transform.parent.parent.GetChild(18).gameObject.transform.localScale = new Vector3(18f, 4f, 3f);
                transform.parent.parent.GetChild(25).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
            {
                UIManager._instance.SkillDes.text = "金钟护身";
                ShowAllUIsprites(16);
                PropUI(0, 16);
                Test._instance.PLayerMoveSpeed = SpeedOne * 0.7f;
                transform.localScale = new Vector3(2f, 2f, 2f);
                transform.parent.parent.GetChild(18).gameObject.transform.localScale = new Vector3(18f, 4f, 3f);
                transform.parent.parent.GetChild(26).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else
            {
                UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.pressanattack;
                ShowAllUIsprites(0);
                PropUI(0, 5);
                Test._instance.PLayerMoveSpeed = SpeedOne;
                transform.parent.parent.GetChild(19).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
        }
        UtilsCtrl.Instance.Vibrate(0);
        // Keeps SkillFullEff hidden on the next full charge until another skill sets isReleaseBQs
        // true.
        isReleaseBQs = false;
    }
    /// <summary>
    /// True from SkillChongCi until SprintBoss ends; while it is set, Update keeps the camera on
    /// the player.
    /// </summary>
    public bool isBossLvSprint;//记录Boss15lv冲刺
    /// <summary>
    /// Boss dash. The player stops at speed 0, fires, and becomes invincible. The current boss
    /// stops keeping its distance and takes SkillReduceBossHp(4) damage at once. The player model
    /// then tweens along z to the boss's z over 1 second, and SprintBoss restores the rest when
    /// that second is up.
    /// </summary>
    public void SkillChongCi()
    {
        isBossLvSprint = true;
        CarMove._instance.state = CarState.SprintInvincible;
        transform.parent.parent.GetChild(18).gameObject.SetActive(true);
        if (DataCtrl.Instance.GameSkillTextVersion == default(GameSkillTextVersion) || DataCtrl.Instance.GameSkillTextVersion == GameSkillTextVersion.versionDefault)
        {
            UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.pressanattack;
            PropUI(0, 5);
            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
            {
                ShowAllUIsprites(0);
                transform.parent.parent.GetChild(19).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
            {
                ShowAllUIsprites(16);
                transform.parent.parent.GetChild(25).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
            {
                ShowAllUIsprites(16);
                transform.parent.parent.GetChild(26).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else
            {
                ShowAllUIsprites(0);
                transform.parent.parent.GetChild(19).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
        }
        else
        {
            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
            {
                UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.pressanattack;
                PropUI(0, 5);
                ShowAllUIsprites(0);
                transform.parent.parent.GetChild(19).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
            {
                UIManager._instance.SkillDes.text = "金钟护身";
                ShowAllUIsprites(16);
                PropUI(0, 16);
                transform.parent.parent.GetChild(25).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
            {
                UIManager._instance.SkillDes.text = "金钟护身";
                ShowAllUIsprites(16);
                PropUI(0, 16);
                transform.parent.parent.GetChild(26).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
            else
            {
                UIManager._instance.SkillDes.text = DataCtrl.Instance.LocalizationData.pressanattack;
                ShowAllUIsprites(0);
                transform.parent.parent.GetChild(19).gameObject.SetActive(true);
                CarMove._instance.SkillFullEff.SetActive(false);
            }
        }
        UtilsCtrl.Instance.Vibrate(0);

        isReleaseBQs = false;
        // PLayerMoveSpeed stays at 0 until SprintBoss sets it to GameManager.speed.
        Test._instance.PLayerMoveSpeed = 0;
        UIManager._instance.isFireBullet = true;
        // Each boss type keeps its script at a different depth: on the boss root, on its first
        // child, or on the first child of that child. A boss type that matches none of these
        // branches is neither halted nor damaged.
        if (DataCtrl.Instance.BossTypeNum == CarMove._instance.GoldPigNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).transform.GetComponent<BossPig>().isKeepDistance = false;
            SkillReduceBossHp(4);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
        {
            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
            {
                GameManager._instance.BossTarget.GetComponent<boss>().isKeepDistance = false;
            }
            SkillReduceBossHp(4);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum)
        {
            GameManager._instance.BossTarget.GetComponent<SuperBossTuZi>().isKeepDistance = false;
            SkillReduceBossHp(4);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TankNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<BossTank>().isKeepDistance = false;
            SkillReduceBossHp(4);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
        {
            GameManager._instance.BossTarget.transform.GetComponent<PLaneBoss>().isKeepDistance = false;
            SkillReduceBossHp(4);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.MonkeyBossNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).transform.GetComponent<BossMonkey>().isKeepDistance = false;
            SkillReduceBossHp(4);
        }
        GameManager._instance.PLayerModle.transform.DOMove(new Vector3(GameManager._instance.PLayerModle.transform.position.x,
GameManager._instance.PLayerModle.transform.position.y, GameManager._instance.BossTarget.transform.position.z), 1);
        // Replaces the SprintInvincible state set at the top of this method; SprintBoss sets Run.
        CarMove._instance.state = CarState.Invincible;
        // Started by name; its one-second wait matches the DOMove duration above.
        StartCoroutine("SprintBoss");
    }
    /// <summary>
    /// Undoes SkillChongCi one second later and then starts AllSkillevent. The TuZiNum boss resumes
    /// keeping its distance only if it is not dizzy; every other matched type always resumes.
    /// </summary>
    IEnumerator SprintBoss()
    {
        yield return new WaitForSeconds(1f);
        Test._instance.PLayerMoveSpeed = GameManager._instance.speed;
        if (DataCtrl.Instance.BossTypeNum == CarMove._instance.GoldPigNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).transform.GetComponent<BossPig>().isKeepDistance = true;
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
        {
            if (!GameManager._instance.BossTarget.transform.GetComponent<boss>().isDizziness)
            {
                GameManager._instance.BossTarget.transform.GetComponent<boss>().isKeepDistance = true;
            }
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TankNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<BossTank>().isKeepDistance = true;
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
        {
            GameManager._instance.BossTarget.transform.GetComponent<PLaneBoss>().isKeepDistance = true;
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum)
        {
            GameManager._instance.BossTarget.transform.GetComponent<SuperBossTuZi>().isKeepDistance = true;
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.MonkeyBossNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).transform.GetComponent<BossMonkey>().isKeepDistance = true;
        }
        UIManager._instance.isFireBullet = false;
        CarMove._instance.state = CarState.Run;
        isBossLvSprint = false;
        StartCoroutine(AllSkillevent());
    }

    /// <summary>
    /// Half a second after flyBoss, hides the boss hit effect it turned on and gives the car body
    /// back to physics.
    /// </summary>
    IEnumerator CloseBossHiteff()
    {
        yield return new WaitForSeconds(0.5f);
        if (DataCtrl.Instance.BossTypeNum == CarMove._instance.GoldPigNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).GetComponent<BossPig>().Hiteff.SetActive(false);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
        {
            GameManager._instance.BossTarget.GetComponent<boss>().Hiteff.SetActive(false);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TankNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<BossTank>().Hiteff.SetActive(false);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
        {
            GameManager._instance.BossTarget.GetComponent<PLaneBoss>().Hiteff.SetActive(false);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum)
        {
            GameManager._instance.BossTarget.GetComponent<SuperBossTuZi>().Hiteff.SetActive(false);
        }
        else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.MonkeyBossNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).GetComponent<BossMonkey>().Hiteff.SetActive(false);
        }
        GameManager._instance.CarMoveObj.GetComponent<Rigidbody>().isKinematic = false;
    }
    public GameObject EndPos;

    /// <summary>
    /// Second half of the boss flash strike. After 1.2 seconds the car returns to Run,
    /// AllSkillevent starts and the car's Animator is turned off. If a boss target exists, its hit
    /// effect plays and it takes SkillReduceBossHp(6) damage. CloseBossHiteff then finishes the
    /// cleanup.
    /// </summary>
    IEnumerator flyBoss()
    {
        yield return new WaitForSeconds(1.2f);
        if (transform.name == "body_mod_39")
        {
            CarMove._instance.ZhiZhuSi.gameObject.SetActive(false);
        }
        CarMove._instance.state = CarState.Run;
        StartCoroutine(AllSkillevent());
        GameManager._instance.CarMoveObj.transform.GetComponent<Animator>().enabled = false;
        // Unity's object truth test treats a destroyed boss as missing, so no hit is applied.
        if (GameManager._instance.BossTarget)
        {
            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.GoldPigNum)
            {
                GameManager._instance.BossTarget.transform.GetChild(0).GetComponent<BossPig>().Hiteff.SetActive(true);
                GameManager._instance.BossTarget.transform.GetChild(0).GetComponent<BossPig>().Hiteff.GetComponent<ParticleSystem>().Play();
                SkillReduceBossHp(6);
            }
            else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
            {
                GameManager._instance.BossTarget.GetComponent<boss>().Hiteff.SetActive(true);
                GameManager._instance.BossTarget.GetComponent<boss>().Hiteff.GetComponent<ParticleSystem>().Play();
                SkillReduceBossHp(6);
            }
            else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TankNum)
            {
                GameManager._instance.BossTarget.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<BossTank>().Hiteff.SetActive(true);
                GameManager._instance.BossTarget.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<BossTank>().Hiteff.GetComponent<ParticleSystem>().Play();
                SkillReduceBossHp(6);
            }
            else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
            {
                GameManager._instance.BossTarget.GetComponent<PLaneBoss>().Hiteff.SetActive(true);
                GameManager._instance.BossTarget.GetComponent<PLaneBoss>().Hiteff.GetComponent<ParticleSystem>().Play();
                SkillReduceBossHp(6);
            }
            else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum)
            {
                GameManager._instance.BossTarget.GetComponent<SuperBossTuZi>().Hiteff.SetActive(true);
                GameManager._instance.BossTarget.GetComponent<SuperBossTuZi>().Hiteff.GetComponent<ParticleSystem>().Play();
                SkillReduceBossHp(6);
            }
            else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.MonkeyBossNum)
            {
                GameManager._instance.BossTarget.transform.GetChild(0).GetComponent<BossMonkey>().Hiteff.SetActive(true);
                GameManager._instance.BossTarget.transform.GetChild(0).GetComponent<BossMonkey>().Hiteff.GetComponent<ParticleSystem>().Play();
                SkillReduceBossHp(6);
            }
        }

        StartCoroutine("CloseBossHiteff");
    }
    /// <summary>
    /// Damage is (int)(Test.BulletAttack × SkillValueList[SkillID].BossAttack), truncated toward
    /// zero; for example, attack 12 with BossAttack 2.5 gives 30. SkillID indexes that list (4 for
    /// the boss dash, 6 for the flash strike) and must lie within it. Boss types matched by no
    /// branch take no damage.
    /// </summary>
    public void SkillReduceBossHp(int SkillID)
    {
        if (DataCtrl.Instance.BossTypeNum == CarMove._instance.GoldPigNum)
        {
            GameManager._instance.BossTarget.transform.GetChild(0).transform.GetComponent<BossPig>().CurrentBlood -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[SkillID].BossAttack);
            GameManager._instance.BossTarget.transform.GetChild(0).transform.GetComponent<BossPig>().UpdateUI();
        }
        else
        {
            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
            {
                // These boss types take the damage by subtracting it from totalHP and by a
                // ChangeHP call with the negated amount, then play their hit reaction. The pig,
                // tank and monkey types subtract from CurrentBlood and refresh their UI.
                GameManager._instance.BossTarget.transform.GetComponent<boss>().totalHP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[SkillID].BossAttack);
                GameManager._instance.BossTarget.transform.GetComponent<boss>().ChangeHP(-(int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[SkillID].BossAttack));
                GameManager._instance.BossTarget.GetComponent<boss>().TuZibeHit();
            }
            else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TankNum)
            {
                GameManager._instance.BossTarget.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<BossTank>().CurrentBlood -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[SkillID].BossAttack);
                GameManager._instance.BossTarget.transform.GetChild(0).transform.GetChild(0).transform.GetComponent<BossTank>().UpdateUI();
            }
            else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
            {
                GameManager._instance.BossTarget.transform.GetComponent<PLaneBoss>().totalHP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[SkillID].BossAttack);
                GameManager._instance.BossTarget.transform.GetComponent<PLaneBoss>().ChangeHP(-(int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[SkillID].BossAttack));
                GameManager._instance.BossTarget.GetComponent<PLaneBoss>().PLaneBossbeHit();
            }
            else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum)
            {
                GameManager._instance.BossTarget.transform.GetComponent<SuperBossTuZi>().totalHP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[SkillID].BossAttack);
                GameManager._instance.BossTarget.transform.GetComponent<SuperBossTuZi>().ChangeHP(-(int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[SkillID].BossAttack));
                GameManager._instance.BossTarget.GetComponent<SuperBossTuZi>().TuZibeHit();
            }
            else if (DataCtrl.Instance.BossTypeNum == CarMove._instance.MonkeyBossNum)
            {
                GameManager._instance.BossTarget.transform.GetChild(0).GetComponent<BossMonkey>().CurrentBlood -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[SkillID].BossAttack);
                GameManager._instance.BossTarget.transform.GetChild(0).GetComponent<BossMonkey>().UpdateUI();
            }
        }
    }
    /// <summary>
    /// Pushes each Rigidbody on the cubes layer within 8 units of this object, using
    /// AddExplosionForce with force 600000, falloff radius 30 and upwards modifier 10. Unity
    /// applies the push as if the blast were 10 units lower, which also lifts the bodies. Because
    /// gathering stops at 8 units, every body hit lies within the first 8/30 of the falloff range.
    /// </summary>
    public void JumpAnddecline_Boom()
    {
        //碰撞位置，发射强度，爆炸后期影响范围（爆炸时，在其影响的范围内，每个物体受到不同大小的发力，发力的计算公式为碰撞物体距离炸弹爆炸物体的大小相关），向上的力

        Vector3 thingsBall = this.transform.position;
        Collider[] frist_ball_temp = Physics.OverlapSphere(thingsBall, 8, LayerMask.GetMask("cubes"));
        foreach (Collider ball in frist_ball_temp)
        {
            // Colliders whose own object has no Rigidbody are skipped.
            if (ball.GetComponent<Rigidbody>())
            {
                ball.GetComponent<Rigidbody>().AddExplosionForce(600000, thingsBall, 30, 10);
            }

        }
    }

    /// <summary>
    /// Landing half of the flash jump. 0.3 seconds after the lift ends, run animations resume, the
    /// camera moves 10 back on z, and the player root drops linearly to y = 0 over 0.7 seconds. On
    /// landing it spawns the burst and a pooled effect (Boom_E for skill_se 1, zhuixing2 for 2),
    /// pushes cubes again and stops firing. It lowers the camera by the 30 added at take-off and
    /// rotates it to 20 degrees, and CloseShanXian then ends the skill.
    /// </summary>
    IEnumerator Startdecline()
    {
        yield return new WaitForSeconds(0.3f);
        GameManager._instance.AllPLayerModleRun();
        Camera.main.transform.DOMoveZ(Camera.main.transform.position.z - 10, 0.2f);
        Transform plCarMotion = GameObject.Find("PLayerNow(Clone)").transform;
        plCarMotion.DOMoveY(0, 0.7f).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Uses this object's position, which has come down together with the player root.
            Instantiate(GameManager._instance.QiangXiBoom).transform.position= transform.position;
            if (transform.name == "body_mod_39")
            {
                CarMove._instance.ZhiZhuSi.gameObject.SetActive(true);
            }
            {

                AudioCtrl.Instance.PlaySfx(AudioSFXType.GaoTiao);
            }
            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
            {
                var obj = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);
                if (obj == null)
                {
                    obj= BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);
                }
                obj.transform.position = transform.position;
            }
            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
            {
                var obj = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.zhuixing2);
                if (obj == null)
                {
                    obj= BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.zhuixing2);
                }
                obj.transform.position = transform.position;
            }
            JumpAnddecline_Boom();
            Camera.main.transform.DOMoveZ(Camera.main.transform.position.z - 10, 0.2f);
            UIManager._instance.isFireBullet = false;
            // Takes back the 30-unit camera rise from take-off over 0.5 seconds, then moves the
            // camera 25 on z.
            Camera.main.transform.DOMoveY(Camera.main.transform.position.y - 30, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Camera.main.transform.DOMoveZ(Camera.main.transform.position.z + 25, 0.2f);
            });
            Camera.main.transform.DORotate(new Vector3(20f, 0f, 0f), 0.8f).OnComplete(() =>
            {
                // Started by name so that CloseShanXianInv can stop it; StopCoroutine with a
                // string only stops coroutines started with the string overload.
                StartCoroutine("CloseShanXian");
            });
        });
    }
    /// <summary>
    /// Used by Annihilate so that the bullet effect flag rises 0.5 seconds after release.
    /// </summary>
    IEnumerator DestroyObj()
    {
        yield return new WaitForSeconds(0.5f);
        isRapidBulletEff = true;
    }
    /// <summary>
    /// Each CD method tweens the bar fill from ReadTime to 0 over that skill's duration, with
    /// DOTween's default ease, so the bar drains while the effect lasts. Here the duration is
    /// SprintSpeedTime. The tween writes only the fill and leaves ReadTime unchanged.
    /// </summary>
    public void SprintCD()
    {

        DieReadSecond = DOTween.To(() => ReadTime, x => UIManager._instance.Skill_bar.fillAmount = x, 0, Test._instance.SprintSpeedTime);
    }
    public void BulletCD()
    {
        DieReadSecond = DOTween.To(() => ReadTime, x => UIManager._instance.Skill_bar.fillAmount = x, 0, Test._instance.BulletlargenTime);
    }
    public void ThreeBulletCD()
    {
        DieReadSecond = DOTween.To(() => ReadTime, x => UIManager._instance.Skill_bar.fillAmount = x, 0, Test._instance.ThreeBulletTime);
    }
    public void ReturnRapidFireCD()
    {
        DieReadSecond = DOTween.To(() => ReadTime, x => UIManager._instance.Skill_bar.fillAmount = x, 0, Test._instance.ReturnRapidFireTime);
    }
    public void FlashBeforeOneCD()
    {
        DieReadSecond = DOTween.To(() => ReadTime, x => UIManager._instance.Skill_bar.fillAmount = x, 0, Test._instance.FlashBeforeOneTime);
    }
    /// <summary>
    /// SiBaDa drains over a fixed 3 seconds instead of a duration read from Test.
    /// </summary>
    public void SiBaDaCD()
    {
        DieReadSecond = DOTween.To(() => ReadTime, x => UIManager._instance.Skill_bar.fillAmount = x, 0, 3);
    }
    public void PsyesisCD()
    {
        DieReadSecond = DOTween.To(() => ReadTime, x => UIManager._instance.Skill_bar.fillAmount = x, 0, Test._instance.PsyesisTime);
    }

    public void AnnihilateCD()
    {
        DieReadSecond = DOTween.To(() => ReadTime, x => UIManager._instance.Skill_bar.fillAmount = x, 0, Test._instance.AnnihilateTime);
    }
    public void ScatteringFireCD()
    {
        DieReadSecond = DOTween.To(() => ReadTime, x => UIManager._instance.Skill_bar.fillAmount = x, 0, Test._instance.ScatteringFireTime);
    }

    /// <summary>
    /// Ends ChongCi after SprintSpeedTime. The 0-second tween puts the speed back to
    /// LastCarMoveSpeed at once, and bullet speed returns to throwFoce. Child 18 and the variant
    /// child are hidden, and skill_se 2 and 3 get scale 1 and child 18 at (9, 4, 3) again.
    /// AllSkillevent starts now, while invincibility lasts one second more in recoverInv.
    /// </summary>
    public IEnumerator RecoverMoveSpeed()
    {
        yield return new WaitForSeconds(Test._instance.SprintSpeedTime);
        TweenSpeed = DOTween.To(() => Test._instance.PLayerMoveSpeed, x => Test._instance.PLayerMoveSpeed = x, LastCarMoveSpeed, 0.0f);

        Test._instance.BulletSpeed = GameManager._instance.throwFoce;
        transform.parent.parent.GetChild(18).gameObject.SetActive(false);

        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
        {
            transform.parent.parent.GetChild(19).gameObject.SetActive(false);
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
        {
            transform.parent.parent.GetChild(25).gameObject.SetActive(false);
            transform.localScale = new Vector3(1f, 1f, 1f);
            transform.parent.parent.GetChild(18).gameObject.transform.localScale = new Vector3(9f, 4f, 3f);

        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
        {
            transform.parent.parent.GetChild(26).gameObject.SetActive(false);
            transform.localScale = new Vector3(1f, 1f, 1f);
            transform.parent.parent.GetChild(18).gameObject.transform.localScale = new Vector3(9f, 4f, 3f);
        }
        else
        {
            transform.parent.parent.GetChild(19).gameObject.SetActive(false);
        }
        CarMove._instance.isSprintInvin_1 = false;
        // Started by name so that CloseSpriteInv can cancel it with StopCoroutine(string).
        StartCoroutine("recoverInv");
        StartCoroutine(AllSkillevent());
    }

    /// <summary>
    /// Stops firing 1.5 seconds after it starts.
    /// </summary>
    public IEnumerator huifuzidan()
    {
        yield return new WaitForSeconds(1.5f);
        UIManager._instance.isFireBullet = false;
    }
    public void CloseSpriteInv()
    {
        StopCoroutine("recoverInv");
    }
    /// <summary>
    /// Ends sprint invincibility after one second. The state becomes TestInvincible when
    /// SuperMode.Invinicible is 1, otherwise Run. In the Run case with a boss present, the car body
    /// gets physics back, and the plane boss's FreezeAll is relaxed to FreezeRotation.
    /// </summary>
    public IEnumerator recoverInv()
    {
        yield return new WaitForSeconds(1f);
        if (SuperMode.Instance.Invinicible == 1)
        {
            CarMove._instance.state = CarState.TestInvincible;
        }
        else
        {
            CarMove._instance.state = CarState.Run;
            if (CarMove._instance.isBossBired)
            {
                if (DataCtrl.Instance.BossTypeNum == CarMove._instance.PLBPLaneNum)
                {
                    GameManager._instance.CarMoveObj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                }
                GameManager._instance.CarMoveObj.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
    }
    /// <summary>
    /// Ends the double-gun skill after BulletlargenTime. Only skill_se 2 and 3 changed
    /// BulletInstance on release, so only they reset it to generation.
    /// </summary>
    public IEnumerator BulletChange()
    {
        yield return new WaitForSeconds(Test._instance.BulletlargenTime);
        CarMove._instance.isAddHeavy = false;
        isRapidBulletEff = false;
        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
        {
            Test._instance.BulletInstance = GameManager._instance.generation;
        }
        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
        {
            Test._instance.BulletInstance = GameManager._instance.generation;
        }
        StartCoroutine(AllSkillevent());
    }
    /// <summary>
    /// Ends SiBaDa after Test.sibada seconds, resetting the fixed BulletInstance of 1 to
    /// generation.
    /// </summary>
    public IEnumerator SiBaDaBulletChange()
    {
        yield return new WaitForSeconds(Test._instance.sibada);
        Test._instance.BulletInstance = GameManager._instance.generation;
        CarMove._instance.isAddHeavy = false;
        isRapidBulletEff = false;
        StartCoroutine(AllSkillevent());
    }
    /// <summary>
    /// Ends the scatter skill by restoring the values ScatBullet changed; the lifetime comes from
    /// the selected ammo's Bullet_fadetime.
    /// </summary>
    public IEnumerator ThreeBulletToCommonBullt()
    {
        yield return new WaitForSeconds(Test._instance.ThreeBulletTime);
        CarMove._instance.BulletFirePosType = 1;
        isRapidBulletEff = false;
        Test._instance.BulletSpeed = GameManager._instance.throwFoce;
        Test._instance.BulletDestroyTime = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
        Test._instance.BulletInstance = GameManager._instance.generation;
        StartCoroutine(AllSkillevent());
    }
    /// <summary>
    /// Ends rapid fire after ReturnRapidFireTime; BulletFirePosType is left unchanged because rapid
    /// fire never sets it.
    /// </summary>
    public IEnumerator ReturnRapidFire()
    {
        yield return new WaitForSeconds(Test._instance.ReturnRapidFireTime);
        isRapidBulletEff = false;
        Test._instance.BulletInstance = GameManager._instance.generation;
        Test._instance.BulletSpeed = GameManager._instance.throwFoce;
        Test._instance.BulletDestroyTime = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
        StartCoroutine(AllSkillevent());
    }
    /// <summary>
    /// Only stops CloseShanXian when it was started by name, as Startdecline does.
    /// </summary>
    public void CloseShanXianInv()
    {
        StopCoroutine("CloseShanXian");
    }
    /// <summary>
    /// Final step of the flash jump, one second after the camera settles. AllSkillevent starts and
    /// the player leaves kinematic mode. The state becomes TestInvincible in SuperMode or Run
    /// otherwise, and speed is held at 34 for one more second before HuiFuPLayerSpeed restores
    /// GameManager.speed.
    /// </summary>
    public IEnumerator CloseShanXian()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(AllSkillevent());

        GameObject PLayer = GameObject.Find("PLayerNow(Clone)");
        PLayer = GameObject.Find("PLayerNow(Clone)");
        CarMove plCarMove = PLayer.transform.GetChild(0).GetComponent<CarMove>();
        PLayer.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
        if (SuperMode.Instance.Invinicible == 1)
        {
            PLayer.transform.GetChild(0).GetComponent<CarMove>().state = CarState.TestInvincible;
        }
        else
        {
            PLayer.transform.GetChild(0).GetComponent<CarMove>().state = CarState.Run;
        }

        Test._instance.PLayerMoveSpeed = 34;
        StartCoroutine(HuiFuPLayerSpeed());
    }
    /// <summary>
    /// Restores normal speed one second after CloseShanXian set 34.
    /// </summary>
    IEnumerator HuiFuPLayerSpeed()
    {
        yield return new WaitForSeconds(1f);
        Test._instance.PLayerMoveSpeed = GameManager._instance.speed;
    }
    /// <summary>
    /// Ends Psyesis after PsyesisTime. It hides child 20 or 24, shown for skill_se 3 or 2, and
    /// restores BulletInstance, leaving isReleaseBQs as it was.
    /// </summary>
    public IEnumerator PsyesisNomorl()
    {
        yield return new WaitForSeconds(Test._instance.PsyesisTime);
        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
        {
            transform.parent.parent.GetChild(20).gameObject.SetActive(false);
        }
        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
        {
            transform.parent.parent.GetChild(24).gameObject.SetActive(false);
        }
        Test._instance.BulletInstance = GameManager._instance.generation;
        isRapidBulletEff = false;
        StartCoroutine(AllSkillevent());
    }


    /// <summary>
    /// Ends Annihilate, restoring pattern 1, generation, the ammo's fade time and throwFoce speed.
    /// </summary>
    public IEnumerator Annihilate()
    {
        yield return new WaitForSeconds(Test._instance.AnnihilateTime);
        CarMove._instance.BulletFirePosType = 1;
        isRapidBulletEff = false;
        Test._instance.BulletInstance = GameManager._instance.generation;
        Test._instance.BulletDestroyTime = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
        Test._instance.BulletSpeed = GameManager._instance.throwFoce;
        StartCoroutine(AllSkillevent());
    }
    /// <summary>
    /// Ends scattering fire after ScatteringFireTime with the same restores as Annihilate.
    /// </summary>
    public IEnumerator ScatteringFire()
    {
        yield return new WaitForSeconds(Test._instance.ScatteringFireTime);
        isRapidBulletEff = false;
        CarMove._instance.BulletFirePosType = 1;
        Test._instance.BulletInstance = GameManager._instance.generation;
        Test._instance.BulletSpeed = GameManager._instance.throwFoce;
        Test._instance.BulletDestroyTime = DataCtrl.Instance.AmmoLists[DataCtrl.Instance.SelectedAmmo].Bullet_fadetime;
        StartCoroutine(AllSkillevent());
    }

    /// <summary>
    /// True from release until AllSkillevent.
    /// </summary>
    public bool isshifangjineng;
    /// <summary>
    /// Latch that makes the charge-complete sound play once per charge.
    /// </summary>
    public bool isXuLiFull;
    /// <summary>
    /// Common ending of the skills. It clears the in-progress and charge flags, hides the release
    /// and full-charge UI and effects, and cancels the repeating ShowShake vibration that PropUI
    /// started. SkillCDevent runs 0.1 seconds later, and only then does IsFull clear so a new
    /// release becomes possible.
    /// </summary>
    IEnumerator AllSkillevent()
    {
        isshifangjineng = false;
        if (GameManager._instance.playerskillMan.name == "body_mod_16")
        {
            GameManager._instance.playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
        }
        isXuLiFull = false;
        isTouchSkill = false;
        UIManager._instance.UISkillIcon.SetActive(false);
        UIManager._instance.SkillSkillFlicker[0].SetActive(false);
        UIManager._instance.SkillSkillFlicker[1].SetActive(false);
        CarMove._instance.GestureSkillEff.gameObject.SetActive(false);
        UIManager._instance.SkillFlicker.SetActive(false);
        UIManager._instance.SkillShanShuo.SetActive(false);
        CarMove._instance.SkillFullEff.SetActive(false);
        // CancelInvoke with a name stops every pending ShowShake invoke on this component.
        CancelInvoke("ShowShake");
        yield return new WaitForSeconds(0.1f);
        SkillCDevent();
    }
    /// <summary>
    /// Resets the cooldown display (CoolingCD hidden and filled, UIManager's counter set to 6) and
    /// the energy count. It then clears IsFull, empties the bar and hides the skill icon.
    /// </summary>
    public void SkillCDevent()
    {
        UIManager._instance.CoolingCD.gameObject.SetActive(false);
        UIManager._instance.SkillCDTimeNums = 6;
        UIManager._instance.CoolingCD.fillAmount = 1;
        if (SuperMode.Instance.Infinite == 1)
        {
            AddEnergyNum = 300;
        }
        else
        {
            AddEnergyNum = 0;
        }
        // Clearing IsFull here re-arms the release check in Update.
        IsFull = false;
        if (!GameManager._instance.playerskill.IsFull)
        {
            UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / (GameManager._instance.playerskill.SumEnergyNum);
        }
        UIManager._instance.Skill_bar.fillAmount = 0;
        UIManager._instance.SkillIcone.gameObject.SetActive(false);
    }


    /// <summary>
    /// Picks one of the two flicker UI objects 0.2 seconds after release; AllSkillevent hides both
    /// again.
    /// </summary>
    IEnumerator showUIeff()
    {
        yield return new WaitForSeconds(0.2f);
        // Random.Range with int arguments excludes the maximum, so the result is 0 or 1 with equal
        // odds.
        if (Random.Range(0, 2) == 0)
        {
            UIManager._instance.SkillSkillFlicker[0].SetActive(true);
        }
        else
        {
            UIManager._instance.SkillSkillFlicker[1].SetActive(true);
        }
    }
    /// <summary>
    /// Set by PropUI and cleared in AllSkillevent.
    /// </summary>
    public bool isTouchSkill;
    /// <summary>
    /// Shows the skill banner. It starts a vibration every 0.2 seconds, first after 0.2, that runs
    /// until AllSkillevent cancels it. It also spawns a copy of PropHintPrefabs under
    /// SkillPropParent, with PropBG[BG] as background and PropNameImg[Name] as its first child's
    /// image. Both arguments index those arrays and must be in range.
    /// </summary>
    public void PropUI(int BG, int Name)
    {
        isTouchSkill = true;
        InvokeRepeating("ShowShake", 0.2f, 0.2f);
        GameObject SkillPropEff = Instantiate(UIManager._instance.PropHintPrefabs);
        // SetParent keeps the world transform by default, so in modes 0 and 1 the scale and z are
        // reset to local values afterwards.
        SkillPropEff.transform.SetParent(UIManager._instance.SkillPropParent.transform);
        if (DataCtrl.Instance.CurrentMode==1||DataCtrl.Instance.CurrentMode == 0)
        {
            SkillPropEff.transform.localScale = new Vector3(1f, 1f, 1f);
            SkillPropEff.transform.localPosition = new Vector3(SkillPropEff.transform.localPosition.x, SkillPropEff.transform.localPosition.y, 0f);
        }
        SkillPropEff.transform.GetComponent<Image>().sprite = UIManager._instance.PropBG[BG];
        SkillPropEff.transform.GetChild(0).GetComponent<Image>().sprite = UIManager._instance.PropNameImg[Name];
        SkillPropEff.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
    }
    /// <summary>
    /// Shows the skill icon. SkillCharge and SkillChargeBlick take AllSkillSprite[SkillNum] and
    /// AllSkilSpriteBlick[SkillNum] at native size, and the flicker turns on. Icons 7 (flash
    /// strike) and 8 (SiBaDa) are also moved to local y 5.5.
    /// </summary>
    public void ShowAllUIsprites(int SkillNum)
    {
        UIManager._instance.SkillIcone.gameObject.SetActive(true);
        UIManager._instance.SkillCharge.sprite = UIManager._instance.AllSkillSprite[SkillNum];
        UIManager._instance.SkillCharge.GetComponent<Image>().SetNativeSize();
        if (SkillNum == 7 || SkillNum == 8)
        {
            UIManager._instance.SkillCharge.transform.GetComponent<RectTransform>().localPosition = new Vector3(0, 5.5f, 0);
        }
        UIManager._instance.SkillChargeBlick.sprite = UIManager._instance.AllSkilSpriteBlick[SkillNum];
        UIManager._instance.SkillChargeBlick.GetComponent<Image>().SetNativeSize();
        if (SkillNum == 7 || SkillNum == 8)
        {
            UIManager._instance.SkillChargeBlick.transform.GetComponent<RectTransform>().localPosition = new Vector3(0, 5.5f, 0);
        }
        UIManager._instance.SkillFlicker.SetActive(true);
    }
    /// <summary>
    /// Holds the CD tween most recently started by one of the CD methods.
    /// </summary>
    public Tween DieReadSecond;
    /// <summary>
    /// Holds the speed tween from RecoverMoveSpeed.
    /// </summary>
    public Tween TweenSpeed;
    /// <summary>
    /// Invoked repeatedly by PropUI through InvokeRepeating and cancelled by name in AllSkillevent;
    /// both refer to it by its string name.
    /// </summary>
    public void ShowShake()
    {
        UtilsCtrl.Instance.Vibrate(0);
    }

}
