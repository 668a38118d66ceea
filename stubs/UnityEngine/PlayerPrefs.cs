// Plain stand-in for Unity's PlayerPrefs (UnityEngine): saved values with Unity's defaults, kept
// in a file between runs of the host. Not Unity itself.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>Host side: the file that Save writes and Load reads; none keeps them in memory.</summary>
        public static string path;

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, "");
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;

        public static void DeleteAll()
        {
            values.Clear();
        }

        /// <summary>Writes a line per key: its type, name and value.</summary>
        public static void Save()
        {
            if (path != null)
            {
                File.WriteAllLines(path, values.Select(p => string.Join("\t", p.Value.GetType().Name, p.Key, System.Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
            }
        }

        /// <summary>Host side: reads back what Save wrote.</summary>
        public static void Load(string file)
        {
            path = file;
            values.Clear();
            foreach (var line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                var part = line.Split('\t', 3);
                values[part[1]] = part[0] == "Int32" ? int.Parse(part[2], CultureInfo.InvariantCulture)
                    : part[0] == "Single" ? float.Parse(part[2], CultureInfo.InvariantCulture)
                    : (object)part[2];
            }
        }
    }
}
