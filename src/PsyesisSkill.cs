/*
 * Applies the same hit effects through triggers, and never switches its own object off, so one
 * object can act on many targets in a single flight. Barrier-type targets with a SpecialPrefabLib
 * are all lifted the same way, to y = 30, whatever the selected character is. Money bags take 5
 * damage per entry and pay out energy, coins, saved counts, sound, an effect and vibration when
 * emptied. Special glass shatters and blasts Water-layer bodies. Everything it changes lives in
 * the shared manager singletons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PsyesisSkill : MonoBehaviour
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
    /// Unity calls this when an overlap starts, where one collider is a trigger and a Rigidbody is
    /// involved. Nothing here disables this object, so it keeps handling later targets.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy" || other.tag == "CubeBarrier" || other.tag == "DropBarrier")
        {
            if (other.transform.GetComponent<SpecialPrefabLib>()!=null )
            {
                // The target is made kinematic so gravity does not fight the 0.8 s tween, and
                // isUseRig is set only once the tween completes. No DropBarrier flag or pooled
                // effect is set on this path.
                other.transform.GetComponent<Rigidbody>().isKinematic = true;
                other.transform.DOMove(new Vector3(other.transform.position.x, 30, other.transform.position.z), 0.8f).OnComplete(()=>
                {
                    other.transform.GetComponent<SpecialPrefabLib>().isUseRig = true;
                });
            }
            else
            {
                // Targets without SpecialPrefabLib are only logged by their parent's name.
                print(other.transform.parent.name + "空啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊啊");
            }
        }

        if (other.transform.tag=="FuDai")
        {
            //判断是否生效快速子弹，判断朝哪边飞
            if (GameManager._instance.playerskill.isRapidBulletEff)
            {
                // num is 0 or 1 because the int upper bound is exclusive. The Animator flag is set
                // on every rapid hit, before the side push of 80.
                int num = UnityEngine.Random.Range(0,2);
                //飞起来的动画
                transform.GetComponent<Animator>().SetBool("ScatteringFire", true);
                if (num==0)
                {
                    transform.GetComponent<Rigidbody>().velocity += Vector3.left * 80;
                }
                else
                {
                    transform.GetComponent<Rigidbody>().velocity += Vector3.right * 80;
                }
            }
            // Each entry removes 5 HP, so a 10 HP bag breaks on the second entry (10 → 5 → 0,
            // since zero counts).
            other.transform.GetComponent<MoneyLib>().MoneyHp -= 5;
            
            if (other.transform.GetComponent<MoneyLib>().MoneyHp <= 0)
            {
                
                // Energy rises by one per broken bag, only while the skill is not full, and the
                // bar is redrawn only if the new point still leaves it short of full.
                if (!GameManager._instance.playerskill.IsFull)
                {
                    GameManager._instance.playerskill.AddEnergyNum++;
                    if (!GameManager._instance.playerskill.IsFull)
                    UIManager._instance.Skill_bar.fillAmount = GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }

                // Small bags pay 3 to the drop counter and to the coins, while big bags pay 8.
                UIManager._instance.DropCubeNum += 3;
                
                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

                
                UtilsCtrl.Instance.AddCoins(new System.Numerics.BigInteger(3), true);

                UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
                UIManager._instance.MoneyLVTextAni.SetBool("Move", true);

                // The int-cast drop total is written to DataCtrl, PlayerPrefs and local user data,
                // so all three agree.
                DataCtrl.Instance.BrokenBalls = (int)UIManager._instance.DropCubeNum;
                PlayerPrefs.SetInt(AllKeyCtrl.Break_HP_BarrierNum_Key, (int)UIManager._instance.DropCubeNum);
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBALLS, (int)UIManager._instance.DropCubeNum);

                AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);
                AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);

                // The effect is placed 0.3 above the bag, and the bag is then hidden so it takes
                // no more hits.
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3).transform.position = new Vector3(other.transform.position.x,other.transform.position.y+0.3f,other.transform.position.z);
                other.transform.gameObject.SetActive(false);
                UtilsCtrl.Instance.Vibrate(2);
            }
        }

        // Here the animation and side push also need ScatteringFire to be the current skill.
        if (other.transform.tag == "BigFuDai")
        {
            //判断是否生效快速子弹，判断朝哪边飞
            if (GameManager._instance.playerskill.CurrentSkill== SkillType.ScatteringFire && GameManager._instance.playerskill.isRapidBulletEff)
            {
                int num = UnityEngine.Random.Range(0, 2);
                //飞起来的动画
                transform.GetComponent<Animator>().SetBool("ScatteringFire", true);
                if (num == 0)
                {
                    transform.GetComponent<Rigidbody>().velocity += Vector3.left * 80;
                }
                else
                {
                    transform.GetComponent<Rigidbody>().velocity += Vector3.right * 80;
                }
            }
            other.transform.GetComponent<MoneyLib>().MoneyHp -= 5;
            if (other.transform.GetComponent<MoneyLib>().MoneyHp <= 0)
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

                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3).transform.position = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z);
                other.transform.gameObject.SetActive(false);
                UtilsCtrl.Instance.Vibrate(2);
            }
        }

        if (other.tag == "SpecialGlass" )
        {

            // Children 0–4 are hidden, child 5 is reset to unit scale, and the Animator is stopped
            // so physics, not animation, moves the released pieces. Every child of child 5 needs a
            // Rigidbody.
            other.transform.GetChild(0).gameObject.SetActive(false);
            other.transform.GetChild(1).gameObject.SetActive(false);
            other.transform.GetChild(2).gameObject.SetActive(false);
            other.transform.GetChild(3).gameObject.SetActive(false);
            other.transform.GetChild(4).gameObject.SetActive(false);
            other.transform.GetChild(5).transform.localScale = new Vector3(1, 1, 1);
            other.transform.GetComponent<Animator>().enabled = false;
            for (int i = 0; i < other.transform.GetChild(5).childCount; i++)
            {
                other.transform.transform.GetChild(5).GetChild(i).transform.GetComponent<Rigidbody>().isKinematic = false;
            }


            // The blast point is 5 above the glass, and Water-layer bodies within radius 8 get a
            // force of 200000 with an upwards modifier of 10.
            Vector3 boomPos = new Vector3(other.transform.position.x, other.transform.position.y + 5, other.transform.position.z);
            Collider[] colliders = Physics.OverlapSphere(boomPos, 8, LayerMask.GetMask("Water"));
            foreach (Collider nearbyCol in colliders)
            {
                if (nearbyCol.GetComponent<Rigidbody>())
                {
                    // 添加爆炸力
                    nearbyCol.GetComponent<Rigidbody>().AddExplosionForce(200000, boomPos, 8, 10);
                }
            }

            // Disabling the BoxCollider stops this from running twice on the same glass.
            other.transform.GetComponent<BoxCollider>().enabled = false;
        }
    }

}
