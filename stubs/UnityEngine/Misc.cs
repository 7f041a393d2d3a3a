// Stands in for the Unity engine (part 8: Time, Debug, Application, PlayerPrefs, input, attributes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)UnityHost.now; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message?.ToString() ?? "Null"); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Log("Warning: " + (message?.ToString() ?? "Null")); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Log("Error: " + (message?.ToString() ?? "Null")); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception)
        {
            LogError(string.Join("\n", exception.ToString().Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains(" InvokeStub_") && !l.Contains(" UnityEngine.UnityHost."))));
        }
    }

    public static class Application
    {
        static string dataPath;
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath ??= Path.Combine(Path.GetTempPath(), "unity-stand-in")); return dataPath; }
            set { dataPath = value; }
        }
        public static int loadedLevel { get; internal set; }
        public static bool isPlaying { get { return true; } }
        public static void LoadLevel(int index) { UnityHost.LoadLevel(index); }
        public static void Quit() { Console.Out.WriteLine("Application.Quit"); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var e in JsonSerializer.Deserialize<Dictionary<string, string[]>>(System.IO.File.ReadAllText(File)))
                        prefs[e.Key] = e.Value[0] == "i" ? int.Parse(e.Value[1], CultureInfo.InvariantCulture)
                            : e.Value[0] == "f" ? float.Parse(e.Value[1], CultureInfo.InvariantCulture) : (object)e.Value[1];
                return prefs;
            }
        }
        internal static void ClearMemory() { prefs = new Dictionary<string, object>(); }
        static T Get<T>(string key, T defaultValue) { return Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.Remove(key); }
        public static void DeleteAll() { Prefs.Clear(); }
        public static void Save()
        {
            var saved = new Dictionary<string, string[]>();
            foreach (var e in Prefs)
                saved[e.Key] = new[] { e.Value is int ? "i" : e.Value is float ? "f" : "s", Convert.ToString(e.Value, CultureInfo.InvariantCulture) };
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(saved));
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public class TouchScreenKeyboard
    {
        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get; set; }
        public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard { text = text, active = true }; }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { public readonly float height; public SpaceAttribute() { height = 8f; } public SpaceAttribute(float height) { this.height = height; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
