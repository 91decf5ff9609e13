// Stand-in for UnityEngine.Event (Unity engine): the current GUI event, derived from the Input state of this frame.
namespace UnityEngine
{
    public sealed class Event
    {
        private static readonly Event instance = new Event();

        public static Event current => instance;

        public EventType type
        {
            get
            {
                if (Input.Pressed) return EventType.MouseDown;
                if (Input.Released) return EventType.MouseUp;
                if (Input.Held && Input.Moved) return EventType.MouseDrag;
                return EventType.Repaint;
            }
        }

        // GUI coordinates: origin at the top-left of the screen.
        public Vector2 mousePosition
        {
            get
            {
                Vector3 p = Input.mousePosition;
                return new Vector2(p.x, Screen.height - p.y);
            }
        }
    }
}
