// Stand-in for the engine's Input, fed by the player through the public static hooks at the end
// (PressKey, SetMousePosition, SetMouseButton, SetScroll, SetTouches). Edges last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
        static readonly bool[] buttonDown = new bool[3], buttonHeld = new bool[3], buttonUp = new bool[3];
        static float scroll;
        static Touch[] currentTouches = new Touch[0];

        /// <summary>
        /// This is false in this stub whatever touches are fed in, where Unity reports whether the
        /// device supports touch.
        /// </summary>
        public static bool touchSupported { get { return false; } }
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return currentTouches.Length; } }

        public static Touch GetTouch(int index) { return currentTouches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
        public static bool GetMouseButton(int button) { return buttonHeld[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }
        /// <summary>
        /// Every axis but the scroll wheel reads 0 here, where Unity reads its configured axes such
        /// as Horizontal.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0f; }

        // ---- The player's hooks ----

        // Down and held this frame only.
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
            keysHeld.Add(key);
        }

        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        public static void SetMouseButton(int button, bool down)
        {
            if (buttonHeld[button] == down) return;
            buttonHeld[button] = down;
            if (down) buttonDown[button] = true;
            else buttonUp[button] = true;
        }

        public static void SetScroll(float delta) { scroll = delta; }

        public static void SetTouches(Touch[] newTouches) { currentTouches = newTouches ?? new Touch[0]; }

        // Called by Engine.Frame at the end of each frame.
        internal static void EndFrame()
        {
            keysHeld.ExceptWith(keysDown);
            keysDown.Clear();
            for (int i = 0; i < 3; i++) buttonDown[i] = buttonUp[i] = false;
            scroll = 0f;
        }

        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < 3; i++) buttonHeld[i] = false;
            mousePosition = default(Vector3);
            currentTouches = new Touch[0];
        }
    }
}
