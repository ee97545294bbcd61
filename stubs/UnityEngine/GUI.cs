// Stand-in for the Unity engine (not Unity itself): the immediate-mode GUI. Nothing is rendered:
// each Repaint records what was drawn (Engine.screen), and a button is true on the MouseUp of a tap
// that went down inside it.
using System.Globalization;

namespace UnityEngine
{
    public enum EventType { MouseDown, MouseUp, Repaint, Layout, Used }

    public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft }

    public class Event
    {
        public static Event current;
        public EventType type;
        internal readonly EventType rawType;
        public Vector2 mousePosition;

        public Event(EventType type, Vector2 mousePosition)
        {
            this.type = rawType = type;
            this.mousePosition = mousePosition;
        }

        public void Use() { type = EventType.Used; }
    }

    /// <summary>One thing a Repaint drew: kind (texture, button, label), where, and the texture's name or the text.</summary>
    public class Drawn
    {
        public string kind, name;
        public Rect rect;

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} @ {2:0},{3:0} {4:0}x{5:0}", kind, name, rect.x, rect.y, rect.width, rect.height);
        }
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
        public GUIStyleState active = new GUIStyleState();
        public Font font;
        public int fontSize;
        public TextAnchor alignment;

        public static GUIStyle none { get { return new GUIStyle(); } }

        public static implicit operator GUIStyle(string styleName) { return GUI.skin.GetStyle(styleName); }
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName)
        {
            foreach (GUIStyle style in customStyles) if (style.name == styleName) return style;
            Debug.Log("Unable to find style '" + styleName + "' in skin");
            return GUIStyle.none;
        }
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        internal static object hot;

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return DoButton(position, style.normal.background != null ? Name(style.normal.background) : Quote(text));
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return DoButton(position, Name(image));
        }

        private static bool DoButton(Rect position, string drawn)
        {
            Event e = Event.current;
            string id = Engine.current.GetHashCode() + " " + position.x + " " + position.y + " " + position.width + " " + position.height;
            if (e.type == EventType.MouseDown && position.Contains(e.mousePosition))
            {
                hot = id;
                e.Use();
            }
            else if (e.type == EventType.MouseUp && id.Equals(hot) && position.Contains(e.mousePosition))
            {
                hot = null;
                e.Use();
                return true;
            }
            else if (e.type == EventType.Repaint)
            {
                Record("button", position, drawn);
            }
            return false;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (Event.current.type == EventType.Repaint) Record("texture", position, Name(image));
        }

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
            DrawTexture(position, image);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (Event.current.type == EventType.Repaint) Record("label", position, Quote(text));
        }

        private static string Name(Texture image)
        {
            if (image == null) return "(none)";
            return image.name.Length > 0 ? image.name : "(" + image.width + "x" + image.height + ")";
        }

        private static string Quote(string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\n", "\\n") + "\"";
        }

        private static void Record(string kind, Rect position, string name)
        {
            Engine.drawing.Add(new Drawn { kind = kind, rect = position, name = name });
        }
    }
}
