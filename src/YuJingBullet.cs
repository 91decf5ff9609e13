/*
 * Boss bullet that records the normal-attack target at Start, spins 360 degrees per second about
 * local left or up by num, and tweens toward that point in 1.5 seconds; isUse lets only the first
 * finished tween start CloseObj, which hides it 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class YuJingBullet : MonoBehaviour
{
    public Vector3 NowManPos;
    public int num;//0:往左转，1：往右转
    public bool isUse;
    void Start()
    {
        NowManPos = GameManager._instance.BossNorMalAttackTarghet.transform.position;
    }

    void Update()
    {
        if (num == 0)
        {
            transform.Rotate(Vector3.left * 360 * Time.deltaTime);
        }
        else if (num == 1)
        {
            transform.Rotate(Vector3.up * 360 * Time.deltaTime);
        }
        transform.DOMove(NowManPos, 1.5f).OnComplete(() => { if (!isUse) { StartCoroutine(CloseObj()); isUse = true; } });

    }
    IEnumerator CloseObj()
    {
        yield return new WaitForSeconds(1.5f);
        this.gameObject.SetActive(false);
    }
}
