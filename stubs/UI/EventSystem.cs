// Stand-in for UnityEngine.EventSystems (Unity UI): EventSystem.current and its selected object, PointerEventData, the pointer/drag handler interfaces.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        GameObject m_CurrentSelected;

        // Unity sets this to the enabled EventSystem of the scene.
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        // The input module selects the object a press lands on (the host does it for a tap).
        public void SetSelectedGameObject(GameObject selected)
        {
            m_CurrentSelected = selected;
        }

        protected virtual void OnEnable()
        {
            if (current == null) current = this;
        }

        protected virtual void OnDisable()
        {
            if (current == this) current = null;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        // Screen position of the pointer.
        public Vector2 position { get; set; }

        // The camera of the canvas the pointer is over (null for a screen-space overlay canvas).
        public Camera enterEventCamera { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
