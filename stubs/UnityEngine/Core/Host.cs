// Plain stand-in for part of Unity's engine, written for this project: the host side of the player loop.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What Unity's player does around the game's scripts.</summary>
    public static class Host
    {
        /// <summary>Number of fingers the host can move (0 is also the mouse).</summary>
        public const int FingerSlots = 10;

        /// <summary>Frames per second of Step().</summary>
        public static float FrameRate = 30f;

        /// <summary>Where Print sends each line (besides Lines).</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>Every line printed since the last Reset.</summary>
        public static List<string> Lines = new List<string>();

        /// <summary>Layer names as the project settings give them; LayerMask reads them.</summary>
        public static string[] LayerNames = DefaultLayerNames();

        /// <summary>Raised by Reset after everything is cleared (DOTween kills its tweens here).</summary>
        public static event Action Resetting;

        /// <summary>Raised each frame after Update, coroutines and Invokes, before LateUpdate.</summary>
        public static event Action FrameUpdate;

        /// <summary>Raised after each FixedUpdate round (the physics step hooks in here).</summary>
        public static event Action FixedStep;

        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly FingerState[] fingers = new FingerState[FingerSlots];
        private static readonly List<QueuedFinger> fingerQueue = new List<QueuedFinger>();
        private static string pendingScene;
        private static readonly List<AsyncOperation> pendingAsync = new List<AsyncOperation>();
        private static double fixedAccumulator;
        private static int buildDepth;

        /// <summary>True while a scene builder runs (Awake/OnEnable are deferred until it returns).</summary>
        public static bool IsBuilding => buildDepth > 0;

        /// <summary>Registers the builder that creates a scene's objects when the scene loads.</summary>
        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// <summary>Appends a line to Lines and hands it to Output.</summary>
        public static void Print(string line)
        {
            Lines.Add(line);
            if (Output != null)
            {
                Output(line);
            }
        }

        /// <summary>Turns a hierarchy into a prefab-like asset: outside every scene, no messages, not found.</summary>
        public static GameObject AsAsset(GameObject go)
        {
            Engine.MakeAsset(go);
            return go;
        }

        /// <summary>Runs frames for that many unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * FrameRate - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>Runs exactly one frame in Unity's order.</summary>
        public static void Step()
        {
            // 1. scene loading
            DoPendingLoad();

            // 2. time
            Time.Advance(1.0 / FrameRate);

            // 3. input
            ApplyFingers();

            // 4. fixed update and physics
            Engine.RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Engine.SendToAll("FixedUpdate");
                    if (FixedStep != null)
                    {
                        Engine.Guard(FixedStep);
                    }
                }
                finally
                {
                    Time.inFixedStep = false;
                }
                Coroutines.Resume(Coroutines.Phase.FixedUpdate);
            }

            // 5. Start, Update, coroutines, Invoke
            Engine.RunStarts();
            Engine.SendToAll("Update");
            Coroutines.Resume(Coroutines.Phase.Update);
            Coroutines.RunInvokes();

            // 6. tweens and animators
            if (FrameUpdate != null)
            {
                Engine.Guard(FrameUpdate);
            }

            // 7. LateUpdate
            Engine.SendToAll("LateUpdate");

            // 8. end of frame
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            Engine.FlushDestroyed();
            AdvanceAsync();
        }

        /// <summary>Destroys every object (scenes, DontDestroyOnLoad, assets), clears pending loads, time, fingers and Lines, then raises Resetting.</summary>
        public static void Reset()
        {
            Engine.DestroyEverything();
            pendingScene = null;
            pendingAsync.Clear();
            fixedAccumulator = 0;
            buildDepth = 0;
            Time.ResetClock();
            for (int i = 0; i < FingerSlots; i++)
            {
                fingers[i] = new FingerState();
            }
            fingerQueue.Clear();
            Resources.Clear();
            PlayerPrefs.Forget();
            SceneManager.ResetScenes();
            Lines.Clear();
            if (Resetting != null)
            {
                Resetting();
            }
        }

        #region Scenes

        internal static void RequestLoad(string name) => pendingScene = name;

        internal static void RequestLoadAsync(AsyncOperation op) => pendingAsync.Add(op);

        private static void DoPendingLoad()
        {
            string name = pendingScene;
            AsyncOperation done = null;
            pendingScene = null;
            if (name == null)
            {
                foreach (AsyncOperation op in pendingAsync)
                {
                    if (op.progress >= 0.9f && op.allowSceneActivation)
                    {
                        done = op;
                        name = op.sceneName;
                        break;
                    }
                }
                if (done == null)
                {
                    return;
                }
            }
            pendingAsync.Remove(done);
            Engine.UnloadActiveScene();
            SceneManager.Activate(name);
            Action build;
            if (!builders.TryGetValue(name, out build))
            {
                Print("[warning] Scene '" + name + "' has no registered builder; it loads empty");
            }
            Build(build);
            Print("[scene] " + name);
            if (done != null)
            {
                done.Complete();
            }
        }

        /// <summary>Runs code like a builder: Awake/OnEnable of the objects it creates wait until it returns.</summary>
        internal static void Build(Action build)
        {
            buildDepth++;
            Engine.BeginDefer();
            try
            {
                if (build != null)
                {
                    build();
                }
            }
            finally
            {
                buildDepth--;
                Engine.EndDefer();
            }
        }

        private static void AdvanceAsync()
        {
            foreach (AsyncOperation op in pendingAsync)
            {
                if (op.started)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                }
                op.started = true;
            }
        }

        #endregion

        #region Fingers

        private enum FingerEvent
        {
            Press,
            Move,
            Release
        }

        private struct QueuedFinger
        {
            public int Finger;
            public FingerEvent Event;
            public Vector2 Position;
        }

        private struct FingerState
        {
            public bool Pressed;
            public bool Down;
            public bool Up;
            public Vector2 Position;
            public Vector2 Delta;
        }

        /// <summary>Puts a finger down at a screen point (pixels, origin bottom-left) at the start of the next Step.</summary>
        public static void Press(int finger, Vector2 screen)
        {
            fingerQueue.Add(new QueuedFinger { Finger = finger, Event = FingerEvent.Press, Position = screen });
        }

        /// <summary>Moves a finger to a screen point at the start of the next Step.</summary>
        public static void Move(int finger, Vector2 screen)
        {
            fingerQueue.Add(new QueuedFinger { Finger = finger, Event = FingerEvent.Move, Position = screen });
        }

        /// <summary>Lifts a finger at the start of the next Step.</summary>
        public static void Release(int finger)
        {
            fingerQueue.Add(new QueuedFinger { Finger = finger, Event = FingerEvent.Release, Position = Vector2.zero });
        }

        /// <summary>Where the finger is (or was last).</summary>
        public static Vector2 FingerPosition(int finger) => fingers[finger].Position;

        /// <summary>Whether the finger is down.</summary>
        public static bool IsPressed(int finger) => fingers[finger].Pressed;

        /// <summary>Whether the finger went down in this frame (touch phase Began).</summary>
        public static bool FingerDown(int finger) => fingers[finger].Down;

        /// <summary>Whether the finger was lifted in this frame (touch phase Ended).</summary>
        public static bool FingerUp(int finger) => fingers[finger].Up;

        /// <summary>How far the finger moved in this frame (touch phase Moved when not zero).</summary>
        public static Vector2 FingerDelta(int finger) => fingers[finger].Delta;

        // Queued finger events apply in order; after a down or up, that finger's later events wait a frame (a tap takes two).
        private static void ApplyFingers()
        {
            bool[] changed = new bool[FingerSlots];
            for (int i = 0; i < FingerSlots; i++)
            {
                fingers[i].Down = false;
                fingers[i].Up = false;
                fingers[i].Delta = Vector2.zero;
            }
            int used = 0;
            for (; used < fingerQueue.Count; used++)
            {
                int f = fingerQueue[used].Finger;
                FingerEvent e = fingerQueue[used].Event;
                Vector2 p = fingerQueue[used].Position;
                if (changed[f])
                {
                    break;
                }
                if (e == FingerEvent.Press)
                {
                    if (!fingers[f].Pressed)
                    {
                        fingers[f].Pressed = true;
                        fingers[f].Down = true;
                        changed[f] = true;
                    }
                    else
                    {
                        fingers[f].Delta += p - fingers[f].Position;
                    }
                    fingers[f].Position = p;
                }
                else if (e == FingerEvent.Move)
                {
                    if (fingers[f].Pressed && !fingers[f].Down)
                    {
                        fingers[f].Delta += p - fingers[f].Position;
                    }
                    fingers[f].Position = p;
                }
                else if (fingers[f].Pressed)
                {
                    fingers[f].Pressed = false;
                    fingers[f].Up = true;
                    changed[f] = true;
                }
            }
            fingerQueue.RemoveRange(0, used);
        }

        #endregion

        private static string[] DefaultLayerNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }
    }
}
