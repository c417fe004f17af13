// Stand-in for the Unity engine: saved settings, in memory and, once the host names a file, kept in it as JSON.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private static string _file;

        public static string GetString(string key)
        {
            return _values.TryGetValue(key, out object value) && value is string text ? text : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
            Save();
        }

        public static int GetInt(string key)
        {
            return _values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        /// <summary>
        /// The host's own addition: reads the values saved in the file and saves every change there.
        /// </summary>
        public static void UseFile(string path)
        {
            _file = path;
            _values.Clear();
            if (File.Exists(path))
            {
                foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                {
                    _values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
                }
            }
        }

        private static void Save()
        {
            if (_file != null)
            {
                File.WriteAllText(_file, JsonSerializer.Serialize(_values));
            }
        }
    }
}
