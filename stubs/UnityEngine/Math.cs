// Stand-in for the Unity engine (UnityEngine): the vector, rotation and number types, with only
// the members that the game's scripts call.
using System;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        public override string ToString() {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// A unit quaternion; Euler angles turn about z, then x, then y, as in the engine.
    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        internal static Quaternion AngleAxis(float angle, Vector3 axis) {
            double half = angle * Math.PI / 360;
            Vector3 n = axis * (float)(Math.Sin(half) / axis.magnitude);
            return new Quaternion(n.x, n.y, n.z, (float)Math.Cos(half));
        }

        public static Quaternion Euler(float x, float y, float z) {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
        }

        internal static Quaternion LookRotation(Vector3 forward) {
            // A zero vector gives NaN components in this stub, while Unity logs a warning and
            // returns the identity.
            return Euler((float)(-Math.Asin(forward.y / forward.magnitude) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
        }

        internal static Quaternion Inverse(Quaternion q) {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        /// Degrees in 0..360, read back in the order Euler builds them.
        public Vector3 eulerAngles {
            get {
                double ax = Math.Asin(Mathf.Clamp(-2 * (y * z - w * x), -1, 1));
                double ay = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                double az = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
            }
        }

        static float Degrees(double radians) {
            return (float)((radians * 180 / Math.PI + 360) % 360);
        }

        /// Blends along the shorter way and keeps the result a unit quaternion.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
            t = Mathf.Clamp(t, 0, 1);
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        internal bool Contains(float px, float py) {
            return px >= x && px < x + width && py >= y && py < y + height;
        }

        public override string ToString() {
            return string.Format("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Bounds {
        public Vector3 size;
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) {
            return value < min ? min : value > max ? max : value;
        }

        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
    }

    public static class Random {
        static System.Random generator = new System.Random();

        /// The maximum is excluded; min when max is not above it.
        public static int Range(int min, int max) {
            return max > min ? generator.Next(min, max) : min;
        }

        /// <summary>
        /// max is never returned here, since NextDouble stays below 1, while Unity's float Range
        /// can return both ends.
        /// </summary>
        public static float Range(float min, float max) {
            return min + (float)generator.NextDouble() * (max - min);
        }

        public static Quaternion rotation {
            // Three uniform Euler angles do not spread rotations evenly in this stub, unlike
            // Unity's Random.rotation, which is uniform over all rotations.
            get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
        }
    }
}
