// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, TrailRenderer and SpriteRenderer (Unity engine): store materials, bounds and flags; no drawing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material[] m_Materials = new Material[0];
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_ReceiveShadows = true;
        [SerializeField] private bool m_HasBounds;
        [SerializeField] private Vector3 m_BoundsOffset;
        [SerializeField] private Vector3 m_BoundsSize;

        // Materials this renderer made for itself by reading .material/.materials (Unity's per-renderer copies).
        private readonly HashSet<Material> ownInstances = new HashSet<Material>();

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public bool receiveShadows
        {
            get => m_ReceiveShadows;
            set => m_ReceiveShadows = value;
        }

        // A blank placeholder renderer stands for art that had one material: give it one, named after the object.
        private void EnsureSlot()
        {
            if (m_Materials == null || m_Materials.Length == 0)
                m_Materials = new[] { new Material { name = gameObject != null ? gameObject.name : "Material" } };
        }

        private Material Own(int i)
        {
            Material m = m_Materials[i];
            if (m == null || ownInstances.Contains(m)) return m;
            Material inst = new Material(m);
            ownInstances.Add(inst);
            m_Materials[i] = inst;
            return inst;
        }

        // First material, copied for this renderer on first read (name gets " (Instance)"), as Unity does.
        public Material material
        {
            get
            {
                EnsureSlot();
                return Own(0);
            }
            set
            {
                EnsureSlot();
                m_Materials[0] = value;
            }
        }

        // All materials, each copied for this renderer on first read; a new array every call.
        public Material[] materials
        {
            get
            {
                EnsureSlot();
                for (int i = 0; i < m_Materials.Length; i++) Own(i);
                return (Material[])m_Materials.Clone();
            }
            set => m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
        }

        public Material sharedMaterial
        {
            get
            {
                EnsureSlot();
                return m_Materials[0];
            }
            set
            {
                EnsureSlot();
                m_Materials[0] = value;
            }
        }

        // World-space box. Unset, it is a unit cube scaled by the object's lossyScale at its position;
        // set (the host gives a prefab its mesh size), its size and offset from the position are kept.
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                if (m_HasBounds) return new Bounds(t.position + m_BoundsOffset, m_BoundsSize);
                Vector3 s = t.lossyScale;
                return new Bounds(t.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
            set
            {
                m_HasBounds = true;
                m_BoundsOffset = value.center - transform.position;
                m_BoundsSize = value.size;
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        [SerializeField] private float m_WidthMultiplier = 1f;

        public float widthMultiplier
        {
            get => m_WidthMultiplier;
            set => m_WidthMultiplier = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }
    }
}
