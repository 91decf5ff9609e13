// Stand-in for UnityEngine.Camera (Unity engine): Camera.main lookup and a fixed perspective projection (60° vertical field of view on the 1080x1920 screen); no rendering.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private const float FieldOfView = 60f;

        [SerializeField] private Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

        // The enabled Camera on the active GameObject tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                if (go == null) return null;
                Camera cam = go.GetComponent<Camera>();
                return cam != null && cam.enabled ? cam : null;
            }
        }

        public Color backgroundColor
        {
            get => m_BackgroundColor;
            set => m_BackgroundColor = value;
        }

        private static float TanHalfFov => (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
        private static float Aspect => (float)Screen.width / Screen.height;

        // Screen pixels (origin bottom-left) plus depth in world units along the view axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        // Viewport (0..1 on screen) plus depth in world units along the view axis.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = local.z;
            float d = Math.Abs(depth) < 1e-6f ? 1e-6f : depth;
            float h = TanHalfFov;
            float nx = local.x / (d * h * Aspect);
            float ny = local.y / (d * h);
            return new Vector3(nx * 0.5f + 0.5f, ny * 0.5f + 0.5f, depth);
        }

        // Inverse of WorldToScreenPoint: position.z is the depth in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = TanHalfFov;
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            float depth = position.z;
            var local = new Vector3(nx * depth * h * Aspect, ny * depth * h, depth);
            return transform.position + transform.rotation * local;
        }
    }
}
