using UnityEngine;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Extensions to manipulate quaternions.
    /// </summary>
    public static class UnityQuaternionExtensions
    {
        /// <summary>
        /// A version of Quaternion.Slerp() that, when provided with a reference "up"
        /// vector, takes the shortest path to rotate about the "up" vector.
        /// </summary>
        /// <param name="qA">First quaternion</param>
        /// <param name="qB">Second quaternion</param>
        /// <param name="t">Interpolator</param>
        /// <param name="up">Reference "up"</param>
        /// <returns>qA at 0, qB at 1.  Midpoint is such that the forward axis does a shortest-path rotation about the up vector</returns>
        public static Quaternion SlerpWithReferenceUp(Quaternion qA, Quaternion qB, float t, Vector3 up)
        {
            // Project the forward vectors onto the plane defined by "up"
            Vector3 projA = (qA * Vector3.forward).ProjectOntoPlane(up);
            Vector3 projB = (qB * Vector3.forward).ProjectOntoPlane(up);

            // Handle up-vectors as being exactly opposite
            if (projA.AlmostZero() || projB.AlmostZero())
                return Quaternion.Slerp(qA, qB, t);

            // Convert the projected forward direction into a rotation, using "up" as the up
            Quaternion qAProj = Quaternion.LookRotation(projA, up);

            // Rotate into the projected space, and do a simple slerp there.
            Quaternion qAinv = Quaternion.Inverse(qAProj);
            // Both rotations are re-expressed relative to the projected frame of qA, so the
            // per-axis lerp below turns about "up".
            Quaternion localA = qAinv * qA;
            Quaternion localB = qAinv * qB;

            // LerpAngle takes the short way round on each axis, e.g. 350 to 10 degrees passes
            // through 0, not 180.
            Vector3 e1 = localA.eulerAngles;
            Vector3 e2 = localB.eulerAngles;
            return qAProj * Quaternion.Euler(
                Mathf.LerpAngle(e1.x, e2.x, t),
                Mathf.LerpAngle(e1.y, e2.y, t),
                Mathf.LerpAngle(e1.z, e2.z, t));
        }

        /// <summary>Normalize a quaternion</summary>
        /// <returns>Normalized quaternion</returns>
        public static Quaternion Normalized(this Quaternion q)
        {
            // Normalizing as a 4-vector gives unit length; a near-zero quaternion comes back as
            // all zeros, not a valid rotation.
            Vector4 v = new Vector4(q.x, q.y, q.z, q.w).normalized;
            return new Quaternion(v.x, v.y, v.z, v.w);
        }

        /// <summary>
        /// Computes the rotation parameters to orient a virtual camera towards a target.
        /// Result is applicable to PanTilt.
        /// </summary>
        /// <param name="orient">The orientation that is being adjusted</param>
        /// <param name="lookAtDir">Spatial direction to look at</param>
        /// <param name="worldUp">World Up, used to determine heading plane</param>
        public static Vector2 GetCameraRotationToTarget(this Quaternion orient, Vector3 lookAtDir, Vector3 worldUp)
        {
            // A zero-length direction has no heading or pitch, so no rotation is returned.
            if (lookAtDir.AlmostZero())
                return Vector2.zero;

            // Work in local space
            var inverseOrient = Quaternion.Inverse(orient);
            // In the camera's local frame, Vector3.forward and Vector3.right can be used directly
            // as the camera axes.
            Vector3 up = inverseOrient * worldUp;
            lookAtDir = inverseOrient * lookAtDir;

            float heading = 0;
            Vector3 headingPlaneDir = lookAtDir.ProjectOntoPlane(up);
            // A target straight along up has no heading; heading stays 0 and only pitch is
            // computed.
            if (!headingPlaneDir.AlmostZero())
            {
                Vector3 fwd = Vector3.forward.ProjectOntoPlane(up);
                if (fwd.AlmostZero())
                {
                    // We are squarely aligned with the vup axis, and our Up is pointing away from us
                    if (Vector3.Dot(Vector3.forward, up) > 0)
                        fwd = (Vector3.down).ProjectOntoPlane(up);
                    else
                        fwd = (Vector3.up).ProjectOntoPlane(up);
                }
                heading = UnityVectorExtensions.SignedAngle(fwd, headingPlaneDir, up);
            }

            // get the xz plane and figure out a pitch
            Quaternion yQuat = Quaternion.AngleAxis(heading, up);
            // Pitch is measured about the right axis after the heading is applied; the result is
            // (pitch, heading).
            float pitch = UnityVectorExtensions.SignedAngle(yQuat * Vector3.forward, lookAtDir, yQuat * Vector3.right);
            return new Vector2(pitch, heading);
        }
        
        /// <summary>
        /// Applies a rotation as pitch and heading, with constraint that up is worldUp
        /// and roll is zero
        /// </summary>
        /// <param name="rot">Rotation to apply, as pitch (x component) and heading (y component)</param>
        /// <param name="worldUp">World Up</param>
        public static Quaternion ApplyCameraRotation(this Quaternion orient, Vector2 rot, Vector3 worldUp)
        {
            // Pitch is applied on the right, in local space, and heading on the left about
            // worldUp, in world space.
            Quaternion qPitch = Quaternion.AngleAxis(rot.x, Vector3.right);
            return Quaternion.AngleAxis(rot.y, worldUp) * orient * qPitch;
        }
    }
}
