// Stand-in for the engine's RectTransform.rect, RectTransformUtility.RectangleContainsScreenPoint
// and Object.DontDestroyOnLoad (UnityEngine). No layout runs: a rectangle's size is its sizeDelta
// plus the share of its parent's size between its anchors, placed around its pivot.
namespace UnityEngine
{
    public partial class RectTransform
    {
        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                if (parent is RectTransform p)
                {
                    Rect outer = p.rect;
                    size += Vector2.Scale(anchorMax - anchorMin, new Vector2(outer.width, outer.height));
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
    }

    public static class RectTransformUtility
    {
        // With no camera (an overlay canvas) screen pixels are world units; with one, the point is
        // the hit of the camera's ray through the screen point on the rectangle's plane.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) =>
            RectangleContainsScreenPoint(rect, screenPoint, null);

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 world = screenPoint;
            if (cam != null)
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                Vector3 normal = rect.forward;
                float facing = Vector3.Dot(normal, ray.direction);
                if (Mathf.Abs(facing) < 1e-6f) return false;
                float distance = Vector3.Dot(normal, rect.position - ray.origin) / facing;
                if (distance < 0f) return false;
                world = ray.GetPoint(distance);
            }
            return rect.rect.Contains(rect.InverseTransformPoint(world));
        }
    }

    public partial class Object
    {
        // The object's root leaves its scene, so unloading the scene leaves it alive.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go = go.transform.root.gameObject;
            go.mScene?.Roots.Remove(go);
            go.mScene = null;
        }
    }
}
