// Stand-in for the engine's immediate-mode GUI, gizmos and render settings (UnityEngine GUI, GUIStyle, Gizmos, RenderSettings): keeps what the game sets and, for the host part to read, the labels and lines drawn in the current frame; nothing is drawn.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public partial class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public partial class GUIStyle
    {
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static partial class GUI
    {
        static readonly System.Collections.Generic.List<(Rect position, string text, GUIStyle style)> sLabels = new System.Collections.Generic.List<(Rect, string, GUIStyle)>();
        static int sFrame = -1;

        // Stand-in only: the labels drawn in the current frame, in order.
        public static System.Collections.Generic.IReadOnlyList<(Rect position, string text, GUIStyle style)> Labels =>
            sFrame == Time.frameCount ? sLabels : System.Array.Empty<(Rect, string, GUIStyle)>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (sFrame != Time.frameCount) { sLabels.Clear(); sFrame = Time.frameCount; }
            sLabels.Add((position, text, style));
        }
    }

    public static partial class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        static readonly System.Collections.Generic.List<(Vector3 from, Vector3 to, Color color)> sLines = new System.Collections.Generic.List<(Vector3, Vector3, Color)>();
        static int sFrame = -1;

        // Stand-in only: the lines drawn in the current frame, in order.
        public static System.Collections.Generic.IReadOnlyList<(Vector3 from, Vector3 to, Color color)> Lines =>
            sFrame == Time.frameCount ? sLines : System.Array.Empty<(Vector3, Vector3, Color)>();

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            if (sFrame != Time.frameCount) { sLines.Clear(); sFrame = Time.frameCount; }
            sLines.Add((from, to, color));
        }
    }

    public static partial class RenderSettings
    {
        public static bool fog { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }
}
