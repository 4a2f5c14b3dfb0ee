// Stand-in for the AdMob ad plug-in: prints what it would show; an interstitial is ready once requested.
using UnityEngine;

public enum AdMobAndroidAd
{
	phone320x50
}

public enum AdMobAdPlacement
{
	BottomCenter
}

public class AdMobAndroid
{
	static bool interstitialReady;

	public static void init(string publisherId)
	{
		Debug.Log("AdMob: init " + publisherId);
	}

	/// <summary>
	/// This stub draws nothing and ignores unitId, whereas the real plug-in loads and shows a
	/// banner.
	/// </summary>
	public static void createBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Debug.Log("AdMob: banner " + type + " at " + placement);
	}

	public static void hideBanner(bool shouldHide)
	{
		Debug.Log(shouldHide ? "AdMob: banner hidden" : "AdMob: banner shown");
	}

	public static void requestInterstital(string unitId)
	{
		Debug.Log("AdMob: interstitial requested");
		interstitialReady = true;
	}

	public static bool isInterstitalReady()
	{
		return interstitialReady;
	}

	public static void displayInterstital()
	{
		Debug.Log("AdMob: interstitial shown");
		interstitialReady = false;
	}
}
