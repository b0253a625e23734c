// Plain stand-in for the Unity 4 API: Input (keys, buttons, mouse, touches, axes, acceleration), Touch, TouchPhase, KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static bool mouse, prevMouse, nextMouse;
        internal static Touch[] touchList = new Touch[0], nextTouches = new Touch[0];
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector3 mousePos, accel;

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !prevKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && prevKeys.Contains(key); }

        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !prevMouse; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && prevMouse; }
        public static Vector3 mousePosition { get { return mousePos; } }

        // Unity's default input manager: "Fire1" is the left mouse button or left Ctrl, "Jump" is Space.
        static KeyCode ButtonKey(string name) { return name == "Jump" ? KeyCode.Space : name == "Fire1" ? KeyCode.LeftControl : KeyCode.None; }
        public static bool GetButton(string name) { return (name == "Fire1" && GetMouseButton(0)) || GetKey(ButtonKey(name)); }
        public static bool GetButtonDown(string name) { return (name == "Fire1" && GetMouseButtonDown(0)) || GetKeyDown(ButtonKey(name)); }
        public static bool GetButtonUp(string name) { return (name == "Fire1" && GetMouseButtonUp(0)) || GetKeyUp(ButtonKey(name)); }

        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static Vector3 acceleration { get { return accel; } }

        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        internal static void BeginFrame()
        {
            prevKeys = keys; keys = nextKeys; nextKeys = new HashSet<KeyCode>();
            prevMouse = mouse; mouse = nextMouse; nextMouse = false;
            touchList = nextTouches; nextTouches = new Touch[0];
        }

        internal static void Reset()
        {
            keys.Clear(); prevKeys.Clear(); nextKeys.Clear();
            mouse = prevMouse = nextMouse = false;
            touchList = new Touch[0]; nextTouches = new Touch[0];
            axes.Clear(); mousePos = Vector3.zero; accel = Vector3.zero;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
        public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            this.fingerId = fingerId; this.position = position; this.deltaPosition = deltaPosition; this.phase = phase;
            deltaTime = 0; tapCount = 1;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11
    }
}
