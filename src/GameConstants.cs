/*
 * Static values shared across scenes: a play counter and two preference or purchase key strings.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {
	public static int gamePlayCount;
	
	public static string remove_Ads_Preference_Tag = "showAds";
	public static string string_Tag_For_InApp_Remove_Ads_Preference = "aft_remove_ads";

}
