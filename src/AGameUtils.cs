using UnityEngine;

/// <summary>
/// Store and mail links of the main menu. The addresses are settings: neutral placeholders here.
/// </summary>
public class AGameUtils {
	public static string moreAppsUrl = "https://example.com/more-apps";
	public static string feedbackAddress = "feedback@example.com";
	public static string feedbackSubject = "Feedback";

	public static void moreAppsLink () {
		Application.OpenURL (moreAppsUrl);
	}

	public static void SendFeedbackMail () {
		Application.OpenURL ("mailto:" + feedbackAddress + "?subject=" + System.Uri.EscapeDataString (feedbackSubject));
	}
}
