// Stand-in for the Cinemachine package's vector helpers (Cinemachine.Utility), the ones its
// quaternion helpers call.
using UnityEngine;

namespace Cinemachine.Utility
{
    public static class UnityVectorExtensions
    {
        public const float Epsilon = 0.0001f;

        public static bool AlmostZero(this Vector3 v) => v.sqrMagnitude < Epsilon * Epsilon;

        // The part of the vector lying in the plane whose normal is given.
        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
        {
            return vector - Vector3.Dot(vector, planeNormal) * planeNormal;
        }

        // The angle from one vector to the other, signed by the turn's sense about the reference normal.
        public static float SignedAngle(Vector3 from, Vector3 to, Vector3 refNormal)
        {
            from = from.normalized;
            to = to.normalized;
            float angle = Vector3.Angle(from, to);
            return Vector3.Dot(Vector3.Cross(from, to), refNormal) < 0f ? -angle : angle;
        }
    }
}
