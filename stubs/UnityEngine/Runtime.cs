// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, Debug, PlayerPrefs, Resources, SystemInfo, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public enum KeyCode { None, F, Escape, Return, Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;

		/// <summary>Host side: a key pressed in the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		/// <summary>Host side: a one-finger drag by the given delta in the next frame.</summary>
		public static void AddTouch(Touch touch) { touches.Add(touch); }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame() { keysDown.Clear(); touches.Clear(); }
		/// <summary>The mouse starts at the screen's centre.</summary>
		internal static void Clear() { EndFrame(); mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0); }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "PC";
		public static string graphicsDeviceVendor = "Stand-in";
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
	}

	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();
		public static void Log(object message) { lines.Add(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { lines.Add("Error: " + message); }
		/// <summary>Host side: the lines logged since the last call.</summary>
		public static string[] TakeLines() { string[] taken = lines.ToArray(); lines.Clear(); return taken; }
	}

	/// <summary>Kept in memory for the life of the process, across restarts of the player.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>Host side: what Resources.Load returns for the path.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path) { Object found; return assets.TryGetValue(path, out found) ? found : null; }
		/// <summary>Frees nothing here: a later Load of the same path still finds the asset, as in Unity.</summary>
		public static void UnloadAsset(Object asset) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}

namespace UnityEngine.Rendering
{
	/// <summary>Only imported by the water script; the namespace must exist.</summary>
	public enum ShadowCastingMode { Off, On }
}
