// Stand-in for Unity's Input: the keys held and the raw axis values are set by the player each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        // Sets the input of the coming frame.
        internal static void Set(IEnumerable<KeyCode> keys, IDictionary<string, float> axisValues)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            axes = new Dictionary<string, float>(axisValues);
        }

        internal static void Clear() { held.Clear(); before.Clear(); axes.Clear(); }

        public static bool anyKeyDown
        {
            get { foreach (KeyCode k in held) if (!before.Contains(k)) return true; return false; }
        }

        public static bool GetKey(KeyCode key) { return key != KeyCode.None && held.Contains(key); }

        // Names like "joystick 1 button 0" or "a".
        public static bool GetKey(string name)
        {
            string[] parts = name.Split(' ');
            string enumName = parts.Length == 4 && parts[0] == "joystick" ? "Joystick" + parts[1] + "Button" + parts[3] : name;
            KeyCode k;
            return Enum.TryParse(enumName, true, out k) && GetKey(k);
        }

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0;
        }
    }
}
