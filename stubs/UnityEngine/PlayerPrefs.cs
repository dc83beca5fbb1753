// Stand-in for the Unity engine's PlayerPrefs: key/value settings kept in a text file (UNITY_PLAYERPREFS, else ./PlayerPrefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // One line per key: escaped key, TAB, type letter (i, f, s), TAB, escaped value.
        static readonly object s_Lock = new object();
        static Dictionary<string, object> s_Values;
        static string s_LoadedPath;
        static bool s_Dirty;
        static bool s_HookedExit;

        static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");
                return Path.GetFullPath(p);
            }
        }

        // Loads the file when first used or when the path has changed since the last load.
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                // Unlike Unity, whose storage place is fixed, a change to UNITY_PLAYERPREFS
                // between calls makes the next access load the other file, and values set but not
                // yet saved under the old path are dropped without being written.
                if (s_Values != null && path == s_LoadedPath)
                    return s_Values;
                s_Values = Load(path);
                s_LoadedPath = path;
                s_Dirty = false;
                if (!s_HookedExit)
                {
                    // Unity writes the preferences when the application quits; do the same.
                    s_HookedExit = true;
                    AppDomain.CurrentDomain.ProcessExit += delegate { if (s_Dirty) Save(); };
                }
                return s_Values;
            }
        }

        static Dictionary<string, object> Load(string path)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(path))
                return values;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[0]);
                string text = Unescape(parts[2]);
                switch (parts[1])
                {
                    case "i":
                        values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    default:
                        values[key] = text;
                        break;
                }
            }
            return values;
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            lock (s_Lock)
            {
                Values[key] = value;
                s_Dirty = true;
            }
        }

        static bool TryGet(string key, out object value)
        {
            lock (s_Lock)
            {
                return Values.TryGetValue(key, out value);
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return TryGet(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return TryGet(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return TryGet(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            object v;
            return TryGet(key, out v);
        }

        /// <summary>Writes every key to the file.</summary>
        public static void Save()
        {
            lock (s_Lock)
            {
                Dictionary<string, object> values = Values;
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, object> kv in values)
                {
                    string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    string text = kv.Value is float
                        ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                        : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                    sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
                }
                string dir = Path.GetDirectoryName(s_LoadedPath);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                File.WriteAllText(s_LoadedPath, sb.ToString(), new UTF8Encoding(false));
                s_Dirty = false;
            }
        }
    }
}
