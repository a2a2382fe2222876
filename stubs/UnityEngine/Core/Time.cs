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

        internal static double Now => now;

        internal static double UnscaledNow => unscaledNow;

        public static float time => (float)now;

        public static float deltaTime => inFixedStep ? fixedDeltaTime : delta;

        public static float unscaledDeltaTime => unscaledDelta;

        public static float unscaledTime => (float)unscaledNow;

        public static float timeScale
        {
            get => scale;
            set => scale = Math.Max(0f, value);
        }

        public static int frameCount => frames;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(double seconds)
        {
            unscaledDelta = (float)seconds;
            delta = (float)(seconds * scale);
            now += seconds * scale;
            unscaledNow += seconds;
            frames++;
        }

        internal static void MarkLevelLoad() => levelLoad = now;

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
        public static void Log(object message) => Host.Print("[log] " + Text(message));

        public static void LogWarning(object message) => Host.Print("[warning] " + Text(message));

        public static void LogError(object message) => Host.Print("[error] " + Text(message));

        public static void LogException(Exception exception)
        {
            Host.Print("[error] " + exception.GetType().Name + ": " + exception.Message);
            Console.Error.WriteLine(exception);
        }

        private static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    /// <summary>The platform the player runs on.</summary>
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    /// <summary>Facts about the running application; the host may set them.</summary>
    public static class Application
    {
        private static string persistentPath;

        /// <summary>Folder for saved data: UNITY_PERSISTENT_PATH, else ~/.party-game, unless the host sets another.</summary>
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
            set => persistentPath = value;
        }

        /// <summary>The platform (LinuxPlayer unless the host sets another).</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    }

    /// <summary>The screen size in pixels (1920x1080 unless set).</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        /// <summary>Whether the player is full screen.</summary>
        public static bool fullScreen { get; set; } = true;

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

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        }

        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        public static void InitState(int seed) => rng = new System.Random(seed);
    }

    /// <summary>A set of layers as a bit mask; converts to and from int.</summary>
    public struct LayerMask
    {
        private int mask;

        public static implicit operator int(LayerMask m) => m.mask;

        public static implicit operator LayerMask(int bits)
        {
            LayerMask m = new LayerMask();
            m.mask = bits;
            return m;
        }

        /// <summary>The layer index of a name in Host.LayerNames, or -1.</summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(Host.LayerNames, layerName);
    }

    /// <summary>Editor gizmos: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
