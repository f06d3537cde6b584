// Stand-in for the engine's Plane (UnityEngine): a unit normal and the signed distance from the origin.
namespace UnityEngine
{
    public partial struct Plane
    {
        Vector3 m_Normal;
        float m_Distance;

        // Plane through inPoint facing inNormal (normalized).
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        public Vector3 normal { get => m_Normal; set => m_Normal = value; }
        public float distance { get => m_Distance; set => m_Distance = value; }
    }
}
