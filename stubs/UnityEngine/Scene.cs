// Stand-in for the Unity engine (a host program these machines lack): a plain scene of objects
// and components, frames at a fixed step, and box physics without dynamics. Only the members that
// the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The scene the host builds, and the static call that runs one frame of it.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		static List<(IEnumerator it, int frame)> routines = new List<(IEnumerator, int)> ();
		static int frame;
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();

		// Empties the previous scene, as loading a level does.
		public static void NewScene () {
			objects.Clear ();
			routines.Clear ();
			touching.Clear ();
			Input.Reset ();
			Application.hasQuit = false;
		}

		public static void Frame () {
			frame++;
			var live = Active<MonoBehaviour> ();
			foreach (var b in live)
				if (!b.awoken) { b.awoken = true; Send (b, "Awake"); }
			foreach (var b in live)
				if (!b.started) { b.started = true; Send (b, "Start"); }
			foreach (var b in live)
				if (b.gameObject.activeInHierarchy) Send (b, "Update");
			foreach (var r in routines.Where (r => r.frame <= frame).ToList ()) {
				routines.Remove (r);
				Resume (r.it);
			}
			Contacts ();
			Input.EndFrame ();
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that many seconds of frames.
		internal static void Resume (IEnumerator it) {
			if (it.MoveNext ())
				routines.Add ((it, frame + (it.Current is WaitForSeconds w ? (int) Math.Round (w.seconds / Time.deltaTime) : 1)));
		}

		internal static List<T> Active<T> () where T : Component {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToList ();
		}

		// Lifecycle methods are private, so they are called by name, as Unity does.
		internal static void Send (Component c, string method, object arg = null) {
			var m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { arg }, null);
			} catch (Exception e) {
				Console.Error.WriteLine (e);
			}
		}

		static void SendAll (GameObject o, string method, object arg) {
			foreach (var b in o.components.OfType<MonoBehaviour> ().ToList ()) Send (b, method, arg);
		}

		// A body (Rigidbody and box) that starts to overlap a box gets OnCollisionEnter, or
		// OnTriggerEnter when either is a trigger; OnTriggerExit when that overlap ends.
		static void Contacts () {
			var boxes = Active<BoxCollider> ();
			var now = new HashSet<(BoxCollider, BoxCollider)> ();
			foreach (var a in boxes.Where (b => b.gameObject.rigidbody))
				foreach (var b in boxes.Where (b => b != a && a.Overlaps (b))) {
					now.Add ((a, b));
					if (touching.Contains ((a, b))) continue;
					if (a.isTrigger || b.isTrigger) SendAll (a.gameObject, "OnTriggerEnter", b);
					else SendAll (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
				}
			foreach (var (a, b) in touching.Where (p => !now.Contains (p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
				SendAll (a.gameObject, "OnTriggerExit", b);
			touching = now;
		}
	}

	public class Object {
		public virtual string name { get; set; }
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null); }
		public override string ToString () { return name; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public IEnumerable<Component> GetComponents () { return components; }

		public Transform transform { get { return GetComponent<Transform> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public bool activeSelf { get { return active; } }
		public void SetActive (bool value) { active = value; }
		// An inactive parent hides its children from updates, finds and rays.
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (routine); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation;
		Transform up;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return up; }
			set { up?.children.Remove (this); up = value; value?.children.Add (this); }
		}
		public Transform GetChild (int index) { return children [index]; }

		// World position: the parent's position plus the local one.
		public Vector3 position {
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}
		public Vector3 TransformDirection (Vector3 direction) { return localRotation * direction; }
		// Adds the angles: exact while one axis turns, as the wheel meshes do.
		public void Rotate (float x, float y, float z) { localRotation.eulerAngles += new Vector3 (x, y, z); }
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		// Orthographic: a ray along +z from the screen point's place in the camera's view.
		public Ray ScreenPointToRay (Vector3 p) {
			float h = 2 * orthographicSize, w = h * Screen.width / Screen.height;
			var c = transform.position;
			return new Ray (new Vector3 (c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z), new Vector3 (0, 0, 1));
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			float h = 2 * orthographicSize, w = h * Screen.width / Screen.height;
			var c = transform.position;
			return new Vector3 (((p.x - c.x) / w + 0.5f) * Screen.width, ((p.y - c.y) / h + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public class Material {
		public Color color = Color.white;
		public override string ToString () { return color.ToString (); }
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Sprite : Object {
		public Rect rect, textureRect;
	}

	public class AudioSource : Component {
		public void Play () { Debug.Log ("AudioSource: " + name + " plays"); }
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	// The axis-aligned box of its transform's position and scale.
	public class BoxCollider : Collider {
		internal Vector3 min { get { return transform.position - transform.localScale * 0.5f; } }
		internal Vector3 max { get { return transform.position + transform.localScale * 0.5f; } }
		internal bool Overlaps (BoxCollider o) {
			for (int i = 0; i < 3; i++)
				if (max [i] <= o.min [i] || o.max [i] <= min [i]) return false;
			return true;
		}
	}

	// Holds what the physics engine would read and report; rpm is set by the host.
	public class WheelCollider : Collider {
		public float steerAngle, motorTorque, brakeTorque, rpm;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast (ray.origin, ray.direction, out hit, float.PositiveInfinity); }
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) { return Raycast (ray.origin, ray.direction, out hit, maxDistance); }

		// The nearest active box the ray enters within its length; a box holding the origin is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit ();
			direction = direction.normalized;
			foreach (var box in Engine.Active<BoxCollider> ()) {
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					if (direction [i] == 0) {
						if (origin [i] < box.min [i] || origin [i] > box.max [i]) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (box.min [i] - origin [i]) / direction [i], t2 = (box.max [i] - origin [i]) / direction [i];
					enter = Math.Max (enter, Math.Min (t1, t2));
					exit = Math.Min (exit, Math.Max (t1, t2));
				}
				if (enter >= 0 && enter <= exit && enter <= maxDistance) {
					maxDistance = enter;
					hit = new RaycastHit { collider = box, distance = enter, point = origin + direction * enter };
				}
			}
			return hit.collider != null;
		}
	}
}
