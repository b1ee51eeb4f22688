// Stand-in for UnityEngine's Input and Screen: key and tilt state set by the host, one fixed screen size.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();

        public static Vector3 acceleration { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;

        // A key that goes down between frames (or during one) counts as pressed in the next frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) downFrame[key] = Time.frameCount + 1;
            else if (!down) held.Remove(key);
        }

        public static bool GetKeyDown(KeyCode key) => downFrame.TryGetValue(key, out int f) && f == Time.frameCount;
        internal static void Reset() { held.Clear(); downFrame.Clear(); acceleration = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
