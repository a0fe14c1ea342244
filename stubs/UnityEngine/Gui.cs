// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; each control is recorded
// as a line of text in Engine.Screen, and a button, toggle or field returns the click or typed
// text a host queued with Engine.Click and Engine.Type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text = string.Empty, tooltip = string.Empty;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public static GUIContent none { get { return new GUIContent(); } }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name = string.Empty;
        public GUIStyleState normal = new GUIStyleState();
        public float fixedWidth, fixedHeight;
        public GUIStyle() { }
        public GUIStyle(string name) { this.name = name; }
        public static implicit operator GUIStyle(string name) { return new GUIStyle(name); }
        public Vector2 CalcSize(GUIContent content) { return new Vector2(content.text.Length * 8 + 8, 20); }
    }

    public class GUILayoutOption { }

    public class GUISkin : Object
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle label = new GUIStyle("label"), window = new GUIStyle("window");

        /// <summary>The named style; a blank one is made the first time a name is asked for.</summary>
        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle s;
            if (!styles.TryGetValue(styleName, out s)) styles[styleName] = s = new GUIStyle(styleName);
            return s;
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot) { }
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
    }

    public class Event
    {
        static readonly Event currentEvent = new Event();
        public static Event current { get { currentEvent.keyCode = Engine.keys.Count > 0 ? Engine.keys[0] : KeyCode.None; currentEvent.mousePosition = Input.mousePosition; return currentEvent; } }
        public KeyCode keyCode;
        public Vector2 mousePosition;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin = new GUISkin();
        public static bool enabled = true;
        public static Color color = new Color(1, 1, 1, 1), contentColor = new Color(1, 1, 1, 1);
        public static int depth;
        public static Matrix4x4 matrix;
        public static string tooltip = string.Empty;

        internal static void Draw(string kind, string text) { Engine.drawing.Add(kind + ": " + text); }

        internal static bool Pressed(string kind, GUIContent content, GUIStyle style)
        {
            Draw(kind, content.text != string.Empty ? content.text : content.tooltip);
            return Engine.TakeClick(content.text, content.tooltip, style == null ? null : style.name);
        }

        public static void Label(Rect position, string text) { Draw("Label", text); }
        public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", text); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Draw("Image", image == null ? string.Empty : image.name); }
        public static void DrawTexture(Rect position, Texture image) { Draw("Image", image == null ? string.Empty : image.name); }

        public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style)
        {
            return Pressed(value ? "Toggle(on)" : "Toggle", content, style) ? !value : value;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Draw("Window", text);
            func(id);
            return clientRect;
        }

        public static void DragWindow() { }
    }

    public static class GUILayout
    {
        public static GUILayoutOption MinHeight(float height) { return new GUILayoutOption(); }

        public static void BeginArea(Rect screenRect) { }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw("Label", text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Draw("Label", text); }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUI.Draw("Label", content.text); }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(new GUIContent(text), style); }
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Pressed("Button", content, style); }

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return Toggle(value, new GUIContent(text), style); }
        public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Pressed(value ? "Toggle(on)" : "Toggle", content, style) ? !value : value;
        }

        public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
        {
            text = Engine.TakeText(text);
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            GUI.Draw("TextField", text);
            return text;
        }

        public static string PasswordField(string password, char maskChar, GUIStyle style, params GUILayoutOption[] options)
        {
            password = Engine.TakeText(password);
            GUI.Draw("PasswordField", new string(maskChar, password.Length));
            return password;
        }
    }
}
