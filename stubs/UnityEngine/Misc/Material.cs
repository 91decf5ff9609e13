// Stand-in for UnityEngine.Material and MaterialPropertyBlock (Unity engine): store colour, floats and texture; no shading.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] private Color m_Color = new Color(1f, 1f, 1f, 1f);
        [SerializeField] private Texture m_MainTexture;
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material()
        {
        }

        // Unity's copy constructor: same properties; the renderer's copy is named "<name> (Instance)".
        internal Material(Material source)
        {
            name = source.name + " (Instance)";
            m_Color = source.m_Color;
            m_MainTexture = source.m_MainTexture;
            floats = new Dictionary<string, float>(source.floats);
            enableInstancing = source.enableInstancing;
        }

        public Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public Texture mainTexture
        {
            get => m_MainTexture;
            set => m_MainTexture = value;
        }

        public bool enableInstancing { get; set; }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;

        // "_Color" is the same property as .color.
        public void SetColor(string name, Color value)
        {
            // Any other colour name is dropped in this stub, unlike Unity, which stores colour
            // properties under any name.
            if (name == "_Color") m_Color = value;
        }

        /// <summary>
        /// SetVector, SetTextureOffset and SetTextureScale keep nothing in this stub, whereas Unity
        /// stores the values on the material.
        /// </summary>
        public void SetVector(string name, Vector4 value)
        {
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
        }

        public void SetTextureScale(string name, Vector2 value)
        {
        }
    }

    public sealed class MaterialPropertyBlock
    {
        public void SetColor(string name, Color value)
        {
        }
    }
}
