// Stand-in for the Cinemachine camera package: the brain, virtual camera and blend settings the scripts set; they store values and move no camera.
namespace Cinemachine
{
    public struct CinemachineBlendDefinition
    {
        public enum Style { EaseInOut = 1 }

        public Style m_Style;
        public float m_Time;
    }

    public class CinemachineBrain : UnityEngine.MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition
        {
            m_Style = CinemachineBlendDefinition.Style.EaseInOut,
            m_Time = 2f,
        };
    }

    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
    }
}
