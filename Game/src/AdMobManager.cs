/*
 * Static wrapper over the AdMobAndroid plugin for one bottom-centre 320x50 banner and one
 * interstitial. Init calls the plugin's init at most once, guarded by the init flag. The first
 * Show only creates the banner and sets created; later Shows unhide it, and Hide hides it without
 * clearing created, so the banner is never created twice.
 */
using UnityEngine;

public class AdMobManager : MonoBehaviour {
	
	private static string id = "ca-app-pub-0000000000000000/0000000000";
 	private static string fullID = "ca-app-pub-0000000000000000/1111111111";

	private static bool init = false;
	private static bool created = false;
	
	public static void Init() 
	{
		if(init) return;
		
		AdMobAndroid.init(id);
		init = true;
	}
	
	public static void CreateBanner() 
	{
		AdMobAndroid.createBanner(id, AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomCenter);
	}

	
	public static void Show() 
	{
		if(!created) 
		{
			CreateBanner();
			created = true;
			return;
		}
		
		AdMobAndroid.hideBanner(false);
	}
	
	public static void Hide() 
	{
		AdMobAndroid.hideBanner(true);
	}
	
	public static void RequestInterstitial() 
	{
		AdMobAndroid.requestInterstital(fullID);
	}
	
	public static bool isInterstitialReady() 
	{
		return AdMobAndroid.isInterstitalReady();
	}
	
	public static void DisplayInterstitial() 
	{
		AdMobAndroid.displayInterstital();
	}
}
