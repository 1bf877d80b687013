// Stand-in for the Unity engine's static services: time, screen, application and scene loading,
// PlayerPrefs (kept in memory for the run), input (set by the host), the log and GUI labels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// These sizes are fixed, unlike Unity, which reports the current window or display
		/// resolution in pixels.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		/// <summary>The scene loads at the end of the frame; every object of the current one is destroyed.</summary>
		public static void LoadLevel(string name)
		{
			if (Engine.builders.ContainsKey(name)) Engine.pendingLoad = name;
			else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		public static void LoadLevel(int index) { LoadLevel(Engine.scenes[index]); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { return prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
		/// <summary>
		/// Nothing is written here, while Unity's Save writes the preferences to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Input
	{
		public static bool GetButtonDown(string buttonName) { return EngineHost.ButtonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return EngineHost.ButtonsUp.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return EngineHost.KeysDown.Contains(key); }
		public static float GetAxis(string axisName) { return EngineHost.Axes.TryGetValue(axisName, out var v) ? v : 0f; }
		public static int touchCount { get { return EngineHost.Touches.Length; } }
		public static Touch[] touches { get { return EngineHost.Touches; } }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, R = 114, Z = 122 }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class GUI
	{
		/// <summary>The text of the last label drawn (not Unity's: there is no screen to draw it on).</summary>
		public static string lastLabel;
		public static void Label(Rect position, string text, GUIStyle style) { lastLabel = text; }
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState { public Color textColor; }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public override string ToString() { return value.ToString(); }
	}
}
