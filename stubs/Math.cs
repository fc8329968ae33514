// Stand-in for UnityEngine's value types: vectors, rotations, colours, rays and Mathf.
using System;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => default;

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => default;

        /// <summary>
        /// Any axis other than 0 or 1 gives z here; Unity throws IndexOutOfRangeException.
        /// </summary>
        public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero vector gives NaN parts in this stub; Unity returns the zero vector when the
        /// magnitude is tiny.
        /// </summary>
        public Vector3 normalized => this * (1 / magnitude);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    // Kept as Euler angles, applied in Unity's order (z, then x, then y): the project only makes,
    // copies, reads and applies rotations, never composes them.
    public struct Quaternion
    {
        Vector3 _euler;

        public static Quaternion identity => default;

        public Vector3 eulerAngles => new Vector3(Repeat(_euler.x), Repeat(_euler.y), Repeat(_euler.z));

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { _euler = new Vector3(x, y, z) };

        static float Repeat(float degrees) => (degrees % 360 + 360) % 360;

        public static Vector3 operator *(Quaternion rotation, Vector3 v)
        {
            var (x, y, z) = rotation._euler * (MathF.PI / 180);
            v = new Vector3(v.x * MathF.Cos(z) - v.y * MathF.Sin(z), v.x * MathF.Sin(z) + v.y * MathF.Cos(z), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(x) - v.z * MathF.Sin(x), v.y * MathF.Sin(x) + v.z * MathF.Cos(x));
            return new Vector3(v.x * MathF.Cos(y) + v.z * MathF.Sin(y), v.y, v.z * MathF.Cos(y) - v.x * MathF.Sin(y));
        }
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public readonly record struct Ray(Vector3 origin, Vector3 direction);

    public record struct RaycastHit(Vector3 point, Collider collider);

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Sin(float f) => MathF.Sin(f);

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }
}
