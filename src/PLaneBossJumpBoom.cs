/*
 * Moves the object toward a point on JumpTarget and explodes it there once. While JumpTarget is
 * set, each frame starts a 0.3-second DOTween move to the position of JumpTarget's eighth child.
 * When a tween finishes, a pooled effect and a new boomObj are placed at this spot, and the object
 * is deactivated.
 */
using DG.Tweening;
using UnityEngine;

public class PLaneBossJumpBoom : MonoBehaviour
{
    public GameObject JumpTarget;
    public TextMesh test;
    public GameObject boomObj;
    public int ReadSecondNum = 3;
    public bool isBoom;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (JumpTarget)
        {
            transform.DOMove(JumpTarget.transform.GetChild(7).transform.position, 0.3f).OnComplete(() =>
            {
                // A new tween starts on every frame, so several can finish; isBoom lets only the
                // first one explode.
                if (isBoom == false)
                {
                    BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E).transform.position = transform.position;
                    Instantiate(boomObj).transform.position = transform.position;

                    gameObject.SetActive(false);
                    isBoom = true;
                }
            });
        }

    }
}
