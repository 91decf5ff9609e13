// Stand-in for UnityEngine.Bounds (Unity engine): an axis-aligned box (center and size).
namespace UnityEngine
{
    public struct Bounds
    {
        private Vector3 m_Center;
        private Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center => m_Center;
        public Vector3 size => m_Extents * 2f;

        public override string ToString() => "Center: " + m_Center + ", Extents: " + m_Extents;
    }
}
