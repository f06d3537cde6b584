// Stand-in for the engine's Vector4 (UnityEngine): a 4D float vector (the game only normalizes one).
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public partial struct Vector4 : IEquatable<Vector4>
    {
        public const float kEpsilon = 0.00001f;

        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z + w * w);

        // Vectors shorter than kEpsilon normalize to zero.
        public Vector4 normalized
        {
            get
            {
                float mag = magnitude;
                return mag > kEpsilon ? new Vector4(x / mag, y / mag, z / mag, w / mag) : new Vector4(0f, 0f, 0f, 0f);
            }
        }

        public bool Equals(Vector4 other) => x == other.x && y == other.y && z == other.z && w == other.w;
        public override bool Equals(object other) => other is Vector4 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
    }
}
