/*
 * Spins its object every frame by rotateVector degrees per second, around local or world axes as
 * chosen by rotateSpace.
 */
using UnityEngine;

namespace MagicArsenal
{
    public class MagicRotation : MonoBehaviour {
        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector = Vector3.zero;
        public enum spaceEnum {Local, World}
        public spaceEnum rotateSpace;

        void Start ()
            {

            }

            void Update ()
            {
                // Scaling by deltaTime keeps the rate independent of frame rate: (0,90,0) turns a
                // quarter circle each second.
                if (rotateSpace == spaceEnum.Local)
                    transform.Rotate (rotateVector * Time.deltaTime);
                if (rotateSpace == spaceEnum.World)
                    transform.Rotate (rotateVector * Time.deltaTime, Space.World);;
            }
    }
}
