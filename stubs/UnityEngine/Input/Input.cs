// A plain stand-in for part of Unity's engine (Input, Touch, TouchPhase, KeyCode), written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>What a finger did this frame.</summary>
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    /// <summary>One finger on the screen this frame.</summary>
    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 rawPosition { get; set; }

        public Vector2 deltaPosition { get; set; }

        public float deltaTime { get; set; }

        /// <summary>Number of taps (always 1 here).</summary>
        public int tapCount { get; set; }

        public TouchPhase phase { get; set; }
    }

    /// <summary>Keys of a keyboard.</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    /// <summary>Reads the host's fingers (Host.Press/Move/Release).</summary>
    public static class Input
    {
        static Input() => Host.Resetting += Clear;

        public static bool multiTouchEnabled { get; set; } = true;

        public static Vector3 mousePosition
        {
            get
            {
                Vector2 position = Host.FingerPosition(0);
                return new Vector3(position.x, position.y, 0f);
            }
        }

        public static int touchCount => CurrentTouches().Count;

        public static Touch[] touches => CurrentTouches().ToArray();

        public static bool GetMouseButton(int button) => button == 0 && Host.IsPressed(0);

        public static bool GetMouseButtonDown(int button) => button == 0 && Host.FingerDown(0);

        public static bool GetMouseButtonUp(int button) => button == 0 && Host.FingerUp(0);

        /// <summary>Whether the key went down this frame; there is no keyboard, so never.</summary>
        public static bool GetKeyDown(KeyCode key) => false;

        /// <summary>This frame's touches from the host's fingers, by finger id.</summary>
        private static List<Touch> CurrentTouches()
        {
            List<Touch> list = new List<Touch>();
            for (int finger = 0; finger < Host.FingerSlots; finger++)
            {
                bool down = Host.FingerDown(finger);
                bool up = Host.FingerUp(finger);
                bool pressed = Host.IsPressed(finger);
                if (!pressed && !up)
                {
                    continue;
                }
                Vector2 delta = Host.FingerDelta(finger);
                TouchPhase phase;
                if (down)
                {
                    phase = TouchPhase.Began;
                }
                else if (up)
                {
                    phase = TouchPhase.Ended;
                }
                else if (delta != Vector2.zero)
                {
                    phase = TouchPhase.Moved;
                }
                else
                {
                    phase = TouchPhase.Stationary;
                }
                Touch touch = new Touch();
                touch.fingerId = finger;
                touch.position = Host.FingerPosition(finger);
                touch.rawPosition = touch.position;
                touch.deltaPosition = delta;
                touch.deltaTime = Time.unscaledDeltaTime;
                touch.tapCount = 1;
                touch.phase = phase;
                list.Add(touch);
                if (!multiTouchEnabled)
                {
                    break;
                }
            }
            return list;
        }

        /// <summary>Back to the defaults (the host reset).</summary>
        private static void Clear() => multiTouchEnabled = true;
    }
}
