// Plain stand-in for the Unity 4 API: static services (Time, Random, PlayerPrefs, Resources, Debug, Application, SystemInfo).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
        public static int frameCount { get { return Engine.frame; } }
        public static float timeScale { get; set; } = 1;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int seed { set { rng = new System.Random(value); } }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        /// <summary>
        /// When max is below min, Next gets a negative bound and throws
        /// ArgumentOutOfRangeException, whereas Unity's Random.Range does not throw.
        /// </summary>
        public static int Range(int min, int max) { return min + rng.Next(max - min); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        // The host's prefs file (EngineHost.PrefsFile), or null: every key a line, key<TAB>int|float|string<TAB>value.
        internal static string file;
        internal static void Load(string path)
        {
            file = path;
            if (!System.IO.File.Exists(path)) return;
            foreach (string line in System.IO.File.ReadAllLines(path))
            {
                string[] f = line.Split(new[] { '\t' }, 3);
                prefs[f[0]] = f[1] == "int" ? int.Parse(f[2]) : f[1] == "float" ? (object)float.Parse(f[2], CultureInfo.InvariantCulture) : f[2];
            }
        }
        public static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in prefs)
                lines.Add(p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            System.IO.File.WriteAllLines(file, lines);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        // A prefab asked for as a component type gives that component of the prefab, as in Unity.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object a;
            if (!assets.TryGetValue(path, out a) || systemTypeInstance.IsInstanceOfType(a)) return a;
            // If the asset is not a GameObject and not of the asked type, this cast throws,
            // whereas Unity returns null.
            return ((GameObject)a).GetComponent(systemTypeInstance);
        }
        /// <summary>
        /// The body is empty in this stub, whereas Unity frees assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// This stub lets the value be set and gives NotReachable until it is, whereas in Unity it
        /// is read-only and reports the device's connection.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; }
        public static int targetFrameRate { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
    }
}
