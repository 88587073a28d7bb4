// Stand-in for the Unity engine, not the engine: keys, axes, the mouse and GUI events, from the state the host set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace, Tab, Return, Escape, Space, Delete, Insert, Home, End, PageUp, PageDown,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
        Comma, Period, Slash, Semicolon, Quote, LeftBracket, RightBracket, Minus, Equals, BackQuote, Backslash,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }

    public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint, Layout }

    public class Event
    {
        public static Event current { get; set; }
        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Queue<Event> events = new Queue<Event>();
        internal static Vector3 mouse;

        internal static void Reset()
        {
            held.Clear();
            downFrame.Clear();
            axes.Clear();
            events.Clear();
            mouse = Vector3.zero;
        }

        internal static void Press(KeyCode key)
        {
            if (!held.Add(key)) return;
            downFrame[key] = Time.frameCount + 1;
            bool mouseButton = key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6;
            events.Enqueue(new Event { type = mouseButton ? EventType.MouseDown : EventType.KeyDown, keyCode = mouseButton ? KeyCode.None : key });
        }

        internal static void Release(KeyCode key) { held.Remove(key); }

        public static Vector3 mousePosition { get { return mouse; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Key(name)); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && downFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
        public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        /// <summary>
        /// Returns the raw value, unlike Unity, which smooths keyboard and joystick axes toward
        /// their target using each axis's sensitivity and gravity settings.
        /// </summary>
        public static float GetAxis(string name) { return GetAxisRaw(name); }
        public static float GetAxisRaw(string name)
        {
            // An axis name the host never set reads as 0 in this stub, unlike Unity, which throws
            // an ArgumentException for an axis that is not defined in its input settings.
            return axes.TryGetValue(name, out float v) ? v : 0f;
        }

        static KeyCode Key(string name)
        {
            string n = name.Trim().ToLowerInvariant();
            if (n.StartsWith("joystick button ")) n = "joystickbutton" + n.Substring(16);
            else if (n.Length == 1 && char.IsDigit(n[0])) n = "alpha" + n;
            else if (n == "up" || n == "down" || n == "left" || n == "right") n += "arrow";
            else if (n == "enter") n = "return";
            else if (n.EndsWith(" ctrl")) n = n.Replace(" ctrl", "control");
            else if (n.StartsWith("[") && n.EndsWith("]")) n = "keypad" + n.Trim('[', ']');
            n = n.Replace(" ", "");
            foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
                if (k.ToString().ToLowerInvariant() == n) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
