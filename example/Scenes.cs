/*
 * Builds the menu and drive scenes as plain objects in Engine.objects, with the positions, scales,
 * tags and references their scripts read, and returns the script a test or the command loop
 * drives. Menu and Drive each call Engine.NewScene first, so a scene never keeps objects,
 * coroutines, contacts or input from the one before. Every object here comes from Make; Button,
 * Box and Icon add components to it.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The editor's part: builds the objects each scene holds and joins them as the inspector would.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Positions are local: Transform.position adds the parent's, so a child at (-2, 0, 0) under
	/// (0, -15, 0) stands at (-2, -15, 0). A null parent goes through Object's bool conversion and
	/// leaves the object at the root.
	/// </summary>
	public static GameObject Make (string name, GameObject parent, Vector3 position, Vector3 scale) {
		var o = new GameObject (name);
		o.transform.parent = parent ? parent.transform : null;
		o.transform.localPosition = position;
		o.transform.localScale = scale;
		return o;
	}

	/// <summary>
	/// Scale (2, 1, 1) with a BoxCollider gives a 2 by 1 box around (x, y) that Physics.Raycast can
	/// hit.
	/// </summary>
	static GameObject Button (string name, GameObject parent, float x, float y) {
		var o = Make (name, parent, new Vector3 (x, y, 0), new Vector3 (2, 1, 1));
		o.AddComponent<BoxCollider> ();
		o.AddComponent<SpriteRenderer> ();
		o.AddComponent<AudioSource> ();
		o.AddComponent<DialogButton> ();
		return o;
	}

	static GameObject Box (string tag, float x, float y, float z, float height) {
		var o = Make (tag, null, new Vector3 (x, y, z), new Vector3 (4, height, 4));
		o.tag = tag;
		o.AddComponent<BoxCollider> ();
		return o;
	}

	public static MainMenuScript Menu () {
		Engine.NewScene ();
		var camera = Make ("HudCamera", null, new Vector3 (0, 0, -10), new Vector3 (1, 1, 1));
		camera.tag = "HUDCamera";
		var canvas = Make ("Canvas", null, new Vector3 (), new Vector3 (1, 1, 1));
		var menu = Make ("MainMenu", null, new Vector3 (), new Vector3 (1, 1, 1)).AddComponent<MainMenuScript> ();
		menu.HudCamera = camera.AddComponent<Camera> ();
		menu.Removeads = Make ("Removeads", canvas, new Vector3 (), new Vector3 (1, 1, 1));
		var buttons = Make ("Buttons", canvas, new Vector3 (), new Vector3 (1, 1, 1));
		menu.removeAdsButton = Button ("RemoveAds", menu.Removeads, 0, -3);
		menu.playButton = Button ("Play", buttons, 0, 2);
		menu.moreappsButton = Button ("MoreApps", buttons, -4, -1);
		menu.feedbackButton = Button ("Feedback", buttons, 4, -1);
		menu.emptyObject = Make ("Empty", null, new Vector3 (), new Vector3 (1, 1, 1));
		// The camera at (0, 0, -10) with orthographic size 5 sees y from -5 to 5, so the dialog at
		// y -15 starts out of sight.
		menu.exitDialog = Make ("ExitDialog", null, new Vector3 (0, -15, 0), new Vector3 (1, 1, 1));
		menu.exitDialogYesButton = Button ("Yes", menu.exitDialog, -2, 0);
		menu.exitDialogNoButton = Button ("No", menu.exitDialog, 2, 0);
		return menu;
	}

	public static DriveScript Drive () {
		Engine.NewScene ();
		var hud = Make ("Hud Camera", null, new Vector3 (0, 0, -10), new Vector3 (1, 1, 1));
		hud.AddComponent<Camera> ();
		var hudScript = hud.AddComponent<HudCameraScript> ();
		// Scale x starts at 0, and showProgressBar grows it by deltaTime / fillSeconds per call,
		// 1/90 at 30 frames a second and 3 seconds.
		hudScript.progressBar = Make ("ProgressBar", hud, new Vector3 (0, 4, 10), new Vector3 (0, 0.2f, 1));
		hudScript.progressBar.SetActive (false);

		var truck = Make ("Truck", null, new Vector3 (0, 1, -20), new Vector3 (2, 1, 4));
		truck.AddComponent<BoxCollider> ();
		truck.AddComponent<Rigidbody> ().mass = 2000;
		var drive = truck.AddComponent<DriveScript> ();
		// Ten wheel transforms, but only the first four get a WheelCollider.
		drive.wheels = Enumerable.Range (0, 10).Select (i => {
			var wheel = Make ("Wheel" + i, truck, new Vector3 (), new Vector3 (1, 1, 1));
			if (i < 4) wheel.AddComponent<WheelCollider> ();
			return wheel.transform;
		}).ToArray ();

		// A stop every 10 units along x; the truck stands on one at y 1.
		string [] stops = { "startPosition", "endPosition", "gasStation", "repairShop", "sleepingPosition" };
		for (int i = 0; i < stops.Length; i++)
			Box (stops [i], i * 10, 0, 0, 0.2f);
		// Both lie at z 20, away from the truck's start at z -20; the UnderPass is a trigger, so
		// an overlapping body gets OnTriggerEnter and OnTriggerExit instead of OnCollisionEnter.
		Box ("Hardle", 0, 1, 20, 1);
		Box ("UnderPass", 10, 1, 20, 1).GetComponent<BoxCollider> ().isTrigger = true;

		var list = Make ("CheckList", hud, new Vector3 (), new Vector3 (1, 1, 1)).AddComponent<CheckListScript> ();
		list.startingPosition = Icon ("StartIcon", list, 0);
		list.endingPosition = Icon ("EndIcon", list, 1);
		list.gasStation = Icon ("GasIcon", list, 2);
		list.sleepingPoint = Icon ("SleepIcon", list, 3);
		list.repairShop = Icon ("RepairIcon", list, 4);
		return drive;
	}

	// The icons start hidden: the level shows the stops it uses.
	static GameObject Icon (string name, CheckListScript list, int i) {
		// Under CheckList, itself under the camera at z -10, local (i, 4, 10) puts icon i at world
		// (i, 4, 0).
		var o = Make (name, list.gameObject, new Vector3 (i, 4, 10), new Vector3 (1, 1, 1));
		o.AddComponent<SpriteRenderer> ();
		o.SetActive (false);
		return o;
	}
}
