/*
 * Drives the menu scene through text commands and checks what it logs, loads, opens and scales.
 * Each test builds the menu, sends clicks, keys, preference writes and frame steps through Run,
 * then reads the captured log, PlayerPrefs or object state. The base class clears preferences and
 * the store answer between tests.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Theory]
	[InlineData (0, true)]
	[InlineData (1, false)]
	public void StartSetsUpAdsOnlyWhileTheyAreOn (int removed, bool ads) {
		Scenes.Menu ();
		// The preference is written before the first frame, so 0 expects the banner and both
		// interstitials loaded and 1 expects none.
		Run ("pref " + GameConstants.remove_Ads_Preference_Tag + " " + removed, "frames 1");
		Assert.Equal (ads, Log.Contains ("MoPub: banner banner at TopLeft"));
		Assert.Equal (ads, Log.Contains ("MoPub: interstitial interstitialOnStart loaded"));
		Assert.Equal (ads, Log.Contains ("MoPub: interstitial interstitialOnGameplayEnd loaded"));
	}

	[Fact]
	public void ButtonsPlayOpenAndMail () {
		Scenes.Menu ();
		Run ("click Play");
		Assert.Contains ("AudioSource: Play plays", Log);
		Assert.Equal ("TruckSelection", Application.loadedLevelName);
		Run ("click MoreApps", "click Feedback");
		Assert.Contains ("OpenURL: " + AGameUtils.moreAppsUrl, Log);
		Assert.Contains ("OpenURL: mailto:" + AGameUtils.feedbackAddress + "?subject=", Log);
	}

	[Fact]
	public void EscapeOpensTheExitDialogNoClosesItYesQuits () {
		var menu = Scenes.Menu ();
		var canvas = GameObject.Find ("Canvas").transform;
		// After thirty frames the dialog should sit at its shown height with both canvas children
		// hidden.
		Run ("key Escape", "frames 30");
		Assert.Equal (0.7180908f, menu.exitDialog.transform.position.y);
		Assert.False (canvas.GetChild (0).gameObject.activeSelf);
		Assert.False (canvas.GetChild (1).gameObject.activeSelf);
		Assert.Contains ("MoPub: interstitial interstitialOnStart shown", Log);

		// After No, child 1 stays hidden for 29 frames and returns on the 30th, with the dialog
		// back at -15.
		Run ("click No", "frames 29");
		Assert.False (canvas.GetChild (1).gameObject.activeSelf);
		Run ("frames 1");
		Assert.Equal (-15f, menu.exitDialog.transform.position.y);
		Assert.True (canvas.GetChild (0).gameObject.activeSelf);
		Assert.True (canvas.GetChild (1).gameObject.activeSelf);

		Run ("key Escape", "frames 30", "click Yes");
		Assert.True (Application.hasQuit);
		Assert.Contains ("OnApplicationQuit()    called", Log);
	}

	[Fact]
	public void PressReleasedOnAnotherButtonFiresNeither () {
		var menu = Scenes.Menu ();
		Run ("down Play", "up MoreApps");
		Assert.DoesNotContain ("LoadLevel", Log);
		Assert.DoesNotContain ("OpenURL", Log);

		// Nor does a disabled button.
		menu.playButton.GetComponent<DialogButton> ().SetDisable (true);
		Run ("click Play");
		Assert.DoesNotContain ("LoadLevel", Log);
	}

	[Fact]
	public void ButtonsWidenOnAWiderScreen () {
		Screen.width = 1920;
		Screen.height = 1080;
		try {
			var menu = Scenes.Menu ();
			Run ("frames 1");
			// Worked number: 640/960 × 1920/1080 ≈ 1.1852, so scale ≈ 2.3704 and x ≈ -4.7407.
			float grow = 640f / 960 * 1920 / 1080;
			Assert.Equal (2 * grow, menu.moreappsButton.transform.localScale.x, 4);
			Assert.Equal (-4 * grow, menu.moreappsButton.transform.localPosition.x, 4);
		} finally {
			// The finally block restores the static screen size even when an assertion fails.
			Screen.width = 960;
			Screen.height = 640;
		}
	}

	[Fact]
	public void RemoveAdsAsksTheStoreAndRecordsAPurchase () {
		var menu = Scenes.Menu ();
		string key = GameConstants.remove_Ads_Preference_Tag;
		Run ("click RemoveAds");
		Assert.Equal (0, PlayerPrefs.GetInt (key));
		Assert.True (menu.removeAdsButton.activeSelf);

		// With the store answering paid, the second click stores 1, writes it to the file and
		// hides the button; Removeads hides a frame later.
		InAppStore.answersPaid = true;
		Run ("click RemoveAds");
		Assert.Equal (1, PlayerPrefs.GetInt (key));
		Assert.Contains (key + "=1", File.ReadAllLines (PlayerPrefs.path));
		Assert.False (menu.removeAdsButton.activeSelf);
		Run ("frames 1");
		Assert.False (menu.Removeads.activeSelf);
	}
}
