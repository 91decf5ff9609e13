/*
 * Gives a one-time blast when the object starts: every Rigidbody on the "cubes" layer within
 * radius gets an explosion force of power, with upward modifier 10.
 */
using UnityEngine;

public class ResurgenceBoom : MonoBehaviour
{
    public float radius;
    public float power;

    // Use this for initialization
    void Start()
    {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius, LayerMask.GetMask("cubes"));



        foreach (Collider hit in colliders)
        {
            if (hit.GetComponent<Rigidbody>())
            {
                hit.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 10.0F);
            }
        }
        // Unity calls Start only once per component, so reactivating this object does not blast
        // again.
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
