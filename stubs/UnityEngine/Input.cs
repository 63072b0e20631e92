// Stand-in for the Unity engine (UnityEngine): input fed by the host, time, the log, PlayerPrefs kept in a
// file, and the device's on-screen keyboard (a stand-in for the iPad's).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum KeyCode
	{
		Z,
		LeftControl,
		RightControl
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		// What the host holds down this frame; the last frame's is kept to tell presses and releases.
		public static bool mouseHeld;
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static bool mouseWasHeld;
		static HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysHeld.Contains(key) && !keysWereHeld.Contains(key); }

		internal static void EndFrame()
		{
			mouseWasHeld = mouseHeld;
			keysWereHeld = new HashSet<KeyCode>(keysHeld);
		}
	}

	public static class Time
	{
		public static float deltaTime = 1 / 60f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Kept in the file that the host names, written at each change.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static void Load(string file)
		{
			path = file;
			values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			if (path != null)
				File.WriteAllText(path, JsonSerializer.Serialize(values));
		}
	}

	public enum iPhoneKeyboardType
	{
		Default
	}

	public class iPhoneKeyboard
	{
		// The keyboard on screen, which the host types into.
		public static iPhoneKeyboard current;
		public string text;
		public bool active;
		public bool done;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			current = new iPhoneKeyboard { text = text, active = true };
			return current;
		}
	}
}
