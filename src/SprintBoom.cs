/*
 * On colliding with an Enemy or CubeBarrier, pushes every Rigidbody on the "cubes" layer within 8
 * units away from this object with a fixed force of 150000, lifted upward; the object itself stays
 * active.
 */
using DG.Tweening;
using UnityEngine;

public class SprintBoom : MonoBehaviour
{
    public GameObject BlickBoomPrefabs;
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
        if (collision.transform.tag == "Enemy" || collision.transform.tag == "CubeBarrier")
        {
            Vector3 explosionPos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(explosionPos, 8, LayerMask.GetMask("cubes"));
            foreach (Collider hit in colliders)
            {
                if (hit.GetComponent<Rigidbody>())
                {
                    // Force and radius are fixed here, unlike BulletBoom, which reads them from
                    // its power and radius fields.
                    hit.GetComponent<Rigidbody>().AddExplosionForce(150000, explosionPos, 8, 10);
                }
            }
        }
    }
}
