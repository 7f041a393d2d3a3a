// Stands in for the Unity engine: Time, Debug, Application, PlayerPrefs, input, attributes.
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
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message?.ToString() ?? "Null"); }
        /// <summary>
        /// Warnings and errors go to standard output as plain lines marked only by a text prefix,
        /// whereas Unity keeps the message unchanged and tags it with a log type.
        /// </summary>
        public static void LogWarning(object message) { Log("Warning: " + (message?.ToString() ?? "Null")); }
        public static void LogError(object message) { Log("Error: " + (message?.ToString() ?? "Null")); }
        public static void LogException(Exception exception)
        {
            LogError(string.Join("\n", exception.ToString().Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains(" InvokeStub_") && !l.Contains(" UnityEngine.UnityHost."))));
        }
    }

    public static class Application
    {
        static string dataPath;
        /// <summary>
        /// Defaults to a folder under the system temp path, created on every read, and can be set,
        /// unlike Unity's read-only per-application path.
        /// </summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath ??= Path.Combine(Path.GetTempPath(), "unity-stand-in")); return dataPath; }
            set { dataPath = value; }
        }
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) { UnityHost.LoadLevel(index); }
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
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static string GetString(string key) { return Get(key, ""); }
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
        /// <summary>
        /// Always the zero vector here, since nothing assigns it, unlike Unity, which reports the
        /// current pointer position.
        /// </summary>
        public static Vector3 mousePosition { get; }
    }

    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard open;
        public string text { get; set; }
        public static TouchScreenKeyboard Open(string text) { return open = new TouchScreenKeyboard { text = text }; }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube }
}
