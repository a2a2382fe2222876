// Plain stand-in for part of Unity's engine, written for this project: Time, Debug, Application, Screen,
// Random, LayerMask and Gizmos.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>The frame clock, advanced by Host.Step at a fixed frame rate.</summary>
    public static class Time
    {
        private static double now;
        private static double unscaledNow;
        private static double levelLoad;
        private static float delta;
        private static float unscaledDelta;
        private static int frames;
        private static float scale = 1f;
        internal static bool inFixedStep;

        internal static double Now
        {
            get { return now; }
        }

        internal static double UnscaledNow
        {
            get { return unscaledNow; }
        }

        /// <summary>Game time in seconds (scaled).</summary>
        public static float time
        {
            get { return (float)now; }
        }

        /// <summary>Game time in seconds as a double.</summary>
        public static double timeAsDouble
        {
            get { return now; }
        }

        /// <summary>Seconds of the last frame, scaled (fixedDeltaTime inside FixedUpdate).</summary>
        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : delta; }
        }

        /// <summary>Seconds of the last frame, unscaled.</summary>
        public static float unscaledDeltaTime
        {
            get { return unscaledDelta; }
        }

        /// <summary>Unscaled time in seconds.</summary>
        public static float unscaledTime
        {
            get { return (float)unscaledNow; }
        }

        /// <summary>Unscaled seconds since start (simulated, so runs are repeatable).</summary>
        public static float realtimeSinceStartup
        {
            get { return (float)unscaledNow; }
        }

        /// <summary>Game time since the active scene loaded.</summary>
        public static float timeSinceLevelLoad
        {
            get { return (float)(now - levelLoad); }
        }

        /// <summary>Speed of game time (0 pauses it).</summary>
        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        /// <summary>Frames run since start.</summary>
        public static int frameCount
        {
            get { return frames; }
        }

        /// <summary>Step of FixedUpdate in seconds of game time.</summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>Scaled seconds of the last frame, the same as deltaTime here.</summary>
        public static float smoothDeltaTime
        {
            get { return delta; }
        }

        internal static void Advance(double seconds)
        {
            unscaledDelta = (float)seconds;
            delta = (float)(seconds * scale);
            now += seconds * scale;
            unscaledNow += seconds;
            frames++;
        }

        internal static void MarkLevelLoad()
        {
            levelLoad = now;
        }

        internal static void ResetClock()
        {
            now = 0;
            unscaledNow = 0;
            levelLoad = 0;
            delta = 0f;
            unscaledDelta = 0f;
            frames = 0;
            scale = 1f;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }
    }

    /// <summary>Logging: each call prints one line through Host.Print.</summary>
    public static class Debug
    {
        /// <summary>Prints "[log] message".</summary>
        public static void Log(object message)
        {
            Host.Print("[log] " + Text(message));
        }

        /// <summary>Prints "[log] message".</summary>
        public static void Log(object message, Object context)
        {
            Log(message);
        }

        /// <summary>Prints a formatted "[log]" line.</summary>
        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        /// <summary>Prints "[warning] message".</summary>
        public static void LogWarning(object message)
        {
            Host.Print("[warning] " + Text(message));
        }

        /// <summary>Prints "[warning] message".</summary>
        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        /// <summary>Prints "[error] message".</summary>
        public static void LogError(object message)
        {
            Host.Print("[error] " + Text(message));
        }

        /// <summary>Prints "[error] message".</summary>
        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        /// <summary>Prints "[error] Type: message" and the stack trace to standard error.</summary>
        public static void LogException(Exception exception)
        {
            Host.Print("[error] " + exception.GetType().Name + ": " + exception.Message);
            Console.Error.WriteLine(exception);
        }

        /// <summary>Prints "[error] Type: message".</summary>
        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        /// <summary>Nothing is drawn.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f)
        {
        }

        /// <summary>Nothing is drawn.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f)
        {
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }

    /// <summary>The platform the player runs on.</summary>
    public enum RuntimePlatform
    {
        /// <summary>macOS editor.</summary>
        OSXEditor = 0,
        /// <summary>macOS player.</summary>
        OSXPlayer = 1,
        /// <summary>Windows player.</summary>
        WindowsPlayer = 2,
        /// <summary>Windows editor.</summary>
        WindowsEditor = 7,
        /// <summary>iOS.</summary>
        IPhonePlayer = 8,
        /// <summary>Android.</summary>
        Android = 11,
        /// <summary>Linux player.</summary>
        LinuxPlayer = 13,
        /// <summary>Linux editor.</summary>
        LinuxEditor = 16,
        /// <summary>WebGL.</summary>
        WebGLPlayer = 17
    }

    /// <summary>Facts about the running application; the host may set them.</summary>
    public static class Application
    {
        private static string persistentPath;

        /// <summary>
        /// Folder for saved data: UNITY_PERSISTENT_PATH, else ~/.party-game, unless the host sets another.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH");
                    persistentPath = !string.IsNullOrEmpty(env)
                        ? env
                        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".party-game");
                }
                return persistentPath;
            }
            set { persistentPath = value; }
        }

        /// <summary>The platform (LinuxPlayer unless the host sets another).</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>Always true in the player.</summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>Never the editor.</summary>
        public static bool isEditor
        {
            get { return false; }
        }

        /// <summary>Requested frame rate (the host's FrameRate decides).</summary>
        public static int targetFrameRate { get; set; } = -1;
    }

    /// <summary>The screen size in pixels (1920x1080 unless set).</summary>
    public static class Screen
    {
        /// <summary>Width in pixels.</summary>
        public static int width { get; private set; } = 1920;

        /// <summary>Height in pixels.</summary>
        public static int height { get; private set; } = 1080;

        /// <summary>Whether the player is full screen.</summary>
        public static bool fullScreen { get; set; } = true;

        /// <summary>Sets the screen size.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    /// <summary>Random numbers, seedable with InitState.</summary>
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>Seeds the generator so runs repeat.</summary>
        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        /// <summary>A float in [min, max] (both ends included).</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        /// <summary>An int in [min, max) (max excluded); min when max &lt;= min.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        }

        /// <summary>A float in [0, 1] (both ends included).</summary>
        public static float value
        {
            get { return (float)(rng.Next(0, 16777217) / 16777216.0); }
        }
    }

    /// <summary>A set of layers as a bit mask; converts to and from int.</summary>
    public struct LayerMask
    {
        private int mask;

        /// <summary>The bit mask.</summary>
        public int value
        {
            get { return mask; }
            set { mask = value; }
        }

        /// <summary>The mask's bits.</summary>
        public static implicit operator int(LayerMask m)
        {
            return m.mask;
        }

        /// <summary>A mask with those bits.</summary>
        public static implicit operator LayerMask(int bits)
        {
            LayerMask m = new LayerMask();
            m.mask = bits;
            return m;
        }

        /// <summary>The layer index of a name in Host.LayerNames, or -1.</summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(Host.LayerNames, layerName);
        }

        /// <summary>The name of a layer index, or "".</summary>
        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < Host.LayerNames.Length ? Host.LayerNames[layer] ?? "" : "";
        }

        /// <summary>The mask of the named layers (unknown names are skipped).</summary>
        public static int GetMask(params string[] layerNames)
        {
            int bits = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                {
                    bits |= 1 << layer;
                }
            }
            return bits;
        }
    }

    /// <summary>Editor gizmos: nothing is drawn.</summary>
    public static class Gizmos
    {
        /// <summary>Colour for the next gizmo.</summary>
        public static Color color { get; set; }

        /// <summary>Nothing is drawn.</summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
