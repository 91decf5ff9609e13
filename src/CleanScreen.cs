/*
 * Runs a screen-clearing skill for the player's car. Shoot does nothing while a shot is in
 * progress. Otherwise it closes the other invincibility timers, makes the car Invincible, plays a
 * charge-up particle and starts waitShoot. One second later waitShoot gathers colliders in a large
 * sphere along world z and reacts to each by tag: it pushes enemies, shatters glass, collects bags
 * for coins and energy, hides obstacles with a capped number of explosion effects, and damages
 * bosses. It then records the use, clears isShooting and starts RecoverNormal, which returns the
 * car to Run three seconds later unless CloseCleanInv stops it first.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

public class CleanScreen : MonoBehaviour
{
           public float force = 10000;
           /// <summary>
           /// Set in Awake with no duplicate check, so if several instances exist, the last one to
           /// wake is the one other code reaches.
           /// </summary>
           public static CleanScreen _instance;

           public GameObject Ball;

           /// <summary>
           /// True from Shoot until waitShoot finishes its pass; both Shoot and CleanScreenButton
           /// read it to refuse a second shot in the meantime.
           /// </summary>
           public bool isShooting = false;
           
           /// <summary>
           /// Counts the explosion effects spawned during the current shot; Shoot resets it to
           /// zero.
           /// </summary>
           private int BoomAmount;
           /// <summary>
           /// Cap on explosion effects per shot; obstacles past the cap are still hidden, just
           /// without an effect.
           /// </summary>
           private int BoomAmountLimit = 20;
           private void Awake()
           {
                      _instance = this;

           }

           // Start is called before the first frame update
           void Start()
           {

           }
           [Button]
           public void Shoot()
           {
                      // Prevents overlapping shots, so a call during the one-second charge does
                      // nothing.
                      if (!isShooting)
                      {
                                 // The other invincibility sources are closed before this skill
                                 // sets its own Invincible state.
                                 GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().CloseSpriteInv();
                                 GameManager._instance.playerskillMan.GetComponent<PlayerSkill>().CloseShanXianInv();
                                 CarMove._instance.CloseJumpStageInv();
                                 CarMove._instance.CloseInv();
                                 UIManager._instance.CloseInv();
                                 BoomAmount = 0;
                                 // The car stays Invincible through the one-second charge and the
                                 // three-second wait in RecoverNormal, about four seconds in all.
                                 CarMove._instance.state = CarState.Invincible;
                                 isShooting = true;

                                 AudioCtrl.Instance.PlaySfx(AudioSFXType.TankBossXuli);
                                 // Child 1's particle plays during the charge; child 0's plays
                                 // once the blast has been applied.
                                 transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                                 StartCoroutine(waitShoot());
                      }

           }
           IEnumerator waitShoot()
           {
                      // The blast lands one second after Shoot, while the charge-up particle is
                      // playing.
                      yield return new WaitForSeconds(1);
                      // The centre is 100 units along world z; with the radius of 100 below, the
                      // sphere reaches from the car's own z to 200 units beyond it.
                      Vector3 explodePos = this.transform.position+ new Vector3(0,0,100);
                      // Only colliders on these layers are gathered; what happens to each is then
                      // decided by its tag, or for pig by its name.
                      Collider[] colliders = Physics.OverlapSphere(explodePos, 100, LayerMask.GetMask("cubes", "Default", "MoneyLib", "PLaneBoss", "Boss", "FuDai", "Boom", "hammer"));
                      foreach (Collider hit in colliders)
                      {
                                 if (hit.tag == "Enemy")
                                 {
                                            // Only enemies with a Rigidbody that uses gravity are
                                            // pushed; the force acts within the 100-unit radius
                                            // and the upward modifier of 10 lifts them as they
                                            // fly.
                                            if (hit.GetComponent<Rigidbody>())
                                            {
                                                       if (hit.GetComponent<Rigidbody>().useGravity)
                                                       {
                                                                  hit.GetComponent<Rigidbody>().AddExplosionForce(700000, explodePos, 100, 10);

                                                       }
                                            }
                                 }

                                 if (hit.tag == "SpecialGlass")
                                 {
                                            // Shatters the glass: children 0 to 4 are hidden and
                                            // child 5, the broken pieces, is shown at full scale.
                                            hit.transform.GetChild(0).gameObject.SetActive(false);
                                            hit.transform.GetChild(1).gameObject.SetActive(false);
                                            hit.transform.GetChild(2).gameObject.SetActive(false);
                                            hit.transform.GetChild(3).gameObject.SetActive(false);
                                            hit.transform.GetChild(4).gameObject.SetActive(false);
                                            hit.transform.GetChild(5).transform.localScale = new Vector3(1, 1, 1);
                                            // Turning the Animator off leaves the pieces to
                                            // physics alone.
                                            hit.transform.GetComponent<Animator>().enabled = false;
                                            // Each piece becomes non-kinematic so that gravity and
                                            // the push below act on it.
                                            for (int i = 0; i < hit.transform.GetChild(5).childCount; i++)
                                            {
                                                       hit.transform.transform.GetChild(5).GetChild(i).transform.GetComponent<Rigidbody>().isKinematic = false;
                                            }
                                            // Pieces on the Water layer within 8 units of a point
                                            // 5 units above the glass are pushed outward from that
                                            // point.
                                            Vector3 breakPos = new Vector3(hit.transform.position.x, hit.transform.position.y + 5, hit.transform.position.z);
                                            Collider[] colliderBreaks = Physics.OverlapSphere(breakPos, 8, LayerMask.GetMask("Water"));
                                            foreach (Collider hitBreak in colliderBreaks)
                                            {
                                                       if (hitBreak.GetComponent<Rigidbody>())
                                                       {
                                                                  hitBreak.GetComponent<Rigidbody>().AddExplosionForce(200000, breakPos, 8, 10);

                                                       }
                                            }
                                            // Disabling the collider keeps later sphere checks
                                            // from hitting this glass again.
                                            hit.transform.GetComponent<BoxCollider>().enabled = false;
                                 }

                                 // Small bag, or any gathered object named pig: one energy point
                                 // unless the skill is full, three coins, the money animations,
                                 // and the updated count saved.
                                 if (hit.tag == "FuDai" || hit.name == "pig")
                                 {
                                            if (!GameManager._instance.playerskill.IsFull)
                                            {
                                                       GameManager._instance.playerskill.AddEnergyNum += 1;

                                                       // Checked again after adding, so the bar is only
                                                       // redrawn while the skill is still short of full.
                                                       if (!GameManager._instance.playerskill.IsFull)
                                                       {
                                                                  UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                                                       }
                                            }

                                            UIManager._instance.DropCubeNum += 3;
                                            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
                                            UtilsCtrl.Instance.AddCoins(3);
                                            UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
                                            UIManager._instance.MoneyLVTextAni.SetBool("Move", true);

                                            // The running count is stored three ways: in DataCtrl,
                                            // in PlayerPrefs and through WriteUserLocalIntData.
                                            DataCtrl.Instance.BrokenBalls = (int)UIManager._instance.DropCubeNum;
                                            PlayerPrefs.SetInt(AllKeyCtrl.Break_HP_BarrierNum_Key, (int)UIManager._instance.DropCubeNum);
                                            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBALLS, (int)UIManager._instance.DropCubeNum);

                                            AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
                                            // A pooled gold burst is placed 0.3 units above the
                                            // bag before the bag is hidden.
                                            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3)
                                             .transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y + 0.3f, hit.transform.position.z); ;
                                            hit.transform.gameObject.SetActive(false);
                                 }
                                 // Large bag: handled the same way as the small one, but worth 8
                                 // coins instead of 3.
                                 if (hit.tag == "BigFuDai")
                                 {
                                            if (!GameManager._instance.playerskill.IsFull)
                                            {
                                                       GameManager._instance.playerskill.AddEnergyNum += 1;

                                                       if (!GameManager._instance.playerskill.IsFull)
                                                       {
                                                                  UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                                                       }
                                            }

                                            UIManager._instance.DropCubeNum += 8;
                                            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
                                            UtilsCtrl.Instance.AddCoins(8);




                                            UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
                                            UIManager._instance.MoneyLVTextAni.SetBool("Move", true);
                                            DataCtrl.Instance.BrokenBalls = (int)UIManager._instance.DropCubeNum;
                                            PlayerPrefs.SetInt(AllKeyCtrl.Break_HP_BarrierNum_Key, (int)UIManager._instance.DropCubeNum);
                                            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBALLS, (int)UIManager._instance.DropCubeNum);

                                            AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
                                            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3)
                                             .transform.position = new Vector3(hit.transform.position.x, hit.transform.position.y + 0.3f, hit.transform.position.z); ;
                                            hit.transform.gameObject.SetActive(false);
                                 }
                                 // Obstacles, boss bullets, jump stages and anything tagged Player
                                 // are hidden outright.
                                 if (hit.tag == "Lucency" || hit.tag == "ProliferationBarrier" || hit.tag == "Wall"
                                  || hit.tag == "Special" || hit.tag == "MissileBarrier" || hit.tag == "DropBarrier"
                                  || hit.tag == "BossTankBullet" || hit.tag == "BossBullet"
                                  || hit.tag == "JumpStage" || hit.tag == "Player"
                                   || hit.tag == "CubeBarrier" || hit.tag == "hammer")
                                 {
                                            hit.transform.gameObject.SetActive(false);

                                            // Only the first 20 hidden objects of a shot get an
                                            // effect; with 30 obstacles in range, all 30 vanish
                                            // but only 20 effects appear.
                                            if (BoomAmount < BoomAmountLimit)
                                            {
                                                       BoomAmount += 1;
                                                       GameObject Boom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.BoomObj);
                                                       if (Boom == null)
                                                       {
                                                                  Boom = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.BoomObj);
                                                       }
                                                       // The effect sits at the obstacle's x and z but at a
                                                       // fixed height of 2.
                                                       Boom.transform.position = new Vector3(hit.transform.position.x, 2, hit.transform.position.z);

                                            }

                                 }

                                 // An enemy with HP adds its own reward_gold to the shown count,
                                 // hides child 1, and leaves a gold brick where it stood.
                                 if (hit.tag == "SpecialHaveHpEnemy")
                                 {
                                            UIManager._instance.DropCubeNum += hit.transform.GetComponent<HaveHpEnemy>().reward_gold;
                                            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
                                            hit.transform.GetChild(1).gameObject.SetActive(false);
                                            BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Goldbrick).transform.position
                                             = hit.transform.position;
                                            hit.transform.gameObject.SetActive(false);
                                 }
                                 // Only the first of BossTank, BossPig or BossMonkey found on the
                                 // collider takes the skill's damage.
                                 if (hit.tag == "BossTank")
                                 {
                                            if (hit.GetComponent<BossTank>()) hit.GetComponent<BossTank>().CleanScreenCostHurt();
                                            else if (hit.GetComponent<BossPig>()) hit.GetComponent<BossPig>().CleanScreenCostHurt();
                                            else if (hit.GetComponent<BossMonkey>()) hit.GetComponent<BossMonkey>().CleanScreenCostHurt();
                                 }
                                 if (hit.tag == "PLaneBoss")
                                 {
                                            hit.GetComponent<PLaneBoss>().PLaneBossReduceHp();
                                 }
                                 if (hit.tag == "Boss")
                                 {
                                            // Which boss script is hurt depends on BossTypeNum; if
                                            // it matches neither number, the boss takes no damage.
                                            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum) hit.GetComponent<boss>().TuZiBossReduceHp();
                                            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum) hit.GetComponent<SuperBossTuZi>().TuZiBossReduceHp();
                                 }
                                 if (hit.tag == "BossYuJing")
                                 {
                                            hit.GetComponent<YuJingBoss>().YuJingBossReduceHp();
                                 }

                      }

                      // After the loop, the blast sound plays and the count of uses is stored both
                      // in PlayerPrefs and in local data.
                      AudioCtrl.Instance.PlaySfx(AudioSFXType.TankBossJiGuang);
                      DataCtrl.Instance.brokenBooms += 1;
                      PlayerPrefs.SetInt(AllKeyCtrl.Break_BoomNum_Key, DataCtrl.Instance.brokenBooms);
                      DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBOOMS, DataCtrl.Instance.brokenBooms);

                      UtilsCtrl.Instance.Vibrate(2);
                      // isShooting clears now, three seconds before the car leaves Invincible, so
                      // the next shot may start while the car is still protected.
                      isShooting = false;

                      transform.GetChild(0).GetComponent<ParticleSystem>().Play();

                      // Started by name so that CloseCleanInv's StopCoroutine with the same string
                      // can cancel it; Unity's stop-by-name only finds coroutines that were
                      // started by name.
                      StartCoroutine("RecoverNormal");
           }
           /// <summary>
           /// Cancels the pending return to Run and leaves the car's current state untouched.
           /// </summary>
           public void CloseCleanInv()
           {
                      StopCoroutine("RecoverNormal");
           }

           // 3秒恢复无敌
           IEnumerator RecoverNormal()
           {
                      yield return new WaitForSeconds(3);
                      // This still runs if another shot has begun meanwhile, since a new Shoot
                      // starts its own RecoverNormal without stopping this one.
                      CarMove._instance.state = CarState.Run;

           }

           // Update is called once per frame
           void Update()
           {

           }


}
