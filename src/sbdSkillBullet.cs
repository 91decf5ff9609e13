/*
 * Skill projectile that destroys itself after four seconds. Until the boss flag is set, it pins
 * its local z to the player model's world z plus 50. On hitting the Road it places an sbd effect
 * at its impact point and pushes every rigidbody in the cubes layer within 16 units.
 */
using UnityEngine;

public class sbdSkillBullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //移除时间   
        Destroy(gameObject, 4f);
    }

    // Update is called once per frame
    void Update()
    {
        if (!CarMove._instance.isBossBired)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, GameManager._instance.PLayerModle.transform.position.z + 50f);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Road")
        {
            GameObject bullet;
            bullet = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
            
            if (bullet == null)
            {
                bullet = BulletManager._Instance.GetGameObjectInDic(BulletManager._Instance.sbd);
            }

            // The effect is scaled to 10 and set at height 10 over the impact point.
            bullet.transform.localScale = new Vector3(10f, 10f, 10f);
            bullet.transform.position = new Vector3(transform.position.x, 10f, transform.position.z);

            Vector3 explosionPos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(explosionPos, 16f, LayerMask.GetMask("cubes")); 
         
            foreach (Collider hit in colliders)
            {
                if (hit.GetComponent<Rigidbody>())
                {
                    // Force 800000 out to radius 16; the upwards modifier of 15 lowers the
                    // apparent blast point, so cubes are thrown upward.
                    hit.GetComponent<Rigidbody>().AddExplosionForce(800000f, explosionPos, 16f, 15.0f);
                }
          
            }

            // As a trigger it gets no further OnCollisionEnter calls, so the blast fires once.
            GetComponent<BoxCollider>().isTrigger = true;
        }
    }
}
