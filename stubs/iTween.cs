// Stand-in for iTween, outside animation code: a small working replacement written from its
// callers. MoveTo (position) and ScaleTo (localScale) ease only the axes given, from the current
// value to the target, over "time" seconds of frames.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutBack, easeInBack, easeOutElastic }
	public enum LoopType { none }

	public string kind;
	public bool running;
	Vector3 from;
	float? [] to;
	float time, elapsed;
	EaseType ease;

	// Keys are read case-insensitively: the callers write both easeType and easetype.
	public static Hashtable Hash (params object [] args) {
		var hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, "move"); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, "scale"); }

	// A new tween of the same kind on an object replaces the one running.
	static void Launch (GameObject target, Hashtable args, string kind) {
		var tween = target.GetComponents ().OfType<iTween> ().FirstOrDefault (t => t.kind == kind) ?? target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.from = tween.value;
		tween.to = new [] { (float?) args ["x"], (float?) args ["y"], (float?) args ["z"] };
		tween.time = (float) args ["time"];
		tween.ease = (EaseType) args ["easeType"];
		tween.elapsed = 0;
		tween.running = true;
	}

	Vector3 value {
		get { return kind == "move" ? transform.position : transform.localScale; }
		set { if (kind == "move") transform.position = value; else transform.localScale = value; }
	}

	void Update () {
		if (!running) return;
		elapsed += Time.deltaTime;
		running = elapsed < time;
		float e = running ? Ease (elapsed / time) : 1;
		var now = value;
		value = new Vector3 (Step (from.x, to [0], e, now.x), Step (from.y, to [1], e, now.y), Step (from.z, to [2], e, now.z));
	}

	static float Step (float from, float? to, float e, float now) {
		if (to == null) return now;
		return e == 1 ? to.Value : from + (to.Value - from) * e;
	}

	float Ease (float t) {
		const float s = 1.70158f;
		switch (ease) {
		case EaseType.easeInBack:
			return t * t * ((s + 1) * t - s);
		case EaseType.easeOutElastic:
			return (float) (Math.Pow (2, -10 * t) * Math.Sin ((t - 0.075) * 2 * Math.PI / 0.3) + 1);
		default:
			t -= 1;
			return t * t * ((s + 1) * t + s) + 1;
		}
	}
}
