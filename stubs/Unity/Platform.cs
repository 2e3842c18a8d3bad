// Stand-in for the game engine's platform classes (Time, Input, Screen, Application, Debug,
// PlayerPrefs, SceneManager): the members that src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, LeftArrow, RightArrow }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1f;
        public static float time => (float)now;
        public static float deltaTime => 0.02f * timeScale;
        public static float unscaledDeltaTime => 0.02f;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && touches.Length > 0;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Arrow keys for Horizontal; a finger's drag in pixels × 0.1 for the mouse axes.</summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0),
            "Mouse X" => touches.Length > 0 ? touches[0].deltaPosition.x * 0.1f : 0,
            "Mouse Y" => touches.Length > 0 ? touches[0].deltaPosition.y * 0.1f : 0,
            _ => 0
        };

        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void Quit()
        {
            StandIn.Print("[quit]");
            StandIn.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => StandIn.Print("[log] " + message);
        public static void LogWarning(object message) => StandIn.Print("[warning] " + message);
        public static void LogError(object message) => StandIn.Print("[error] " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder: read when first used, written by Save.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;
        static string file;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    file = Path.GetFullPath("PlayerPrefs.txt");
                    values = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save()
        {
            var lines = Values.Select(p => p.Key + "=" + p.Value).ToList();
            File.WriteAllLines(file, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Loads at the end of the frame, through the builder added under that name.</summary>
        public static void LoadScene(string sceneName) => StandIn.pendingScene = sceneName;

        internal static void Raise() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);
    }
}
