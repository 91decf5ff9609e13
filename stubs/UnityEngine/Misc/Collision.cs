// Stand-in for UnityEngine.Collision and ContactPoint (Unity engine): what OnCollisionEnter receives; the host builds one when it delivers a touch.
namespace UnityEngine
{
    public class Collision
    {
        private readonly GameObject other;
        private readonly ContactPoint[] contactPoints;

        /// <summary>Host: the collision as seen by the object that was hit; <paramref name="other"/> is the object it touched.
        /// One contact point, at the other object's position.</summary>
        public Collision(GameObject other)
        {
            this.other = other;
            contactPoints = new[] { new ContactPoint(other != null ? other.transform.position : Vector3.zero) };
        }

        public GameObject gameObject => other;

        public Transform transform => other != null ? other.transform : null;

        public ContactPoint[] contacts => (ContactPoint[])contactPoints.Clone();
    }

    public struct ContactPoint
    {
        private readonly Vector3 m_Point;

        internal ContactPoint(Vector3 point) { m_Point = point; }

        public Vector3 point => m_Point;
    }
}
