// A plain stand-in for the Unity engine, which can't be had here: only the members that the
// scripts in src/ and the example's engine part use. The host program lays out the scene and
// sets the time and mouse state each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        /// <summary>
        /// Each behaviour has its own Transform, tied to no GameObject, whereas in Unity a
        /// component's transform is its GameObject's.
        /// </summary>
        public Transform transform = new();
        public Animation animation;
        public Rigidbody rigidbody;
        public static void print(object message) => Console.WriteLine(message);
    }

    public class GameObject
    {
        static readonly Dictionary<string, GameObject> made = new();
        public Transform transform = new();
        public GameObject(string name) => made[name] = this;
        public static GameObject Find(string name) => made.GetValueOrDefault(name);
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static readonly Vector3 zero = new(0, 0, 0), up = new(0, 1, 0), forward = new(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    public record struct Vector2(float x, float y)
    {
        public static readonly Vector2 right = new(1, 0), up = new(0, 1);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);

        // Unsigned angle between the two, in degrees.
        public static float Angle(Vector2 from, Vector2 to) =>
            MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / MathF.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y)), -1, 1)) * 180 / MathF.PI;
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static readonly Quaternion identity = new(0, 0, 0, 1);

        // Turns v: v + w t + u × t, where u is the vector part and t = 2 u × v.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
            return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
        }
    }

    public record struct Ray(Vector3 origin, Vector3 direction)
    {
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static readonly Color green = new(0, 1, 0, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        // There is no renderer here, so nothing is drawn.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Time
    {
        public static float realtimeSinceStartup;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseHeld;
        /// <summary>
        /// Any button but 0 gives false in this stub, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
    }

    public class Animation
    {
        public AnimationClip clip;
        public string playing;
        /// <summary>
        /// This stub only records the name and plays nothing, unlike Unity's Play, which returns
        /// false for a missing clip.
        /// </summary>
        public void Play(string name) => playing = name;
    }

    public class AnimationClip
    {
        public string name;
    }

    public class Rigidbody
    {
        public Vector3 velocity;
    }
}
