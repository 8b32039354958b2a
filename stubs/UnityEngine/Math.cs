// Stand-in for the Unity engine: vectors, rotation, colour, Mathf and Random.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 2D vector.</summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);

        public static Vector2 one => new Vector2(1f, 1f);

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    /// <summary>A 3D vector, printed with two decimals.</summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>A rotation, only kept; the game uses none but the identity.</summary>
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>An RGBA colour.</summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);

        public static Color yellow => new Color(1f, 1f, 0f, 1f);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
    }

    /// <summary>Float helpers; Round goes to the even number on a half.</summary>
    public static class Mathf
    {
        public static float Round(float f) => (float)System.Math.Round(f);

        public static float Sign(float f) => f >= 0f ? 1f : -1f;

        public static float Abs(float f) => System.Math.Abs(f);

        public static int Clamp(int value, int min, int max) => System.Math.Clamp(value, min, max);

        public static float Clamp01(float value) => System.Math.Clamp(value, 0f, 1f);

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return System.Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
        }
    }

    /// <summary>Random numbers.</summary>
    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }
}
