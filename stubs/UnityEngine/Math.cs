// A stand-in for the Unity engine, not the engine: the vectors, rotations and maths that the
// game's scripts, the console start and the tests call, written from those callers.
using System;
using Rotation = System.Numerics.Quaternion;

namespace UnityEngine
{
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

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        Rotation q;

        /// <summary>
        /// Degrees, turning about z first, then x, then y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion
            {
                q = Rotation.CreateFromAxisAngle(System.Numerics.Vector3.UnitY, y * Mathf.PI / 180f)
                    * Rotation.CreateFromAxisAngle(System.Numerics.Vector3.UnitX, x * Mathf.PI / 180f)
                    * Rotation.CreateFromAxisAngle(System.Numerics.Vector3.UnitZ, z * Mathf.PI / 180f)
            };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

        /// <summary>
        /// The angles that Euler takes, each in degrees from 0 to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                float x = MathF.Asin(Mathf.Clamp(-2 * (q.Y * q.Z - q.W * q.X), -1, 1));
                float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(degrees(x), degrees(y), degrees(z));
            }
        }

        static float degrees(float radians)
        {
            float d = radians * 180f / Mathf.PI % 360f;
            return d < 0 ? d + 360f : d;
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Abs(float f) => Math.Abs(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static float value => (float)source.NextDouble();

        public static void InitState(int seed)
        {
            source = new System.Random(seed);
        }
    }
}
