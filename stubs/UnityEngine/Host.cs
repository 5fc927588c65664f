// Stand-in for the engine's host side, which start/ and tests/ drive: the scene registry, the frame
// loop (fixed frames of 1/60 s), message dispatch, coroutines, input, prefabs and the quit flag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;
		public const float Width = 768f;
		public const float Height = 1024f;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		internal static int loaded = -1;
		internal static int pending = -1;
		internal static double realTime;
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static List<Routine> routines = new List<Routine> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static string prefs = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static bool building;
		static int frame;
		static double physicsTime;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		/// <summary>
		/// The file PlayerPrefs reads at first use and writes on Save.
		/// </summary>
		public static string prefsPath {
			get { return prefs; }
			set {
				prefs = value;
				PlayerPrefs.values = null;
			}
		}

		/// <summary>
		/// Registers a scene in build order; build creates its objects and wires their fields.
		/// </summary>
		public static void AddScene (string name, Action build)
		{
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		/// <summary>
		/// Forgets the scenes, their objects, the time and the input, as at program start.
		/// </summary>
		public static void Reset ()
		{
			Unload ();
			scenes.Clear ();
			loaded = pending = -1;
			quit = false;
			Time.now = realTime = physicsTime = 0;
			Time.timeScale = 1f;
			Input.Clear ();
			Input.mouseHeld = false;
		}

		internal static int SceneIndex (string name)
		{
			return scenes.FindIndex (s => s.Key == name);
		}

		/// <summary>
		/// Unloads the scene, builds scene index and then wakes its active objects.
		/// </summary>
		public static void Load (int index)
		{
			pending = -1;
			Unload ();
			loaded = index;
			building = true;
			scenes [index].Value ();
			building = false;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null)
					Refresh (go);
		}

		static void Unload ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null)
					Remove (go);
			objects.Clear ();
			doomed.Clear ();
			routines.Clear ();
		}

		/// <summary>
		/// Takes an object built for the scene out of it: it is then only a template for Instantiate.
		/// </summary>
		public static GameObject Prefab (GameObject go)
		{
			go.prefab = true;
			objects.Remove (go);
			foreach (Transform child in go.transform.children)
				Prefab (child.gameObject);
			return go;
		}

		internal static GameObject Clone (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject (original.name + (parent == null ? "(Clone)" : ""));
			copy.tag = original.tag;
			copy.active = original.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components) {
				if (c is Transform)
					continue;
				Component clone = c.Copy ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in original.transform.children)
				Clone (child.gameObject, copy.transform);
			return copy;
		}

		internal static GameObject[] Active ()
		{
			return objects.FindAll (go => go.activeInHierarchy).ToArray ();
		}

		internal static List<MonoBehaviour> Scripts ()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject go in Active ())
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						scripts.Add ((MonoBehaviour)c);
			return scripts;
		}

		/// <summary>
		/// Brings the messages of the object and its children up to date with their state: Awake once
		/// when first active, OnEnable when a script becomes active and enabled, OnDisable when it stops
		/// being so. Nothing is sent while a scene is being built or to a prefab.
		/// </summary>
		internal static void Refresh (GameObject go)
		{
			if (building || go.prefab)
				return;
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script == null)
					continue;
				if (!go.destroyed && go.activeInHierarchy && !script.awoken) {
					script.awoken = true;
					Send (script, "Awake");
				}
				bool live = !go.destroyed && go.activeInHierarchy && script.enabled;
				if (live != script.live) {
					script.live = live;
					Send (script, live ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray ())
				Refresh (child.gameObject);
		}

		internal static void Remove (GameObject go)
		{
			if (go.destroyed)
				return;
			go.destroyed = true;
			Refresh (go);
			foreach (Transform child in go.transform.children.ToArray ())
				Remove (child.gameObject);
			objects.Remove (go);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove (go.transform);
		}

		/// <summary>
		/// Calls the script's method of that name, private ones too; an exception is logged as the
		/// engine does, and the frame goes on.
		/// </summary>
		internal static void Send (MonoBehaviour script, string message, params object[] args)
		{
			string key = script.GetType ().FullName + "." + message;
			MethodInfo method;
			if (!methods.TryGetValue (key, out method))
				methods [key] = method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (method != null)
					method.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}

		internal static void Resume (Routine routine)
		{
			routine.frame = frame;
			bool more = false;
			try {
				more = routine.body.MoveNext ();
			} catch (Exception e) {
				Console.Error.WriteLine (e);
			}
			if (!more) {
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = wait == null ? 0 : Time.now + wait.seconds;
			if (!routines.Contains (routine))
				routines.Add (routine);
		}

		/// <summary>
		/// One frame: Start for new scripts, the physics steps of 0.02 s of game time, Update,
		/// coroutines, the destroys of the frame, then a scene change asked for.
		/// </summary>
		public static void Frame ()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			realTime += FrameTime;
			foreach (MonoBehaviour script in Scripts ())
				if (script.live && !script.started) {
					script.started = true;
					Send (script, "Start");
				}
			for (physicsTime += Time.deltaTime; physicsTime >= Physics.Step - 1e-6; physicsTime -= Physics.Step)
				Physics.Simulate ();
			foreach (MonoBehaviour script in Scripts ())
				if (script.live && script.started)
					Send (script, "Update");
			foreach (Routine routine in routines.ToArray ()) {
				GameObject owner = routine.owner.gameObject;
				if (owner.destroyed || !owner.activeInHierarchy)
					routines.Remove (routine);
				else if (routine.frame < frame && Time.now >= routine.until - 1e-6)
					Resume (routine);
			}
			foreach (GameObject go in doomed.ToArray ())
				Remove (go);
			doomed.Clear ();
			Input.Clear ();
			if (pending >= 0)
				Load (pending);
		}

		/// <summary>
		/// Runs frames until that many seconds have passed, at least one frame.
		/// </summary>
		public static void Wait (float seconds)
		{
			for (int i = 0; i < Math.Max (1, (int)Math.Round (seconds / FrameTime)); i++)
				Frame ();
		}

		/// <summary>
		/// Presses the key for one frame and releases it in the next.
		/// </summary>
		public static void Key (KeyCode key)
		{
			Input.down = key;
			Frame ();
			Input.up = key;
			Frame ();
		}

		public static void Press (float x, float y)
		{
			Input.mouseDown = Input.mouseHeld = true;
			Drag (x, y);
		}

		public static void Drag (float x, float y)
		{
			Input.mousePosition = new Vector3 (x, y, 0);
			Frame ();
		}

		public static void Release (float x, float y)
		{
			Input.mouseHeld = false;
			Input.mouseUp = true;
			Drag (x, y);
		}
	}
}
