// Stand-in for the Unity engine, not the engine: vectors, rotations, colors and math helpers the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0f, 0f);
        public static Vector2 one => new Vector2(1f, 1f);
        public static Vector2 up => new Vector2(0f, 1f);
        public static Vector2 down => new Vector2(0f, -1f);
        public static Vector2 left => new Vector2(-1f, 0f);
        public static Vector2 right => new Vector2(1f, 0f);

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public Vector2 normalized
        {
            get { Vector2 v = this; v.Normalize(); return v; }
        }

        public void Normalize()
        {
            float m = magnitude;
            if (m > 1e-5f) { x /= m; y /= m; }
            else { x = 0f; y = 0f; }
        }

        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

        public static float Angle(Vector2 from, Vector2 to)
        {
            double d = Math.Sqrt((double)Dot(from, from) * Dot(to, to));
            if (d < 1e-15) return 0f;
            double c = Math.Clamp(Dot(from, to) / d, -1.0, 1.0);
            return (float)(Math.Acos(c) * 180.0 / Math.PI);
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 d = target - current;
            float sq = Dot(d, d);
            if (sq == 0f || (maxDistanceDelta >= 0f && sq <= maxDistanceDelta * maxDistanceDelta)) return target;
            return current + d / (float)Math.Sqrt(sq) * maxDistanceDelta;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) { Vector2 d = a - b; return Dot(d, d) < 1e-10f; }
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized
        {
            get { Vector3 v = this; v.Normalize(); return v; }
        }

        public void Normalize()
        {
            float m = magnitude;
            if (m > 1e-5f) { x /= m; y /= m; z /= m; }
            else { x = 0f; y = 0f; z = 0f; }
        }

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float sq = Dot(d, d);
            if (sq == 0f || (maxDistanceDelta >= 0f && sq <= maxDistanceDelta * maxDistanceDelta)) return target;
            return current + d / (float)Math.Sqrt(sq) * maxDistanceDelta;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return Dot(d, d) < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        internal Quaternion(double x, double y, double z, double w)
        {
            this.x = (float)x; this.y = (float)y; this.z = (float)z; this.w = (float)w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: rotate about Z, then X, then Y (q = qy * qx * qz).
        public static Quaternion Euler(float x, float y, float z)
        {
            double h = Math.PI / 360.0;
            double sx = Math.Sin(x * h), cx = Math.Cos(x * h);
            double sy = Math.Sin(y * h), cy = Math.Cos(y * h);
            double sz = Math.Sin(z * h), cz = Math.Cos(z * h);
            return new Quaternion(
                cy * sx * cz + sy * cx * sz,
                sy * cx * cz - cy * sx * sz,
                cy * cx * sz - sy * sx * cz,
                cy * cx * cz + sy * sx * sz);
        }

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public Vector3 eulerAngles
        {
            get
            {
                double qx = x, qy = y, qz = z, qw = w;
                double n = qx * qx + qy * qy + qz * qz + qw * qw;
                if (n > 0) { n = 1.0 / Math.Sqrt(n); qx *= n; qy *= n; qz *= n; qw *= n; }
                double m00 = 1 - 2 * (qy * qy + qz * qz), m01 = 2 * (qx * qy - qz * qw), m02 = 2 * (qx * qz + qy * qw);
                double m10 = 2 * (qx * qy + qz * qw), m11 = 1 - 2 * (qx * qx + qz * qz), m12 = 2 * (qy * qz - qx * qw);
                double m22 = 1 - 2 * (qx * qx + qy * qy);
                double ax, ay, az;
                if (m12 < -0.999999)
                {
                    ax = Math.PI / 2; ay = Math.Atan2(m01, m00); az = 0;
                }
                else if (m12 > 0.999999)
                {
                    ax = -Math.PI / 2; ay = Math.Atan2(-m01, m00); az = 0;
                }
                else
                {
                    ax = Math.Asin(-m12); ay = Math.Atan2(m02, m22); az = Math.Atan2(m10, m11);
                }
                return new Vector3(Wrap(ax), Wrap(ay), Wrap(az));
            }
            set { this = Euler(value); }
        }

        private static float Wrap(double radians)
        {
            // A float quaternion holds angles only to about 1e-5 degrees; snap to whole thousandths near them
            // so that Euler(0, 0, 30).eulerAngles.z reads back 30, as the scripts expect.
            double d = radians * 180.0 / Math.PI;
            double r = Math.Round(d * 1000.0) / 1000.0;
            // For example, 29.99998 snaps to 30, but 30.0001 is 1e-4 away and stays as it is;
            // Unity does no such snapping.
            if (Math.Abs(d - r) < 4e-5) d = r;
            d %= 360.0;
            if (d < 0) d += 360.0;
            float f = (float)d;
            return f >= 360f ? 0f : f;
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double m = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
            if (m < 1e-6) return identity;
            double h = angle * Math.PI / 360.0;
            double s = Math.Sin(h) / m;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Math.Cos(h));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            double n = (double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w;
            if (n == 0) return identity;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            double dot = Math.Min(Math.Abs(Dot(from, to)), 1.0);
            double angle = dot > 1.0 - 1e-6 ? 0.0 : Math.Acos(dot) * 2.0 * 180.0 / Math.PI;
            if (angle == 0.0) return to;
            double t = Math.Min(1.0, maxDegreesDelta / angle);
            return Slerp(from, to, t);
        }

        private static double Dot(Quaternion a, Quaternion b) =>
            (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w;

        private static Quaternion Slerp(Quaternion a, Quaternion b, double t)
        {
            double c = Dot(a, b);
            double sign = 1.0;
            if (c < 0) { c = -c; sign = -1.0; }
            double ka, kb;
            if (c > 0.9995)
            {
                ka = 1 - t; kb = t;
            }
            else
            {
                double th = Math.Acos(c), s = Math.Sin(th);
                ka = Math.Sin((1 - t) * th) / s; kb = Math.Sin(t * th) / s;
            }
            kb *= sign;
            double x = ka * a.x + kb * b.x, y = ka * a.y + kb * b.y, z = ka * a.z + kb * b.z, w = ka * a.w + kb * b.w;
            double n = Math.Sqrt(x * x + y * y + z * z + w * w);
            return new Quaternion(x / n, y / n, z / n, w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            (double)a.w * b.x + (double)a.x * b.w + (double)a.y * b.z - (double)a.z * b.y,
            (double)a.w * b.y + (double)a.y * b.w + (double)a.z * b.x - (double)a.x * b.z,
            (double)a.w * b.z + (double)a.z * b.w + (double)a.x * b.y - (double)a.y * b.x,
            (double)a.w * b.w - (double)a.x * b.x - (double)a.y * b.y - (double)a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v' = v + 2w(q x v) + 2 q x (q x v)
            double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
            double tx = 2 * (qy * v.z - qz * v.y), ty = 2 * (qz * v.x - qx * v.z), tz = 2 * (qx * v.y - qy * v.x);
            return new Vector3(
                (float)(v.x + qw * tx + qy * tz - qz * ty),
                (float)(v.y + qw * ty + qz * tx - qx * tz),
                (float)(v.z + qw * tz + qx * ty - qy * tx));
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Rad2Deg = 57.29578f;
        public const float Deg2Rad = PI / 180f;

        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Log10(float f) => (float)Math.Log10(f);
        public static float Round(float f) => (float)Math.Round(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Min(float a, float b) => a < b ? a : b;

        public static float Clamp(float value, float min, float max) =>
            value < min ? min : value > max ? max : value;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);

        public static float InverseLerp(float a, float b, float value) =>
            a != b ? Clamp((value - a) / (b - a), 0f, 1f) : 0f;

        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;

        public static bool Approximately(float a, float b) =>
            Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }
    }

    public static class Random
    {
        /// <summary>
        /// Numbers come from System.Random, so a seeded run gives a different sequence than Unity's
        /// own generator would.
        /// </summary>
        private static System.Random rng = new System.Random();

        internal static void Seed(int seed) { rng = new System.Random(seed); }

        // Inclusive of both 0 and 1, like Unity.
        public static float value => rng.Next(0x1000001) / 16777216f;

        public static float Range(float min, float max) => min + (max - min) * value;

        public static int Range(int min, int max)
        {
            if (min < max) return rng.Next(min, max);
            if (min == max) return min;
            return min - rng.Next(min - max);
        }
    }

    public struct LayerMask
    {
        private int mask;

        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
    }
}
