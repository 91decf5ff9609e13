/*
 * Handles a projectile's physical hits, picking a response from the struck object's tag and then
 * switching the projectile off. Barrier-type targets carrying SpecialPrefabLib are thrown in the
 * style set by the selected character's skill_se. Money bags lose 5 HP per hit and, when emptied,
 * grant energy, coins, a saved break count, sound, an effect and vibration. Special glass shatters
 * into physics pieces and blasts nearby Water-layer bodies. The tags are distinct, so at most one
 * branch runs per hit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PsyesisOBJ : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    /// <summary>
    /// Unity calls this when contact starts between non-trigger colliders, with a Rigidbody
    /// involved.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Enemy" || collision.transform.tag == "CubeBarrier" || collision.transform.tag == "DropBarrier")
        {
            // Targets without SpecialPrefabLib are only logged by their parent's name and are
            // otherwise left alone.
            if (collision.transform.GetComponent<SpecialPrefabLib>() !=null)
            {
                if (collision.transform.tag == "DropBarrier")
                {
                    // DropBarrier targets must also carry a PropObj, and the flag is set whatever
                    // skill_se is.
                    collision.transform.GetComponent<PropObj>().isBreakDrop = true;
                }
                // skill_se selects the launch style, and any value other than 1, 2 or 3 leaves the
                // target untouched.
                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 1)
                {
                    // The target is made kinematic so gravity does not fight the 0.8 s tween up to
                    // y = 15, and isUseRig is set only when the tween finishes.
                    collision.transform.GetComponent<Rigidbody>().isKinematic = true;
                    // The pooled effect is placed under the target at a fixed height of 0.3,
                    // keeping the target's x and z.
                    BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Telekinesis_01).transform.position = new Vector3(collision.transform.position.x, 0.3f, collision.transform.position.z);
                    collision.transform.DOMove(new Vector3(collision.transform.position.x, 15, collision.transform.position.z), 0.8f).OnComplete(() =>
                    {
                        collision.transform.GetComponent<SpecialPrefabLib>().isUseRig = true;
                    });
                }

                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 2)
                {
                    BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Telekinesis_02).transform.position = new Vector3(collision.transform.position.x, 0.3f, collision.transform.position.z);
                    // Styles 2 and 3 differ only in the effect they place, and both set velocity
                    // to (0, 1, 0.9) × 65 = (0, 65, 58.5), which is up and along +z.
                    collision.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 1.0f, 0.9f) * 65;
                }
                if (DataCtrl.Instance.CharacterLists[DataCtrl.Instance.SelectedCharacter].skill_se == 3)
                {
                    BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Telekinesis_03).transform.position = new Vector3(collision.transform.position.x, 0.3f, collision.transform.position.z);
                    collision.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 1.0f, 0.9f) * 65;
                }

            }
            else
            {
                print(collision.transform.parent.name + "空啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊");
            }
        }
        if (collision.transform.tag == "FuDai")
        {
            //判断是否生效快速子弹，判断朝哪边飞
            if (GameManager._instance.playerskill.isRapidBulletEff)
            {
                // The int upper bound is exclusive, so num is 0 or 1, giving an even chance of a
                // left or right push of 80.
                int num = UnityEngine.Random.Range(0, 2);
                if (num == 0)
                {
                    transform.GetComponent<Rigidbody>().velocity += Vector3.left * 80;
                }
                else
                {
                    transform.GetComponent<Rigidbody>().velocity += Vector3.right * 80;
                }
            }
            // Every hit removes 5 HP, so a 12 HP bag breaks on the third hit (12 → 7 → 2 → −3).
            collision.transform.GetComponent<MoneyLib>().MoneyHp -= 5;

            if (collision.transform.GetComponent<MoneyLib>().MoneyHp <= 0)
            {
                // One energy point is granted per broken bag, only while the skill is not full.
                // IsFull is checked again afterwards, so the bar is only redrawn if the new point
                // still leaves it short of full.
                if (!GameManager._instance.playerskill.IsFull)
                {
                    GameManager._instance.playerskill.AddEnergyNum++;

                    if (!GameManager._instance.playerskill.IsFull)
                        UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }

                // Small bags add 3 to both the drop counter and the coins, while big bags below
                // add 8.
                UIManager._instance.DropCubeNum += 3;

                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

                UtilsCtrl.Instance.AddCoins(new System.Numerics.BigInteger(3), true);

                UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
                UIManager._instance.MoneyLVTextAni.SetBool("Move", true);

                // The drop total is cast to int and written to DataCtrl, PlayerPrefs and local
                // user data, so all three hold the same count.
                DataCtrl.Instance.BrokenBalls = (int)UIManager._instance.DropCubeNum;
                PlayerPrefs.SetInt(AllKeyCtrl.Break_HP_BarrierNum_Key, (int)UIManager._instance.DropCubeNum);
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBALLS, (int)UIManager._instance.DropCubeNum);

                AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);

                // The gold burst is placed 0.3 above the bag before the bag is hidden, and hiding
                // it ends any further hits on it.
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3).transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y + 0.3f, collision.transform.position.z);
                collision.transform.gameObject.SetActive(false);

                UtilsCtrl.Instance.Vibrate(2);
            }
        }

        // Here the side push also needs ScatteringFire to be the current skill.
        if (collision.transform.tag == "BigFuDai")
        {
            //判断是否生效快速子弹，判断朝哪边飞
            if (GameManager._instance.playerskill.CurrentSkill== SkillType.ScatteringFire && GameManager._instance.playerskill.isRapidBulletEff)
            {
                int num = UnityEngine.Random.Range(0, 2);
                if (num == 0)
                {
                    transform.GetComponent<Rigidbody>().velocity += Vector3.left * 80;
                }
                else
                {
                    transform.GetComponent<Rigidbody>().velocity += Vector3.right * 80;
                }
            }
            collision.transform.GetComponent<MoneyLib>().MoneyHp -= 5;
            if (collision.transform.GetComponent<MoneyLib>().MoneyHp <= 0)
            {
                if (!GameManager._instance.playerskill.IsFull)
                {
                    GameManager._instance.playerskill.AddEnergyNum++;

                    if (!GameManager._instance.playerskill.IsFull)
                        UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }

                UIManager._instance.DropCubeNum += 8;
                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

                UtilsCtrl.Instance.AddCoins(new System.Numerics.BigInteger(8), true);
                UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
                UIManager._instance.MoneyLVTextAni.SetBool("Move", true);

                DataCtrl.Instance.BrokenBalls = (int)UIManager._instance.DropCubeNum;
                PlayerPrefs.SetInt(AllKeyCtrl.Break_HP_BarrierNum_Key, (int)UIManager._instance.DropCubeNum);
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBALLS, (int)UIManager._instance.DropCubeNum);

                AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKBIGGOLD);

                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3).transform.position = new Vector3(collision.transform.position.x, collision.transform.position.y + 0.3f, collision.transform.position.z);
                collision.transform.gameObject.SetActive(false);

                UtilsCtrl.Instance.Vibrate(2);
            }
        }


        if (collision.transform.tag == "SpecialGlass")
        {
            // Children 0–4 are hidden, child 5 returns to unit scale, and the Animator is stopped
            // so it no longer moves the pieces once physics takes them.
            collision.transform.GetChild(0).gameObject.SetActive(false);
            collision.transform.GetChild(1).gameObject.SetActive(false);
            collision.transform.GetChild(2).gameObject.SetActive(false);
            collision.transform.GetChild(3).gameObject.SetActive(false);
            collision.transform.GetChild(4).gameObject.SetActive(false);
            collision.transform.GetChild(5).transform.localScale = new Vector3(1, 1, 1);
            collision.transform.GetComponent<Animator>().enabled = false;
            // Every direct child of child 5 must have a Rigidbody, and each is made non-kinematic
            // so it falls freely.
            for (int i = 0; i < collision.transform.GetChild(5).childCount; i++)
            {
                collision.transform.transform.GetChild(5).GetChild(i).transform.GetComponent<Rigidbody>().isKinematic = false;
            }

           

            // The blast centre is 5 above the glass. Water-layer bodies within radius 8 get a
            // force of 200000, weaker with distance, with an upwards modifier of 10.
            Vector3 boomPos = new Vector3(collision.transform.position.x, collision.transform.position.y + 5, collision.transform.position.z);
            Collider[] colliders = Physics.OverlapSphere(boomPos, 8, LayerMask.GetMask("Water"));
            foreach (Collider nearbyCol in colliders)
            {
                if (nearbyCol.GetComponent<Rigidbody>())
                {
                    // 添加爆炸力
                    nearbyCol.GetComponent<Rigidbody>().AddExplosionForce(200000, boomPos, 8, 10);
                }
            }

            // Turning off the BoxCollider keeps later hits from shattering the same glass again.
            collision.transform.GetComponent<BoxCollider>().enabled = false;
        }


        // This runs after any hit, matched tag or not, so each projectile acts only once.
        gameObject.SetActive(false);
    }


}
