// Stand-in for the Unity engine: time, input, saved settings, scene loading, the immediate-mode GUI,
// resources and the phone's activity indicator, as far as src/ calls them. The GUI draws nothing: it
// records what was drawn for the host to read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	/// <summary>No renderer: the debug lines show nothing.</summary>
	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Kept for the run only; a missing key reads "" or 0.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> saved = new Dictionary<string, object>();

		public static string GetString(string key) { object value; return saved.TryGetValue(key, out value) && value is string ? (string)value : ""; }
		public static void SetString(string key, string value) { saved[key] = value; }
		public static int GetInt(string key) { object value; return saved.TryGetValue(key, out value) && value is int ? (int)value : 0; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void Save() { }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Space, Escape }

	/// <summary>A key the host presses is down, and held, for one frame and up in the next.</summary>
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.down == key; }
		public static bool GetKey(KeyCode key) { return Engine.down == key; }
		public static bool GetKeyUp(KeyCode key) { return Engine.up == key; }
		public static bool anyKeyDown { get { return Engine.down != KeyCode.None; } }
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.level; } }

		public static void LoadLevel(string name) { Engine.Request(Engine.IndexOf(name), null); }
		public static void LoadLevel(int index) { Engine.Request(index, null); }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			var operation = new AsyncOperation();
			Engine.Request(index, operation);
			return operation;
		}

		public static void Quit()
		{
			Console.WriteLine("application quit");
			Engine.quit = true;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUIStyle { }

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = new Color(1, 1, 1, 1);

		public static void DrawTexture(Rect position, Texture image) { Engine.drawn.Add(new Drawn(image.name, position, color.a)); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.drawn.Add(new Drawn(text, position, color.a)); }
	}

	public enum EventType { Repaint }

	/// <summary>The GUI event being handled: the stand-in calls OnGUI once a frame, to repaint.</summary>
	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type { get { return EventType.Repaint; } }
	}

	public static class Resources
	{
		/// <summary>A texture named after the path when Resources/path.png ships beside the game, else null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
		}
	}

	public enum AndroidActivityIndicatorStyle { DontShow, Large }

	/// <summary>No phone: the activity indicator is a printed line.</summary>
	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) { style = value; }
		public static void StartActivityIndicator() { Console.WriteLine("activity indicator started: " + style); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

namespace UnityEngine.UI
{
	// The scripts name this namespace and use nothing from it.
	class Namespace { }
}
