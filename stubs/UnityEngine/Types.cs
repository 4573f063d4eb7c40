// A stand-in for the Unity engine: values, sprites, bodies, input, randomness and the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion { }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material material = new Material();
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    // Each frame the engine moves its object by velocity times the frame's time.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // a solid body whose box is its position ± lossyScale / 2
    public class Collider2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public static class Physics2D
    {
        // the first live collider whose box comes within radius of the point
        public static Collider2D OverlapCircle(Vector2 point, float radius) =>
            Engine.objects.SelectMany(g => g.components).OfType<Collider2D>().FirstOrDefault(c =>
            {
                Vector3 p = c.transform.position, s = c.transform.lossyScale;
                float dx = Math.Max(Math.Abs(point.x - p.x) - Math.Abs(s.x) / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - p.y) - Math.Abs(s.y) / 2, 0);
                return dx * dx + dy * dy <= radius * radius;
            });
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Space, LeftArrow, RightArrow }

    public static class Input
    {
        // the keys the host holds
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // "Horizontal": -1, 0 or 1 from the arrow keys
        public static float GetAxisRaw(string axisName) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
