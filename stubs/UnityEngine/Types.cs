// Stand-in for the Unity engine, not the engine itself: the members that the scripts call.
using System;
using System.Collections.Generic;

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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    /// <summary>
    /// Rotation is not modelled; identity is the only value the scripts use.
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public enum KeyCode
    {
        Space = 32
    }

    /// <summary>
    /// The host presses keys for the next frame and sets axes; scripts read them.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            // The set value is given at once, unlike Unity's keyboard axes, which ease toward it.
            // An unset axis gives 0 here, where Unity throws for an undefined one.
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// Always false in this stub, while Unity sets it once the operation finishes.
        /// </summary>
        public bool isDone { get; }
    }

    public static class Application
    {
        public static bool quitCalled { get; private set; }

        public static void Quit()
        {
            quitCalled = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
