// A stand-in for the Unity engine, not the engine: the values, input and components that the
// scripts in src/ call. Animator, audio and quit only write what they were asked to Engine.log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 down => new Vector3(0, -1);
        public static Vector3 right => new Vector3(1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }

        /// <summary>
        /// Prints at most two decimals and drops trailing zeros, as in (0, 0, -10), unlike Unity,
        /// which prints a fixed number of decimals.
        /// </summary>
        public override string ToString() => Mathf.Text(x, y, z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public override string ToString() => Mathf.Text(x, y);
    }

    // Kept as the Euler angles it was made from; the stand-in never rotates anything.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }

        public override string ToString() => eulerAngles.ToString();
    }

    public static class Mathf
    {
        // Goes from 0 up to length and back down, over and over.
        public static float PingPong(float t, float length)
        {
            t -= MathF.Floor(t / (length * 2)) * length * 2;
            return length - Math.Abs(t - length);
        }

        internal static string Text(params float[] values)
        {
            return "(" + string.Join(", ", values.Select(v => v.ToString("0.##", CultureInfo.InvariantCulture))) + ")";
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public enum KeyCode { Space, Escape, R }

    // Keys are held by name ("e", "space", "left"); down and up compare this frame with the last.
    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> before = new HashSet<string>();

        public static bool GetKey(KeyCode key) => held.Contains(Name(key));
        public static bool GetKeyDown(KeyCode key) => held.Contains(Name(key)) && !before.Contains(Name(key));
        public static bool GetKeyUp(string name) => before.Contains(name) && !held.Contains(name);

        public static float GetAxis(string axisName)
        {
            // Only Horizontal is known, and it jumps straight to -1, 0 or 1; Unity smooths the
            // axis and throws for an axis that is not defined.
            return axisName == "Horizontal" ? (held.Contains("right") ? 1 : 0) - (held.Contains("left") ? 1 : 0) : 0;
        }

        static string Name(KeyCode key) => key.ToString().ToLowerInvariant();
    }

    public class Animator : Component
    {
        Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);
        public bool GetBool(string name) => values.TryGetValue(name, out var value) && (bool)value;

        void Set(string name, object value)
        {
            if (values.TryGetValue(name, out var old) && old.Equals(value))
            {
                return;
            }
            values[name] = value;
            Engine.Say(gameObject.name + " " + name + " = " + value.ToString().ToLowerInvariant());
        }
    }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>
    /// velocity is only stored here and never moves the object, so nothing falls, unlike in Unity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Engine.Say("play " + clip.name + " at " + position);
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// Gives the first object with any Camera, while Unity takes a camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Say("quit");
        }
    }
}
