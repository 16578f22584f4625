// Stand-in for the engine's Application, PlayerPrefs (a JSON file under persistentDataPath, written on every change) and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Data = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            // Only ints and strings exist here, and every stored number reads back as an int. The
            // engine's GetFloat and SetFloat are not offered.
            s_Data = !File.Exists(FilePath) ? new Dictionary<string, object>() :
                JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                    .ToDictionary(p => p.Key, p => p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString());
        }

        public static int GetInt(string key, int defaultValue = 0) => s_Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => s_Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => s_Data.ContainsKey(key);
        public static void SetInt(string key, int value) { s_Data[key] = value; Save(); }
        public static void SetString(string key, string value) { s_Data[key] = value; Save(); }
        public static void DeleteKey(string key) { s_Data.Remove(key); Save(); }
        public static void DeleteAll() { s_Data.Clear(); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Data));
    }

    public static class Resources
    {
        internal static string s_Folder;
        internal static Dictionary<(Type, string), Object> s_Loaded = new Dictionary<(Type, string), Object>();

        // A TextAsset is read from <folder>/<path>.<any extension> (null when missing); any other asset is a blank one named after the path.
        public static T Load<T>(string path) where T : Object
        {
            if (!s_Loaded.TryGetValue((typeof(T), path), out var o))
            {
                if (typeof(T) == typeof(TextAsset))
                {
                    var f = Directory.GetFiles(Path.Combine(s_Folder, Path.GetDirectoryName(path)), Path.GetFileName(path) + ".*").FirstOrDefault();
                    o = f == null ? null : new TextAsset(File.ReadAllText(f));
                }
                else o = Activator.CreateInstance<T>();
                if (o != null) o.name = path;
                s_Loaded[(typeof(T), path)] = o;
            }
            return (T)o;
        }
    }
}
