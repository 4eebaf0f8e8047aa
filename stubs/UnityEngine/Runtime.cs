// Stand-in for the Unity engine's runtime services (Debug, Application, Time, Screen, PlayerPrefs,
// Resources, ...): what the device or the engine would give is set by the host in example/.
// Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsPlayer,
        Android,
        IPhonePlayer,
    }

    public enum LogType
    {
        Error,
        Log,
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);

        public static void LogError(object message) => Write(message, LogType.Error);

        static void Write(object message, LogType type)
        {
            Console.WriteLine(message);
            Application.Log(message?.ToString(), type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static event Action quitting;

        public static string dataPath { get; set; }

        public static string persistentDataPath { get; set; }

        public static bool isPlaying { get; set; }

        public static RuntimePlatform platform { get; set; }

        /// <summary>
        /// The last address OpenURL was given; no browser is started here.
        /// </summary>
        public static string openedURL { get; private set; }

        /// <summary>
        /// Only raises quitting here and the run goes on, while a Unity player closes after Quit.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        /// <summary>
        /// The stack trace handed to listeners carries nothing here, while Unity passes the trace
        /// of the log call.
        /// </summary>
        internal static void Log(string message, LogType type) => logMessageReceived?.Invoke(message, "", type);

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine($"OpenURL: {url}");
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }

        public static float realtimeSinceStartup { get; set; }

        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width { get; set; }

        public static int height { get; set; }

        public static Rect safeArea { get; set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the machine name here, not the per-device identifier Unity reports.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;

        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);

        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);

        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);

        public static void SetString(string key, string value) => values[key] = value;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static bool HasKey(string key) => values.ContainsKey(key);
    }

    /// <summary>
    /// Hands back the game's assets that the host put under a path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var asset) ? asset as T : null;

        /// <summary>
        /// Loads at once and hands back a finished request, whereas Unity loads in the background
        /// and fills asset later.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load<T>(path) };
    }

    public class ResourceRequest
    {
        public Object asset { get; internal set; }
    }
}
