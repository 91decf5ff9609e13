/*
 * Makes a dropped bomb explode when it hits an object with one of the listed tags. It pushes
 * nearby rigidbodies on the "cubes" layer and hides itself. It plays a sound, adds one to the
 * saved broken-bomb count, places a pooled effect chosen by the current mode, spawns FuDaiBoom and
 * vibrates.
 */
using UnityEngine;

public class PLaneDropBoom : MonoBehaviour
{
    /// <summary>
    /// The same radius sets both the search sphere and how the explosion force fades with distance.
    /// </summary>
    public float radius;

    public float power;

    public GameObject BoomEff;
    public GameObject FuDaiBoom;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        // A collision with any other tag does nothing, and the bomb stays active.
        if (collision.transform.tag == "Bullet" || collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "CubeBarrier"
            || collision.gameObject.tag == "DropBarrier" || collision.gameObject.tag == "Wall" || collision.gameObject.tag == "SideBob" || collision.gameObject.tag == "MissileBarrier"
            || collision.gameObject.tag == "hammer"
            || collision.gameObject.tag == "Road")
        {
            Vector3 boomPos = transform.position;

            // Only colliders on the "cubes" layer are gathered, so objects with other tags or
            // layers are not pushed.
            Collider[] colliders = Physics.OverlapSphere(boomPos, radius, LayerMask.GetMask("cubes"));

            foreach (Collider nearbyObject in colliders)
            {
                if (nearbyObject.GetComponent<Rigidbody>())
                {
                   // The upwards modifier of 10 moves the apparent blast point below each body,
                   // which gives the push an upward lift.
                   nearbyObject.GetComponent<Rigidbody>().AddExplosionForce(power, boomPos, radius, 10f);
                }
            }

            // Deactivating stops further collisions, but the rest of this method still runs in
            // this call.
            gameObject.SetActive(false);
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BOOM);

            // The new count is written to two places: PlayerPrefs and the user's local data.
            DataCtrl.Instance.brokenBooms++;
            PlayerPrefs.SetInt(AllKeyCtrl.Break_BoomNum_Key, DataCtrl.Instance.brokenBooms);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBOOMS, DataCtrl.Instance.brokenBooms);

            // Mode 0 uses Boom_Eff and modes 1 and 2 use Boom_E; any other mode places no pooled
            // effect.
            if (DataCtrl.Instance.CurrentMode == 0)
            {
                GameObject eff = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_Eff);


                // If the lookup returns null, no effect is moved.
                if (eff != null)
                {
                    eff.transform.position = transform.position;
                }

            }
            else if (DataCtrl.Instance.CurrentMode == 1)
            {
                GameObject eff = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);

                if (eff != null)
                {
                    eff.transform.position = transform.position;
                }
            }
            else if (DataCtrl.Instance.CurrentMode == 2)
            {                
                GameObject eff = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);

                if (eff != null)
                {
                    eff.transform.position = transform.position;
                }
            }

            // FuDaiBoom is created whatever the mode.
            GameObject fudaiBoom = Instantiate(FuDaiBoom);
            fudaiBoom.transform.position = transform.position;  

            UtilsCtrl.Instance.Vibrate(2);
        }

    }

}
