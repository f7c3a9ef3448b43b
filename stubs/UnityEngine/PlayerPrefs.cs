// Stand-in for the Unity engine (PlayerPrefs), written for this project; not Unity's code.
// Values live in <persistentDataPath>/playerprefs.json, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        private static string _loadedFolder;

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Prefs().TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Prefs().TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Prefs().TryGetValue(key, out object value) && value is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return Prefs().ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Prefs().Remove(key))
            {
                Write();
            }
        }

        public static void DeleteAll()
        {
            Prefs().Clear();
            Write();
        }

        public static void Save()
        {
            Prefs();
            Write();
        }

        // Forgets the cache so the next access reads the file again (Host.Quit).
        internal static void Unload()
        {
            _loadedFolder = null;
            Values.Clear();
        }

        private static void Set(string key, object value)
        {
            Prefs()[key] = value;
            // Unity keeps changes in memory until Save or a normal quit, so in Unity a crash can
            // lose them, while here each change is already on disk.
            Write();
        }

        // (Re)loads whenever persistentDataPath differs from the folder last loaded.
        private static Dictionary<string, object> Prefs()
        {
            // Unity keeps PlayerPrefs in a platform store, such as the Windows registry, and not
            // in a file under persistentDataPath, so pointing that path at another folder here
            // switches to another set of values.
            string folder = Application.persistentDataPath;
            if (folder != _loadedFolder)
            {
                Values.Clear();
                _loadedFolder = folder;
                string path = Path.Combine(folder, FileName);
                if (File.Exists(path))
                {
                    foreach (JProperty property in JObject.Parse(File.ReadAllText(path)).Properties())
                    {
                        JToken token = property.Value;
                        if (token.Type == JTokenType.Integer)
                        {
                            Values[property.Name] = token.Value<int>();
                        }
                        else if (token.Type == JTokenType.Float)
                        {
                            Values[property.Name] = token.Value<float>();
                        }
                        else if (token.Type == JTokenType.String)
                        {
                            Values[property.Name] = token.Value<string>();
                        }
                    }
                }
            }
            return Values;
        }

        private static void Write()
        {
            File.WriteAllText(Path.Combine(_loadedFolder, FileName), JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }
}
