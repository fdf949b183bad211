/*
 * Shows a five-item checklist for the current level. Start paints every marker white, then
 * setCheckList reads the "Level" preference and dims the markers that level does not use to
 * half-transparent black. Every frame after that, checkListPoints reads five flags on the
 * HudCameraScript attached to "Hud Camera" and swaps each marker's sprite to its checked image
 * once its flag is true. The level layout is fixed once at Start; only the sprites change later.
 */
using UnityEngine;

public class CheckListScript : MonoBehaviour {
	
	/// <summary>
	/// Marker objects set in the inspector; each needs both a renderer with a material and a
	/// SpriteRenderer, because Start tints the material and checkListPoints replaces the sprite.
	/// </summary>
	public GameObject startingPosition;
	public GameObject endingPosition;
	public GameObject gasStation;
	public GameObject sleepingPoint;
	public GameObject repairShop;

	private GameObject hudCameraObj;
	private HudCameraScript hudScript;

	// Use this for initialization
	void Start () {
		// GameObject.Find returns null when no object is named "Hud Camera", and the GetComponent
		// call on the next line then throws, so the scene must contain that object.
		hudCameraObj = GameObject.Find ("Hud Camera");
		hudScript = hudCameraObj.GetComponent<HudCameraScript> ();
		// The white reset has to run before setCheckList, which only darkens unused markers; with
		// the order swapped, the dimming would be painted over.
		startingPosition.renderer.material.color = Color.white;
		endingPosition.renderer.material.color = Color.white;
		gasStation.renderer.material.color = Color.white;
		sleepingPoint.renderer.material.color = Color.white;
		repairShop.renderer.material.color = Color.white;
		setCheckList ();
	}
	
	// Update is called once per frame
	void Update () {
		// Polling each frame means a flag raised by HudCameraScript shows on the next frame;
		// nothing here puts back an unchecked image, so a checked item stays checked even if its
		// flag later goes false.
		checkListPoints ();
	}

	/// <summary>
	/// Each sprite is loaded by a path under 2D/CheckList, so those images must sit in a Resources
	/// folder. Dimmed markers are tinted, not hidden, so they still switch to the checked sprite if
	/// their flag comes true.
	/// </summary>
	void checkListPoints ()
	{
		if (hudScript.startPosition) {
			startingPosition.GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("2D/CheckList/StartPositionCheck", typeof(Sprite));
		}

		if (hudScript.endPosition) {
			endingPosition.GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("2D/CheckList/EndingPositionCheck", typeof(Sprite));
		}

		if (hudScript.gasStation) {
			gasStation.GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("2D/CheckList/GasStationCheck", typeof(Sprite));
		}

		if (hudScript.sleepStation) {
			sleepingPoint.GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("2D/CheckList/SleepingPointCheck", typeof(Sprite));
		}

		if (hudScript.repairShop) {
			repairShop.GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("2D/CheckList/RepairShopCheck", typeof(Sprite));
		}
	}

	/// <summary>
	/// Each level number selects which of the five markers count. SetActive(true) keeps a marker
	/// white and visible, while new Color(0, 0, 0, 0.5f) is black at half alpha and marks it
	/// unused. startingPosition is activated in every case. A level outside 0 to 20 matches no case
	/// and leaves all five white.
	/// </summary>
	void setCheckList ()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a level that was never saved takes
		// case 0.
		switch (PlayerPrefs.GetInt ("Level")) {
		// Cases 0 and 1 are identical: only the start and end markers are used.
		case 0:
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.renderer.material.color = new Color (0, 0, 0, 0.5f);
			sleepingPoint.renderer.material.color = new Color (0, 0, 0, 0.5f);
			repairShop.renderer.material.color = new Color (0, 0, 0, 0.5f);
			break;
		case 1:
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			sleepingPoint.renderer.material.color = new Color (0, 0, 0, 0.5f);
			repairShop.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			break;
		// Example: level 2 uses start and gas station, and dims the ending position, sleeping
		// point and repair shop.
		case 2 :
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color = new Color (0, 0, 0, 0.5f);
			gasStation.SetActive (true);
			sleepingPoint.renderer.material.color = new Color (0, 0, 0, 0.5f);
			repairShop.renderer.material.color = new Color (0, 0, 0, 0.5f);
			break;
		case 3:
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			gasStation.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			sleepingPoint.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			repairShop.SetActive (true);
			break;
		case 4:
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			gasStation.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			sleepingPoint.SetActive (true);
			repairShop.renderer.material.color = new Color (0, 0, 0, 0.5f);
			break;
		case 5:
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.SetActive (true);
			sleepingPoint.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			repairShop.renderer.material.color = new Color (0, 0, 0, 0.5f);
			break;
		case 6: 
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			sleepingPoint.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			repairShop.SetActive (true);
			break;
		case 7: 
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			sleepingPoint.SetActive (true);
			repairShop.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			break;
		case 8: 
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			gasStation.SetActive (true);
			sleepingPoint.SetActive (true);
			repairShop.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			break;
		case 9: 
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			gasStation.SetActive (true);
			sleepingPoint.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			repairShop.SetActive (true);
			break;		
		case 10:
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			gasStation.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			sleepingPoint.SetActive (true);
			repairShop.SetActive (true);
			break;
		case 11 :
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.SetActive (true);
			sleepingPoint.SetActive (true);
			repairShop.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			break;
		case 12: 
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.SetActive (true);
			sleepingPoint.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			repairShop.SetActive (true);
			break;
		case 13:
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			gasStation.SetActive (true);
			sleepingPoint.SetActive (true);
			repairShop.SetActive (true);
			break;
		case 14:
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			sleepingPoint.SetActive (true);
			repairShop.SetActive (true);
			break;
		case 15:
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			gasStation.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			sleepingPoint.SetActive (true);
			repairShop.SetActive (true);
			break;
		case 16:
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			gasStation.SetActive (true);
			sleepingPoint.SetActive (true);
			repairShop.SetActive (true);
			break;
		case 17:
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			sleepingPoint.SetActive (true);
			repairShop.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			break;
		case 18:
			startingPosition.SetActive (true);
			endingPosition.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			gasStation.SetActive (true);
			sleepingPoint.renderer.material.color =  new Color (0, 0, 0, 0.5f);
			repairShop.SetActive (true);
			break;
		// Level 19 is the only case that activates all five markers.
		case 19:
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.SetActive (true);
			sleepingPoint.SetActive (true);
			repairShop.SetActive (true);
			break;
		// Case 20 activates four markers and does not touch repairShop, so it keeps the white from
		// Start rather than being dimmed.
		case 20:
			startingPosition.SetActive (true);
			endingPosition.SetActive (true);
			gasStation.SetActive (true);
			sleepingPoint.SetActive (true);
			break;
		}
	}
}
