/*
 * Sets a material's _Highlighted float to 1 or 0 as the mouse enters or leaves the object's
 * collider.
 */
using UnityEngine;

namespace TFHC_Shader_Samples
{
    public class highlightAnimated : MonoBehaviour {

        private Material mat;

        // Use this for initialization
        void Start () {
            // Set in Start because both mouse handlers write to it.
            mat = GetComponent<Renderer>().material;
        }

        void OnMouseEnter(){
            switchhighlighted(true);
        }

        void OnMouseExit(){
            switchhighlighted(false);
        }

        void switchhighlighted(bool highlighted){
            mat.SetFloat("_Highlighted", highlighted ? 1.0f : 0.0f);
        }

    }
}
