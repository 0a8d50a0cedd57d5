// Stand-in for UnityEngine.Input: no keys, mouse or touches unless the start or a test puts them in
// (the Press/Touch calls below are the stand-in's own, not Unity API). What is put in lasts one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();
        static int inputFrame = -1;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static bool anyKey { get { Expire(); return held.Count > 0; } }
        public static bool anyKeyDown { get { Expire(); return down.Count > 0; } }
        public static int touchCount { get { Expire(); return touchList.Count; } }
        public static Touch[] touches { get { Expire(); return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { Expire(); return touchList[index]; }

        public static bool GetKey(KeyCode key) { Expire(); return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { Expire(); return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { Expire(); return up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }

        /// <summary>Stand-in call: the key is pressed and released during the next frame.</summary>
        public static void Press(KeyCode key) { Expire(); inputFrame = Time.frameCount; held.Add(key); down.Add(key); up.Add(key); }
        /// <summary>Stand-in call: a touch is seen during the next frame.</summary>
        public static void AddTouch(Touch touch) { Expire(); inputFrame = Time.frameCount; touchList.Add(touch); }

        static void Expire() { if (inputFrame >= 0 && Time.frameCount > inputFrame) Clear(); }
        internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); touchList.Clear(); inputFrame = -1; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift = 304, LeftControl = 306, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
