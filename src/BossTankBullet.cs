/*
 * Moves a pooled boss bullet along a direction fixed at launch until it passes 10 units behind the
 * player on z, or the player is missing. It then deactivates the bullet and returns it to the
 * owning BossTank's pool, finding a boss by tag when no owner is set.
 */
using System;
using UnityEngine;

public class BossTankBullet : MonoBehaviour
{
    private float     MoveSpeed = 30;
    private Transform player;
    public  Transform boss;

    private bool isMove;

    private Vector3 moveDir;

    void Start()
    {
        FindPlayer();
    }

    private void Reset()
    {
        transform.position = Vector3.zero;
    }

    /// <summary>
    /// moveDir is the unit vector from player to bullet with its y negated; Translate applies it
    /// along the bullet's local axes.
    /// </summary>
    public void Move(float movespeed = 30f)
    {
        FindPlayer();
        var dir = Vector3.Normalize(transform.position - player.transform.position);
        moveDir   = new Vector3(dir.x, -dir.y, dir.z);
        MoveSpeed = movespeed;
        isMove    = true;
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

    /// <summary>
    /// Deactivates before returning to the pool, so pooled bullets are inactive when GetBullet
    /// hands them out.
    /// </summary>
    private void ReBack()
    {
        this.gameObject.SetActive(false);
        if (boss != null)
        {
            boss.GetComponent<BossTank>().RebackBullet(transform);
        }
        else
        {
            boss = GameObject.FindWithTag("BossTank").transform;
            if (boss != null)
            {
                boss.GetComponent<BossTank>().RebackBullet(transform);
            }
        }
    }


    void Update()
    {
        if (isMove)
        {
            if (player != null)
            {
                if (transform.position.z > player.transform.position.z - 10f)
                {
                    transform.Translate(moveDir * MoveSpeed * Time.deltaTime);
                }
                else
                {
                    isMove = false;
                    ReBack();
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
