// Stand-in for the engine's value types and maths (UnityEngine): Vector3, Quaternion, Color, Mathf,
// Random and Time, with the members the game's scripts and the tween stand-ins use.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        internal static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    /// <summary>Holds a rotation as its euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>Leaves out max.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        /// <summary>Keeps max.</summary>
        public static float Range(float min, float max) => min + (max - min) * (float)(random.Next() / (double)(int.MaxValue - 1));
    }

    public static class Time
    {
        /// <summary>Game seconds of this frame: real seconds times timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
        internal static float unscaledDeltaTime;
    }
}
