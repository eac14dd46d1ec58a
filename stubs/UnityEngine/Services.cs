// A plain stand-in for the Unity engine: input, time, screen, saved preferences, the application,
// the log and the coroutine types.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // Set by the start for one frame at a time.
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static bool mouseDown;
        internal static Vector3 mouse;

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(string name) { return keys.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static Vector3 mousePosition { get { return mouse; } }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed here; in Unity, Screen.width and height are read-only and report
        /// the real window.
        /// </summary>
        public static int width = 1120;
        public static int height = 640;
    }

    // Kept in a key=value text file named by PLAYERPREFS (default PlayerPrefs.txt).
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> values;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, int> Values()
        {
            if (loadedFrom == Path) return values;
            loadedFrom = Path;
            values = new Dictionary<string, int>();
            if (File.Exists(loadedFrom))
                foreach (string line in File.ReadAllLines(loadedFrom))
                {
                    string[] pair = line.Split('=');
                    if (pair.Length == 2) values[pair[0]] = int.Parse(pair[1]);
                }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        // The file is written only when a value changes (the finished screens set theirs every frame).
        public static void SetInt(string key, int value)
        {
            if (GetInt(key, value + 1) == value) return;
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
            // The file is written on every change, where Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(loadedFrom, lines);
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;

        // Loads at the end of the frame, from the build list the start registers.
        public static void LoadLevel(string name)
        {
            int index = Engine.levels.IndexOf(name);
            if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded");
            else Engine.pendingLevel = name;
        }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.levels.Count) Debug.LogError("Level " + index + " couldn't be loaded");
            else Engine.pendingLevel = Engine.levels[index];
        }

        public static void Quit() { Debug.Log("quit"); Engine.quit = true; }
        /// <summary>
        /// This stub only logs the address and opens nothing, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(Convert.ToString(message)); }
        public static void LogError(object message) { Engine.Log("error: " + message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal double wakeAt;
    }
}
