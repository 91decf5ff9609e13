// Stand-in for UnityEngine.Physics (Unity engine): OverlapSphere finds colliders by position and layer; no simulation.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        // Enabled colliders on active objects whose layer is in layerMask and whose position lies within
        // radius of position (plus the collider's own reach: a sphere's radius or half a box's diagonal, scaled).
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var hits = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                int layer = c.gameObject.layer;
                if (layer < 0 || layer > 31 || (layerMask & (1 << layer)) == 0) continue;
                Transform t = c.transform;
                Vector3 s = t.lossyScale;
                float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                float reach = 0f;
                if (c is SphereCollider sc) reach = sc.radius * scale;
                else if (c is BoxCollider bc) reach = Vector3.Scale(bc.size, s).magnitude * 0.5f;
                if (Vector3.Distance(t.position, position) <= radius + reach) hits.Add(c);
            }
            return hits.ToArray();
        }
    }
}
