// Plain stand-in for part of Unity's engine, written for this project: Resources and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Loads assets by path: each is a blank placeholder named by the last path segment.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The placeholder of type T at that path (the same object each time).</summary>
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>The placeholder of that type at that path (the same object each time).</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // A path with no asset gives a new blank placeholder here, never null as in Unity. The
            // cache key joins the type and the path, so each type at one path gets its own object.
            string key = systemTypeInstance.FullName + "|" + path;
            Object found;
            if (loaded.TryGetValue(key, out found) && found)
            {
                return found;
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject go = Host.AsAsset(new GameObject(name));
                asset = systemTypeInstance == typeof(GameObject) ? (Object)go : go.AddComponent(systemTypeInstance);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = name;
            }
            loaded[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // This completes at once and unloads nothing, unlike Unity, which frees assets that
            // are no longer referenced.
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void Clear()
        {
            foreach (Object o in loaded.Values)
            {
                o.dead = true;
            }
            loaded.Clear();
        }
    }

    /// <summary>Saved key/value preferences, kept in &lt;Application.persistentDataPath&gt;/PlayerPrefs.txt.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        public static void SetInt(string key, int value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Data().TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Data().TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) => Data().ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Data().Remove(key))
            {
                Save();
            }
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Data())
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }

        /// <summary>Drops the values held in memory; the next access reads the file again.</summary>
        internal static void Forget()
        {
            values = null;
            loadedFrom = null;
        }

        private static void Set(string key, object value)
        {
            Data()[key] = value;
            // Every SetInt, SetString and DeleteKey writes the whole file at once here, while
            // Unity keeps changes in memory until Save is called or the application quits.
            Save();
        }

        private static Dictionary<string, object> Data()
        {
            string path = FilePath;
            if (values != null && loadedFrom == path)
            {
                return values;
            }
            values = new Dictionary<string, object>();
            loadedFrom = path;
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[0]);
                string text = Unescape(parts[2]);
                if (parts[1] == "int")
                {
                    values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                }
                else if (parts[1] == "float")
                {
                    values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    values[key] = text;
                }
            }
            return values;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
