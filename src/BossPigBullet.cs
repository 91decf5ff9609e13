/*
 * Moves a pooled boss bullet straight forward in its local space at the speed passed to Move. Move
 * also resets its hit points from the boss data. Update keeps it flying while its MoneyLib hit
 * points stay above zero and it is less than 10 units behind the player. Otherwise ReBack hides
 * it, drops a gold brick where it stopped and pushes it back into the owning boss's pool.
 */
using UnityEngine;

public class BossPigBullet : MonoBehaviour
{

    public TextMesh hpText;
    float MoveSpeed = 30f;
    Transform player;

    public Transform boss;
    bool isMove;
    MoneyLib libHpController;
    Vector3 moveDir;
    int UpdateFrameInterval = 6;
    void Start()
    {
        FindPlayer();
    }

    /// <summary>
    /// Must be called on every launch, because it restores the hit points that earlier hits used
    /// up.
    /// </summary>
    public void Move(float movespeed = 30f)
    {
        libHpController = GetComponent<MoneyLib>();
        libHpController.MoneyHp = DataCtrl.Instance.PigBossData[DataCtrl.Instance.PigBossdefeatCount].pigBulletHP;
        hpText.gameObject.SetActive(true);
        FindPlayer();
        moveDir = Vector3.forward;
        MoveSpeed = movespeed;
        isMove = true;
    }

    private void FindPlayer()
    {
        if (player == null)
        {
            if (GameObject.Find("PLayerNow(Clone)") != null)
            {
                player = GameObject.Find("PLayerNow(Clone)").transform;
            }
        }
    }

    void ReBack()
    {
        hpText.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        // A brick drops both when the bullet is shot down and when it passes the player.
        BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Goldbrick).transform.position = this.transform.position;
        if (this.boss != null)
        {
            boss.GetComponent<BossPig>().RebackBullet(this.transform);
        }
        else
        {
            // With no boss assigned, the owner is found by its BossTank tag.
            this.boss = GameObject.FindWithTag("BossTank").transform;
            if (boss != null)
            {
                boss.GetComponent<BossPig>().RebackBullet(this.transform);
            }
        }
    }

    void Update()
    {
        if (isMove)
        {
            if (player != null && transform.position.z > player.transform.position.z - 10&&libHpController.MoneyHp>0)
            {
                     
                    transform.Translate(moveDir * MoveSpeed * Time.deltaTime);
                // The hit point label refreshes only every 6 frames.
                if (Time.frameCount % UpdateFrameInterval == 0)
                {
                  
                    hpText.text = libHpController.MoneyHp.ToString();

                }
            }
            else
            {
                isMove = false;
                ReBack();
            }
        }
    }
}
