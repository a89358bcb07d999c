// Stand-in for the Unity engine: Input, fed by the host (keys by Unity key name, axes, clicks).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only the keys listed here exist, and their numeric values differ from Unity's (in Unity,
    /// Backspace is 8 and Return is 13). Casting a number to a KeyCode therefore gives a different
    /// key here.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1, Mouse2,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        static readonly List<(string key, int frames, bool fresh)> keyQueue = new List<(string, int, bool)>();
        static readonly Dictionary<string, (float value, int frames)> axisQueue = new Dictionary<string, (float, int)>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        internal static Vector2? click;
        static Vector2? pendingClick;

        /// <summary>Unity's key name for a key code ("e", "return", "left shift", "[1]", "joystick button 0", "mouse 0").</summary>
        public static string Name(KeyCode k)
        {
            string s = k.ToString();
            if (s.StartsWith("Alpha")) return s.Substring(5);
            if (s.StartsWith("Keypad")) return "[" + s.Substring(6) + "]";
            if (s.StartsWith("JoystickButton")) return "joystick button " + s.Substring(14);
            if (s.StartsWith("Mouse")) return "mouse " + s.Substring(5);
            if (s.EndsWith("Arrow")) return s.Substring(0, s.Length - 5).ToLowerInvariant();
            foreach (var side in new[] { "Left", "Right" })
                if (s.StartsWith(side) && s.Length > side.Length) return side.ToLowerInvariant() + " " + s.Substring(side.Length).ToLowerInvariant();
            return s.ToLowerInvariant();
        }

        static string Norm(string key)
        {
            key = key.Trim().ToLowerInvariant();
            if (key.StartsWith("mouse") && key.Length == 6) key = "mouse " + key[5];
            return key;
        }

        // The host's side.
        /// <summary>Holds a key from the next frame on for the given number of frames.</summary>
        public static void Hold(string key, int frames = 1) => keyQueue.Add((Norm(key), frames, true));
        public static void HoldAxis(string name, float value, int frames = 1) => axisQueue[name] = (value, frames);
        /// <summary>A left click at a GUI point (top-left origin) on the next frame.</summary>
        public static void Click(float x, float y) { pendingClick = new Vector2(x, y); Hold("mouse 0"); }

        internal static void BeginFrame()
        {
            held.Clear(); down.Clear(); axes.Clear();
            for (int i = 0; i < keyQueue.Count; i++)
            {
                var (key, frames, fresh) = keyQueue[i];
                held.Add(key);
                if (fresh) down.Add(key);
                keyQueue[i] = (key, frames - 1, false);
            }
            keyQueue.RemoveAll(k => k.frames <= 0);
            foreach (var name in axisQueue.Keys.ToList())
            {
                var (v, f) = axisQueue[name];
                axes[name] = v;
                if (f <= 1) axisQueue.Remove(name); else axisQueue[name] = (v, f - 1);
            }
            click = pendingClick;
            pendingClick = null;
            if (click is Vector2 c) mousePosition = new Vector3(c.x, Screen.height - c.y, 0);
        }

        public static bool GetKey(string key) => held.Contains(Norm(key));
        public static bool GetKey(KeyCode key) => held.Contains(Name(key));
        public static bool GetKeyDown(string key) => down.Contains(Norm(key));
        public static bool GetKeyDown(KeyCode key) => down.Contains(Name(key));
        public static bool GetMouseButtonDown(int b) => down.Contains("mouse " + b);
        /// <summary>
        /// Only "Jump" is mapped to a button here; any other name is read as a key name. Unity
        /// throws for a button that is not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) => name == "Jump" ? GetKey("space") : GetKey(name);

        /// <summary>A host-held axis, else Unity's default keys: a/d for Horizontal, s/w for Vertical.</summary>
        public static float GetAxis(string name)
        {
            if (axes.TryGetValue(name, out var v)) return v;
            // This returns a raw -1, 0 or 1 from the letter keys only, with no smoothing, and 0
            // for unknown names. Unity ramps keyboard axes by sensitivity and gravity, also counts
            // the arrow keys, and throws for an undefined axis.
            if (name == "Horizontal") return (GetKey("d") ? 1 : 0) - (GetKey("a") ? 1 : 0);
            if (name == "Vertical") return (GetKey("w") ? 1 : 0) - (GetKey("s") ? 1 : 0);
            return 0;
        }
    }
}
