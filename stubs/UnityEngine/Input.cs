// Stand-in for the Unity engine (UnityEngine): Input, fed by the player one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, Return, Space, Backspace, Menu, Mouse0, Mouse1, Mouse2 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public float deltaTime { get; internal set; }
        public int tapCount { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly bool[] buttonDown = new bool[3], buttonUp = new bool[3], buttonHeld = new bool[3];
        static Vector3 mouse;
        static Vector2 mouseDelta;
        static readonly List<Touch> touchList = new List<Touch>();

        /// <summary>
        /// The setter ignores its value in this stub, unlike Unity, where it turns multi-touch on
        /// or off; the getter follows Application.isMobilePlatform.
        /// </summary>
        public static bool multiTouchEnabled { get { return Application.isMobilePlatform; } set { } }
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }
        public static bool GetMouseButton(int button) { return buttonHeld[button]; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int i) { return touchList[i]; }

        // ---- fed by the player (not Unity API) ----
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        /// <summary>The pointer goes down (or, with down false, up) at that screen point in this frame.</summary>
        public static void Pointer(Vector2 at, bool down)
        {
            mouseDelta = (Vector2)(at - (Vector2)mouse);
            mouse = at;
            buttonDown[0] = down; buttonUp[0] = !down; buttonHeld[0] = down;
            if (Application.isMobilePlatform)
                touchList.Add(new Touch { position = at, phase = down ? TouchPhase.Began : TouchPhase.Ended, tapCount = 1 });
        }
        /// <summary>The pointer, held, moves to that screen point in this frame.</summary>
        public static void Move(Vector2 to)
        {
            mouseDelta = to - (Vector2)mouse;
            mouse = to;
            buttonHeld[0] = true;
            if (Application.isMobilePlatform)
                touchList.Add(new Touch { position = to, deltaPosition = mouseDelta, deltaTime = Time.deltaTime, phase = TouchPhase.Moved });
        }

        internal static void NextFrame()
        {
            keysDown.Clear();
            buttonDown[0] = buttonUp[0] = false;
            mouseDelta = Vector2.zero;
            touchList.Clear();
        }
        internal static void Clear() { NextFrame(); buttonHeld[0] = false; mouse = Vector3.zero; }
    }
}
