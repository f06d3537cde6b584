// Stand-in for the engine's immediate-mode GUI, gizmos and render settings (UnityEngine GUI, GUIStyle, Gizmos, RenderSettings): keeps what the game sets; nothing is drawn.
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
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static partial class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static partial class RenderSettings
    {
        public static bool fog { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }
}
