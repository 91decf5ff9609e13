// Stand-in for UnityEngine.Input (Unity engine): mouse state that the host sets; button-down/up edges last one frame.
namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 position;
        private static Vector3 lastFramePosition;
        private static bool held;
        private static bool pressedThisFrame;
        private static bool releasedThisFrame;

        /// <summary>Host: sets the pointer position and whether the (left) button / finger is down.
        /// A press shows in GetMouseButtonDown(0) during the next frame, a release in GetMouseButtonUp(0).</summary>
        public static void SetMouse(Vector3 pos, bool down)
        {
            position = pos;
            if (down && !held) pressedThisFrame = true;
            if (!down && held) releasedThisFrame = true;
            held = down;
        }

        /// <summary>Engine loop: called once at the end of every frame to clear the one-frame edges.</summary>
        public static void EndFrame()
        {
            pressedThisFrame = false;
            releasedThisFrame = false;
            lastFramePosition = position;
        }

        internal static bool Moved => position != lastFramePosition;
        internal static bool Held => held;
        internal static bool Pressed => pressedThisFrame;
        internal static bool Released => releasedThisFrame;

        public static Vector3 mousePosition => position;

        public static bool GetMouseButton(int button) => button == 0 && held;

        public static bool GetMouseButtonDown(int button) => button == 0 && pressedThisFrame;

        public static bool GetMouseButtonUp(int button) => button == 0 && releasedThisFrame;

        // One finger while the pointer is down.
        public static int touchCount => held ? 1 : 0;

        // "Fire1" is the left mouse button in Unity's default input settings.
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && pressedThisFrame;
    }
}
