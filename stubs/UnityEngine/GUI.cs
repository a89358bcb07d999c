// Stand-in for the Unity engine: the immediate-mode GUI, recorded rather than drawn. A button is
// pressed when the host's click this frame falls inside its rect after the GUI matrix and groups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Nothing is drawn: each control is recorded into the frame's GuiDraw list, and OnGUI runs
    /// once per frame, not once per event as in Unity. A button reports true in the frame the
    /// host's click lands inside it. Unity waits for the mouse to be released over the button.
    /// </summary>
    public class GUIStyle
    {
        public string name = "";
        public GUIStyle() { }
        public GUIStyle(string name) { this.name = name; }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUISkin : Object
    {
        public List<GUIStyle> customStyles = new List<GUIStyle>();
        public GUIStyle GetStyle(string name) => customStyles.FirstOrDefault(s => s.name == name)
            ?? throw new System.ArgumentException($"Unable to find style '{name}' in skin '{this.name}'");
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        public static int depth;
        public static GUISkin skin;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static string owner;

        internal static void Reset(string script)
        {
            matrix = Matrix4x4.identity; color = Color.white; depth = 0; groups.Clear(); owner = script;
        }

        static Rect ToScreen(Rect r)
        {
            var o = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
            Vector3 a = matrix.MultiplyPoint(new Vector3(r.x + o.x, r.y + o.y, 0));
            Vector3 b = matrix.MultiplyPoint(new Vector3(r.x + o.x + r.width, r.y + o.y + r.height, 0));
            return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
        }

        static void Record(string kind, string what, Rect r) =>
            Engine.gui.Add(new GuiDraw { kind = kind, what = what, rect = ToScreen(r), alpha = color.a, depth = depth, owner = owner });

        public static void DrawTexture(Rect r, Texture t) => Record("texture", t?.name ?? "null", r);
        public static void Label(Rect r, Texture t) => Record("label", t?.name ?? "null", r);
        public static void Box(Rect r, string text) => Record("box", text, r);
        public static void Box(Rect r, Texture t) => Record("box", t?.name ?? "null", r);

        static bool Pressed(string what, Rect r)
        {
            Record("button", what, r);
            return Input.click is Vector2 c && ToScreen(r).Contains(c);
        }
        public static bool Button(Rect r, string text) => Pressed(text, r);
        public static bool Button(Rect r, Texture t) => Pressed(t?.name ?? "null", r);
        public static bool Button(Rect r, string text, GUIStyle s) => Pressed(s?.name ?? text, r);

        public static void BeginGroup(Rect r)
        {
            var o = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
            groups.Push(new Vector2(o.x + r.x, o.y + r.y));
        }
        public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }

        internal static Vector2 GroupOffset => groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
    }

    public static class GUIUtility
    {
        /// <summary>Screen point to the current GUI space: the matrix's scale and offset undone, less the group offset.</summary>
        public static Vector2 ScreenToGUIPoint(Vector2 p)
        {
            var m = GUI.matrix;
            var o = GUI.GroupOffset;
            return new Vector2((p.x - m.m03) / m.m00 - o.x, (p.y - m.m13) / m.m11 - o.y);
        }
    }
}
