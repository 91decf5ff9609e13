// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity UI): the base component of every UI element.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
