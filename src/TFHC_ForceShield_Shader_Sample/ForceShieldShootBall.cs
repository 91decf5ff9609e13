/*
 * On each Fire1 press, spawns a bullet rigidbody at this object, aims it at the point under the
 * cursor and pushes it forward.
 */
using UnityEngine;

namespace TFHC_ForceShield_Shader_Sample
{
    public class ForceShieldShootBall : MonoBehaviour {

        public float speed = 1000f;
        private float distance = 10;
        public Rigidbody bullet;
        public Transform origshoot;

        // Update is called once per frame
        void Update () {
            if (Input.GetButtonDown("Fire1")) {

                // A depth of 10 puts the aim point ten units in front of the main camera.
                var screenCenter = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance);
                var worldPos = Camera.main.ScreenToWorldPoint(screenCenter);
                Rigidbody clone;
                clone = Instantiate(bullet, transform.position, Quaternion.identity);
                clone.transform.LookAt(worldPos);
                // A single push in the default Force mode, so the resulting speed depends on the
                // bullet's mass.
                clone.AddForce(clone.transform.forward * speed) ;

            }
         }
    }
}
