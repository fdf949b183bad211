using UnityEngine;

/// <summary>
/// HUD of the drive scene: the progress bar that fills while the truck stands on a stop, the flag of
/// each stop reached, and the lives.
/// </summary>
public class HudCameraScript : MonoBehaviour {
	public bool startPosition, endPosition, gasStation, sleepStation, repairShop;

	public GameObject progressBar;
	public float fillSeconds = 3f;
	public int lives = 3;

	private GameObject currentStop;

	// Called every frame while the truck stands on a stop; a new stop starts from empty.
	public void showProgressBar (GameObject stop) {
		if (stop != currentStop) {
			hideProgressBar ();
			currentStop = stop;
		}
		progressBar.SetActive (true);
		Vector3 scale = progressBar.transform.localScale;
		scale.x = System.Math.Min (scale.x + Time.deltaTime / fillSeconds, 1f);
		progressBar.transform.localScale = scale;
		if (scale.x < 1f)
			return;
		switch (stop.tag) {
		case "startPosition": startPosition = true; break;
		case "endPosition": endPosition = true; break;
		case "gasStation": gasStation = true; break;
		case "sleepingPosition": sleepStation = true; break;
		case "repairShop": repairShop = true; break;
		}
	}

	public void hideProgressBar () {
		progressBar.SetActive (false);
		Vector3 scale = progressBar.transform.localScale;
		scale.x = 0;
		progressBar.transform.localScale = scale;
		currentStop = null;
	}

	public void consumeLife () {
		if (lives > 0)
			lives--;
		Debug.Log ("Lives left: " + lives);
	}
}
