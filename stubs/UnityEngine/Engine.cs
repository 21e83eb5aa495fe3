// Stand-in for the Unity engine (not served by any registry): time, keys, logging, saved
// preferences, JSON, attributes and the plain components that the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime, unscaledDeltaTime, time;
    }

    public enum KeyCode { Space, A }

    public static class Input
    {
        /// <summary>
        /// The host's: the keys held down.
        /// </summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// context is dropped. Unity uses it to link the message to that object in the editor
        /// console.
        /// </summary>
        public static void Log(object message, Object context) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("ERROR " + message);
    }

    public static class Application
    {
        /// <summary>
        /// PERSISTENT_DATA_PATH, else a folder under the user's local application data.
        /// </summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GamePlay");
    }

    /// <summary>
    /// Kept in PlayerPrefs.json under persistentDataPath, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string file;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != file)
                {
                    file = path;
                    prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static float GetFloat(string key, float defaultValue) => Prefs.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetInt(string key, int value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetFloat(string key, float value) => Prefs[key] = value.ToString("R", CultureInfo.InvariantCulture);

        public static void DeleteAll() => Prefs.Clear();

        public static void Save()
        {
            string json = JsonSerializer.Serialize(Prefs);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, json);
        }
    }

    /// <summary>
    /// Public fields only, never properties; enums as numbers.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if (info.Kind != JsonTypeInfoKind.Object)
                            return;
                        for (int i = info.Properties.Count - 1; i >= 0; i--)
                            if (info.Properties[i].AttributeProvider is PropertyInfo)
                                info.Properties.RemoveAt(i);
                    }
                }
            }
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is not stored, so adding a component here never adds the component it requires,
        /// as Unity does.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public class Camera : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// This only records the value and no animation plays. Unity passes the value to the
        /// controller's parameter, which drives its transitions.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Rigidbody2D : Component
    {
    }

    public class CanvasRenderer : Component
    {
    }

    /// <summary>
    /// A trigger box: offset from the object's origin and size, both scaled with the object.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }
}
