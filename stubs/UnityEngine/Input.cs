// Stand-in for the Unity engine's device side: Input (keys, buttons, acceleration, gyro), Screen and SystemInfo,
// all set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, LeftControl }

    public class Gyroscope
    {
        public bool enabled;
        /// <summary>
        /// Unity exposes attitude and gravity as read-only properties; here they are plain fields.
        /// </summary>
        public Quaternion attitude = Quaternion.identity;
        public Vector3 gravity;
    }

    public static class Input
    {
        public static Vector3 acceleration { get; set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly List<KeyValuePair<string, bool>> changes = new List<KeyValuePair<string, bool>>();

        public static void SetKey(KeyCode key, bool isDown) { changes.Add(new KeyValuePair<string, bool>("key:" + key, isDown)); }

        public static bool GetKey(KeyCode key) { return held.Contains("key:" + key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains("key:" + key); }
        // The Input Manager's default: Fire1 is the left control key.
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" && GetKey(KeyCode.LeftControl); }

        internal static void NextFrame()
        {
            down.Clear(); up.Clear();
            foreach (var c in changes)
            {
                if (c.Value && held.Add(c.Key)) down.Add(c.Key);
                else if (!c.Value && held.Remove(c.Key)) up.Add(c.Key);
            }
            changes.Clear();
        }
        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); changes.Clear();
            acceleration = Vector3.zero; gyro = new Gyroscope();
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
        public static float dpi { get; set; } = 96f;
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope { get; set; }
    }
}
