// Stand-in for the engine's colliders (UnityEngine): Collider with its world-space bounds,
// BoxCollider and SphereCollider. Nothing is simulated; the host part delivers contacts.
using System;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        // Axis-aligned box around the collider in world space.
        public Bounds bounds => WorldBounds();

        internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);

        internal static Vector3 AbsScale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return new Vector3(MathF.Abs(s.x), MathF.Abs(s.y), MathF.Abs(s.z));
        }
    }

    public partial class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }

        public Vector3 size { get => m_Size; set => m_Size = value; }

        internal override Bounds WorldBounds() =>
            new Bounds(transform.TransformPoint(m_Center), Vector3.Scale(m_Size, AbsScale(transform)));
    }

    public partial class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center { get => m_Center; set => m_Center = value; }

        public float radius { get => m_Radius; set => m_Radius = value; }

        // The radius grows with the largest axis of the scale, as the engine does.
        internal override Bounds WorldBounds()
        {
            Vector3 s = AbsScale(transform);
            float r = MathF.Abs(m_Radius) * MathF.Max(s.x, MathF.Max(s.y, s.z));
            return new Bounds(transform.TransformPoint(m_Center), Vector3.one * (2f * r));
        }
    }

    // What OnCollisionEnter/Exit receive: the other object's collider. Built by the host part
    // when it delivers a contact.
    public partial class Collision
    {
        readonly Collider mCollider;

        public Collision(Collider other) { mCollider = other; }

        public Collider collider => mCollider;

        public GameObject gameObject => mCollider != null ? mCollider.gameObject : null;

        public Transform transform => mCollider != null ? mCollider.transform : null;
    }
}
