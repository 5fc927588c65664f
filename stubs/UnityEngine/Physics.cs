// Stand-in for the engine's physics, camera and renderer: rigidbodies moved in steps of 0.02 s of game
// time, box colliders with trigger messages, screen rays and raycasts, and sprite bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool useGravity = true;
		public Vector3 velocity;

		public void AddForce (Vector3 force)
		{
			velocity = velocity + force * (Physics.Step / mass);
		}
	}

	public abstract class Collider : Component
	{
		internal abstract Bounds Box ();
	}

	/// <summary>
	/// A box of that size centred on its object.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size;

		internal override Bounds Box ()
		{
			return new Bounds (transform.position, size);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public const float Step = 0.02f;
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>> ();

		/// <summary>
		/// One step: FixedUpdate, then the bodies move, then OnTriggerEnter goes to the scripts of both
		/// objects when a body's collider starts to overlap another collider.
		/// </summary>
		internal static void Simulate ()
		{
			foreach (MonoBehaviour script in Host.Scripts ())
				if (script.live && script.started)
					Host.Send (script, "FixedUpdate");
			List<Collider> colliders = new List<Collider> ();
			foreach (GameObject go in Host.Active ()) {
				Rigidbody body = go.rigidbody;
				if (body != null) {
					if (body.useGravity)
						body.velocity.y -= 9.81f * Step;
					go.transform.position = go.transform.position + body.velocity * Step;
				}
				Collider collider = go.GetComponent<Collider> ();
				if (collider != null)
					colliders.Add (collider);
			}
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					if (a.gameObject.rigidbody == null && b.gameObject.rigidbody == null || Host.doomed.Contains (a.gameObject) || Host.doomed.Contains (b.gameObject) || !a.Box ().Intersects (b.Box ()))
						continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider> (a, b);
					now.Add (pair);
					if (!touching.Contains (pair)) {
						Trigger (a.gameObject, b);
						Trigger (b.gameObject, a);
					}
				}
			touching = now;
		}

		static void Trigger (GameObject go, Collider other)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour)
					Host.Send ((MonoBehaviour)c, "OnTriggerEnter", other);
		}

		/// <summary>
		/// The nearest collider that the ray passes through within the distance.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit ();
			float nearest = distance;
			foreach (GameObject go in Host.Active ()) {
				Collider collider = go.GetComponent<Collider> ();
				if (collider == null)
					continue;
				Bounds box = collider.Box ();
				float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] min = { box.min.x, box.min.y, box.min.z }, max = { box.max.x, box.max.y, box.max.z };
				float enter = 0, leave = nearest;
				for (int k = 0; k < 3 && enter <= leave; k++) {
					if (Math.Abs (direction [k]) < 1e-6f) {
						if (origin [k] < min [k] || origin [k] > max [k])
							enter = float.PositiveInfinity;
						continue;
					}
					float t1 = (min [k] - origin [k]) / direction [k], t2 = (max [k] - origin [k]) / direction [k];
					enter = Math.Max (enter, Math.Min (t1, t2));
					leave = Math.Min (leave, Math.Max (t1, t2));
				}
				if (enter <= leave && (hit.collider == null || enter < nearest)) {
					nearest = enter;
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}
	}

	/// <summary>
	/// The main camera looks along +z over a screen of Host.Width x Host.Height pixels, one unit a pixel.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				foreach (GameObject go in Host.Active ())
					if (go.tag == "MainCamera")
						return go.GetComponent<Camera> ();
				return null;
			}
		}

		public Ray ScreenPointToRay (Vector3 pixel)
		{
			Vector3 eye = transform.position;
			return new Ray (new Vector3 (pixel.x - Host.Width / 2 + eye.x, pixel.y - Host.Height / 2 + eye.y, eye.z), new Vector3 (0, 0, 1));
		}
	}

	/// <summary>
	/// A sprite's renderer: its bounds are its size around its object's position.
	/// </summary>
	public class Renderer : Component
	{
		public Vector3 size;

		public Bounds bounds { get { return new Bounds (transform.position, size); } }
	}
}
