/*
 * Each frame, outside the test scene type, watches the player skill's isBoomSelfStartBoom flag.
 * When the flag is set, pushes every Rigidbody on the "cubes" layer within radius of this object
 * with an explosion force of power and upward modifier 10.
 */
using UnityEngine;

public class SkillBoomSelf : MonoBehaviour
{
    public float radius;
    public float power;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (TestScene._instance.testtype != Testtype.test)
        {
            if (GameManager._instance.playerskill != null)
            {
                if (GameManager._instance.playerskill.isBoomSelfStartBoom)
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

                    // Clearing the flag limits the blast to once per set. If several instances
                    // exist, only the first whose Update runs sees the flag, and Unity's order of
                    // Update calls between objects is not fixed.
                    GameManager._instance.playerskill.isBoomSelfStartBoom = false;
                }
            }
        }
    }
}
