// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, PlayerPrefs,
// Debug and the script attributes, with only the members the project calls. Sounds, animations and
// URLs are not played or opened: they are logged to standard error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode { Space = 32 }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
        public float deltaTime;
    }

    /// <summary>A touch also drives the mouse, as on a phone; Down and Up last one frame.</summary>
    public static class Input
    {
        static Vector3 mouse;
        static bool down, held, up;
        static KeyCode? keyUp;
        static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only button 0 ever reports in this stub, while Unity also tracks the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyUp(KeyCode key) { return keyUp == key; }

        internal static void Pointer(TouchPhase phase, Vector2 position)
        {
            Vector2 delta = phase == TouchPhase.Began ? Vector2.zero : position - (Vector2)mouse;
            mouse = position;
            down = phase == TouchPhase.Began;
            up = phase == TouchPhase.Ended;
            held = !up;
            touches.Clear();
            touches.Add(new Touch { phase = phase, position = position, deltaPosition = delta, deltaTime = Engine.FrameTime });
        }

        internal static void KeyUp(KeyCode key) { keyUp = key; }

        internal static void EndFrame()
        {
            down = up = false;
            keyUp = null;
            touches.Clear();
            if (held) touches.Add(new Touch { phase = TouchPhase.Stationary, position = mouse, deltaTime = Engine.FrameTime });
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 in this stub, whatever the display, while Unity reports the current
        /// screen or window size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static string loadedLevelName { get { return Engine.SceneName(Engine.loadedLevel); } }

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }

        public static void LoadLevel(string name)
        {
            if (Engine.SceneIndex(name) < 0) Debug.LogError("Scene '" + name + "' is not in the build");
            else LoadLevel(Engine.SceneIndex(name));
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Open(string text)
        {
            Debug.Log("TouchScreenKeyboard.Open");
            return new TouchScreenKeyboard();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, so adding a script adds none of the components it requires,
        /// which Unity would add.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
