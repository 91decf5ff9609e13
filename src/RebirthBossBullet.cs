/*
 * Counts returned player bullets entering this trigger, adding one to the RebirthBossBullet
 * counter of whichever boss, normal or super, matches the current boss type.
 */
using UnityEngine;

public class RebirthBossBullet : MonoBehaviour
{
    public GameObject BOSS;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "AttackBossBullet")
        {
            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiNum)
                BOSS.GetComponent<boss>().RebirthBossBullet ++;
            if (DataCtrl.Instance.BossTypeNum == CarMove._instance.TuZiSuperNum)
                BOSS.GetComponent<SuperBossTuZi>().RebirthBossBullet ++;
        }
    } 
}
