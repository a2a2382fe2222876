// A plain stand-in for part of Unity's engine (Input, Touch, TouchPhase, KeyCode), written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// What a finger did this frame.
    /// </summary>
    public enum TouchPhase
    {
        /// <summary>The finger touched the screen this frame.</summary>
        Began = 0,
        /// <summary>The finger moved this frame.</summary>
        Moved = 1,
        /// <summary>The finger is down and did not move this frame.</summary>
        Stationary = 2,
        /// <summary>The finger was lifted this frame.</summary>
        Ended = 3,
        /// <summary>The system cancelled the touch (never raised here).</summary>
        Canceled = 4
    }

    /// <summary>
    /// One finger on the screen this frame.
    /// </summary>
    public struct Touch
    {
        /// <summary>The finger's id, stable while it stays down.</summary>
        public int fingerId { get; set; }

        /// <summary>Position in screen pixels, origin bottom left.</summary>
        public Vector2 position { get; set; }

        /// <summary>Position in screen pixels, as reported by the device.</summary>
        public Vector2 rawPosition { get; set; }

        /// <summary>Movement since the previous frame, in pixels.</summary>
        public Vector2 deltaPosition { get; set; }

        /// <summary>Time since the previous change of this touch.</summary>
        public float deltaTime { get; set; }

        /// <summary>Number of taps (always 1 here).</summary>
        public int tapCount { get; set; }

        /// <summary>What the finger did this frame.</summary>
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Keys of a keyboard. No keyboard exists here, so no key is ever down.
    /// </summary>
    public enum KeyCode
    {
        /// <summary>No key.</summary>
        None = 0,
        /// <summary>Backspace.</summary>
        Backspace = 8,
        /// <summary>Tab.</summary>
        Tab = 9,
        /// <summary>Return.</summary>
        Return = 13,
        /// <summary>Escape.</summary>
        Escape = 27,
        /// <summary>Space.</summary>
        Space = 32,
        /// <summary>Digit keys.</summary>
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        /// <summary>Letter keys.</summary>
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        /// <summary>Delete.</summary>
        Delete = 127,
        /// <summary>Arrow keys.</summary>
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        /// <summary>Mouse buttons.</summary>
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    /// <summary>
    /// Reads the host's fingers (Host.Press/Move/Release). Finger 0 is also the mouse: its
    /// position is mousePosition and its press is mouse button 0. The host applies finger events
    /// at the start of a frame and keeps what changed in that frame (down, up, delta).
    /// </summary>
    public static class Input
    {
        static Input()
        {
            Host.Resetting += Clear;
        }

        /// <summary>
        /// Whether more than one finger is reported. When false only the first finger counts.
        /// </summary>
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>Touch input exists (the host's fingers).</summary>
        public static bool touchSupported
        {
            get { return true; }
        }

        /// <summary>A mouse exists (finger 0 stands in for it).</summary>
        public static bool mousePresent
        {
            get { return true; }
        }

        /// <summary>Finger 0's position in screen pixels (z is 0).</summary>
        public static Vector3 mousePosition
        {
            get
            {
                Vector2 position = Host.FingerPosition(0);
                return new Vector3(position.x, position.y, 0f);
            }
        }

        /// <summary>Number of fingers reported this frame (those lifted this frame included).</summary>
        public static int touchCount
        {
            get { return CurrentTouches().Count; }
        }

        /// <summary>Every finger reported this frame.</summary>
        public static Touch[] touches
        {
            get { return CurrentTouches().ToArray(); }
        }

        /// <summary>The index-th finger reported this frame.</summary>
        public static Touch GetTouch(int index)
        {
            List<Touch> list = CurrentTouches();
            if (index < 0 || index >= list.Count)
            {
                throw new System.ArgumentException("Index out of bounds.");
            }
            return list[index];
        }

        /// <summary>Whether the mouse button (0 = finger 0) is held.</summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && Host.IsPressed(0);
        }

        /// <summary>Whether the mouse button (0 = finger 0) went down this frame.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Host.FingerDown(0);
        }

        /// <summary>Whether the mouse button (0 = finger 0) went up this frame.</summary>
        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && Host.FingerUp(0);
        }

        /// <summary>Whether the key is held; there is no keyboard, so never.</summary>
        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        /// <summary>Whether the key went down this frame; there is no keyboard, so never.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        /// <summary>Whether the key went up this frame; there is no keyboard, so never.</summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        /// <summary>
        /// This frame's touches from the host's fingers, by finger id: Began when the finger went
        /// down this frame, Ended when it was lifted this frame, Moved or Stationary while held.
        /// </summary>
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
        private static void Clear()
        {
            multiTouchEnabled = true;
        }
    }
}
