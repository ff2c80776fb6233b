// Stand-in for the Unity engine (not Unity's code): Vector2, Vector3, Quaternion, Color and Random,
// with the math that src/ and the other stand-ins call.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2 (float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

        public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
        public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
        public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

        public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }

        public static Vector3 Cross (Vector3 a, Vector3 b)
        {
            return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public override string ToString ()
        {
            return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion (float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

        public static Quaternion operator * (Quaternion a, Quaternion b)
        {
            return new Quaternion (
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator * (Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3 (q.x, q.y, q.z);
            Vector3 t = Vector3.Cross (u, v) * 2;
            return v + t * q.w + Vector3.Cross (u, t);
        }

        public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

        public static Quaternion AngleAxis (float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            double half = angle * Math.PI / 360;
            float s = (float)Math.Sin (half);
            return new Quaternion (n.x * s, n.y * s, n.z * s, (float)Math.Cos (half));
        }

        // Unity's order: z, then x, then y.
        public static Quaternion Euler (float x, float y, float z)
        {
            return AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
        }

        public Vector3 eulerAngles {
            get {
                double ex = Math.Asin (Math.Clamp (2 * (w * x - y * z), -1.0, 1.0));
                double ey = Math.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
            }
        }

        private static float Degrees (double radians)
        {
            return (float)((radians * 180 / Math.PI + 360) % 360);
        }

        public static Quaternion LookRotation (Vector3 forward)
        {
            Vector3 f = forward.normalized, r = Vector3.Cross (Vector3.up, f).normalized, u = Vector3.Cross (f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0) {
                float s = (float)Math.Sqrt (trace + 1) * 2;
                return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z) {
                float s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
                return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z) {
                float s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
                return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float s2 = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
            return new Quaternion ((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
        }

        public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp (t, 0f, 1f);
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            Quaternion q = new Quaternion (a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float m = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color (float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color (1, 0, 0, 1); } }
        public static Color white { get { return new Color (1, 1, 1, 1); } }
        public static Color yellow { get { return new Color (1, 0.92f, 0.016f, 1); } }
    }

    public static class Random
    {
        private static System.Random random = new System.Random ();

        // The int form never returns max, as in Unity.
        public static int Range (int min, int max)
        {
            return min < max ? random.Next (min, max) : min;
        }

        /// <summary>
        /// The float form never returns max itself, because NextDouble stays below 1. Unity's float
        /// Range, by contrast, includes max.
        /// </summary>
        public static float Range (float min, float max)
        {
            return min + (float)random.NextDouble () * (max - min);
        }
    }
}
