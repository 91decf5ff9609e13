/*
 * Drives a shield shader's hit effect. A collision stores the local hit point and sets a countdown
 * of 500, and Update lowers it and passes it to the material until it reaches zero.
 */
using UnityEngine;

namespace TFHC_ForceShield_Shader_Sample
{
    public class ForceShieldImpactDetection : MonoBehaviour {
        private float hitTime = 0.0f;
        private Material mat;


        // Use this for initialization
        void Start () {
            mat = GetComponent<Renderer>().material;
        }

        // Update is called once per frame
        void Update () {
            if (hitTime > 0)
            {
                // The countdown is in milliseconds: 500 drains to zero in half a second, then is
                // clamped so the shader never sees a negative value.
                hitTime -= (Time.deltaTime * 1000);
                if(hitTime < 0)
                {
                    hitTime = 0;
                }
                mat.SetFloat("_HitTime", hitTime);
            }
         }


        void OnCollisionEnter(Collision collision)
            {
                foreach (ContactPoint contact in collision.contacts) {
                    // With several contacts, the last one written sets the hit position.
                    mat.SetVector("_HitPosition",this.transform.InverseTransformPoint(contact.point));
                    hitTime = 500;
                    mat.SetFloat("_HitTime", hitTime);
                }
        }
    }
}
