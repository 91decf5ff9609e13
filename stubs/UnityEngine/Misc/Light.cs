// Stand-in for UnityEngine.Light (Unity engine): stores its intensity; no lighting.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        [SerializeField] private float m_Intensity = 1f;

        public float intensity { get => m_Intensity; set => m_Intensity = value; }
    }
}
