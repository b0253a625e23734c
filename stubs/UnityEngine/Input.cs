// Plain stand-in for the Unity 4 API: Input (keys, touches, the mouse they simulate, axes, acceleration), Touch, TouchPhase, KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static Touch[] touchList = new Touch[0], nextTouches = new Touch[0];
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector3 accel;
        static bool mouse, prevMouse;
        static Vector3 mousePos;

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !prevKeys.Contains(key); }

        // As on a phone, the first touch moves the mouse and holds its left button ("Fire1").
        public static Vector3 mousePosition { get { return mousePos; } }
        /// <summary>
        /// Any name but Fire1 gives false here; Unity throws for a button the Input Manager does
        /// not define.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && mouse && !prevMouse; }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && !mouse && prevMouse; }

        /// <summary>
        /// No smoothing, so GetAxis equals GetAxisRaw, and an unknown name gives 0 where Unity
        /// throws.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static Vector3 acceleration { get { return accel; } }

        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        internal static void BeginFrame()
        {
            prevKeys = keys; keys = nextKeys; nextKeys = new HashSet<KeyCode>();
            touchList = nextTouches; nextTouches = new Touch[0];
            prevMouse = mouse;
            mouse = touchList.Length > 0 && touchList[0].phase != TouchPhase.Ended;
            if (touchList.Length > 0) mousePos = new Vector3(touchList[0].position.x, touchList[0].position.y, 0);
        }

        internal static void Reset()
        {
            keys.Clear(); prevKeys.Clear(); nextKeys.Clear();
            touchList = new Touch[0]; nextTouches = new Touch[0];
            axes.Clear(); accel = Vector3.zero;
            mouse = prevMouse = false; mousePos = Vector3.zero;
        }
    }

    public enum TouchPhase { Began, Moved, Ended = 3 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    public enum KeyCode
    {
        Escape = 27, Alpha1 = 49, Alpha2, Alpha3, C = 99, E = 101, Q = 113, S = 115, W = 119,
        JoystickButton1 = 331, JoystickButton2, JoystickButton3, JoystickButton4
    }
}
