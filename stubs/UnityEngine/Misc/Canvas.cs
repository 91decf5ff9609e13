// Stand-in for UnityEngine.Canvas (Unity engine): stores its render settings; no drawing.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        [SerializeField] private float m_PlaneDistance = 100f;

        public RenderMode renderMode { get => m_RenderMode; set => m_RenderMode = value; }
        public float planeDistance { get => m_PlaneDistance; set => m_PlaneDistance = value; }
    }
}
