// Stand-in for the i-mobile ad SDK's Unity plug-in (iMobile, IMobileSdkAdsUnityPlugin): there is no
// ad network here, so each call prints what it would show.
using System;

public static class iMobile {
	static int views;

	public static int createIMobileAdView_Android(int mediaId, int spotId, int left, int top) {
		Console.WriteLine("[ad] banner " + ++views + " created at " + left + "," + top);
		return views;
	}

	public static void showIMobileAdView(int adViewId) { Console.WriteLine("[ad] banner " + adViewId + " shown"); }
	public static void hideIMobileAdView(int adViewId) { Console.WriteLine("[ad] banner " + adViewId + " hidden"); }
}

public static class IMobileSdkAdsUnityPlugin {
	public static void register(string publisherId, string mediaId, string spotId) {
		Console.WriteLine("[ad] interstitial " + spotId + " registered");
	}

	public static void start(string spotId) { Console.WriteLine("[ad] interstitial " + spotId + " loaded"); }
	public static void show(string spotId) { Console.WriteLine("[ad] interstitial " + spotId + " shown"); }
}
