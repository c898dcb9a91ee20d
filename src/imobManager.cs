/*
 * Creates one banner view lazily, keeping its id in adViewId (-1 until made), and shows it unless
 * the AdHidden preference equals 100.
 */
using UnityEngine;

public class imobManager : MonoBehaviour {

	private static int adViewId = -1;

	public static void showAd(){
		if (adViewId == -1) {
			createAd ();
		}
		if (PlayerPrefs.GetInt ("AdHidden") != 100) {
			iMobile.showIMobileAdView (adViewId);
		}
	}

	public static void hideAd(){
		iMobile.hideIMobileAdView (adViewId);
	}

	public static void createAd(){
		if (PlayerPrefs.GetInt ("AdHidden") != 100) {
			// The offsets are 320 and 50 back from the screen size, in density-scaled units.
			adViewId = iMobile.createIMobileAdView_Android (
				0, // mediaid
				0, // spotid
				(int)(Screen.width / DisplayMetricsAndroid.ScaledDensity) - 320, 
				(int)(Screen.height / DisplayMetricsAndroid.ScaledDensity) - 50
			);
		}
	}
}
