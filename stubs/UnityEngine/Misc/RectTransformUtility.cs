// Stand-in for UnityEngine.RectTransformUtility (Unity engine): screen-point tests on UI rectangles, taking a UI element's world position as screen pixels and its rectangle as sizeDelta centred there.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null) return false;
            Vector3 world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local)) return false;
            Vector2 size = rect.sizeDelta;
            return Mathf.Abs(local.x) <= Mathf.Abs(size.x) * 0.5f && Mathf.Abs(local.y) <= Mathf.Abs(size.y) * 0.5f;
        }
    }
}
