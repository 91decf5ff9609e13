/*
 * Places a TextMesh on the target each frame and shows the HP of the BossBullet on the target's
 * parent; it hides itself when that parent is inactive, tagged AttackBossBullet, or at zero HP or
 * below.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TEXTfOLLOW : MonoBehaviour
{
    public GameObject target;
    public TextMesh textl;
    void Start()
    {

    }
	void Update()
	{
        if (target)
        {
            if (!target.transform.parent.gameObject.activeInHierarchy || target.transform.parent.tag== "AttackBossBullet")
            {
                gameObject.SetActive(false);
            }
            if (target.transform.parent.GetComponent<BossBullet>().BossBulletHp <= 0)
            {

                gameObject.SetActive(false);
            }
            textl.text = target.transform.parent.GetComponent<BossBullet>().BossBulletHp.ToString();
            transform.position = target.transform.position;
        }
    }
}
