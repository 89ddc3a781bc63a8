// Stand-in for the Unity engine's static services: the host sets the paths, the platform, the
// screen and the input; PlayerPrefs live in memory; Resources gives blank placeholders named by
// their path, since the game's art and prefabs are not here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; }

        public static string streamingAssetsPath { get; set; }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// What the game asked to open, in order; nothing is opened.
        /// </summary>
        public static List<string> OpenedURLs { get; } = new List<string>();

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> Ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Ints[key] = value;

        public static void Save()
        {
        }

        public static void DeleteAll() => Ints.Clear();
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var placeholder = typeof(T) == typeof(GameObject) ? new GameObject(path, false) : (Object)Activator.CreateInstance(typeof(T), true);
            placeholder.name = path;
            return (T)placeholder;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;

        public static int height { get; set; } = 1920;
    }

    /// <summary>
    /// The pointer and scroll state that the host sets before a frame.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<int> PressedButtons = new HashSet<int>();
        private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) => PressedButtons.Contains(button);

        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out var value) ? value : 0f;

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed) PressedButtons.Add(button);
            else PressedButtons.Remove(button);
        }

        public static void SetAxis(string axisName, float value) => Axes[axisName] = value;

        internal static void Reset()
        {
            PressedButtons.Clear();
            Axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Reads a local file at once; only the Android copy of the databases uses it. It holds no
    /// native request, so disposing it releases nothing.
    /// </summary>
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            bytes = File.ReadAllBytes(url);
        }

        public bool isDone => true;

        public byte[] bytes { get; }

        public void Dispose()
        {
        }
    }
}
