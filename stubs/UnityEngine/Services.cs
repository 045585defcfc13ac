// Stand-in for the Unity engine: time, input set by the host, player prefs kept in memory, the
// application (scene loads, URLs, quit), the screen and the debug log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance (float seconds)
		{
			frameCount++;
			unscaledDeltaTime = seconds;
			realtimeSinceStartup += seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}

		internal static void Reset ()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> (), tapped = new HashSet<KeyCode> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		static readonly HashSet<string> buttons = new HashSet<string> ();
		static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; }

		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		/// <summary>
		/// An axis that was never set reads as 0 here; Unity throws an ArgumentException for an
		/// axis name that is not set up in the input settings.
		/// </summary>
		public static float GetAxis (string axisName) { float v; return axes.TryGetValue (axisName, out v) ? v : 0f; }
		public static bool GetButton (string buttonName) { return buttons.Contains (buttonName); }
		public static bool GetMouseButton (int button) { return mouse [button]; }
		public static bool GetMouseButtonDown (int button) { return mouseDown [button]; }
		public static bool GetMouseButtonUp (int button) { return mouseUp [button]; }

		// Host side: a held key stays down until released; a pressed key is down for the next frame only.
		public static void SetKey (KeyCode key, bool isHeld)
		{
			if (isHeld && held.Add (key))
				down.Add (key);
			else if (!isHeld)
				held.Remove (key);
		}

		public static void PressKey (KeyCode key)
		{
			SetKey (key, true);
			tapped.Add (key);
		}

		public static void SetAxis (string axisName, float value) { axes [axisName] = value; }

		public static void SetButton (string buttonName, bool isHeld)
		{
			if (isHeld)
				buttons.Add (buttonName);
			else
				buttons.Remove (buttonName);
		}

		public static void SetMouseButton (int button, bool isHeld)
		{
			if (mouse [button] != isHeld) {
				mouseDown [button] = isHeld;
				mouseUp [button] = !isHeld;
			}
			mouse [button] = isHeld;
		}

		internal static void EndFrame ()
		{
			down.Clear ();
			foreach (KeyCode key in tapped)
				held.Remove (key);
			tapped.Clear ();
			Array.Clear (mouseDown, 0, 3);
			Array.Clear (mouseUp, 0, 3);
		}

		internal static void Reset ()
		{
			EndFrame ();
			held.Clear ();
			axes.Clear ();
			buttons.Clear ();
			Array.Clear (mouse, 0, 3);
			acceleration = mousePosition = Vector3.zero;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary and are lost when the process ends, unlike Unity,
		/// which saves player prefs to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue)
		{
			object v;
			return values.TryGetValue (key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt (string key) { return Get (key, 0); }
		public static int GetInt (string key, int defaultValue) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue) { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static void DeleteKey (string key) { values.Remove (key); }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Application
	{
		internal static string pendingLevel;

		public static string loadedLevelName { get; private set; } = "";
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = -1;
		// What the host can read back: the last URL opened and whether the game asked to quit.
		public static string openedURL { get; private set; }
		public static bool quitRequested { get; private set; }

		// The scene is named at once; objects not kept by DontDestroyOnLoad go at the end of the frame.
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			pendingLevel = name;
		}

		public static void OpenURL (string url) { openedURL = url; }

		/// <summary>
		/// This only sets quitRequested, and the game keeps running, unlike a Unity player, which
		/// closes.
		/// </summary>
		public static void Quit () { quitRequested = true; }

		internal static void Reset ()
		{
			loadedLevelName = "";
			pendingLevel = openedURL = null;
			quitRequested = false;
			platform = RuntimePlatform.Android;
			targetFrameRate = -1;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		public static void LogException (Exception exception) { Console.WriteLine ("Exception: " + exception); }
		/// <summary>
		/// The body is empty and nothing is drawn, unlike Unity, which draws the ray in the Scene
		/// view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir) { }
	}
}
