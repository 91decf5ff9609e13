// Stand-in for UnityEngine.RenderSettings (Unity engine): stores the scene's fog, ambient and sky settings; no rendering.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
        public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
        public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
        public static Material skybox { get; set; }
        public static Light sun { get; set; }
    }
}
