// Stand-in for the engine's ray casts (UnityEngine): Physics.Raycast against the world bounds of
// enabled colliders on active objects, RaycastHit, and LayerMask's layer names.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial struct RaycastHit
    {
        Collider m_Collider;
        Vector3 m_Point;
        float m_Distance;

        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            m_Collider = collider;
            m_Point = point;
            m_Distance = distance;
        }

        public Collider collider => m_Collider;
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
        public Vector3 point { get => m_Point; set => m_Point = value; }
        public float distance { get => m_Distance; set => m_Distance = value; }
    }

    public static partial class Physics
    {
        // Every layer except "Ignore Raycast" (2).
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);

        // The nearest collider the ray enters within maxDistance; a ray starting inside a collider
        // does not hit it.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            float best = float.PositiveInfinity;
            foreach (GameObject go in Lifecycle.LiveObjects())
            {
                if (go.layer < 0 || go.layer > 31 || (layerMask & (1 << go.layer)) == 0) continue;
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.ComponentList.ToArray())
                {
                    if (!(c is Collider col) || col.mDestroyed || !col.enabled) continue;
                    if (!col.bounds.IntersectRay(ray, out float d) || d < 0f || d > maxDistance || d >= best) continue;
                    best = d;
                    hitInfo = new RaycastHit(col, ray.GetPoint(d), d);
                    found = true;
                }
            }
            return found;
        }
    }

    public partial struct LayerMask
    {
        // The engine's built-in layers and the game's own (Terrain is 9: CharacterMoveHandler
        // casts against 1 << 9).
        static readonly Dictionary<string, int> sLayers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Player", 8 }, { "Terrain", 9 },
        };

        // -1 for a name no layer has, as in the engine.
        public static int NameToLayer(string layerName) =>
            layerName != null && sLayers.TryGetValue(layerName, out int layer) ? layer : -1;
    }
}
