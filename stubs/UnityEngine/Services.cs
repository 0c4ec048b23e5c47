// Plain stand-in of the Unity engine for running the game's scripts on .NET: time, input from the host, the
// application, the log and in-memory player preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		internal static void Reset() { time = deltaTime = smoothDeltaTime = 0; timeScale = 1; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	/// <summary>Input is what the host sets in Host.Keys, Host.Touches, Host.MousePosition and Host.MouseHeld.</summary>
	public static class Input
	{
		static bool lastHeld;
		public static bool GetKey(KeyCode key) => Host.Keys.Contains(key);
		public static Vector3 mousePosition => Host.MousePosition;
		public static int touchCount => Host.Touches.Count;
		public static Touch[] touches => Host.Touches.ToArray();

		// Mouse messages: a press over a collider (ray of Camera.main) sends OnMouseDown, holding OnMouseDrag, release OnMouseUp.
		static GameObject pressed;
		internal static void Step()
		{
			if (Host.MouseHeld && !lastHeld)
			{
				var cam = Camera.main;
				pressed = cam && Physics.Raycast(cam.ScreenPointToRay(Host.MousePosition), out var hit) ? hit.collider.gameObject : null;
				Mouse("OnMouseDown");
			}
			else if (Host.MouseHeld) Mouse("OnMouseDrag");
			else if (lastHeld) { Mouse("OnMouseUp"); pressed = null; }
		}
		static void Mouse(string msg) { if (pressed) foreach (var m in pressed.GetComponents<MonoBehaviour>()) if (m && m.enabled) Engine.Msg(m, msg); }
		internal static void EndFrame() { lastHeld = Host.MouseHeld; }
		internal static void Reset() { Host.Keys.Clear(); Host.Touches.Clear(); Host.MouseHeld = false; Host.MousePosition = Vector3.zero; lastHeld = false; pressed = null; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 in this stub, unlike Unity, which reports the real
		/// screen or window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Application
	{
		public static string dataPath => Path.Combine(AppContext.BaseDirectory, "data");
		/// <summary>
		/// This stub returns dataPath itself, whereas a Unity player's streamingAssetsPath is a
		/// StreamingAssets folder inside the data folder.
		/// </summary>
		public static string streamingAssetsPath => dataPath;
		public static string loadedLevelName => Engine.scene;
		public static void LoadLevel(string name) => Engine.Load(name, false);
		public static AsyncOperation LoadLevelAsync(string levelName) => Engine.Load(levelName, true);
		// No browser or store app here: the address is printed and logged.
		public static void OpenURL(string url) => Debug.Print("OpenURL: " + url);
		/// <summary>
		/// The process keeps running and only a line is logged, unlike Unity, where Quit closes the
		/// player.
		/// </summary>
		public static void Quit() => Debug.Print("Quit");
	}

	public static class Debug
	{
		internal static void Print(string line) { Console.WriteLine(line); Host.Log.Add(line); }
		public static void Log(object message) => Print(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Print("Warning: " + message);
		public static void LogError(object message) => Print("Error: " + message);
		public static void LogException(Exception exception) => Print("Exception: " + exception);
	}

	/// <summary>Player preferences, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) => prefs.Remove(key);
		public static void DeleteAll() => prefs.Clear();
	}
}
