/*
 * Destroys its own game object lifetime seconds after it starts, five by default.
 */
using UnityEngine;

namespace TFHC_ForceShield_Shader_Sample
{
    public class ForceShieldDestroyBall : MonoBehaviour {

        public float lifetime = 5.0f;

        // Use this for initialization
        void Start () {
            Destroy (gameObject, lifetime);
        }
    }
}
