// Stand-in for the engine's services that the game scripts call: time, scene loading, input,
// preferences on disk, resources, logging and random numbers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Game time: scaled by timeScale, advanced by the host's frames.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1f;
		internal static double now;

		public static float time { get { return (float)now; } }

		public static float deltaTime { get; internal set; }
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		public static int loadedLevel { get { return Host.loaded; } }

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index)
		{
			Host.pending = index;
		}

		public static void LoadLevel (string name)
		{
			Host.pending = Host.SceneIndex (name);
		}

		public static void Quit ()
		{
			Host.quit = true;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>
	/// What the host pressed: key and button downs and ups hold for one frame.
	/// </summary>
	public static class Input
	{
		internal static KeyCode? down;
		internal static KeyCode? up;
		internal static bool mouseDown;
		internal static bool mouseHeld;
		internal static bool mouseUp;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown (KeyCode key)
		{
			return down == key;
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return up == key;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButton (int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && mouseUp;
		}

		internal static void Clear ()
		{
			down = up = null;
			mouseDown = mouseUp = false;
		}
	}

	/// <summary>
	/// Integer preferences, read from Host.prefsPath at first use and written there by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (Host.prefsPath))
						foreach (string line in File.ReadAllLines (Host.prefsPath)) {
							int split = line.LastIndexOf ('=');
							values [line.Substring (0, split)] = int.Parse (line.Substring (split + 1));
						}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
		}

		public static void Save ()
		{
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in Values)
				lines.Add (pair.Key + "=" + pair.Value);
			File.WriteAllLines (Host.prefsPath, lines);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/name.xml beside the program; null when there is no such file.
		/// </summary>
		public static Object Load (string name)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", name + ".xml");
			if (!File.Exists (file))
				return null;
			return new TextAsset { name = name, text = File.ReadAllText (file) };
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
