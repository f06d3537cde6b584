// Stand-in for the engine's Input (UnityEngine). The host part (the example, the tests) sets the
// mouse and touches before a frame; a button's Down/Up holds for the one frame after it changed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly bool[] sHeld = new bool[3], sDown = new bool[3], sUp = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static bool multiTouchEnabled { get; set; } = true;

        public static Touch[] touches { get; set; } = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButton(int button) => sHeld[button];
        public static bool GetMouseButtonDown(int button) => sDown[button];
        public static bool GetMouseButtonUp(int button) => sUp[button];

        // Host side: press or release a mouse button for the next frame.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (sHeld[button] == pressed) return;
            sHeld[button] = pressed;
            if (pressed) sDown[button] = true; else sUp[button] = true;
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) sDown[i] = sUp[i] = false;
        }

        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) sHeld[i] = sDown[i] = sUp[i] = false;
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}
