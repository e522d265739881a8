// Plain stand-in of the Unity engine's value types and static services that src/ calls.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Value types, maths and static services for the example code, with time tied to the host's
    /// fixed frame.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length <= maxDistanceDelta)
            {
                return target;
            }

            float k = maxDistanceDelta / length;
            return current + new Vector3(d.x * k, d.y * k, d.z * k);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This struct has no components, so identity is just its default value, unlike Unity's (0,
        /// 0, 0, 1).
        /// </summary>
        public static readonly Quaternion identity;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        /// <summary>Halves go to the even neighbour, as in Unity.</summary>
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Each frame here lasts a fixed 0.02 seconds, unlike Unity, where frame time varies.
        /// </summary>
        public static float deltaTime => SceneManagement.SceneManager.frameTime * timeScale;
        public static float unscaledDeltaTime => SceneManagement.SceneManager.frameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Raised by Quit; the host ends the program.</summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static KeyCode? down;

        public static bool GetKeyDown(KeyCode key) => down == key;
    }
}
