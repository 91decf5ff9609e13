/*
 * Sends a projectile 200 units forward along z in half a second with an easing that slows toward
 * the end, then hides it. When it enters a trigger tagged Enemy or CubeBarrier, it blasts nearby
 * physics bodies on the "cubes" layer, plays a boom sound, raises and saves a counter of booms,
 * and vibrates. The canBoom flag lets only one blast happen until the end of that frame.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class GunBall : MonoBehaviour
{
    float radius = 20.0f;
    float power = 300000.0f;
    bool canBoom = true;
    public bool isArriveRoad;//是否已经进入了公路

    void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public void Move()
    {
        transform.DOMove(transform.position + new Vector3(0, 0, 200), 0.5f).SetEase(Ease.OutCirc).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "CubeBarrier")
        {
            if (canBoom)
            {
                // Cleared before the blast, so any other trigger entry in the same frame skips it;
                // DelayReset sets it back after the frame ends.
                canBoom = false;
                Vector3 explosionPosition = transform.position;
                Collider[] colliders = Physics.OverlapSphere(explosionPosition, radius, LayerMask.GetMask("cubes"));
                foreach (Collider hit in colliders)
                {
                    // Only bodies with gravity on get the force, which has an upward modifier of
                    // 10.
                    if (hit.GetComponent<Rigidbody>() && hit.GetComponent<Rigidbody>().useGravity)
                        hit.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPosition, radius, 10.0f);
                }

                AudioCtrl.Instance.PlaySfx(AudioSFXType.BOOM);
                ++DataCtrl.Instance.brokenBooms;
                // The new count is saved twice, to PlayerPrefs and through DataCtrl.
                PlayerPrefs.SetInt(AllKeyCtrl.Break_BoomNum_Key, DataCtrl.Instance.brokenBooms);
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBOOMS, DataCtrl.Instance.brokenBooms);
                UtilsCtrl.Instance.Vibrate(2);
                StartCoroutine(DelayReset());
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
    }
    IEnumerator DelayReset()
    {
        yield return new WaitForEndOfFrame();
        canBoom = true;
    }
}
