// Stand-in for the game engine's object model (UnityEngine 4.x API): objects, game objects, components,
// behaviours and transforms, with only the members the game scripts call. Written from those calls;
// the host side (scenes, frames, messages) is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// False for null and for destroyed objects.
		/// </summary>
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Clones the hierarchy with its components into the loaded scene and wakes it at once.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Host.Clone ((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Refresh (copy);
			return copy;
		}

		public static void Destroy (Object obj)
		{
			Host.doomed.Add ((GameObject)obj);
		}

		public static void DestroyImmediate (Object obj)
		{
			Host.Remove ((GameObject)obj);
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in Host.Active ()) {
				if (type.IsInstanceOfType (go))
					found.Add (go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c))
						found.Add (c);
			}
			Object[] result = (Object[])Array.CreateInstance (type, found.Count);
			found.CopyTo (result);
			return result;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal bool prefab;
		internal List<Component> components = new List<Component> ();

		/// <summary>
		/// A new object joins the loaded scene.
		/// </summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Host.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public void SetActive (bool value)
		{
			active = value;
			Host.Refresh (this);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			Host.Refresh (this);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T> ();
			return found;
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject go in Host.Active ())
				if (go.name == name)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Array.FindAll (Host.Active (), go => go.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Animation animation { get { return GetComponent<Animation> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		internal Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		/// <summary>
		/// Disabling sends OnDisable, enabling OnEnable, as the object's state allows.
		/// </summary>
		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				Host.Refresh (gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool live;
		internal bool started;

		/// <summary>
		/// Runs the routine to its first yield at once; the host resumes it after that.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Host.Resume (new Host.Routine { owner = this, body = routine });
		}
	}

	/// <summary>
	/// Position relative to the parent, without rotation or scale; the rotation is only kept.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
				Host.Refresh (gameObject);
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// A direct child by name, inactive ones too.
		/// </summary>
		public Transform Find (string name)
		{
			return children.Find (t => t.name == name);
		}
	}
}
