// Stand-in for the Unity engine: values, input, screen, application, preferences and resources,
// as the scripts, the example and the tests use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public Vector3 normalized { get { float l = (float) Math.Sqrt (x * x + y * y + z * z); return l == 0 ? this : this * (1 / l); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z); }
	}

	// Held as its Euler angles in degrees; turns a vector about z, then x, then y, as Unity does.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (x, y, z) }; }
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			double r = Math.PI / 180, z = q.eulerAngles.z * r, x = q.eulerAngles.x * r, y = q.eulerAngles.y * r;
			double x1 = v.x * Math.Cos (z) - v.y * Math.Sin (z), y1 = v.x * Math.Sin (z) + v.y * Math.Cos (z);
			double y2 = y1 * Math.Cos (x) - v.z * Math.Sin (x), z2 = y1 * Math.Sin (x) + v.z * Math.Cos (x);
			return new Vector3 ((float) (x1 * Math.Cos (y) + z2 * Math.Sin (y)), (float) y2, (float) (z2 * Math.Cos (y) - x1 * Math.Sin (y)));
		}
		public override string ToString () { return eulerAngles.ToString (); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public enum KeyCode { Escape }
	public enum ScreenOrientation { LandscapeLeft }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7 }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime { get { return 1 / 30f; } }
	}

	/// <summary>
	/// What the host sets: the mouse position, whether button 0 is held, the keys held and the axes.
	/// Down and up are true only on the frame the state changed.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static HashSet<string> keysHeld = new HashSet<string> (StringComparer.OrdinalIgnoreCase);
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		static bool mouseWas;
		static HashSet<string> keysWere = new HashSet<string> (StringComparer.OrdinalIgnoreCase);

		public static bool GetMouseButton (int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseHeld && !mouseWas; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && !mouseHeld && mouseWas; }
		public static bool GetKey (string name) { return keysHeld.Contains (name); }
		public static bool GetKeyUp (KeyCode key) { return !keysHeld.Contains (key.ToString ()) && keysWere.Contains (key.ToString ()); }
		public static float GetAxis (string name) { return axes.TryGetValue (name, out var v) ? v : 0; }

		internal static void EndFrame () {
			mouseWas = mouseHeld;
			keysWere = new HashSet<string> (keysHeld, StringComparer.OrdinalIgnoreCase);
		}

		internal static void Reset () {
			mouseHeld = false;
			keysHeld.Clear ();
			axes.Clear ();
			EndFrame ();
		}
	}

	public static class Screen {
		public static int width = 960, height = 640;
		public static ScreenOrientation orientation;
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string loadedLevelName;
		public static bool hasQuit;

		// The level's scene is not part of this code: the name is recorded and logged.
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Debug.Log ("LoadLevel: " + name);
		}

		// The device's browser is a host: the address is logged.
		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url); }

		// Sends OnApplicationQuit to the behaviours and ends the host's loop.
		public static void Quit () {
			if (hasQuit) return;
			hasQuit = true;
			foreach (var b in Engine.Active<MonoBehaviour> ()) Engine.Send (b, "OnApplicationQuit");
		}
	}

	/// <summary>
	/// Ints, 0 when unset. Save writes them to a file in the working folder, which the next start reads.
	/// </summary>
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> ints;

		static Dictionary<string, int> Ints {
			get {
				return ints ??= File.Exists (path)
					? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]))
					: new Dictionary<string, int> ();
			}
		}

		public static int GetInt (string key) { return Ints.TryGetValue (key, out var v) ? v : 0; }
		public static void SetInt (string key, int value) { Ints [key] = value; }
		public static void Save () { File.WriteAllLines (path, Ints.Select (p => p.Key + "=" + p.Value)); }

		// The reset for tests: nothing set, nothing saved.
		public static void DeleteAll () {
			ints = new Dictionary<string, int> ();
			File.Delete (path);
		}
	}

	public static class Resources {
		// A Sprite named after the file when Resources/<path>.png lies beside the program, else null.
		public static Object Load (string path, Type type) {
			bool found = type == typeof (Sprite) && File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png"));
			return found ? new Sprite { name = Path.GetFileName (path) } : null;
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		// Lines are drawn by a renderer, which this stand-in has not.
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}

	public static class Handheld {
		public static void Vibrate () { Debug.Log ("Handheld: vibrate"); }
	}
}
