// Stand-in for Unity's UnityEngine.Quaternion (own code; only the members the game calls).
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: about z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            var h = degrees * Mathf.Deg2Rad / 2;
            var s = Mathf.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, Mathf.Cos(h));
        }

        public Vector3 eulerAngles
        {
            get
            {
                // Angles from the rotation matrix R = Ry * Rx * Rz, in double as they are sensitive near x = +-90.
                double n = System.Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
                double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
                double m02 = 2 * (qx * qz + qw * qy), m22 = 1 - 2 * (qx * qx + qy * qy), m12 = 2 * (qy * qz - qw * qx);
                double m10 = 2 * (qx * qy + qw * qz), m11 = 1 - 2 * (qx * qx + qz * qz);
                double m00 = 1 - 2 * (qy * qy + qz * qz), m20 = 2 * (qx * qz - qw * qy);
                double cx = System.Math.Sqrt(m02 * m02 + m22 * m22), ay = 0, az = 0;
                if (cx > 1e-9) { ay = System.Math.Atan2(m02, m22); az = System.Math.Atan2(m10, m11); }
                else ay = System.Math.Atan2(-m20, m00);
                return new Vector3(Wrap(System.Math.Atan2(-m12, cx)), Wrap(ay), Wrap(az));
            }
        }

        static float Wrap(double radians)
        {
            var d = (float)(radians * 180 / System.Math.PI);
            if (d < 0) d += 360;
            return d >= 360 ? 0 : d + 0f;
        }

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var f = forward.normalized;
            // A zero forward gives identity with no message, while Unity also logs that the
            // viewing vector is zero.
            if (f.sqrMagnitude < 0.5f) return identity;
            var r = Cross(up, f).normalized;
            if (r.sqrMagnitude < 0.5f) r = Cross(Cross(f, Vector3.right), f).normalized;
            var u = Cross(f, r);
            // Columns of the rotation matrix are r, u, f.
            float trace = r.x + u.y + f.z, s;
            if (trace > 0)
            {
                s = Mathf.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                s = Mathf.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                s = Mathf.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            s = Mathf.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
    }
}
