/*
 * Damages SpecialHaveHpEnemy colliders it enters. On a kill it adds the enemy's gold reward to the
 * UI drop counter, hides the enemy, drops a gold brick there, and deactivates itself half a second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using DG.Tweening;
using UnityEngine.UI;

public class QiangXiPrefab : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "SpecialHaveHpEnemy")
        {
            // Damage is BulletAttack times the attack coefficient of skill entry 6, cut toward
            // zero, so 10 × 1.25 takes 12 HP.
            other.transform.GetComponent<HaveHpEnemy>().HP -= (int)(Test._instance.BulletAttack * InitData.SkillValueData.SkillValueList[6].attackcoefficient);

            if (other.transform.GetComponent<HaveHpEnemy>().HP <= 0)
            {                 
                UIManager._instance.DropCubeNum += other.transform.GetComponent<HaveHpEnemy>().reward_gold;
                UIManager._instance.DropMoneyText.text = UIManager._instance.DropCubeNum + "".ToString();

                other.transform.GetChild(1).gameObject.SetActive(false);
                //掉落金砖
                BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Goldbrick).transform.position = other.transform.position;
                other.transform.gameObject.SetActive(false);
                // Each kill starts its own delayed shutdown, so more hits can land during the
                // wait.
                StartCoroutine(Close());
                
            }

        }
    }
    private IEnumerator Close()
    {
        yield return new WaitForSeconds(0.5f);
        this.gameObject.SetActive(false);
    }
}
