/*
 * Drives a pooled exploding bullet. It hides itself after DestroyBulletTime seconds and sizes
 * itself from a shared big-bullet flag. On hitting certain tagged objects it plays a sound, pushes
 * nearby rigidbodies on the "cubes" layer outward, hides itself and places an explosion effect
 * taken from BulletManager's pool. Hiding with SetActive(false) is what frees the bullet for
 * reuse, and OnEnable restarts its timer when it comes back. CubeBarrier hits also shatter the
 * struck cube into a coloured fragment effect, and SpecialGlass hits break a glass object apart on
 * the "Water" layer.
 */
using DG.Tweening;
using UnityEngine;

public class BulletBoom : MonoBehaviour
{
    /// <summary>
    /// Radius of the explosion sphere; it bounds both the overlap query and the distance over which
    /// AddExplosionForce acts.
    /// </summary>
    public float radius; //范围
    public float power; //威力
    /// <summary>
    /// Seconds since the bullet was last enabled, compared against DestroyBulletTime each frame.
    /// </summary>
    private float times;

    public float DestroyBulletTime;
    public GameObject BoomEff;
    public Vector3 BulltSize;


    // Start is called before the first frame update
    void Start()
    {
        // Start runs once per component, so this keeps the scale the bullet had on its first
        // activation, even after later frames have doubled it.
        BulltSize = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    void OnEnable()
    {
        times = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer is reset on expiry and on each activation, so a reused bullet always gets
        // its full lifetime.
        times += Time.deltaTime;
        if (times > DestroyBulletTime)
        {
            gameObject.SetActive(false);
            times = 0;
        }
        // Scale is rebuilt from the stored base each frame rather than multiplied, so it never
        // compounds: a base of (1,1,1) becomes (2,2,2) while BulletisBig is set and returns to
        // (1,1,1) once it clears.
        if (!CarMove._instance.BulletisBig)
        {
            transform.localScale = BulltSize;
        }
        else
        {
            transform.localScale = BulltSize * 2;
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        // A Player hit passes this check and also the separate Player check further down, so both
        // blocks run for it.
        if (collision.transform.tag == "Enemy" || collision.transform.tag == "DropBarrier" || collision.transform.tag == "SideBob" || collision.transform.tag == "MissileBarrier" || collision.transform.tag == "Wall" || collision.transform.tag == "Player")
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BOOM);
            Vector3 explosionPos = transform.position;
            // Only colliders on the "cubes" layer within radius are pushed, and colliders without
            // a Rigidbody are skipped; the final 10 lifts the push upward.
            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius, LayerMask.GetMask("cubes"));
            foreach (Collider hit in colliders)
            {
                if (hit.GetComponent<Rigidbody>())
                {
                    hit.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 10);
                }
            }
            gameObject.SetActive(false);
            GameObject boll = null;
            // Mode 0 takes the Boom_Eff pool and mode 2 takes the Boom_E pool; any other mode
            // leaves boll null, so no effect is placed.
            if (DataCtrl.Instance.CurrentMode == 0)
            {
                // GetGameObjectInDic returns null for a name not yet in the pool, hence the null
                // check below.
                boll = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_Eff);
            }
            else if (DataCtrl.Instance.CurrentMode == 2)
            {
                boll = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);
            }

            if (boll != null)
            {
                boll.transform.position = transform.position;
            }
            //震动
            UtilsCtrl.Instance.Vibrate(2);
        }
        if (collision.transform.tag == "CubeBarrier")
        {
            //实现爆炸后将周围的相同的方块消除
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BOOM);
            //得到第一个方块的颜色
            collision.transform.gameObject.SetActive(false);
            // If BlickBoom has not been pooled yet, the first call only registers an inactive
            // instance and returns null; the second call then finds that instance inactive and
            // returns it activated.
            GameObject block = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.BlickBoom);
            if (block == null)
            {
                block = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.BlickBoom);
            }
            // The fragments take the struck cube's material so the shatter matches its colour.
            Material mat = collision.transform.GetComponent<MeshRenderer>().material;
            for (int i = 0; i < block.transform.childCount; i++)
            {
                block.transform.GetChild(i).GetComponent<MeshRenderer>().material = mat;
                //特效池
                block.transform.GetChild(i).gameObject.AddComponent<EffectPool>();
                block.transform.GetChild(i).GetComponent<EffectPool>().DestroyBulletTime = 4;
            }
            // Fragments appear at the cube's position, while the push and the Boom_Eff effect use
            // the bullet's own position.
            block.transform.position = collision.transform.position;
            //爆炸
            Vector3 explosionPos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius, LayerMask.GetMask("cubes"));
            foreach (Collider hit in colliders)
            {
                if (hit.GetComponent<Rigidbody>())
                {
                    hit.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 10);
                }
            }
            gameObject.SetActive(false);
            GameObject boll = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_Eff);
            if (boll != null)
            {
                boll.transform.position = transform.position;
            }
            //震动
            UtilsCtrl.Instance.Vibrate(2);
        }

        if (collision.transform.tag == "SpecialGlass")
        {
            print("哈哈哈哈哈哈哈哈");

            // The glass object needs at least six children: children 0 to 4 are hidden, and child
            // 5 holds the breakable pieces and is shown by giving it unit scale.
            collision.transform.GetChild(0).gameObject.SetActive(false);
            collision.transform.GetChild(1).gameObject.SetActive(false);
            collision.transform.GetChild(2).gameObject.SetActive(false);
            collision.transform.GetChild(3).gameObject.SetActive(false);
            collision.transform.GetChild(4).gameObject.SetActive(false);

            collision.transform.GetChild(5).transform.localScale = new Vector3(1,1,1);
            // Turning the Animator off stops its animation while the pieces fall.
            collision.transform.GetComponent<Animator>().enabled = false;
            //添加刚体效果
            for (int i = 0; i < collision.transform.GetChild(5).childCount; i++)
            {
                // Every child of child 5 must have a Rigidbody. Making them non-kinematic hands
                // them to physics so the explosion below can throw them.
                collision.transform.transform.GetChild(5).GetChild(i).transform.GetComponent<Rigidbody>().isKinematic = false;
            }
            //爆炸
            Vector3 explosionPos = new Vector3(collision.transform.position.x, collision.transform.position.y + 5, collision.transform.position.z);
            Collider[] colliders = Physics.OverlapSphere(explosionPos, 8, LayerMask.GetMask("Water"));
            foreach (Collider hit in colliders)
            {
                if (hit.GetComponent<Rigidbody>())
                {
                    hit.GetComponent<Rigidbody>().AddExplosionForce(200000, explosionPos, 8, 10);
                }
            }

            gameObject.SetActive(false);
            GameObject boll = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_Eff);
            if (boll != null)
            {
                boll.transform.position = transform.position;
            }
            // With the BoxCollider off, later bullets no longer hit the glass's box collider.
            collision.transform.GetComponent<BoxCollider>().enabled = false;
        }


        if (collision.transform.tag == "Player")
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BOOM);
            gameObject.SetActive(false);
            // Player hits always use the Boom_E pool, whatever the mode.
            GameObject boll = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.Boom_E);
            if (boll != null)
            {
                boll.transform.position = transform.position;
            }
            //震动
            UtilsCtrl.Instance.Vibrate(2);
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        // A "hammer" trigger sets off the same push as a collision but places no effect object.
        if (other.tag == "hammer")
        {
            AudioCtrl.Instance.PlaySfx(AudioSFXType.BOOM);
            Vector3 explosionPos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(explosionPos, radius, LayerMask.GetMask("cubes"));
            foreach (Collider hit in colliders)
            {
                if (hit.GetComponent<Rigidbody>())
                {
                    hit.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 10);
                }
            }
            gameObject.SetActive(false);
            //震动
            UtilsCtrl.Instance.Vibrate(2);
        }
    }
}
