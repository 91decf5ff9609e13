// Stand-in for UnityEngine.Rigidbody (Unity engine): stores what the game sets; no physics simulation.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [SerializeField] private Vector3 m_Velocity;
        [SerializeField] private Vector3 m_AngularVelocity;
        [SerializeField] private bool m_IsKinematic;
        [SerializeField] private bool m_UseGravity = true;
        [SerializeField] private float m_Mass = 1f;
        [SerializeField] private RigidbodyConstraints m_Constraints;
        [SerializeField] private CollisionDetectionMode m_CollisionDetection;

        public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
        public Vector3 angularVelocity { get => m_AngularVelocity; set => m_AngularVelocity = value; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
        public float mass { get => m_Mass; set => m_Mass = value; }
        public RigidbodyConstraints constraints { get => m_Constraints; set => m_Constraints = value; }
        public CollisionDetectionMode collisionDetectionMode { get => m_CollisionDetection; set => m_CollisionDetection = value; }

        /// <summary>
        /// Both AddForce overloads and AddExplosionForce change nothing here, not even velocity,
        /// whereas Unity applies them to the body's motion.
        /// </summary>
        public void AddForce(Vector3 force)
        {
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
        }
    }
}
