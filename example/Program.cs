using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scene named on the command line, then runs frames from commands read one a line
/// until the input ends or the game quits.
/// </summary>
public static class Program {
	public static void Main (string [] args) {
		if (args.FirstOrDefault () == "menu") Scenes.Menu ();
		else if (args.FirstOrDefault () == "drive") Scenes.Drive ();
		else {
			Console.WriteLine ("usage: dotnet run --project example -- menu|drive");
			return;
		}
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException) {
				Console.WriteLine ("cannot run \"" + line + "\": " + e.Message);
			}
		}
	}

	public static void Command (string line) {
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// An object's name is the rest of the line: "show Hud Camera".
		string name = string.Join (" ", w.Skip (1));
		var target = Engine.objects.FirstOrDefault (o => o.name == name);
		if (target == null && new [] { "click", "down", "up", "show" }.Contains (w [0])) {
			Console.WriteLine ("no object named " + name);
			return;
		}
		switch (w [0]) {
		case "frames":
			for (int i = int.Parse (w [1]); i > 0 && !Application.hasQuit; i--) Engine.Frame ();
			break;
		case "click": Mouse (target, true); Mouse (target, false); break;
		case "down": Mouse (target, true); break;
		case "up": Mouse (target, false); break;
		case "key":
			Input.keysHeld.Add (w [1]);
			Engine.Frame ();
			Input.keysHeld.Remove (w [1]);
			Engine.Frame ();
			break;
		case "hold": Input.keysHeld.Add (w [1]); break;
		case "free": Input.keysHeld.Remove (w [1]); break;
		case "axis": Input.axes [w [1]] = Number (w [2]); break;
		// The physics engine's part: it places the truck and reports the wheels' speed.
		case "place": All<DriveScript> ().First ().transform.position = new Vector3 (Number (w [1]), Number (w [2]), Number (w [3])); break;
		case "rpm": foreach (var wheel in All<WheelCollider> ()) wheel.rpm = Number (w [1]); break;
		case "pref": PlayerPrefs.SetInt (w [1], int.Parse (w [2])); break;
		case "show": Show (target); break;
		default: Console.WriteLine ("unknown command: " + w [0]); break;
		}
	}

	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	static T [] All<T> () { return Engine.objects.SelectMany (o => o.GetComponents ()).OfType<T> ().ToArray (); }

	// Presses or releases button 0 at the object's place on screen, for one frame.
	static void Mouse (GameObject target, bool held) {
		Input.mousePosition = All<Camera> ().First ().WorldToScreenPoint (target.transform.position);
		Input.mouseHeld = held;
		Engine.Frame ();
	}

	static void Show (GameObject o) {
		var t = o.transform;
		Console.WriteLine (o.name + ": active " + o.activeSelf + ", position " + t.position + ", scale " + t.localScale + ", rotation " + t.localRotation);
		foreach (var c in o.GetComponents ().Where (c => !(c is Transform)))
			Console.WriteLine ("  " + c.GetType ().Name + string.Concat (c.GetType ().GetFields ().Where (f => !f.IsStatic).Select (f => " " + f.Name + "=" + Text (f.GetValue (c)))));
	}

	static string Text (object value) {
		return value is Array list ? "[" + string.Join (", ", list.Cast<object> ()) + "]" : Convert.ToString (value, CultureInfo.InvariantCulture);
	}
}
