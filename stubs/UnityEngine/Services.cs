// Stand-in for the Unity engine: Resources, PlayerPrefs, Application, Debug, Screen and the
// SceneManager, written from what the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>A prefab the host registered for the path.</summary>
        public static Object Load(string path) => Host.prefabs.TryGetValue(path, out Object prefab) ? prefab : null;

        /// <summary>An asset read once from Resources/&lt;path&gt;.json beside the program, with Unity's JSON rules.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (Host.assets.TryGetValue(path, out Object loaded))
                return (T)loaded;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
                return null;
            ScriptableObject asset = ScriptableObject.CreateInstance(typeof(T));
            asset.name = Path.GetFileName(path);
            using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file)))
                Fill(asset, json.RootElement);
            Host.assets[path] = asset;
            return (T)(Object)asset;
        }

        static void Fill(object target, JsonElement json)
        {
            foreach (FieldInfo f in Host.SerializedFields(target.GetType()))
                if (json.TryGetProperty(f.Name, out JsonElement value))
                    f.SetValue(target, Read(value, f.FieldType));
        }

        static object Read(JsonElement json, Type type)
        {
            if (type == typeof(string)) return json.GetString();
            if (type == typeof(bool)) return json.GetBoolean();
            if (type.IsEnum) return Enum.ToObject(type, json.GetInt32());
            if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type);
            if (type.IsArray)
            {
                object[] items = json.EnumerateArray().Select(item => Read(item, type.GetElementType())).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            object result = Activator.CreateInstance(type, true);
            if (result is IList list)
                foreach (JsonElement item in json.EnumerateArray())
                    list.Add(Read(item, type.GetGenericArguments()[0]));
            else
                Fill(result, json);
            return result;
        }
    }

    /// <summary>Kept in memory and written to PlayerPrefs.txt in Application.persistentDataPath on Save and on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs;
        static string loadedFrom;

        static Dictionary<string, int> Prefs
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                // Prefs are reread from the file whenever persistentDataPath names a different
                // folder, so they follow PERSISTENT_DATA_PATH; Unity keeps PlayerPrefs in a
                // per-platform store that does not follow that path.
                if (prefs == null || loadedFrom != file)
                {
                    loadedFrom = file;
                    prefs = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void DeleteAll() => Prefs.Clear();
        public static void Save() => File.WriteAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), Prefs.Select(p => p.Key + "=" + p.Value));
        internal static void Reload() => prefs = null;
    }

    public static class Application
    {
        /// <summary>The folder PERSISTENT_DATA_PATH names, else "persistent" in the working directory; made when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Debug
    {
        /// <summary>A release build.</summary>
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.WriteLine(message);
        internal static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Screen
    {
        /// <summary>
        /// Only stores the value here; in Unity, setting it also changes when the device's screen
        /// dims.
        /// </summary>
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene's objects go, except those kept, and the named scene is built.</summary>
        public static void LoadScene(string sceneName) => Host.nextScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
