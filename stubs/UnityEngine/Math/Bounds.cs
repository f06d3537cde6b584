// Stand-in for the engine's Bounds (UnityEngine): an axis-aligned box stored as centre and extents.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public partial struct Bounds : IEquatable<Bounds>
    {
        Vector3 m_Center;
        Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }
        public Vector3 extents { get => m_Extents; set => m_Extents = value; }
        public Vector3 min { get => m_Center - m_Extents; set => SetMinMax(value, max); }
        public Vector3 max { get => m_Center + m_Extents; set => SetMinMax(min, value); }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_Extents = (max - min) * 0.5f;
            m_Center = min + m_Extents;
        }

        // Faces count as inside.
        public bool Contains(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x
                && point.y >= lo.y && point.y <= hi.y
                && point.z >= lo.z && point.z <= hi.z;
        }

        public bool IntersectRay(Ray ray) => IntersectRay(ray, out _);

        // Slab test. distance is to the point where the ray enters the box; it is negative when the
        // origin is already inside.
        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            if (!Slab(o.x, d.x, lo.x, hi.x, ref tNear, ref tFar)
                || !Slab(o.y, d.y, lo.y, hi.y, ref tNear, ref tFar)
                || !Slab(o.z, d.z, lo.z, hi.z, ref tNear, ref tFar)
                || tFar < 0f)
            {
                distance = 0f;
                return false;
            }
            distance = tNear;
            return true;
        }

        static bool Slab(float origin, float dir, float lo, float hi, ref float tNear, ref float tFar)
        {
            if (MathF.Abs(dir) < 1e-12f) return origin >= lo && origin <= hi;
            float t1 = (lo - origin) / dir, t2 = (hi - origin) / dir;
            if (t1 > t2) (t1, t2) = (t2, t1);
            if (t1 > tNear) tNear = t1;
            if (t2 < tFar) tFar = t2;
            return tNear <= tFar;
        }

        public bool Equals(Bounds other) => m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents);
        public override bool Equals(object other) => other is Bounds b && Equals(b);
        /// <summary>
        /// HashCode.Combine gets a new random seed in each .NET process, so this hash differs from
        /// run to run, unlike Unity, whose Bounds hash is a fixed function of centre and extents.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(m_Center, m_Extents);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture,
            "Center: {0}, Extents: {1}", m_Center, m_Extents);
    }
}
