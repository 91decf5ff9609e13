// Stand-in for UnityEngine.Quaternion (Unity engine): real rotation math (Unity's ZXY Euler order, degrees).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Rotation math follows Unity's formulas and Euler order for the members present, but Dot is
    /// private here, while Unity exposes Quaternion.Dot publicly.
    /// </summary>
    public struct Quaternion : IEquatable<Quaternion>
    {
        public const float kEpsilon = 0.000001f;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        private static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => new Quaternion(
            lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
            lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
            lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
            lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            // v' = v + w*t + q.xyz x t, with t = 2 * (q.xyz x v)
            float tx = 2f * (rotation.y * point.z - rotation.z * point.y);
            float ty = 2f * (rotation.z * point.x - rotation.x * point.z);
            float tz = 2f * (rotation.x * point.y - rotation.y * point.x);
            return new Vector3(
                point.x + rotation.w * tx + (rotation.y * tz - rotation.z * ty),
                point.y + rotation.w * ty + (rotation.z * tx - rotation.x * tz),
                point.z + rotation.w * tz + (rotation.x * ty - rotation.y * tx));
        }

        public static bool operator ==(Quaternion lhs, Quaternion rhs) => Dot(lhs, rhs) > 1f - kEpsilon;
        public static bool operator !=(Quaternion lhs, Quaternion rhs) => !(lhs == rhs);

        public static Quaternion Inverse(Quaternion rotation)
        {
            float n = Dot(rotation, rotation);
            if (n < 1e-12f) return identity;
            float inv = 1f / n;
            return new Quaternion(-rotation.x * inv, -rotation.y * inv, -rotation.z * inv, rotation.w * inv);
        }

        private static Quaternion NormalizeSafe(Quaternion q)
        {
            float mag = (float)Math.Sqrt(Dot(q, q));
            if (mag < 1e-12f) return identity;
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }

        // Rotation of `angle` degrees around `axis`.
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float mag = axis.magnitude;
            if (mag < Vector3.kEpsilon) return identity;
            Vector3 n = axis / mag;
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        // Unity order: rotate around z, then x, then y (q = qy * qx * qz), angles in degrees.
        public static Quaternion Euler(float x, float y, float z)
        {
            float hx = x * Mathf.Deg2Rad * 0.5f, hy = y * Mathf.Deg2Rad * 0.5f, hz = z * Mathf.Deg2Rad * 0.5f;
            var qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
            var qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
            var qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return qy * qx * qz;
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        // Inverse of Euler: each angle in [0, 360).
        public Vector3 eulerAngles
        {
            // Only a getter here; Unity's eulerAngles can also be assigned to set the rotation
            // from angles.
            get
            {
                Quaternion q = NormalizeSafe(this);
                double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
                double sinX = 2.0 * (qw * qx - qy * qz);
                double ex, ey, ez;
                if (sinX > 0.999999 || sinX < -0.999999)
                {
                    // Gimbal lock: put all the remaining rotation on y.
                    ex = Math.Sign(sinX) * Math.PI / 2.0;
                    ey = Math.Atan2(-2.0 * (qx * qz - qw * qy), 1.0 - 2.0 * (qy * qy + qz * qz));
                    ez = 0.0;
                }
                else
                {
                    ex = Math.Asin(sinX);
                    ey = Math.Atan2(2.0 * (qx * qz + qw * qy), 1.0 - 2.0 * (qx * qx + qy * qy));
                    ez = Math.Atan2(2.0 * (qx * qy + qw * qz), 1.0 - 2.0 * (qx * qx + qz * qz));
                }
                const double r2d = 180.0 / Math.PI;
                return new Vector3(Wrap360(ex * r2d), Wrap360(ey * r2d), Wrap360(ez * r2d));
            }
        }

        private static float Wrap360(double deg)
        {
            deg = deg % 360.0 + 0.0;
            if (deg < 0.0) deg += 360.0;
            if (deg > 360.0 - 1e-4) deg = 0.0;
            return (float)deg;
        }

        /// <summary>
        /// Upwards must be passed here; Unity also has a one-argument overload that uses
        /// Vector3.up.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // A zero forward vector gives identity silently here, where Unity logs a message that
            // the viewing vector is zero and then returns identity.
            if (forward.sqrMagnitude < Vector3.kEpsilon * Vector3.kEpsilon) return identity;
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(upwards, f);
            if (r.sqrMagnitude < 1e-10f)
            {
                // Up is parallel to forward: take the shortest rotation from +z to forward.
                Vector3 axis = Vector3.Cross(Vector3.forward, f);
                if (axis.sqrMagnitude < 1e-10f)
                    return f.z >= 0f ? identity : new Quaternion(0f, 1f, 0f, 0f);
                float angle = (float)Math.Acos(Mathf.Clamp(f.z, -1f, 1f)) * Mathf.Rad2Deg;
                return AngleAxis(angle, axis);
            }
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);

            // Rotation matrix with columns r, u, f.
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return NormalizeSafe(q);
        }

        // Normalised linear interpolation along the shorter arc, t clamped to [0, 1].
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            var q = new Quaternion(
                a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t,
                a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            return NormalizeSafe(q);
        }

        public bool Equals(Quaternion other) => x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w);
        public override bool Equals(object other) => other is Quaternion q && Equals(q);
        /// <summary>
        /// Uses HashCode.Combine, so hash values differ from Unity's shift-and-xor hash of the four
        /// floats; equality is unaffected.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
    }
}
