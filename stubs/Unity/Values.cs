// Stand-in for the Unity engine: the value types and maths the game uses.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Plain float structs, with Mathf wrapping System.Math.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 operator *(Vector3 vector, float factor) => new Vector3(vector.x * factor, vector.y * factor, vector.z * factor);

        public static Vector3 operator +(Vector3 first, Vector3 second) => new Vector3(first.x + second.x, first.y + second.y, first.z + second.z);

        public static Vector3 operator -(Vector3 first, Vector3 second) => new Vector3(first.x - second.x, first.y - second.y, first.z - second.z);
    }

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

        public static Color Lerp(Color from, Color to, float t)
        {
            return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
        }
    }

    public static class Mathf
    {
        /// <summary>
        /// With min above max this returns max, while Unity's Clamp returns min; for example
        /// Clamp(3, 5, 1) gives 1 here.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Min(max, Math.Max(min, value));

        public static float Lerp(float from, float to, float t) => from + (to - from) * Clamp(t, 0f, 1f);

        public static float Pow(float value, float power) => (float)Math.Pow(value, power);

        public static int FloorToInt(float value) => (int)Math.Floor(value);
    }
}
