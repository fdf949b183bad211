using UnityEngine;

/// <summary>
/// Scales a length from the 960x640 reference screen to the real one.
/// </summary>
public class Utils {
	public static float getX (float x) {
		return x * Screen.width / 960f;
	}

	public static float getY (float y) {
		return y * Screen.height / 640f;
	}
}
