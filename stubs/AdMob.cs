// A plain stand-in for the AdMob Android plugin, which is not rebuilt here: no ad is served; it
// records the banner that is up and writes one line when a banner goes up or down.
using System;

public enum AdMobAndroidAd { phone_320x50 }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid {
	public static (string unitId, AdMobAndroidAd size, AdMobAdPlacement placement)? banner;
	public static void createBanner(string unitId, AdMobAndroidAd size, AdMobAdPlacement placement) {
		banner = (unitId, size, placement);
		Console.WriteLine("banner up: " + unitId + " " + size + " " + placement);
	}
	public static void destroyBanner() {
		banner = null;
		Console.WriteLine("banner down");
	}
}
