// Small working replacement of the engine's PlayerPrefs: int, float and string values by key, kept in memory
// and written by Save() to the plain text file playerprefs.txt in Application.persistentDataPath.
// The file is read on first use (a missing file is empty prefs), and again whenever persistentDataPath
// changes. One entry a line: a type marker (i, f, s), a tab, the key, a tab, the value; backslash, tab and
// line breaks in keys and values are escaped, so any string comes back as it was.
// Host hooks: Save() (the host calls it when the application ends, as the engine saves on quit) and
// Reload() (reads the file again, dropping changes not saved).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string folder;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || folder != Application.persistentDataPath)
                    Reload();
                return values;
            }
        }

        static string FilePath { get { return Path.Combine(folder, "playerprefs.txt"); } }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>Writes every value to playerprefs.txt.</summary>
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in Values)
            {
                string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                string text = e.Value is float ? ((float)e.Value).ToString("R", CultureInfo.InvariantCulture)
                    : System.Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, sb.ToString());
        }

        /// <summary>Host hook: reads playerprefs.txt again; values not saved are dropped.</summary>
        public static void Reload()
        {
            folder = Application.persistentDataPath;
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[1]), text = Unescape(parts[2]);
                if (parts[0] == "i")
                    values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "f")
                    values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else
                    values[key] = text;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    sb.Append(s[i]);
                    continue;
                }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
