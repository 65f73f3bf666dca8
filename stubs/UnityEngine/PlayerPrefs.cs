// Stand-in for the Unity engine: PlayerPrefs kept in a file, so they last between runs as on a device.
// The file is the setting PLAYERPREFS_FILE (default: playerprefs.txt in the working folder); one "key<TAB>value"
// a line, with tabs, newlines and backslashes escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly object sync = new object();

        private static Dictionary<string, string> values;

        private static string path;

        public static int GetInt(string key, int defaultValue = 0)
        {
            string s = Get(key);
            // Values are kept untyped in this stub, so a key stored by SetString as digits comes
            // back from GetInt; Unity keeps each key's type, and GetInt returns the default for a
            // string key.
            return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key) ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        public static bool HasKey(string key)
        {
            return Get(key) != null;
        }

        /// <summary>
        /// Does nothing in this stub, because every Set already rewrites the whole file; in Unity,
        /// Save is what writes changed prefs to disk.
        /// </summary>
        public static void Save()
        {
        }

        /// <summary>Forgets what was read, so the next call reads the file again (another run's file, say).</summary>
        public static void Reload()
        {
            lock (sync)
            {
                values = null;
            }
        }

        private static string Get(string key)
        {
            lock (sync)
            {
                Load();
                return values.TryGetValue(key, out string v) ? v : null;
            }
        }

        private static void Set(string key, string value)
        {
            lock (sync)
            {
                Load();
                values[key] = value;
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> kv in values)
                {
                    sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
                }
                File.WriteAllText(path, sb.ToString());
            }
        }

        private static void Load()
        {
            if (values != null)
            {
                return;
            }
            path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            if (string.IsNullOrEmpty(path))
            {
                path = "playerprefs.txt";
            }
            values = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab >= 0)
                    {
                        values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                }
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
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
