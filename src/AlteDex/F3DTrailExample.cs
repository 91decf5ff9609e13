/*
 * Circles the object around its start position in the XZ plane, radius Mult, speed TimeMult.
 */
using UnityEngine;

namespace AlteDex
{
    public class F3DTrailExample : MonoBehaviour
    {
        public float Mult;
        public float TimeMult;
        Vector3 defaultPos;

        void Start()
        {
            defaultPos = this.transform.position;
        }

        void Update()
        {
            // At time zero the offset is (0, 0, Mult).
            this.transform.position = defaultPos + new Vector3(Mathf.Sin(Time.time * TimeMult) * Mult, 0f, Mathf.Cos(Time.time * TimeMult) * Mult);
        }
    }
}
