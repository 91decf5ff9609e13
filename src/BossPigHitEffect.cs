/*
 * Hides a boss effect and returns its transform to the BossPig once it falls behind the player.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class BossPigHitEffect : MonoBehaviour
{

    public Transform boss;

    Transform player;

    bool isMove;
    // Start is called before the first frame update
    void Start()
    {
        FindPlayer();
    }

    public void Move(float movespeed = 30)
    {
        FindPlayer();
        isMove = true;
    }

    void FindPlayer()
    {
        // The player is looked up by object name only while none is cached.
        if (player == null && GameObject.Find("PLayerNow(Clone)") != null)
            player = GameObject.Find("PLayerNow(Clone)").transform;
    }
    void ReBack()
    {
        gameObject.SetActive(false);
        if (boss != null)
        {
            boss.GetComponent<BossPig>().RebackEffect(transform);
            return;
        }
        // Without an assigned boss, falls back to the object tagged BossTank and caches it.
        GameObject bossObject = GameObject.FindWithTag("BossTank");
        if (bossObject != null)
            boss = bossObject.transform;
        if (boss != null)
        {
            boss.GetComponent<BossPig>().RebackEffect(transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            // Stops when the effect's z is at or below the player's z minus 10; with the player at
            // z 50, it stops at z 40 or less.
            if (player == null || !(transform.position.z > player.transform.position.z - 10))
            {
                isMove = false;
                ReBack();
            }
        }
    }
}
