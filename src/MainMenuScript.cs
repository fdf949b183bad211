/*
 * Runs the main menu. Awake starts MoPub ads unless the remove-ads preference is set, and Start
 * hooks each DialogButton's click event to a handler. Update hides the remove-ads object once that
 * preference reads 1 and opens the exit dialog on Escape. It also handles releases over the
 * dialog's Yes and No buttons through its own raycast. A successful remove-ads purchase stores 1
 * under GameConstants.remove_Ads_Preference_Tag and hides the button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MainMenuScript : MonoBehaviour {
	
	public Camera HudCamera;
	public GameObject playButton;
	public GameObject moreappsButton;
	public GameObject feedbackButton;
	public GameObject removeAdsButton;
	public GameObject emptyObject;
	public GameObject exitDialog;
	public GameObject exitDialogYesButton;
	public GameObject exitDialogNoButton;
	public GameObject Removeads;
	
	private RaycastHit hit;
	private Ray myRay;
	
	void OnApplicationQuit(){
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}
	
	void Awake(){

		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1){
		
		}
		// A missing key reads as 0, so a fresh install shows the top-left banner and preloads both
		// interstitials.
		if(PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0 ) {
			MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
			MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
			MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);

		}
	}
	
	// Use this for initialization
	void Start () {
		// Handlers run from DialogButton.Update only when press and release land on the same
		// button. Each object must carry a DialogButton, or GetComponent returns null and the +=
		// throws.
		playButton.GetComponent<DialogButton>().TouchDown_Click_Event+=new System.Action<GameObject>(PlayButton_OnClickListener);
		feedbackButton.GetComponent<DialogButton>().TouchDown_Click_Event+=new System.Action<GameObject>(FeedbackButton_OnClickListener);
		moreappsButton.GetComponent<DialogButton>().TouchDown_Click_Event+=new System.Action<GameObject>(MoreButton_OnClickListener);
		removeAdsButton.GetComponent<DialogButton>().TouchDown_Click_Event+=new System.Action<GameObject>(removeAdsButton_OnClickListener_function);
		exitDialogYesButton.GetComponent<DialogButton>().TouchDown_Click_Event+=new System.Action<GameObject>(Exit_YesButton_OnClickListener);
		exitDialogNoButton.GetComponent<DialogButton>().TouchDown_Click_Event+=new System.Action<GameObject>(Exit_NoButton_OnClickListener);

	}
	
	// Update is called once per frame
	void Update () {

		if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1) {
			if (Removeads.activeSelf) {
				Removeads.SetActive (false);
			}
		}

		myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast (myRay, out hit)) {
			// Fires on every release over any collider, but buttonFunctions reacts only to the two
			// exit-dialog buttons.
			if(Input.GetMouseButtonUp(0)){ 
				buttonFunctions(hit);
			}
			
		}
		
		if (Input.GetKeyUp (KeyCode.Escape)) {
			// Slides the dialog to y 0.718 over one second; the No paths slide it back to y -15.
			iTween.MoveTo (exitDialog, iTween.Hash ("y", 0.7180908f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1.0f));
			
			if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0) {
				MoPubAds.showAd(MoPubAds._interstitialOnStartId);
			}
			
			// Canvas children 0 and 1 are hidden while the dialog is up. Both must exist, or
			// GetChild throws.
			GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(false);
			GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(false);
		}
	}
	
	void buttonFunctions(RaycastHit mhit){
		if(mhit.collider.gameObject == exitDialogYesButton){
			Debug.Log ("Yes");
			Application.Quit();
		}
		if (mhit.collider.gameObject == exitDialogNoButton) {
			// The one-second wait matches the one-second slide-out, so the canvas children return
			// as the dialog leaves. Exit_NoButton_OnClickListener moves the dialog the same way
			// but does not start this coroutine.
			StartCoroutine(delay(1f));
			iTween.MoveTo (exitDialog, iTween.Hash ("y", -15f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1.0f));
		}
	}
	
	public void PlayButton_OnClickListener(GameObject sender){
		playButton.audio.Play ();
		// The "TruckSelection" scene must be in the build settings.
		Application.LoadLevel ("TruckSelection");
		
	}
	
	public void MoreButton_OnClickListener(GameObject sender){
		moreappsButton.audio.Play ();
		AGameUtils.moreAppsLink();
	}
	
	public void removeAdsButton_OnClickListener_function(GameObject sender){
		Debug.Log("Pressed");
		// The purchase starts only while the preference is 0. StoreSuccessfullEventListener sets
		// it to 1 on success, so a later press does nothing.
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) == 0){
			InAppStore.purchase(GameConstants.string_Tag_For_InApp_Remove_Ads_Preference, StoreSuccessfullEventListener);
		}
	}
	
	public void FeedbackButton_OnClickListener(GameObject sender){
		feedbackButton.audio.Play ();
		SendFeedbackMail();
	}
	
	public  void  Exit_YesButton_OnClickListener(GameObject sender){
		Application.Quit();
		
	}
	
	public  void  Exit_NoButton_OnClickListener(GameObject sender){
		
		iTween.MoveTo (exitDialog, iTween.Hash ("y", -15f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1.0f));
	}
	
	public void SendFeedbackMail(){
		AGameUtils.SendFeedbackMail();
	}
	
	
	/// <summary>
	/// This writes GameConstants.remove_Ads_Preference_Tag, the same key as MoPubAds._RemoveAdPrefs
	/// that gates the ads above.
	/// </summary>
	public void StoreSuccessfullEventListener(string sku_Id){
		
		Debug.Log("Success InApp Purchase Event Called:    " + sku_Id);
		Debug.Log("Preference Value" + PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
		PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
		PlayerPrefs.Save();
		removeAdsButton.SetActive(false);
	}
	
	public void SelectedSetEventListener(int tag){
		if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1){
			Debug.Log("Name is Locked");
			Debug.Log("Preference Value" + PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
			if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) == 0){
			}
		}
	}
	
	IEnumerator delay(float wait)
	{


		yield return new WaitForSeconds(wait);
		// Child 1 always comes back, but child 0 only while the _RemoveAdPrefs preference is 0.
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(true);
		}
		GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(true);
	}
}
