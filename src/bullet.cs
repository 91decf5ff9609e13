/*
 * Controls one player projectile for its whole active life. Update counts its lifetime and pins
 * its Z position in some follow modes. Each frame it also restyles the projectile (scale,
 * material, collider radius, child effect objects, Animator and Rigidbody constraints) to match
 * the player's active skill and the selected character's skill_se, or undoes that styling when the
 * skill is off. OnTriggerEnter and OnCollisionEnter branch on the other object's tag or name to
 * damage, change or fling it, add coins, score and skill energy through the shared GameManager,
 * UIManager, CarMove and DataCtrl singletons, and place effect objects fetched from BulletManager.
 * The projectile is taken out of play with SetActive(false), and OnDisable clears its timer and
 * trigger change so the same object can be fired again.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;

/// <summary>
/// Most paths expect a Renderer, Rigidbody and Animator on this object. Every variant except
/// GreenSunWuKong also needs at least nine children, whose indices the skill styling turns on and
/// off.
/// </summary>
public class bullet : MonoBehaviour
{
    public float Speed;    //速度

    /// <summary>
    /// Seconds since the projectile was last expired; reset to 0 whenever it is deactivated, so a
    /// reused projectile starts its lifetime over.
    /// </summary>
    private float times;

    /// <summary>
    /// Set only when a road blast during an active skill switched this projectile's BoxCollider to
    /// a trigger. OnDisable reverts the trigger only when this is set, so a collider that was a
    /// trigger on the prefab is left alone.
    /// </summary>
    private bool madeTrigger;

    public float radius = 10f;     
    public float power = 600f;
    public float DestroyBulletTime;

    /// <summary>
    /// Base scale captured in Start. Update restores it when a skill ends, divides it by 1.5 during
    /// ScatteringFire and doubles it in mode 2 while CarMove.BulletisBig is set. For a base of
    /// (1.5, 1.5, 1.5) those give (1, 1, 1) and (3, 3, 3).
    /// </summary>
    public Vector3 BulltSize;

    /// <summary>
    /// Material taken from the Renderer in Start, before Update begins swapping materials for
    /// skills.
    /// </summary>
    public Material LastBulletMaterial;

    /// <summary>
    /// Set true when a road impact triggers the sbd blast, for both the body_mod_37 player model
    /// and wing-man Romanesque shots. Cleared when the lifetime check in Update deactivates the
    /// projectile.
    /// </summary>
    public bool isArriveRoad;

    /// <summary>
    /// Selects the wing-man lifetime (Test.LJ_ManBulletDestroy), skips all skill styling in Update
    /// and excludes the projectile from the body_mod_37 road blast and the Romanesque Z pinning.
    /// </summary>
    public bool isWingMan;
    /// <summary>
    /// The wing-man branch of Update writes this scale back every frame, so any scale change made
    /// elsewhere lasts at most one frame.
    /// </summary>
    public Vector3 WingManBulletSize;

    /// <summary>
    /// Damage subtracted from CubeBarrier.HP on CubeBarrier and FlyCubeBarrier hits; every other
    /// target reads Test._instance.BulletAttack instead. At the default of 1, a barrier with 3 HP
    /// breaks on the third hit.
    /// </summary>
    public float BulletAttack = 1f;


    /// <summary>
    /// When set, Update pins the projectile 50 units ahead of the player every frame, and a road
    /// contact outside the boss phase triggers the sbd blast.
    /// </summary>
    public bool isWingManRomanesque;

    /// <summary>
    /// Set only in Awake, when the current boss type equals CarMove.YuJingBossNum and the boss
    /// phase (isBossBired) is already on.
    /// </summary>
    public bool isArriveFirePos;

    public GameObject item;


    public float BreakCubeHp = 0;


    /// <summary>
    /// Unity calls Start once, before this object's first Update, so both sizes hold the scale the
    /// object had then. Reactivating a reused projectile does not capture them again, which is what
    /// lets Update restore the base scale after skills change it.
    /// </summary>
    void Start()
    {
        BulltSize = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);

        // Throws if the object has no Renderer.
        LastBulletMaterial = transform.GetComponent<Renderer>().material;

        // Same value as BulltSize, kept as its own field because the wing-man branch of Update
        // resets the scale to it every frame.
        WingManBulletSize = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);

    }



    /// <summary>
    /// Holds the coroutine started on a HaveHpBarrier hit. It is started through this projectile's
    /// own StartCoroutine, so Unity stops it if this projectile is deactivated first.
    /// </summary>
    public Coroutine HaveHP;

    /// <summary>
    /// Awake runs once per object, so the flag reflects the boss state when the projectile was
    /// first created, not each time it is reused. DataCtrl.Instance and CarMove._instance must
    /// already exist, or this throws.
    /// </summary>
    public void Awake()
    {
        if (DataCtrl.Instance.BossTypeNum == CarMove._instance.YuJingBossNum && CarMove._instance.isBossBired == true)
        {
            isArriveFirePos = true;
        }

    }

    /// <summary>
    /// Runs on every SetActive(false), whether from the lifetime check in Update or from any impact
    /// handler, so all deactivation paths share this reset.
    /// </summary>
    private void OnDisable()
    {
        times = 0;
        // The GetComponent test skips projectiles that have no BoxCollider.
        if (madeTrigger && GetComponent<BoxCollider>())
        {
            GetComponent<BoxCollider>().isTrigger = false;
        }
        madeTrigger = false;
    }


    /// <summary>
    /// Each frame runs in a fixed order: lifetime check, GreenLuFei visibility, Z pinning for the
    /// follow modes, then either skill styling for normal projectiles or a scale reset for wing-man
    /// ones. Deactivating the object partway through does not stop the rest of this call.
    /// </summary>
    void Update()
    {
        // Accumulates in every game type, though only the branch below reads it.
        times += Time.deltaTime;
        // Lifetime expiry only runs when Test.type is test (the mode the game runs in); otherwise
        // this method never deactivates the projectile on a timer.
        if (Test._instance.type == GameType.test)
        {
            // Wing-man projectiles compare against Test.LJ_ManBulletDestroy and all others against
            // Test.BulletDestroyTime. With BulletDestroyTime at 3, the projectile is deactivated
            // on the first frame where the summed deltaTime is strictly greater than 3 seconds.
            if (isWingMan)
            {
                if (times > Test._instance.LJ_ManBulletDestroy)
                {
                    // OnDisable runs inside this SetActive(false) call and already zeroes times;
                    // the resets that follow keep isArriveRoad and times in step with it.
                    this.gameObject.SetActive(false);
                    isArriveRoad = false;
                    times = 0;
                }
            }
            else
            {
                if (times > Test._instance.BulletDestroyTime)
                {
                    this.gameObject.SetActive(false);
                    isArriveRoad = false;
                    times = 0;
                }
            }
        }

        // GreenLuFei projectiles with a MeshRenderer are drawn only during the boss phase, using
        // CommonEndManager's BulletmATERIAL; otherwise their mesh is hidden. The reset branch
        // below repeats this rule, so it holds whether or not a skill is active.
        if (this.transform.name == "GreenLuFei(Clone)" && transform.GetComponent<MeshRenderer>() != null)
        {        
            if (CarMove._instance.isBossBired == true)
            {
                // Turns off the fourth child of GameManager.playerskillMan again on every frame
                // that such a projectile is active in the boss phase.
                GameManager._instance.playerskillMan.transform.GetChild(3).gameObject.SetActive(false);
                transform.GetComponent<MeshRenderer>().enabled = true;
                transform.GetComponent<Renderer>().material = CommonEndManager._instance.BulletmATERIAL;
            }
            else
            {
                transform.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // In Romanesque mode outside the boss phase, normal projectiles have their Z overwritten
        // each frame, overriding whatever the Rigidbody did to Z. The lead grows with the car
        // object's local Z: at 2, carZ is 5 * 2 + 10 = 20, so Z becomes the player's Z plus 20.
        // The player's world Z is written into this object's local Z, so the two agree only when
        // the parent has no Z offset.
        if (CarMove._instance.isRomanesque == true && CarMove._instance.isBossBired == false && isWingMan == false)
        {
            float carZ = 5 * GameManager._instance.CarMoveObj.transform.localPosition.z + 10;
            this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, GameManager._instance.PLayerModle.transform.position.z + (carZ ));
        }
   
        if (isWingManRomanesque == true)
        {
            // The doubled plus is a unary plus, so the offset is a fixed 50 units ahead of the
            // player's world Z, independent of the car position.
            this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, GameManager._instance.PLayerModle.transform.position.z + +50);
        }


        // Wing-man projectiles skip all skill styling and only get their fixed scale in the final
        // else.
        if (isWingMan == false)
        {
            // Modes 0 and 1 get full skill styling. Mode 2 only switches between base and doubled
            // scale. Any other mode leaves the projectile's look as it is.
            if (DataCtrl.Instance.CurrentMode == 0 || DataCtrl.Instance.CurrentMode == 1)
            {
                // While the skill effect is on, the first switch applies that skill's look. When
                // it is off, the else branch restores the defaults and a second switch undoes what
                // that skill changed. Both branches rerun every frame, so they reassign values
                // rather than toggle them.
                if (GameManager._instance.playerskill.isRapidBulletEff == true)
                {
                    // Inside most cases the look depends on the selected character's skill_se (1,
                    // 2 or 3). A skill_se of 0 or any other value gets only the parts outside
                    // those tests.
                    switch (GameManager._instance.playerskill.CurrentSkill)
                    {
                        case SkillType.None:
                            break;

                        case SkillType.BulletLargen:
                            // BulletLargen by skill_se. For 1, the material becomes
                            // ThreeBulletMaterial (except for the four Green24/34/47/52 variants)
                            // and the sphere radius becomes 2. For 2, child 5 is shown and the
                            // radius is 2. For 3, child 6 is shown at scale 8 and the radius is 4.
                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                            {
                                // These four named variants keep their own material under every
                                // skill; the same exclusion appears in each material swap below.
                                if (transform.name != "Green24(Clone)" && transform.name != "Green34(Clone)" && transform.name != "Green47(Clone)" && transform.name != "Green52(Clone)")
                                {
                                    if (transform.GetComponent<MeshRenderer>() != null)
                                    {
                                        transform.GetComponent<MeshRenderer>().material = UIManager._instance.ThreeBulletMaterial;
                                    }
                                }

                                if (transform.GetComponent<SphereCollider>())
                                {
                                    // The radius is in the collider's local units and is scaled by
                                    // the transform. The reset branch puts it back to 1.
                                    transform.GetComponent<SphereCollider>().radius = 2;
                                }
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                            {
                                transform.GetChild(5).gameObject.SetActive(true);

                                if (transform.GetComponent<SphereCollider>())
                                {
                                    transform.GetComponent<SphereCollider>().radius = 2;
                                }
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                            {
                                transform.GetChild(6).gameObject.SetActive(true);
                                // The reset branch only hides child 6, so its scale stays 8 for
                                // the next activation.
                                transform.GetChild(6).transform.localScale = new Vector3(8, 8, 8);

                                if (transform.GetComponent<SphereCollider>())
                                {
                                    transform.GetComponent<SphereCollider>().radius = 4;
                                }
                            }
                            // Reached for every skill_se. Playing with a normalized time of 0
                            // restarts the Scattering state at its first frame, and this repeats
                            // every frame while the skill lasts. Throws if there is no Animator.
                            GetComponent<Animator>().Play("Scattering", 0, 0f);
                            break;

                        // ScatBullet by skill_se. For 1, all but the four named variants swap
                        // material and play Scattering. For 2 and 3, rotation is frozen and reset,
                        // and child 7 or child 8 is shown.
                        case SkillType.ScatBullet:
                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                            {
                                if (transform.name != "Green24(Clone)" && transform.name != "Green34(Clone)" && transform.name != "Green47(Clone)" && transform.name != "Green52(Clone)")
                                {
                                    if (transform.GetComponent<MeshRenderer>() != null)
                                    {
                                        transform.GetComponent<MeshRenderer>().material = UIManager._instance.ThreeBulletMaterial;
                                    }
                                }

                                if (!(transform.name == "Green24(Clone)" || transform.name == "Green34(Clone)" || transform.name == "Green47(Clone)" || transform.name == "Green52(Clone)"))
                                {
                                    GetComponent<Animator>().Play("Scattering", 0, 0f);
                                }
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                            {
                                transform.GetChild(7).gameObject.SetActive(true);
                                // Assigning FreezeRotation replaces the whole constraint mask,
                                // which clears any position freezes set on the prefab. The reset
                                // branch later clears every constraint.
                                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                                transform.localRotation = new Quaternion(0, 0, 0, 0);
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                            {
                                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                                transform.localRotation = new Quaternion(0, 0, 0, 0);
                                transform.GetChild(8).gameObject.SetActive(true);
                            }
                            break;

                        // RapidFire. GreenSunWuKong stops the particle systems on itself and on
                        // children 0 and 1 every frame, and is left out of the material swap and
                        // animation under skill_se 1. For skill_se 2 and 3, rotation is frozen,
                        // the Animator is turned off, rotation is zeroed, and child 3 or child 4
                        // is shown.
                        case SkillType.RapidFire:
                            if (transform.name == "GreenSunWuKong(Clone)")
                            {
                                transform.GetComponent<ParticleSystem>().Stop();
                                transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                                transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
                            }

                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                            {
                                if (transform.name != "Green24(Clone)" && transform.name != "Green34(Clone)" && transform.name != "GreenSunWuKong(Clone)" && transform.name != "Green47(Clone)" && transform.name != "Green52(Clone)")
                                {
                                    if (transform.GetComponent<MeshRenderer>() != null)
                                    {
                                        transform.GetComponent<MeshRenderer>().material = UIManager._instance.RapidBulletMaterialSelf;
                                    }
                                }


                                if (!(transform.name == "Green24(Clone)" || transform.name == "Green34(Clone)" || transform.name == "GreenSunWuKong(Clone)" || transform.name == "Green47(Clone)" || transform.name == "Green52(Clone)"))
                                {
                                    GetComponent<Animator>().Play("Scattering", 0, 0f);
                                }
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                            {
                                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

                                if (transform.GetComponent<Animator>())
                                {
                                    // Turning the Animator off stops it from driving this object
                                    // while the skill lasts. The RapidFire reset turns it back on.
                                    transform.GetComponent<Animator>().enabled = false;
                                }
                                transform.localRotation = Quaternion.Euler(0, 0, 0);
                                transform.GetChild(3).gameObject.SetActive(true);
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                            {
                                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                                if (transform.GetComponent<Animator>())
                                {
                                    transform.GetComponent<Animator>().enabled = false;
                                }
                                transform.localRotation = Quaternion.Euler(0, 0, 0);
                                transform.GetChild(4).gameObject.SetActive(true);
                            }
                            break;

                        // ScatteringFire ignores skill_se. The scale becomes the base divided by
                        // 1.5 (a base of 0.9 gives 0.6), the material becomes ScatteringBullt
                        // except for the four named variants, and child 1 is shown.
                        case SkillType.ScatteringFire:
                            this.transform.localScale = BulltSize / 1.5f;
                            if (transform.name != "Green24(Clone)" && transform.name != "Green34(Clone)" && transform.name != "Green47(Clone)" && transform.name != "Green52(Clone)")
                            {
                                if (transform.GetComponent<MeshRenderer>() != null)
                                {
                                    transform.GetComponent<MeshRenderer>().material = UIManager._instance.ScatteringBullt;
                                }
                            }
                            transform.GetChild(1).gameObject.SetActive(true);

                            break;

                        // Psyesis changes nothing on the projectile itself; its effects are
                        // applied by the collision handlers when a hit lands.
                        case SkillType.Psyesis:
                            break;

                        // Annihilate shows child 0 for skill_se 1 or child 2 for skill_se 2, hides
                        // the mesh, and forces a fixed scale of 2.5 instead of the captured base
                        // scale.
                        case SkillType.Annihilate:
                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                            {
                                transform.GetChild(0).gameObject.SetActive(true);
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                            {
                                transform.GetChild(2).gameObject.SetActive(true);

                            }

                            if (transform.GetComponent<MeshRenderer>())
                            {
                                transform.GetComponent<MeshRenderer>().enabled = false;
                            }

                            transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                            break;

                        case SkillType.SiBaDa:
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    // Reset branch. The base scale and ThreeBulletMaterialSelf come back first.
                    // Then all nine effect children are hidden, and mesh visibility is restored
                    // before the per-skill undo below.
                    this.transform.localScale = BulltSize;
                    if (transform.name != "Green24(Clone)" && transform.name != "Green34(Clone)" && transform.name != "Green47(Clone)" && transform.name != "Green52(Clone)")
                    {
                        if (transform.GetComponent<MeshRenderer>() != null)
                        {
                            transform.GetComponent<MeshRenderer>().material = UIManager._instance.ThreeBulletMaterialSelf;
                        }          
                    }

                    // GreenSunWuKong is skipped here. Every other variant that reaches this line
                    // needs at least nine children, or GetChild throws.
                    if (transform.name != "GreenSunWuKong(Clone)")
                    {
                        transform.GetChild(0).gameObject.SetActive(false);
                        transform.GetChild(1).gameObject.SetActive(false);
                        transform.GetChild(2).gameObject.SetActive(false);
                        transform.GetChild(3).gameObject.SetActive(false);
                        transform.GetChild(4).gameObject.SetActive(false);
                        transform.GetChild(5).gameObject.SetActive(false);
                        transform.GetChild(6).gameObject.SetActive(false);
                        transform.GetChild(7).gameObject.SetActive(false);
                        transform.GetChild(8).gameObject.SetActive(false);
                    }

                    if (transform.GetComponent<MeshRenderer>())
                    {
                        // Same GreenLuFei rule as at the start of Update. Every other variant has
                        // its mesh shown again here, which undoes the Annihilate hide.
                        if (transform.name == "GreenLuFei(Clone)")
                        {
                            if (CarMove._instance.isBossBired == true)
                            {
                                transform.GetComponent<MeshRenderer>().enabled = true;
                                transform.GetComponent<Renderer>().material = CommonEndManager._instance.BulletmATERIAL;
                            }
                            else
                            {
                                transform.GetComponent<MeshRenderer>().enabled = false;
                            }
                        }
                        else
                        {
                            transform.GetComponent<MeshRenderer>().enabled = true;
                        }
                    }


                    // Undo switch: each case reverses what the matching case of the first switch
                    // changed, for the skill CurrentSkill names at this moment.
                    switch (GameManager._instance.playerskill.CurrentSkill)
                    {
                        case SkillType.None:
                            break;

                        case SkillType.BulletLargen:
                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                            {
                                if (transform.name != "Green24(Clone)" && transform.name != "Green34(Clone)" && transform.name != "Green47(Clone)" && transform.name != "Green52(Clone)")
                                {
                                    if (transform.GetComponent<MeshRenderer>() != null)
                                    {
                                        transform.GetComponent<MeshRenderer>().material = UIManager._instance.ThreeBulletMaterialSelf;
                                    }
                                }
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                            {
                                transform.GetChild(5).gameObject.SetActive(false);
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                            {
                                transform.GetChild(6).gameObject.SetActive(false);
                            }

                            if (transform.GetComponent<SphereCollider>())
                            {
                                // The radius returns to 1 for every skill_se, from the 2 or 4 set
                                // during the skill.
                                transform.GetComponent<SphereCollider>().radius = 1;
                            }
                            break;

                        case SkillType.ScatBullet:
                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                            {
                                if (transform.name != "Green24(Clone)" && transform.name != "Green34(Clone)" && transform.name != "Green47(Clone)" && transform.name != "Green52(Clone)")
                                {
                                    if (transform.GetComponent<MeshRenderer>() != null)
                                    {
                                        transform.GetComponent<MeshRenderer>().material = UIManager._instance.ThreeBulletMaterialSelf;
                                    }
                                }
                            }

                            // The complement of FreezeAll has none of the position or rotation
                            // freeze flags set, so this clears every constraint, including any the
                            // prefab had.
                            GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezeAll;
                            // Children 7 and 8 are hidden and the Animator re-enabled for every
                            // skill_se, not only for the one that changed them.
                            transform.GetChild(7).gameObject.SetActive(false);

                            transform.GetChild(8).gameObject.SetActive(false);

                            if (transform.GetComponent<Animator>())
                            {
                                transform.GetComponent<Animator>().enabled = true;
                            }

                            break;

                        // RapidFire undo. For skill_se 1 only the material is restored. For 2 and
                        // 3, constraints are cleared, child 3 or child 4 is hidden, and the
                        // Animator is turned back on.
                        case SkillType.RapidFire:
                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                            {
                                if (transform.name != "Green24(Clone)" && transform.name != "Green34(Clone)" && transform.name != "GreenSunWuKong(Clone)" && transform.name != "Green47(Clone)" && transform.name != "Green52(Clone)")
                                {
                                    if (transform.GetComponent<MeshRenderer>() != null)
                                    {
                                        transform.GetComponent<MeshRenderer>().material = UIManager._instance.ThreeBulletMaterialSelf;
                                    }
                                }
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                            {
                                GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezeAll;
                                transform.GetChild(3).gameObject.SetActive(false);

                                if (transform.GetComponent<Animator>())
                                {
                                    transform.GetComponent<Animator>().enabled = true;
                                }
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                            {
                                transform.GetChild(4).gameObject.SetActive(false);
                                GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezeAll;

                                if (transform.GetComponent<Animator>())
                                {
                                    transform.GetComponent<Animator>().enabled = true;
                                }
                            }

                            break;

                        case SkillType.ScatteringFire:
                            // Restores the base scale after the 1/1.5 shrink and hides child 1.
                            this.transform.localScale = BulltSize;
                            if (transform.name != "Green24(Clone)" && transform.name != "Green34(Clone)" && transform.name != "Green47(Clone)" && transform.name != "Green52(Clone)")
                            {
                                if (transform.GetComponent<MeshRenderer>() != null)
                                {
                                    transform.GetComponent<MeshRenderer>().material = UIManager._instance.ThreeBulletMaterialSelf;
                                }
                            }
                            transform.GetChild(1).gameObject.SetActive(false);
                            break;

                        case SkillType.Psyesis:
                            break;

                        case SkillType.Annihilate:
                            // Shows the mesh that Annihilate hid, hides child 0 or child 2
                            // depending on skill_se, and restores the base scale in place of the
                            // fixed 2.5.
                            if (transform.GetComponent<MeshRenderer>())
                            {
                                transform.GetComponent<MeshRenderer>().enabled = true;
                            }
                            if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                            {
                                transform.GetChild(0).gameObject.SetActive(false);
                            }
                            else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                            {
                                transform.GetChild(2).gameObject.SetActive(false);
                            }

                            this.transform.localScale = BulltSize;
                            break;

                        case SkillType.SiBaDa:
                            break;

                        default:
                            break;
                    }
                }
            }


            else if (DataCtrl.Instance.CurrentMode == 2)
            {
                // Mode 2: BulletisBig doubles the base scale, so (0.5, 0.5, 0.5) becomes (1, 1,
                // 1). Because it is recomputed from the base every frame, it never compounds.
                if (!CarMove._instance.BulletisBig)
                {
                    this.transform.localScale = BulltSize;
                }
                else
                {
                    this.transform.localScale = BulltSize * 2;
                }
            }
        }
        else
        {
            // Wing-man scale is forced every frame, overriding any scale another script sets.
            this.transform.localScale = WingManBulletSize;
        }
    }

    /// <summary>
    /// Called when this collider meets a trigger, or when this collider is itself a trigger, as
    /// after a skill road blast. The tests run in order and are not exclusive, except that the
    /// Annihilate block returns early and skips the hazard handling after it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    { 
        // Pigs are matched by object name. A hit grants one skill energy point, and a hit that
        // breaks the pig grants a second one; each grant is skipped once IsFull is true.
        if (other.name == "pig")
        {
            if (!GameManager._instance.playerskill.IsFull)
            {
                GameManager._instance.playerskill.AddEnergyNum += 1;
                // The bar is refreshed only if it is still not full after the increment, so the
                // increment that fills it leaves the bar at its previous fill. The fill is
                // AddEnergyNum divided by SumEnergyNum.
                if (!GameManager._instance.playerskill.IsFull)
                {
                    UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }
            }
            // Requires a MoneyLib on the pig; every trigger contact costs it one MoneyHp.
            other.transform.GetComponent<MoneyLib>().MoneyHp--;
            if (other.transform.GetComponent<MoneyLib>().MoneyHp <= 0)
            {
                if (!GameManager._instance.playerskill.IsFull)
                {
                    GameManager._instance.playerskill.AddEnergyNum += 1;
                    if (!GameManager._instance.playerskill.IsFull)
                    {
                        UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                    }
                }
                // Breaking a pig adds one coin to DropCubeNum, refreshes the coin text, starts the
                // two money animations, plays the break sound, hides the pig and vibrates.
                UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
                UIManager._instance.MoneyLVTextAni.SetBool("Move", true);
                UIManager._instance.DropCubeNum += 1;
                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
                AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);
                // The pooled effect is checked for null before use, and is placed 0.3 above the
                // pig's centre.
                GameObject LVboom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3);
                if (LVboom != null)
                {
                    LVboom.transform.position = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z);
                }

                other.transform.gameObject.SetActive(false);
                UtilsCtrl.Instance.Vibrate((int)PhoneVibrate.PopMedium);
            }
        }

        // Boss tank bullets here, and the hazards just below, get the ValueLvEff2 effect at Y 1
        // and 1.5 units lower in Z than the object. These two blocks do not deactivate the
        // projectile; the hazard block further down does.
        if (other.transform.tag == "BossTankBullet")
        {
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.ValueLvEff2).transform.position = new Vector3(other.transform.position.x, 1, other.transform.position.z - 1.5f);
        }

        if (other.tag == "hammer" || other.transform.tag == "SideBob" || other.transform.tag == "MissileBarrier")
        {
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.ValueLvEff2).transform.position = new Vector3(other.transform.position.x, 1, other.transform.position.z - 1.5f);
        }

        // With Annihilate active, any trigger other than roads, the two battery variants,
        // BossOrigin, GoldBox and JumpStage is removed. Pigs pay out; everything else is hidden,
        // with Boom_YinMIE at the projectile and Disappear_B at the target. A pig with one MoneyHp
        // left therefore pays one coin in the pig block above and a second one here.
        if (GameManager._instance.playerskill.isRapidBulletEff && GameManager._instance.playerskill.CurrentSkill == SkillType.Annihilate)
        {
            if (other.tag != "Road" && other.transform.name != "battery_01(Clone)" && other.transform.name != "battery_02(Clone)" && other.tag != "BossOrigin" && other.tag != "GoldBox" && other.tag != "JumpStage")
            {
                if (other.name == "pig")
                {
                    UIManager._instance.DropCubeNum += 1;
                    UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);
                    GameObject LVboom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3);
                    if (LVboom != null)
                    {
                        LVboom.transform.position = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z);
                    }

                    other.transform.gameObject.SetActive(false);
                }
                else
                {
                    GameObject goBoom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_YinMIE);
                    if (goBoom == null)
                    {
                        goBoom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_YinMIE);
                    }
                    goBoom.transform.position = this.transform.position;

                    // The target's transform can still be read after it is hidden, so Disappear_B
                    // lands where the target was.
                    other.gameObject.SetActive(false);
                    BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Disappear_B).transform.position = other.transform.position;
                }
            }

            // Score counting. While PlayerSkill.isshifangjineng is set, the kill goes to
            // UseSkillDropEnemyCount and adds the stage's score_dazhao; otherwise it goes to
            // DropEnemyCount and adds score_normal. The row is StageList[UIManager.LevelNum], so
            // LevelNum must be a valid index. The same pattern recurs throughout the collision
            // handlers.
            if (other.tag == "Enemy" || other.tag == "CubeBarrier" || other.tag == "Player" || other.tag == "SpecialGlass")
            {
                if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
                {
                    UIManager._instance.UseSkillDropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
                }
                else
                {
                    UIManager._instance.DropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
                }
            }
            // Returns so the hazard block below does not also deactivate the projectile during
            // Annihilate.
            return;
        }

        // Side hazards, missile barriers, hammers and boss tank bullets stop the projectile. Under
        // an active Psyesis, the hazard is first tweened up to Y 15 over 0.8 seconds with DOTween,
        // and Telekinesis_02 is placed under it at Y 0.3.
        if (other.transform.tag == "SideBob" || other.transform.tag == "MissileBarrier" || other.tag == "hammer" || other.tag == "BossTankBullet")
        {
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
            {
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Telekinesis_02).transform.position = new Vector3(other.transform.position.x, 0.3f, other.transform.position.z);
                other.transform.DOMove(new Vector3(other.transform.position.x, 15, other.transform.position.z), 0.8f);
            }

            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHRIGIBODY);
            gameObject.SetActive(false);

            if (UIManager._instance.Cor_0 == null)
            {
                // Cor_0 holds the running collision-voice coroutine; starting one only when it is
                // null keeps a single copy. It is started on UIManager, so it keeps running after
                // this projectile is hidden.
                UIManager._instance.Cor_0 = UIManager._instance.StartCoroutine(UIManager._instance.ShowCollisonVoice_0());
            }
        }

        if (other.tag == "DropBarrier" || other.tag == "DropBarrier")
        {
            // Drop barriers only produce a sound here; this block leaves the projectile active.
            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHRIGIBODY);
        }
    }

    /// <summary>
    /// Runs on a solid (non-trigger) contact. Each test below is checked in turn, and several
    /// handlers call SetActive(false) while the method keeps running after that. While Annihilate
    /// is active, the Annihilate block returns, so every handler after it (have-HP enemies,
    /// players, glass, enemies, barriers, walls, coin bags and the rest) is skipped.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        // FuDai_01 is matched by exact name and pays one coin, then is hidden on its first
        // contact.
        if (collision.transform.name == "FuDai_01")
        {
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_2).transform.position = transform.position;
            collision.transform.gameObject.SetActive(false);
            UIManager._instance.DropCubeNum += 1;
            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);
        }

        // Boss bullets with these two tags absorb the projectile. The effect is offset 5 units in
        // −Z for BossSuperTuZibulletRig and 1.5 units for BossJumpBullet.
        if (collision.transform.tag == "BossSuperTuZibulletRig")
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHRIGIBODY);
            this.gameObject.SetActive(false);
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.ValueLvEff2).transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y, collision.transform.position.z - 5);
        }

        if (collision.transform.tag == "BossJumpBullet")
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHRIGIBODY);
            this.gameObject.SetActive(false);
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.ValueLvEff2).transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y, collision.transform.position.z - 1.5f);
        }

        // Each contact costs the box one BoxHp and plays BoxBoom. Its BoxCollider is then
        // disabled, so later projectiles do not collide with it. ShowOBJ is started on the box
        // itself, so it keeps running after this projectile is deactivated.
        if (collision.transform.tag == "GoldBox")
        {
            collision.transform.GetComponent<GoldBox>().BoxHp--;
            collision.transform.GetComponent<GoldBox>().BoxBoom();
            this.gameObject.SetActive(false);
            collision.transform.GetComponent<BoxCollider>().enabled = false;

            collision.transform.GetComponent<GoldBox>().StartCoroutine(collision.transform.GetComponent<GoldBox>().ShowOBJ());
      
        }

        // Road impact for the player model named body_mod_37, outside the boss phase and not for
        // wing-man shots. It plays the SBD sound, places the sbd effect at the impact and pushes
        // every Rigidbody on the cubes layer found nearby. Without the skill, the search radius is
        // 8 but the explosion radius passed is 4, with force 400000 and upward modifier 10. With
        // the skill, both radii are 16, the force doubles to 800000 and the upward modifier is 15.
        if (CarMove._instance.isBossBired == false && GameManager._instance.playerskillMan.name == "body_mod_37" && collision.transform.tag == "Road" && isWingMan != true)
        {
            if (!GameManager._instance.playerskill.GetComponent<PlayerSkill>().isRapidBulletEff)
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.SBDbullet);
                GameObject sbd = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
                if (sbd == null)
                {
                    sbd = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
                }
                // The non-skill blast keeps the effect at unit scale at Y 1; the skill blast below
                // enlarges it tenfold and raises it to Y 13.
                sbd.transform.localScale = new Vector3(1, 1, 1);
                sbd.transform.position = new Vector3(this.transform.position.x, 1f, this.transform.position.z);
                isArriveRoad = true;
                Vector3 vec = this.transform.position;
                Collider[] cols = Physics.OverlapSphere(vec, 8, LayerMask.GetMask("cubes"));
                foreach (Collider c in cols)
                {
                    if (c.GetComponent<Rigidbody>())
                    {
                        c.GetComponent<Rigidbody>().AddExplosionForce(400000, vec, 4, 10);
                    }
                }
            }
            else
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.SBDbullet);
                GameObject sbd = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
                if (sbd == null)
                {
                    sbd = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
                }
                sbd.transform.localScale = new Vector3(10, 10, 10);
                sbd.transform.position = new Vector3(this.transform.position.x, 13f, this.transform.position.z);
                isArriveRoad = true;
                Vector3 vec = this.transform.position;
                Collider[] cols = Physics.OverlapSphere(vec, 16, LayerMask.GetMask("cubes"));
                foreach (Collider c in cols)
                {
                    if (c.GetComponent<Rigidbody>())
                    {
                        c.GetComponent<Rigidbody>().AddExplosionForce(800000, vec, 16, 15);
                    }
                }
                // Making the projectile a trigger stops further solid contacts and routes them to
                // OnTriggerEnter. madeTrigger tells OnDisable to undo this.
                if (this.transform.GetComponent<BoxCollider>())
                {
                    this.transform.GetComponent<BoxCollider>().isTrigger = true;
                    madeTrigger = true;
                }
            }
        }

        // Same road blast for wing-man Romanesque shots outside the boss phase. It is keyed on
        // this projectile's flag instead of the player model's name.
        if (isWingManRomanesque == true && CarMove._instance.isBossBired != true && collision.transform.tag == "Road")
        {
            if (!GameManager._instance.playerskill.GetComponent<PlayerSkill>().isRapidBulletEff)
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.SBDbullet);
                GameObject sbd = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
                if (sbd == null)
                {
                    sbd = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
                }
                sbd.transform.localScale = new Vector3(1, 1, 1);
                sbd.transform.position = new Vector3(this.transform.position.x, 1f, this.transform.position.z);
                isArriveRoad = true;
                Vector3 vec = this.transform.position;
                Collider[] cols = Physics.OverlapSphere(vec, 8, LayerMask.GetMask("cubes"));
                foreach (Collider c in cols)
                {
                    if (c.GetComponent<Rigidbody>())
                    {
                        c.GetComponent<Rigidbody>().AddExplosionForce(400000, vec, 4, 10);
                    }
                }
            }
            else
            {
                AudioCtrl.Instance.PlaySfx(AudioSFXType.SBDbullet);
                GameObject sbd = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
                if (sbd == null)
                {
                    sbd = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
                }
                sbd.transform.localScale = new Vector3(10, 10, 10);
                sbd.transform.position = new Vector3(this.transform.position.x, 13f, this.transform.position.z);
                isArriveRoad = true;
                Vector3 vec = this.transform.position;
                Collider[] cols = Physics.OverlapSphere(vec, 16, LayerMask.GetMask("cubes"));
                foreach (Collider c in cols)
                {
                    if (c.GetComponent<Rigidbody>())
                    {
                        c.GetComponent<Rigidbody>().AddExplosionForce(800000, vec, 16, 15);
                    }
                }
                this.transform.GetComponent<BoxCollider>().isTrigger = true;
                madeTrigger = true;
            }
        }

        // Plane boss hit: grants one energy point unless full, lowers BossShieldSumNum by one,
        // plays feedback for the boss type, and deactivates the projectile.
        if (collision.transform.tag == "PLaneBoss")
        {
            if (!GameManager._instance.playerskill.IsFull)
            {
                GameManager._instance.playerskill.AddEnergyNum += 1;
                if (!GameManager._instance.playerskill.IsFull)
                {
                    UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }
            }
            collision.transform.GetComponent<PLaneBoss>().BossShieldSumNum--;

            switch (collision.transform.GetComponent<PLaneBoss>().NowType)
            {
                // PLBPLaneboss plays BeHit and sets child 1's skinned material to BeHitmaterial.
                // The two coroutines are started on the boss, so they keep running after this
                // projectile is deactivated.
                case PLaneBossType.PLBPLaneboss:
                    collision.transform.GetComponent<PLaneBoss>().PLaneBossAni("BeHit", true);
                    collision.transform.GetComponent<PLaneBoss>().StartCoroutine(collision.transform.GetComponent<PLaneBoss>().CloseAni("BeHit", false));
                    collision.transform.GetComponent<PLaneBoss>().transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = collision.transform.GetComponent<PLaneBoss>().BeHitmaterial;
                    collision.transform.GetComponent<PLaneBoss>().StartCoroutine(collision.transform.GetComponent<PLaneBoss>().CloseAniMaterial());

                    break;

                case PLaneBossType.BluePLaneboss:
                    // BluePLaneboss flashes every material white and starts HFColor on the boss.
                    // Once the shield count is at or below zero, each hit also instantiates
                    // ShieldEndEff at child 2. With a count of 1, this hit spawns one and every
                    // later hit spawns another.
                    for (int i = 0; i < collision.transform.GetComponent<MeshRenderer>().materials.Length; i++)
                    {
                        collision.transform.GetComponent<MeshRenderer>().materials[i].color = new Color(1, 1, 1);
                    }
                    collision.transform.GetComponent<PLaneBoss>().StartCoroutine(collision.transform.GetComponent<PLaneBoss>().HFColor());

                    if (collision.transform.GetComponent<PLaneBoss>().BossShieldSumNum <= 0)
                    {
                        GameObject endEffcetBullet = Instantiate(collision.transform.GetComponent<PLaneBoss>().ShieldEndEff);
                        endEffcetBullet.transform.position = collision.transform.GetChild(2).transform.position;
                    }
                    break;


                default:
                    break;
            }
            this.gameObject.SetActive(false);
        }

        // Boss hit: one energy point unless full, then damage for whichever boss type
        // DataCtrl.BossTypeNum names. CarMove.TuZiNum uses the boss component and TuZiSuperNum
        // uses SuperBossTuZi; other types get only the energy.
        if (collision.transform.tag == "Boss")
        {
            if (!GameManager._instance.playerskill.IsFull)
            {
                GameManager._instance.playerskill.AddEnergyNum += 1;
                if (!GameManager._instance.playerskill.IsFull)
                {
                    UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }
            }
            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
            {
                // Each hit passes the negated UseSkillReduceBossHp() to ChangeHP, subtracts it
                // from totalHP and hands it to BiaoXue, calling the method again for each of the
                // three.
                if (collision.transform.GetComponent<boss>().LastDizzinessNum == collision.transform.GetComponent<boss>().Bosslayer)
                {
                    if (collision.transform.GetComponent<boss>().isBossReturn == false)
                    {
                        collision.transform.GetComponent<boss>().ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                        collision.transform.GetComponent<boss>().totalHP = collision.transform.GetComponent<boss>().totalHP - GameManager._instance.UseSkillReduceBossHp();
                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), collision.transform);
                    }
                    else
                    {
                        collision.transform.GetComponent<boss>().ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                        collision.transform.GetComponent<boss>().totalHP = collision.transform.GetComponent<boss>().totalHP - GameManager._instance.UseSkillReduceBossHp();
                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), collision.transform);
                    }
                }
                else
                {
                    // When LastDizzinessNum differs from Bosslayer, the first hit while
                    // isBossReturn is false also calls GistBosslayerRecoverNormal and sets
                    // isBossReturn, so later hits take only the plain damage path.
                    if (collision.transform.GetComponent<boss>().isBossReturn == false)
                    {
                        collision.transform.GetComponent<boss>().StopCoroutine(collision.transform.GetComponent<boss>().StopidleAin());
                        collision.transform.GetComponent<boss>().StopCoroutine(collision.transform.GetComponent<boss>().StopIdleColor());
                        collision.transform.GetComponent<boss>().ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                        collision.transform.GetComponent<boss>().totalHP = collision.transform.GetComponent<boss>().totalHP - GameManager._instance.UseSkillReduceBossHp();
                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), collision.transform);
                        collision.transform.GetComponent<boss>().GistBosslayerRecoverNormal();

                        collision.transform.GetComponent<boss>().isBossReturn = true;
                    }
                    else
                    {
                        collision.transform.GetComponent<boss>().ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                        collision.transform.GetComponent<boss>().totalHP = collision.transform.GetComponent<boss>().totalHP - GameManager._instance.UseSkillReduceBossHp();
                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), collision.transform);
                    }
                }

                // Hit feedback: the BossBeHit animator flag and a white tint on every material of
                // BOSS_bulletColor's SkinnedMeshRenderer.
                collision.transform.GetComponent<Animator>().SetBool("BossBeHit", true);
                for (int i = 0; i < collision.transform.GetComponent<boss>().BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
                {
                    collision.transform.GetComponent<boss>().BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color = new Color(1, 1, 1);
                }

                // At zero or below, the boss is marked dead. Its BoxCollider is disabled so no
                // more hits register, its death effect plays, attacks stop, and its effect object
                // is hidden. The BossDie tween and all DOTween tweens targeting the boss transform
                // are killed.
                if (collision.transform.GetComponent<boss>().totalHP <= 0)
                {
                    collision.transform.GetComponent<boss>().bossIsDie = true;
                    collision.transform.GetComponent<boss>().GetComponent<BoxCollider>().enabled = false;
                    collision.transform.GetComponent<boss>().DeadEffect();
                    collision.transform.GetComponent<boss>().isAttack = false;
                    collision.transform.GetComponent<boss>().effect.gameObject.SetActive(false);

                    collision.transform.GetComponent<boss>().BossDie.Kill();
                    collision.transform.DOKill();
                }

                // The two idle coroutines are restarted after every hit, including the killing
                // one. UpdateUI then refreshes the boss display before the projectile is
                // deactivated.
                collision.transform.GetComponent<boss>().StartCoroutine(collision.transform.GetComponent<boss>().StopidleAin());
                collision.transform.GetComponent<boss>().StartCoroutine(collision.transform.GetComponent<boss>().StopIdleColor());
                collision.transform.GetComponent<boss>().UpdateUI();
                this.gameObject.SetActive(false);
            }

            // Same flow for SuperBossTuZi, except that the first-hit branch does not call
            // GistBosslayerRecoverNormal and the death path does not kill tweens on the transform.
            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum)
            {
                if (collision.transform.GetComponent<SuperBossTuZi>().LastDizzinessNum == collision.transform.GetComponent<SuperBossTuZi>().Bosslayer)
                {
                    if (collision.transform.GetComponent<SuperBossTuZi>().isBossReturn == false)
                    {
                        collision.transform.GetComponent<SuperBossTuZi>().ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                        collision.transform.GetComponent<SuperBossTuZi>().totalHP = collision.transform.GetComponent<SuperBossTuZi>().totalHP - GameManager._instance.UseSkillReduceBossHp();
                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), collision.transform);
                    }
                    else
                    {
                        collision.transform.GetComponent<SuperBossTuZi>().ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                        collision.transform.GetComponent<SuperBossTuZi>().totalHP = collision.transform.GetComponent<SuperBossTuZi>().totalHP - GameManager._instance.UseSkillReduceBossHp();
                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), collision.transform);
                    }
                }
                else
                {
                    if (collision.transform.GetComponent<SuperBossTuZi>().isBossReturn == false)
                    {
                        collision.transform.GetComponent<SuperBossTuZi>().StopCoroutine(collision.transform.GetComponent<SuperBossTuZi>().StopidleAin());
                        collision.transform.GetComponent<SuperBossTuZi>().StopCoroutine(collision.transform.GetComponent<SuperBossTuZi>().StopIdleColor());
                        collision.transform.GetComponent<SuperBossTuZi>().ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                        collision.transform.GetComponent<SuperBossTuZi>().totalHP = collision.transform.GetComponent<SuperBossTuZi>().totalHP - GameManager._instance.UseSkillReduceBossHp();
                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), collision.transform);
                        collision.transform.GetComponent<SuperBossTuZi>().isBossReturn = true;
                    }
                    else
                    {
                        collision.transform.GetComponent<SuperBossTuZi>().ChangeHP(-GameManager._instance.UseSkillReduceBossHp());
                        collision.transform.GetComponent<SuperBossTuZi>().totalHP = collision.transform.GetComponent<SuperBossTuZi>().totalHP - GameManager._instance.UseSkillReduceBossHp();
                        GameManager._instance.BiaoXue(GameManager._instance.UseSkillReduceBossHp(), collision.transform);
                    }
                }

                collision.transform.GetComponent<Animator>().SetBool("BossBeHit", true);
                for (int i = 0; i < collision.transform.GetComponent<SuperBossTuZi>().BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
                {
                    collision.transform.GetComponent<SuperBossTuZi>().BOSS_bulletColor.transform.GetComponent<SkinnedMeshRenderer>().materials[i].color = new Color(1, 1, 1);
                }

                if (collision.transform.GetComponent<SuperBossTuZi>().totalHP <= 0)
                {
                    collision.transform.GetComponent<SuperBossTuZi>().bossIsDie = true;
                    collision.transform.GetComponent<SuperBossTuZi>().GetComponent<BoxCollider>().enabled = false;
                    collision.transform.GetComponent<SuperBossTuZi>().DeadEffect();
                    collision.transform.GetComponent<SuperBossTuZi>().isAttack = false;
                    collision.transform.GetComponent<SuperBossTuZi>().effect.gameObject.SetActive(false);

                    collision.transform.GetComponent<SuperBossTuZi>().BossDie.Kill();
                }

                collision.transform.GetComponent<SuperBossTuZi>().StartCoroutine(collision.transform.GetComponent<SuperBossTuZi>().StopidleAin());
                collision.transform.GetComponent<SuperBossTuZi>().StartCoroutine(collision.transform.GetComponent<SuperBossTuZi>().StopIdleColor());
                collision.transform.GetComponent<SuperBossTuZi>().UpdateUI();
                this.gameObject.SetActive(false);
            }
        }

        // Tank hits only grant energy; this handler does not deactivate the projectile.
        if (collision.transform.tag == "BossTank")
        {
            if (!GameManager._instance.playerskill.IsFull)
            {
                GameManager._instance.playerskill.AddEnergyNum += 1;
                if (!GameManager._instance.playerskill.IsFull)
                {
                    UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }
            }
        }

        // Sends the hit BOSS_Bullet_Rpw straight along +Z at 75 units per second and absorbs the
        // projectile.
        if (collision.transform.name == "BOSS_Bullet_Rpw")
        {
            collision.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1) * 75;
            this.gameObject.SetActive(false);
        }

        // End-phase boss bullets. Super ones lose Test.BulletAttack per hit and show the number
        // while still above zero; others lose 1. With 5 HP and an attack of 2, a Super one goes 5,
        // 3, 1, −1, breaking on the third hit.
        if (collision.transform.tag == "bossEndBullet")
        {
            collision.transform.GetComponent<BossBullet>().isHit = true;
            collision.transform.GetComponent<Animator>().SetBool("isHit", true);
            if (collision.transform.GetComponent<BossBullet>().bossbulletType == TuZiBossBullet.Super)
            {
                collision.transform.GetComponent<BossBullet>().BossBulletHp -= Test._instance.BulletAttack;

                if (collision.transform.GetComponent<BossBullet>().BossBulletHp > 0)
                {
                    GameManager._instance.BiaoXue((int)Test._instance.BulletAttack, collision.transform);
                }
            }
            else
            {
                collision.transform.GetComponent<BossBullet>().BossBulletHp -= 1;
            }

            // A broken one is sent back. Children 0 and 1 are hidden, and Super ones lose their
            // Animator and take the Green material. The body becomes dynamic, is retagged
            // AttackBossBullet_End, moved to layer 24 and launched along +Z at 75.
            if (collision.transform.GetComponent<BossBullet>().BossBulletHp <= 0)
            {
                if (collision.transform.GetComponent<BossBullet>().bossbulletType == TuZiBossBullet.Super)
                {
                    collision.transform.GetComponent<Animator>().enabled = false;
                    collision.transform.GetChild(0).gameObject.SetActive(false);
                    collision.transform.GetChild(1).gameObject.SetActive(false);
                    collision.transform.GetComponent<Renderer>().material = collision.transform.GetComponent<BossBullet>().Green;
                }

                collision.transform.GetChild(0).gameObject.SetActive(false);
                collision.transform.GetChild(1).gameObject.SetActive(false);
                collision.transform.GetComponent<Rigidbody>().isKinematic = false;
                collision.transform.tag = "AttackBossBullet_End";
                collision.transform.gameObject.layer = 24;
                collision.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1) * 75;
            }
        }

        // End bullets already sent back are pushed along +Z at 75 again on every contact, with
        // their children, kinematic flag and layer set as before.
        if (collision.transform.tag == "AttackBossBullet_End")
        {
            collision.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1) * 75;
            collision.transform.GetChild(0).gameObject.SetActive(false);
            collision.transform.GetChild(1).gameObject.SetActive(false);
            collision.transform.GetComponent<Rigidbody>().isKinematic = false;
            collision.transform.gameObject.layer = 24;
            collision.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1) * 75;
        }

        // Regular boss bullets. The damage number is shown before the subtraction, so a Super
        // bullet with 2 HP hit for 2 shows the number and breaks. On the same hit, the end-phase
        // handler above shows no number.
        if (collision.transform.tag == "BossBullet" || collision.transform.tag == "AttackBossBullet")
        {
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
            {
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Telekinesis_02).transform.position = new Vector3(collision.transform.position.x, 0.3f, collision.transform.position.z);
                collision.transform.DOMove(new Vector3(collision.transform.position.x, 15, collision.transform.position.z), 0.8f);
            }


            if (collision.transform.GetComponent<BossBullet>().bossbulletType == TuZiBossBullet.Super)
            {
                if (collision.transform.GetComponent<BossBullet>().BossBulletHp > 0)
                {
                    GameManager._instance.BiaoXue((int)Test._instance.BulletAttack, collision.transform);
                }

                collision.transform.GetComponent<BossBullet>().BossBulletHp -= Test._instance.BulletAttack;
            }
            else
            {
                collision.transform.GetComponent<BossBullet>().BossBulletHp -= 1;
            }

            collision.transform.GetComponent<BossBullet>().isHit = true;
            collision.transform.GetComponent<Animator>().SetBool("isHit", true);

            if (collision.transform.GetComponent<BossBullet>().BossBulletHp <= 0)
            {
                if (collision.transform.GetComponent<BossBullet>().bossbulletType == TuZiBossBullet.Super)
                {
                    collision.transform.GetComponent<Animator>().enabled = false;
                    collision.transform.GetChild(0).gameObject.SetActive(false);
                    collision.transform.GetChild(1).gameObject.SetActive(false);
                    collision.transform.GetComponent<Renderer>().material = collision.transform.GetComponent<BossBullet>().Green;
                }

                // A broken bullet is flagged isPlayerBossBullet, retagged AttackBossBullet, moved
                // to layer 24 and sent forward with a random sideways drift. With a = 0.2, the
                // velocity is (15, 0, 75). PlayerBulletTrack stores −a, so 0.2 gives −0.2; an a of
                // exactly 0 leaves it unchanged.
                collision.transform.GetComponent<BossBullet>().isPlayerBossBullet = true;
                collision.transform.tag = "AttackBossBullet";
                collision.transform.gameObject.layer = 24;

                float a = Random.Range(-0.5f, 0.5f);
                collision.transform.GetComponent<Rigidbody>().velocity = new Vector3(a, 0, 1) * 75;

                if (-0.5f < a && a < 0.0f)
                {
                    collision.transform.GetComponent<BossBullet>().PlayerBulletTrack = -a;
                }
                if (a > 0.0f && a < 0.5f)
                {
                    collision.transform.GetComponent<BossBullet>().PlayerBulletTrack = -a;
                }
            }

            // The projectile is absorbed by every boss bullet it touches, whether or not the
            // bullet broke.
            this.gameObject.SetActive(false);
        }

        // Jump stages absorb the projectile.
        if (collision.transform.tag == "JumpStage")
        {
            this.gameObject.SetActive(false);
        }

        // Annihilate collisions. Roads, jump stages and gold boxes are skipped. FuDai by name or
        // BigFuDai by tag pay two coins and score. Have-HP enemies take BulletAttack times
        // SkillValueList[7].attackcoefficient. Bosses and tanks only get a hit effect, and
        // anything else is hidden with Boom_YinMIE and Disappear_B.
        if (GameManager._instance.playerskill.isRapidBulletEff && GameManager._instance.playerskill.CurrentSkill == SkillType.Annihilate)
        {
            if (collision.transform.tag != "Road")
            {
                if (collision.transform.tag != "JumpStage")
                {
                    if (collision.transform.tag != "GoldBox")
                    {
                        if (collision.transform.tag != "JumpStage")
                        {
                            if (collision.transform.name == "FuDai" || collision.transform.tag == "BigFuDai")
                            {
                                UIManager._instance.DropCubeNum += 2;
                                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
                                UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
                                UIManager._instance.MoneyLVTextAni.SetBool("Move", true);
                                AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
                                if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
                                {
                                    UIManager._instance.UseSkillDropEnemyCount += 1;
                                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
                                }
                                else
                                {
                                    UIManager._instance.DropEnemyCount += 1;
                                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
                                }
                                AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);
                                GameObject LVboom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3);
                                if (LVboom != null)
                                {
                                    LVboom.transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y + 0.3f, collision.transform.position.z);
                                }
                            }
                            else if (collision.transform.tag == "SpecialHaveHpEnemy")
                            {
                                // With an attack of 10 and a coefficient of 1.25, the hit removes
                                // (int)12.5 = 12 HP. At 0 or below, the enemy's reward_gold is
                                // paid, child 1 hidden, a Goldbrick effect placed and the enemy
                                // hidden.
                                collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[7].attackcoefficient);
                                if (collision.transform.GetComponent<HaveHpEnemy>().HP <= 0)
                                {
                                    UIManager._instance.DropCubeNum += collision.transform.GetComponent<HaveHpEnemy>().reward_gold;

                                    UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

                                    collision.transform.GetChild(1).gameObject.SetActive(false);
                                    BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Goldbrick).transform.position = collision.transform.position;
                                    collision.transform.gameObject.SetActive(false);

                                }
                            }
                            else if (!(collision.transform.tag == "BossTank" || collision.transform.tag == "Boss" || collision.transform.tag == "BossTank" || collision.transform.tag == "PLaneBoss"))
                            {
                                GameObject goBoom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_YinMIE);
                                if (goBoom == null)
                                {
                                    goBoom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_YinMIE);
                                }
                                goBoom.transform.position = this.transform.position;

                                collision.gameObject.SetActive(false);
                                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Disappear_B).transform.position = collision.transform.position;
                            }
                            else
                            {
                                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.ValueLvEff2).transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y, collision.transform.position.z - 1.5f);
                            }
                        }
                    }
                }
            }
            // Returns on every Annihilate contact, so this block never deactivates the projectile
            // and none of the regular handlers below run.
            return;
        }

        // Have-HP enemies: one energy point unless full, a crash sound and the ValueLvEff2 effect.
        // Damage then comes from InitData.SkillValueData, chosen by active skill and skill_se, or
        // by projectile name when no skill is active.
        if (collision.transform.tag == "SpecialHaveHpEnemy")
        {
            if (!GameManager._instance.playerskill.IsFull)
            {
                GameManager._instance.playerskill.AddEnergyNum += 1;
                if (!GameManager._instance.playerskill.IsFull)
                {
                    UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }
            }
            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHBREAK);
            GameObject LVboom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.ValueLvEff2);
            if (LVboom !=null)
            {
                LVboom.transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y, collision.transform.position.z - 1.5f);
            }

            // Damage is BulletAttack times the chosen attackcoefficient, cut toward zero by the
            // int cast. An attack of 10 with a coefficient of 0.35 removes 3 HP, not 3.5, and
            // BiaoXue receives the same cut value.
            if (GameManager._instance.playerskill.isRapidBulletEff)
            {
                switch (GameManager._instance.playerskill.CurrentSkill)
                {
                    case SkillType.None:
                        break;

                    // BulletLargen reads row 0 for skill_se 0 or 1, row 13 for 2 and row 14 for 3;
                    // any other skill_se deals no damage.
                    case SkillType.BulletLargen:
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[0].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[0].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[13].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[13].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[14].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[14].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[0].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[0].attackcoefficient), collision.transform);
                        }
                        break;

                    // ScatBullet rows: 2 for skill_se 0 or 1, 15 for 2, 16 for 3.
                    case SkillType.ScatBullet:
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[2].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[2].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[15].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[15].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[16].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[16].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[2].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[2].attackcoefficient), collision.transform);
                        }
                        break;

                    // RapidFire rows: 1 for skill_se 0 or 1, 11 for 2, 12 for 3.
                    case SkillType.RapidFire:
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[1].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[1].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[11].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[11].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[12].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[12].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[1].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[1].attackcoefficient), collision.transform);
                        }
                        break;

                    // ScatteringFire uses row 3 for every skill_se.
                    case SkillType.ScatteringFire:
                        collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[3].attackcoefficient);
                        GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[3].attackcoefficient), collision.transform);

                        break;

                    // Psyesis rows: 5 for skill_se 0 or 1, 18 for 2 and 3. The enemy is also
                    // lifted to Y 15 over 0.8 seconds over a Telekinesis_02 marker, and
                    // HaveHpEnemy.ReduceHp is started on it.
                    case SkillType.Psyesis:
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[5].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[5].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[18].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[18].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[18].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[18].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[5].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[5].attackcoefficient), collision.transform);
                        }

                        BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Telekinesis_02).transform.position = new Vector3(collision.transform.position.x, 0.3f, collision.transform.position.z);
                        collision.transform.DOMove(new Vector3(collision.transform.position.x, 15, collision.transform.position.z), 0.8f);
                        collision.transform.GetComponent<HaveHpEnemy>().StartCoroutine(collision.transform.GetComponent<HaveHpEnemy>().ReduceHp());

                        break;

                    case SkillType.Annihilate:
                        if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[10].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[10].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[7].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[7].attackcoefficient), collision.transform);
                        }
                        else if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 0)
                        {
                            collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[7].attackcoefficient);
                            GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[7].attackcoefficient), collision.transform);
                        }

                        break;

                    // SiBaDa uses row 8 for every skill_se.
                    case SkillType.SiBaDa:
                        collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[8].attackcoefficient);
                        GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[8].attackcoefficient), collision.transform);
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // Without a skill, GreenSBD projectiles use row 8, GreenLuFei uses row 9, and any
                // other projectile deals Test.BulletAttack unscaled.
                if (transform.name == "GreenSBD(Clone)")
                {
                    collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[8].attackcoefficient);
                    GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[8].attackcoefficient), collision.transform);
                }
                else if (transform.name == "GreenLuFei(Clone)")
                {
                    collision.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[9].attackcoefficient);
                    GameManager._instance.BiaoXue((int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[9].attackcoefficient), collision.transform);
                }
                else
                {
                    collision.transform.GetComponent<HaveHpEnemy>().HP -= Test._instance.BulletAttack;
                    GameManager._instance.BiaoXue((int)Test._instance.BulletAttack, collision.transform);
                }
            }
            // Deactivated before the colour and death checks, which still run in this call.
            this.gameObject.SetActive(false);

            // The colour tier comes from the first RewardList entry's levelcolor for every enemy.
            // Ids 1 to 6 pick RewardManager.levelcolor1 to levelcolor6; any other id leaves the
            // colour unchanged.
            int id = InitData.RewardData.RewardList[0].levelcolor;
            switch (id)
            {
                case 1:
                    collision.transform.GetComponent<HaveHpEnemy>().QuJianColor(RewardManager._instance.levelcolor1);
                    break;

                case 2:
                    collision.transform.GetComponent<HaveHpEnemy>().QuJianColor(RewardManager._instance.levelcolor2);
                    break;

                case 3:
                    collision.transform.GetComponent<HaveHpEnemy>().QuJianColor(RewardManager._instance.levelcolor3);
                    break;

                case 4:
                    collision.transform.GetComponent<HaveHpEnemy>().QuJianColor(RewardManager._instance.levelcolor4);
                    break;

                case 5:
                    collision.transform.GetComponent<HaveHpEnemy>().QuJianColor(RewardManager._instance.levelcolor5);
                    break;

                case 6:
                    collision.transform.GetComponent<HaveHpEnemy>().QuJianColor(RewardManager._instance.levelcolor6);
                    break;
            }

            // Death: reward_gold is added to DropCubeNum, child 1 hidden, a Goldbrick effect
            // placed at the enemy, the enemy hidden and the break sound played.
            if (collision.transform.GetComponent<HaveHpEnemy>().HP <= 0)
            {
                UIManager._instance.DropCubeNum += collision.transform.GetComponent<HaveHpEnemy>().reward_gold;

                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

                collision.transform.GetChild(1).gameObject.SetActive(false);
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Goldbrick).transform.position = collision.transform.position;
                collision.transform.gameObject.SetActive(false);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD); 
            }
        }
        
        // Player-tagged objects score like a kill and play the boom sound, then have their pieces
        // made dynamic. The loop counts the object's own children but indexes child 0's children,
        // so child 0 needs at least that many children, each with a Rigidbody.
        if (collision.transform.tag == "Player")
        {
            if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
            {
                UIManager._instance.UseSkillDropEnemyCount += 1;
                CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
            }
            else
            {
                UIManager._instance.DropEnemyCount += 1;
                CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
            }

            AudioCtrl.Instance.PlaySfx(AudioSFXType.BOOM);
            for (int i = 0; i < collision.transform.childCount; i++)
            {
                collision.transform.GetChild(0).GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            }
        }

        // Glass: Green44 projectiles shatter it at once. Every other projectile costs it 2 GlassHp
        // per hit and is then deactivated.
        if (collision.transform.tag == "SpecialGlass")
        {
            // Instant shatter: children 0 to 4 are hidden, and the pieces under child 5 are scaled
            // to 1 and made dynamic with the Animator off. Water-layer bodies within 8 units of a
            // point 5 above the glass get force 200000, and the collider is disabled. The return
            // then skips the rest without deactivating the projectile.
            if (transform.name == "Green44(Clone)")
            {
                collision.transform.GetChild(0).gameObject.SetActive(false);
                collision.transform.GetChild(1).gameObject.SetActive(false);
                collision.transform.GetChild(2).gameObject.SetActive(false);
                collision.transform.GetChild(3).gameObject.SetActive(false);
                collision.transform.GetChild(4).gameObject.SetActive(false);
                collision.transform.GetChild(5).transform.localScale = new Vector3(1, 1, 1);
                collision.transform.GetComponent<Animator>().enabled = false;

                for (int i = 0; i < collision.transform.GetChild(5).childCount; i++)
                {
                    collision.transform.transform.GetChild(5).GetChild(i).transform.GetComponent<Rigidbody>().isKinematic = false;
                }
                Vector3 vec = new Vector3(collision.transform.position.x, collision.transform.position.y + 5, collision.transform.position.z);
                Collider[] cols = Physics.OverlapSphere(vec, 8, LayerMask.GetMask("Water"));
                foreach (Collider c in cols)
                {
                    if (c.GetComponent<Rigidbody>())
                    {
                        c.GetComponent<Rigidbody>().AddExplosionForce(200000, vec, 8, 10);
                    }
                }
                collision.transform.GetComponent<BoxCollider>().enabled = false;
                return;
            }

            // Stages by GlassHp after the subtraction: [12,16) calls BrokenOne, [8,12) BrokenTwo,
            // [4,8) BrokenThree, and [1,4) BrokenFour. From 16, hits go to 14 and 12 (one), 10 and
            // 8 (two), 6 and 4 (three), 2 (four), then 0, which calls no stage and reaches the
            // break below. Values of 16 or more call no stage.
            collision.transform.GetComponent<Glass>().GlassHp -= 2;

            UtilsCtrl.Instance.Vibrate((int)PhoneVibrate.OP_CLICKED);

            if (12 <= collision.transform.GetComponent<Glass>().GlassHp && collision.transform.GetComponent<Glass>().GlassHp < 16)
            {
                collision.transform.GetComponent<Glass>().BrokenOne();
            }
            else if (8 <= collision.transform.GetComponent<Glass>().GlassHp && collision.transform.GetComponent<Glass>().GlassHp < 12)
            {
                collision.transform.GetComponent<Glass>().BrokenTwo();
            }
            else if (4 <= collision.transform.GetComponent<Glass>().GlassHp && collision.transform.GetComponent<Glass>().GlassHp < 8)
            {
                collision.transform.GetComponent<Glass>().BrokenThree();
            }
            else if (1 <= collision.transform.GetComponent<Glass>().GlassHp && collision.transform.GetComponent<Glass>().GlassHp < 4)
            {
                collision.transform.GetComponent<Glass>().BrokenFour();
            }

            // Break: scores the kill, hides children 0 to 4, reveals and frees the pieces under
            // child 5, plays BrokenFive and vibrates. This blast is centred 5 units above the
            // projectile rather than the glass, with explosion radius 4 inside an 8-unit search.
            if (collision.transform.GetComponent<Glass>().GlassHp <= 0)
            {
                if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
                {
                    UIManager._instance.UseSkillDropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
                }
                else
                {
                    UIManager._instance.DropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
                }

                collision.transform.GetChild(0).gameObject.SetActive(false);
                collision.transform.GetChild(1).gameObject.SetActive(false);
                collision.transform.GetChild(2).gameObject.SetActive(false);
                collision.transform.GetChild(3).gameObject.SetActive(false);
                collision.transform.GetChild(4).gameObject.SetActive(false);
                collision.transform.GetChild(5).transform.localScale = new Vector3(1, 1, 1);

                AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHGLASS);

                collision.transform.GetComponent<Glass>().BrokenFive();

                collision.transform.GetComponent<Animator>().enabled = false;

                for (int i = 0; i < collision.transform.GetChild(5).childCount; i++)
                {
                    collision.transform.transform.GetChild(5).GetChild(i).transform.GetComponent<Rigidbody>().isKinematic = false;
                }
                Vector3 vec = new Vector3(transform.position.x, transform.position.y + 5, transform.position.z);
                Collider[] cols = Physics.OverlapSphere(vec, 8, LayerMask.GetMask("Water"));
                foreach (Collider c in cols)
                {
                    if (c.GetComponent<Rigidbody>())
                    {
                        c.GetComponent<Rigidbody>().AddExplosionForce(200000, vec, 4, 10);
                    }
                }
                collision.transform.GetComponent<BoxCollider>().enabled = false;
                UtilsCtrl.Instance.Vibrate((int)PhoneVibrate.PopMedium);
            }

            this.gameObject.SetActive(false);
        }

        // Enemies already retagged HitPLaneBullet are lifted under an active Psyesis, or otherwise
        // pushed along +Z at 250, on each further contact.
        if (collision.transform.tag == "HitPLaneBullet")
        {
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
            {
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Telekinesis_02).transform.position = new Vector3(collision.transform.position.x, 0.3f, collision.transform.position.z);
                collision.transform.DOMove(new Vector3(collision.transform.position.x, 15, collision.transform.position.z), 0.8f);
            }
            else
            {
                collision.transform.GetComponent<Rigidbody>().velocity = (Vector3.forward) * 250;
            }
        }

        // Enemy hits: under any active skill, the enemy is launched with velocity (0, 250, 500),
        // except when the projectile is GreenSunWuKong or Green44.
        if (collision.transform.tag == "Enemy")
        {
            if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isRapidBulletEff)
            {
                if (!(transform.name == "GreenSunWuKong(Clone)" || transform.name == "Green44(Clone)"))
                {
                    if (collision.transform.GetComponent<Rigidbody>())
                    {
                        collision.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0.5f, 1) * 500;
                    }
                }
            }

            // In a boss level, the enemy is retagged HitPLaneBullet, moved to layer 24, then
            // lifted or pushed forward. The HitPLaneBullet handler is checked earlier in this
            // method, so it applies from the enemy's next contact.
            if (CarMove._instance.isEnterBossLV == true)
            {
                collision.transform.tag = "HitPLaneBullet";
                collision.gameObject.layer = 24;

                if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
                {
                    BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Telekinesis_02).transform.position = new Vector3(collision.transform.position.x, 0.3f, collision.transform.position.z);
                    collision.transform.DOMove(new Vector3(collision.transform.position.x, 15, collision.transform.position.z), 0.8f);
                }
                else
                {
                    collision.transform.GetComponent<Rigidbody>().velocity = (Vector3.forward) * 250;
                }
            }
            else
            {
                // Outside boss levels: a skill-specific sound, SpecialPrefabLib's audio flag if
                // the component is present, and the plain crash sound when no skill is active. The
                // projectile then gets a forward boost of 30 and is not deactivated, so it can
                // keep hitting.
                if (GameManager._instance.playerskill.CurrentSkill == SkillType.RapidFire && GameManager._instance.playerskill.isRapidBulletEff)
                {
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.SuSheBullet);
                }

                if (GameManager._instance.playerskill.CurrentSkill == SkillType.ScatBullet || GameManager._instance.playerskill.CurrentSkill == SkillType.ScatteringFire)
                {
                    if (GameManager._instance.playerskill.isRapidBulletEff)
                    {
                        AudioCtrl.Instance.PlaySfx(AudioSFXType.SanSheDuoPai);
                    }
                }

                if (GameManager._instance.playerskill.CurrentSkill == SkillType.BulletLargen && GameManager._instance.playerskill.isRapidBulletEff)
                {
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.BigBullet); 
                }
                
                if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
                {
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.NianDongLi);

                    BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Psyesis).transform.position = collision.transform.position;
                }

                if (collision.transform.GetComponent<SpecialPrefabLib>() != null)
                {
                    collision.transform.GetComponent<SpecialPrefabLib>().isPlayerAudio = true;
                }

                if (!GameManager._instance.playerskill.isRapidBulletEff)
                {
                    AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHNORMAL);
                }

                // Adds 30 along the projectile's own forward to its current velocity, so hits
                // stack: two enemy hits add 60.
                GetComponent<Rigidbody>().velocity += transform.forward * 30f;
                if (UIManager._instance.Cor_0 == null)
                {
                    UIManager._instance.Cor_0 = UIManager._instance.StartCoroutine(UIManager._instance.ShowCollisonVoice_0());
                }
            }
        }

        // Cube barriers: Psyesis effect, crash sound, a forward boost of 10 for the projectile,
        // and damage equal to this component's BulletAttack rather than Test's.
        if (collision.transform.tag == "CubeBarrier")
        {
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
            {
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Psyesis).transform.position = collision.transform.position;
            }

            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHBREAK);
            GetComponent<Rigidbody>().velocity += transform.forward * 10f;

            if (collision.transform.name == "HaveHpBarrier")
            {
                // HaveHpBarrier, matched by name, also gets its isHit flag and hit animation.
                collision.transform.GetComponent<SpecialPrefabLib>().isHit = true;
                collision.transform.GetComponent<Animator>().SetBool("isHit", true);
                // Started on this projectile and stored in HaveHP, so it ends early if the
                // projectile is hidden before it finishes.
                HaveHP = StartCoroutine(UIManager._instance.HaveHpEnemy(collision.transform.gameObject));
            }

            collision.transform.GetComponent<CubeBarrier>().HP -= this.BulletAttack;
            Vector2 pos2 = Camera.main.WorldToScreenPoint(collision.transform.position);
            // At zero or below, the kill is scored. If child 0 carries a DeadEffect, it is shown
            // and every box, mesh, capsule and sphere collider on the barrier is disabled, so
            // later projectiles pass through.
            if (collision.transform.GetComponent<CubeBarrier>().HP <= 0)
            {
                if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
                {
                    UIManager._instance.UseSkillDropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
                }
                else
                {
                    UIManager._instance.DropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
                }



                if (collision.transform.childCount > 0 && collision.transform.GetChild(0).GetComponent<DeadEffect>() != null)
                {
                    collision.transform.GetChild(0).GetComponent<DeadEffect>().Show();
                    if (collision.transform.GetComponent<BoxCollider>())
                    {
                        collision.transform.GetComponent<BoxCollider>().enabled = false;
                    }
                    if (collision.transform.GetComponent<MeshCollider>())
                    {
                        collision.transform.GetComponent<MeshCollider>().enabled = false;
                    }
                    if (collision.transform.GetComponent<CapsuleCollider>())
                    {
                        collision.transform.GetComponent<CapsuleCollider>().enabled = false;
                    }
                    if (collision.transform.GetComponent<SphereCollider>())
                    {
                        collision.transform.GetComponent<SphereCollider>().enabled = false;
                    }
                }
            }

            if (UIManager._instance.Cor_0 == null)
            {
                UIManager._instance.Cor_0 = UIManager._instance.StartCoroutine(UIManager._instance.ShowCollisonVoice_0());
            }
        }

        // Flying cube barriers get the same damage and kill scoring as cube barriers, without the
        // speed boost or hit animation. Child 0 is read directly here, so the barrier needs at
        // least one child.
        if (collision.transform.tag == "FlyCubeBarrier")
        {
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
            {
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Psyesis).transform.position = collision.transform.position;
            }

            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHRIGIBODY);
            collision.transform.GetComponent<CubeBarrier>().HP -= this.BulletAttack;

            if (collision.transform.GetComponent<CubeBarrier>().HP <= 0)
            {
                if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
                {
                    UIManager._instance.UseSkillDropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
                }
                else
                {
                    UIManager._instance.DropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
                }

                if (collision.transform.GetChild(0).GetComponent<DeadEffect>() != null)
                {
                    collision.transform.GetChild(0).GetComponent<DeadEffect>().Show();
                    if (collision.transform.GetComponent<BoxCollider>())
                    {
                        collision.transform.GetComponent<BoxCollider>().enabled = false;
                    }
                    if (collision.transform.GetComponent<MeshCollider>())
                    {
                        collision.transform.GetComponent<MeshCollider>().enabled = false;
                    }
                    if (collision.transform.GetComponent<CapsuleCollider>())
                    {
                        collision.transform.GetComponent<CapsuleCollider>().enabled = false;
                    }
                    if (collision.transform.GetComponent<SphereCollider>())
                    {
                        collision.transform.GetComponent<SphereCollider>().enabled = false;
                    }
                }
            }
        }

        // Walls absorb the projectile, with a hit effect, the crash sound and the collision voice.
        if (collision.transform.tag == "Wall")
        {
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.ValueLvEff2).transform.position = new Vector3(collision.transform.position.x, 1, collision.transform.position.z - 1.5f);
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
            {
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Psyesis).transform.position = collision.transform.position;
            }

            AudioCtrl.Instance.PlaySfx(AudioSFXType.CRASHRIGIBODY);
            gameObject.SetActive(false);
            if (UIManager._instance.Cor_0 == null)
            {
                UIManager._instance.Cor_0 = UIManager._instance.StartCoroutine(UIManager._instance.ShowCollisonVoice_0());
            }
        }

        // Tagged coin bags. In the boss phase, each hit removes (int)Test.BulletAttack MoneyHp and
        // places effects; otherwise each hit removes one. On breaking, a bag named
        // PiggyBank_A_Money pays one coin and any other pays two.
        if (collision.transform.tag == "FuDai")
        {
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
            {
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Psyesis).transform.position = collision.transform.position;
            }

            if (CarMove._instance.isBossBired == true)
            {
                // With an attack of 2.9 the int cast removes 2.
                collision.transform.GetComponent<MoneyLib>().MoneyHp -= (int)Test._instance.BulletAttack;

                if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
                {
                    BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Telekinesis_02).transform.position = new Vector3(collision.transform.position.x, 0.3f, collision.transform.position.z);
                    collision.transform.DOMove(new Vector3(collision.transform.position.x, 15, collision.transform.position.z), 0.8f);
                }
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.ValueLvEff2).transform.position = new Vector3(collision.transform.position.x, 1, collision.transform.position.z - 1.5f);
            }
            else
            {
                collision.transform.GetComponent<MoneyLib>().MoneyHp--;
            }

            if (collision.transform.GetComponent<MoneyLib>().MoneyHp <= 0)
            {
                if (!GameManager._instance.playerskill.IsFull)
                {
                    GameManager._instance.playerskill.AddEnergyNum += 1;
                    if (!GameManager._instance.playerskill.IsFull)
                    {
                        UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                    }
                }

                if (collision.transform.name == "PiggyBank_A_Money")
                {
                    UIManager._instance.DropCubeNum += 1;
                    UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

                }
                else
                {
                    UIManager._instance.DropCubeNum += 2;
                    UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
                }

                UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
                UIManager._instance.MoneyLVTextAni.SetBool("Move", true);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
                // A broken bag also counts as a kill for score, on top of the coin payout and
                // energy.
                if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
                {
                    UIManager._instance.UseSkillDropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
                }
                else
                {
                    UIManager._instance.DropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
                }

                AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);
                GameObject fudaiBoom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3);
                if (fudaiBoom != null)
                {
                    fudaiBoom.transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y + 0.3f, collision.transform.position.z);
                }
                collision.transform.gameObject.SetActive(false);

                UtilsCtrl.Instance.Vibrate((int)PhoneVibrate.PopMedium);
            }

            // During an active ScatteringFire, the projectile bounces off instead of being
            // absorbed. A random 0, 1 or 2 (upper bound excluded) picks a rightward, leftward or
            // forward velocity; 0 with a draw of 0.5 gives (50, 0, 0). With ScatteringFire
            // selected but not active, nothing happens and the projectile flies on; with any other
            // skill it is deactivated.
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.ScatteringFire)
            {
                if (GameManager._instance.playerskill.isRapidBulletEff)
                {
                    GetComponent<Animator>().SetBool("ScatteringFire", true);
                    int a = Random.Range(0, 3);

                    if (a == 0)
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(0.0f, 0.8f), 0, 0) * 100;
                    }
                    else if (a == 1)
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-0.8f, 0.0f), 0, 0) * 100;
                    }
                    else if (a == 2)
                    {
                        GetComponent<Rigidbody>().velocity = (Vector3.forward) * 100;
                    }
                }
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        // Big coin bags lose one MoneyHp per hit and pay five coins on breaking, with the bigger
        // break sound. The ScatteringFire bounce rule is the same as for the tagged bags.
        if (collision.transform.tag == "BigFuDai")
        {
            if (GameManager._instance.playerskill.CurrentSkill == SkillType.Psyesis && GameManager._instance.playerskill.isRapidBulletEff)
            {
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Psyesis).transform.position = collision.transform.position;
            }
            collision.transform.GetComponent<MoneyLib>().MoneyHp -= 1;
            if (collision.transform.GetComponent<MoneyLib>().MoneyHp <= 0)
            {
                if (!GameManager._instance.playerskill.IsFull)
                {
                    GameManager._instance.playerskill.AddEnergyNum += 1;
                    if (!GameManager._instance.playerskill.IsFull)
                    {
                        UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                    }
                }

                UIManager._instance.DropCubeNum += 5;
                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
                UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
                UIManager._instance.MoneyLVTextAni.SetBool("Move", true);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
                if (GameManager._instance.playerskill.GetComponent<PlayerSkill>().isshifangjineng)
                {
                    UIManager._instance.UseSkillDropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_dazhao;
                }
                else
                {
                    UIManager._instance.DropEnemyCount += 1;
                    CarMove._instance.CurrentLvScore += InitData.stageData.StageList[UIManager._instance.LevelNum].score_normal;
                }

                AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKBIGGOLD);
                GameObject fudaiBoom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3);
                if (fudaiBoom != null)
                {
                    fudaiBoom.transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y + 0.3f, collision.transform.position.z);
                }
                collision.transform.gameObject.SetActive(false);
                UtilsCtrl.Instance.Vibrate((int)PhoneVibrate.PopMedium);
            }

            if (GameManager._instance.playerskill.CurrentSkill == SkillType.ScatteringFire)
            {
                if (GameManager._instance.playerskill.isRapidBulletEff)
                {
                    GetComponent<Animator>().SetBool("ScatteringFire", true);
                    int a = Random.Range(0, 3);

                    if (a == 0)
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(0.0f, 0.8f), 0, 0) * 100;
                    }
                    else if (a == 1)
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-0.8f, 0.0f), 0, 0) * 100;
                    }
                    else if (a == 2)
                    {
                        GetComponent<Rigidbody>().velocity = (Vector3.forward) * 100;
                    }
                }
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        // Effect only; this block does not deactivate the projectile.
        if (collision.gameObject.tag == "DropBarrier" || collision.gameObject.tag == "SideBob")
        {
            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.ValueLvEff2).transform.position = new Vector3(collision.transform.position.x, 1, collision.transform.position.z - 1.5f);
        }

        // Proliferation barriers absorb the projectile and count hits in the shared
        // UIManager.BreakCount. Every fifth hit flashes PBox_02_A blue, resets the count and, if
        // the pool returns one, drops a PickUpBlue to a random side. Other hits flash it white.
        if (collision.transform.tag == "ProliferationBarrier")
        {
            this.gameObject.SetActive(false);
            UIManager._instance.BreakCount++;
            if (UIManager._instance.BreakCount >= 5)
            {
                UIManager._instance.PBox_02_A.color = new Color(0, 0, 1, 1);
                UIManager._instance.StartCoroutine(UIManager._instance.ShowGreen());
                UIManager._instance.BreakCount = 0;

                // Left drop: num1 in [−7, −2.5] and num2 in 0..7 give (x + num1, 0, z + num1 −
                // num2), so −4 and 3 land at −4 in X and −7 in Z. The right drop uses num1 in
                // [2.5, 7] and num2 in −8..−1 with z + num1 + num2, so 5 and −6 give +5 in X and
                // −1 in Z.
                if (Random.Range(0, 2) == 0)
                {
                    float num1 = Random.Range(-7, -2.5f);
                    int num2 = Random.Range(0, 8);
                    GameObject PickBlue = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.PickUpBlue);
                    if (PickBlue != null)
                    {
                        PickBlue.transform.position = new Vector3(collision.transform.position.x + num1, 0, collision.transform.position.z + num1 - num2);
                    }
                }
                else
                {
                    float num1 = Random.Range(2.5f, 7);
                    int num2 = Random.Range(-8, 0);
                    GameObject PickBlue = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.PickUpBlue);
                    if (PickBlue != null)
                    {
                        PickBlue.transform.position = new Vector3(collision.transform.position.x + num1, 0, collision.transform.position.z + num1 + num2);
                    }
                }
            }
            else
            {
                UIManager._instance.PBox_02_A.color = new Color(1, 1, 1);
                UIManager._instance.StartCoroutine(UIManager._instance.ShowGreen());
            }
        }

        // Blow flies count hits upward in MoneyHp. At 3 or more, an instance of UIManager.BlowFly
        // replaces the fly, parented under the object named AllEffPool, which GameObject.Find only
        // locates while that object is active. The projectile is absorbed on every hit.
        if (collision.transform.tag == "BlowFly")
        {
            collision.transform.GetComponent<MoneyLib>().MoneyHp++;
            if (collision.transform.GetComponent<MoneyLib>().MoneyHp >= 3)
            {
                GameObject BlowFlys = Instantiate(UIManager._instance.BlowFly);
                BlowFlys.transform.position = collision.transform.position;
                GameObject a = GameObject.Find("AllEffPool");
                BlowFlys.transform.SetParent(a.transform);
                collision.transform.gameObject.SetActive(false);
            }
            this.gameObject.SetActive(false);
        }

        // Lucency objects lose one MoneyHp and show their isShow state. The projectile stays
        // active for the 0.02 seconds of Collisions, which then clears isShow and deactivates it.
        // At zero, the animator freezes on the Shader state at normalized time 0.06, and the body
        // is freed and pushed along the projectile's up by 30.
        if (collision.transform.tag == "Lucency")
        {
            collision.transform.GetComponent<MoneyLib>().MoneyHp--;
            collision.transform.GetComponent<Animator>().SetBool("isShow", true);

            StartCoroutine(Collisions(collision.gameObject));

            if (collision.transform.GetComponent<MoneyLib>().MoneyHp <= 0)
            {
                collision.transform.GetComponent<Animator>().speed = 0;
                collision.transform.GetComponent<Animator>().Play("Shader", 0, 0.06f);
                collision.transform.GetComponent<Rigidbody>().isKinematic = false;
                collision.transform.GetComponent<Rigidbody>().velocity += transform.up * 30;
            }
        }
    }


    /// <summary>
    /// Runs on this projectile, so it finishes only if the projectile stays active for the wait.
    /// Hiding the projectile sooner ends it before isShow is cleared.
    /// </summary>
    IEnumerator Collisions(GameObject items)
    {
        yield return new WaitForSeconds(0.02f);
        items.transform.GetComponent<Animator>().SetBool("isShow", false);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the isHit animator flag 0.02 seconds later, if the object has an Animator.
    /// </summary>
    IEnumerator ShowHaveAni(GameObject items)
    {
        yield return new WaitForSeconds(0.02f);
        if (items.transform.GetComponent<Animator>())
        {
            items.transform.GetComponent<Animator>().SetBool("isHit", false);
        }
    }



    /// <summary>
    /// Shows a floating damage number. It takes a CubeHp label from the pool, moves it under
    /// Canvas/AllUIspecial/SpownText (found by path on each call), writes "-" plus the value, and
    /// places it at this projectile's screen position offset by (−190, −350). A screen point of
    /// (500, 900) gives (310, 550), and a hurtValue of 2.5 shows "-2.5". Nothing is shown if the
    /// pool returns null.
    /// </summary>
    public void CostHPUpdateUI(float hurtValue)
    {
        // Uses Camera.main, so a camera tagged MainCamera must exist.
        Vector2 pos2 = Camera.main.WorldToScreenPoint(this.transform.position);
        GameObject temItem3 = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.CubeHp);
        if (temItem3 != null)
        {
            temItem3.transform.parent = GameObject.Find("Canvas/AllUIspecial/SpownText").transform;
            temItem3.GetComponent<Text>().text = "-" + hurtValue.ToString();
            temItem3.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos2.x - 190f, pos2.y - 350f, 0);
            temItem3.GetComponent<EffectPool>().Move();
        }
    }

}
