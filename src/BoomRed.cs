/*
 * When hit by a collider tagged Bullet, the bomb pushes nearby Rigidbodies on the cubes layer
 * outward, hides itself, counts and saves the break, and places a pooled effect chosen by game
 * mode. It then spawns a FuDaiBoom copy and vibrates.
 */
using UnityEngine;

public class BoomRed : MonoBehaviour
{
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
    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Bullet")
        {
            Vector3 center = transform.position;

            //获取Layer为cubes的障碍物集合
            Collider[] colliders = Physics.OverlapSphere(center,radius, LayerMask.GetMask("cubes"));
            foreach (Collider obj in colliders)
            {
                if (obj.GetComponent<Rigidbody>())
                {
                    // An upward modifier of 10 moves the apparent explosion point down, so the
                    // pushed bodies get a strong lift.
                    obj.GetComponent<Rigidbody>().AddExplosionForce(power, center, radius, 10.0f);
                }

            }
            // Deactivating does not end this method; the steps below still run and still use this
            // object's position.
            gameObject.SetActive(false);
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BOOM);
            // The count is saved twice, once in PlayerPrefs and once through DataCtrl's local
            // data.
            DataCtrl.Instance.brokenBooms += 1;
            PlayerPrefs.SetInt(AllKeyCtrl.Break_BoomNum_Key, DataCtrl.Instance.brokenBooms);
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBOOMS, DataCtrl.Instance.brokenBooms);
            if (DataCtrl.Instance.CurrentMode == 0)
            {
                // Mode 0 takes Boom_Eff from the pool and modes 1 and 2 take Boom_E; any other
                // mode shows no pooled effect. A null result is left unplaced.
                GameObject go = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_Eff);
                if (go != null)
                {
                    go.transform.position = transform.position;
                }
            }
            else if (DataCtrl.Instance.CurrentMode == 1)
            {
                GameObject go = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);
                if (go != null)
                {
                    go.transform.position = transform.position;
                }
            }
            else if (DataCtrl.Instance.CurrentMode == 2)
            {
                GameObject go = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);
                if (go != null)
                {
                    go.transform.position = transform.position;
                }
            }
            // A new FuDaiBoom instance is created on every hit; it does not come from the pool.
            GameObject fudaiboom = GameObject.Instantiate(FuDaiBoom);
            fudaiboom.transform.position = transform.position;
            UtilsCtrl.Instance.Vibrate(2);//震动反馈
        }
    }
}
