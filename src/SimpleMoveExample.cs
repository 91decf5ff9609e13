/*
 * Makes an object drift between random points inside a box around where it started. Each frame it
 * eases toward its target, and once it is within 0.1 units it picks a new one.
 */
using UnityEngine;

public class SimpleMoveExample : MonoBehaviour {
           public Vector3 BoundingVolume = new Vector3(3,1,3);
           public float Speed = 10;

           Vector3 m_previous;
           Vector3 m_target;
           Vector3 m_originalPosition; 

           void Start () {
                      m_originalPosition = transform.position;
                      m_previous = transform.position;
                      m_target = transform.position;
           }

           void Update () {
                      // Slerping from the previous frame's position covers a fraction
                      // deltaTime*Speed of what remains each frame: at 60 fps and Speed 10 that is
                      // about a sixth, so movement slows on approach.
                      transform.position = Vector3.Slerp( m_previous, m_target, Time.deltaTime * Speed );
                      m_previous = transform.position;

                      if (Vector3.Distance(m_target, transform.position) < 0.1f) {
                                 // The new target is 0.7 to 4 units away in a random direction,
                                 // then clamped on each axis to within BoundingVolume of the
                                 // start.
                                 m_target = transform.position + Random.onUnitSphere * Random.Range(0.7f, 4f);
                                 m_target.Set(
                                  Mathf.Clamp(m_target.x, m_originalPosition.x - BoundingVolume.x, m_originalPosition.x + BoundingVolume.x),
                                  Mathf.Clamp(m_target.y, m_originalPosition.y - BoundingVolume.y, m_originalPosition.y + BoundingVolume.y),
                                  Mathf.Clamp(m_target.z, m_originalPosition.z - BoundingVolume.z, m_originalPosition.z + BoundingVolume.z)
                                  );
                      }
           }
}
