// Stand-in for Unity's static services (own code; only the members the game calls): Time, Input,
// Application, PlayerPrefs, JsonUtility, Resources, Debug, SceneManager and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here, while Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        /// <summary>
        /// Unscaled time counted by the frame loop, not the wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        None,
        I,
        F5,
        F9,
        F12
    }

    public static class Input
    {
        public static bool anyKey
        {
            get { return Engine.KeysDown.Count > 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.KeysDown.Contains(key);
        }
    }

    public static class Application
    {
        /// <summary>
        /// This is the program's own folder without a trailing separator, not the Assets folder as
        /// in the Unity editor.
        /// </summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.json in the program's folder, read and written on every call.
    /// </summary>
    public static class PlayerPrefs
    {
        static string FilePath
        {
            get { return Path.Combine(Application.dataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, float> Read()
        {
            return File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(FilePath))
                : new Dictionary<string, float>();
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static float GetFloat(string key)
        {
            return Read().TryGetValue(key, out var value) ? value : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions Options(bool indented)
        {
            // Writes public fields and public properties, while Unity's JsonUtility writes only
            // public and SerializeField fields, never properties.
            return new JsonSerializerOptions { IncludeFields = true, WriteIndented = indented };
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint));
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Options(false));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> _assets = new Dictionary<string, List<Object>>();

        /// <summary>
        /// Not Unity API: the start program registers what the project's Resources folder holds.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            if (!_assets.ContainsKey(path)) _assets[path] = new List<Object>();
            _assets[path].Add(asset);
        }

        public static T Load<T>(string path) where T : Object
        {
            return LoadAll<T>(path).FirstOrDefault();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return _assets.TryGetValue(path, out var assets) ? assets.OfType<T>().ToArray() : new T[0];
        }
    }

    public static class Debug
    {
        /// <summary>
        /// False: the start program plays as a release build.
        /// </summary>
        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// Keeps neither bound, while Unity's RangeAttribute stores them in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Drops the type, so nothing is added, while Unity adds the required component along with
        /// the script.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public struct Scene
    {
        internal Scene(int buildIndex, string name)
        {
            this.buildIndex = buildIndex;
            this.name = name;
        }

        public int buildIndex { get; }
        public string name { get; }

        /// <summary>
        /// The scene's roots, inactive ones too; objects kept by DontDestroyOnLoad are not in it.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            return Engine.Objects.Where(go => go.transform.parent == null && !go._dontDestroy).ToArray();
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene> sceneUnloaded;

        internal static void Unloaded(Scene scene)
        {
            if (sceneUnloaded != null) sceneUnloaded(scene);
        }

        public static Scene GetActiveScene()
        {
            return Engine.ActiveScene;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName);
        }
    }
}
