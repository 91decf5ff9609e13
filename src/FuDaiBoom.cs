/*
 * Blast volume that breaks lucky bags and special glass it touches and pays out for the bags. It
 * hides itself one second after its first Start. A bag named "FuDai_01" adds 1 to the drop
 * counter. A "FuDai" or "BigFuDai" bag adds 3 or 8, adds energy and coins, plays UI animations,
 * stores the counter and shows a gold burst from BulletManager's pool. Special glass breaks the
 * same way as when a bullet hits it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 福袋爆炸
/// </summary>
public class FuDaiBoom : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
         // Start runs once per component, so if the object is later re-enabled this timer does not
         // start again.
         StartCoroutine( DestroyObj());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator DestroyObj()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.name== "FuDai_01") 
        {
            other.transform.gameObject.SetActive(false);
            // Gold_boom_2 is registered by BulletManager's warm-up, after which this call returns
            // an object rather than null.
            GameObject go = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_2);
            go.transform.position = transform.position;
            UIManager._instance.DropCubeNum+=1;
            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BREAKGOLD);
        }
        if (other.tag == "FuDai")
        {
            // Energy only rises while the bar is not full, and the bar is redrawn only when the
            // increase did not fill it.
            if (!GameManager._instance.playerskill.IsFull)
            {
                GameManager._instance.playerskill.AddEnergyNum += 1;

                if (!GameManager._instance.playerskill.IsFull)
                {
                    // The cast keeps the division fractional: 5 of 10 gives 0.5, where integer
                    // division would give 0.
                    UIManager._instance.Skill_bar.fillAmount = (float)GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }

            }
            UIManager._instance.DropCubeNum += 3;
            
            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

            // Coins match the counter increase: 3 for a small bag here, 8 for a big one below.
            UtilsCtrl.Instance.AddCoins(3, true, false);
            UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
            UIManager._instance.MoneyLVTextAni.SetBool("Move", true);

            // The same count is written to three stores: DataCtrl's field, PlayerPrefs and
            // DataCtrl's local user data.
            DataCtrl.Instance.BrokenBalls = (int)UIManager._instance.DropCubeNum;
            PlayerPrefs.SetInt(AllKeyCtrl.Break_HP_BarrierNum_Key, (int)UIManager._instance.DropCubeNum);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBALLS, (int)UIManager._instance.DropCubeNum);
            AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);

            GameObject go = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3);
            // The burst appears 0.3 units above the bag, which is hidden afterwards.
            go.transform.position = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z);
            other.transform.gameObject.SetActive(false);
        }

        // Same steps as the "FuDai" branch, with 8 in place of 3.
        if (other.tag=="BigFuDai")
        {
            if (!GameManager._instance.playerskill.IsFull)
            {
                GameManager._instance.playerskill.AddEnergyNum += 1;

                if (!GameManager._instance.playerskill.IsFull)
                {
                    UIManager._instance.Skill_bar.fillAmount = (float)GameManager._instance.playerskill.AddEnergyNum / GameManager._instance.playerskill.SumEnergyNum;
                }
            }
            UIManager._instance.DropCubeNum += 8;
            UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum.ToString();

            UtilsCtrl.Instance.AddCoins(8, true, false);

            UIManager._instance.MoneyAni.SetBool("IsPLayer", true);
            UIManager._instance.MoneyLVTextAni.SetBool("Move", true);

            DataCtrl.Instance.BrokenBalls = (int)UIManager._instance.DropCubeNum;
            PlayerPrefs.SetInt(AllKeyCtrl.Break_HP_BarrierNum_Key, (int)UIManager._instance.DropCubeNum);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBALLS, (int)UIManager._instance.DropCubeNum);
            AudioCtrl.Instance.PlaySfx(AudioSFXType.COINPICK);

            GameObject go = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Gold_boom_3);
            go.transform.position = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z);
            other.transform.gameObject.SetActive(false);
        }

        // Breaks the glass as BulletBoom does, but this object stays active and places no effect.
        if (other.tag == "SpecialGlass")
        {
            other.transform.GetChild(0).gameObject.SetActive(false);
            other.transform.GetChild(1).gameObject.SetActive(false);
            other.transform.GetChild(2).gameObject.SetActive(false);
            other.transform.GetChild(3).gameObject.SetActive(false);
            other.transform.GetChild(4).gameObject.SetActive(false);

            other.transform.GetChild(5).transform.localScale = new Vector3(1, 1, 1);
            other.transform.GetComponent<Animator>().enabled = false;
            //添加刚体效果
            for (int i = 0; i < other.transform.GetChild(5).childCount; i++)
            {
                other.transform.transform.GetChild(5).GetChild(i).transform.GetComponent<Rigidbody>().isKinematic = false;
            }
            //爆炸
            Vector3 explosionPos = new Vector3(other.transform.position.x, other.transform.position.y + 5, other.transform.position.z);
            Collider[] colliders = Physics.OverlapSphere(explosionPos, 8, LayerMask.GetMask("Water"));
            foreach (Collider hit in colliders)
            {
                if (hit.GetComponent<Rigidbody>())
                {
                    hit.GetComponent<Rigidbody>().AddExplosionForce(200000, explosionPos, 8, 10);
                }
            }
            // With its BoxCollider off, the glass no longer enters this trigger again.
            other.transform.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
