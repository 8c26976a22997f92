// Stand-in for the Unity engine (headless): PlayerPrefs kept in one text file, its path from UNITY_PLAYERPREFS (default playerprefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // One line per key: type letter (i, f, s), tab, key, tab, value; \ escapes tab, newline and itself.
        static Dictionary<string, object> prefs;

        static string path
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") is string p && p != "" ? p : "playerprefs.txt"; }
        }

        static Dictionary<string, object> all
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (!File.Exists(path)) return prefs;
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    string[] part = line.Split('\t');
                    if (part.Length != 3) continue;
                    string value = Unescape(part[2]);
                    if (part[0] == "i") prefs[Unescape(part[1])] = int.Parse(value, CultureInfo.InvariantCulture);
                    else if (part[0] == "f") prefs[Unescape(part[1])] = float.Parse(value, CultureInfo.InvariantCulture);
                    else prefs[Unescape(part[1])] = value;
                }
                return prefs;
            }
        }

        public static int GetInt(string key) { return all.TryGetValue(key, out object v) && v is int i ? i : 0; }

        public static float GetFloat(string key) { return all.TryGetValue(key, out object v) && v is float f ? f : 0f; }

        public static string GetString(string key) { return all.TryGetValue(key, out object v) && v is string s ? s : ""; }

        public static void SetInt(string key, int value) { all[key] = value; }

        public static void SetFloat(string key, float value) { all[key] = value; }

        public static void SetString(string key, string value) { all[key] = value ?? ""; }

        public static void DeleteAll() { all.Clear(); }

        public static void Save()
        {
            var text = new StringBuilder();
            foreach (KeyValuePair<string, object> p in all)
            {
                string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string value = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
                text.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
