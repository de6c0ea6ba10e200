// Stand-in for the ad network and its analytics, which can't run here: each call writes a line
// saying what it would show or log; after removeAds no interstitial or banner is shown.
using System;
using UnityEngine;

public class ConsoliAds {

	public static ConsoliAds Instance = new ConsoliAds();
	public static Action onRewardedVideoAdShownEvent; // raised once a rewarded video was watched

	public void LogScreen(string screen){
		Debug.Log("analytics: " + screen);
	}
}

public class ConsoliGSSUtills {

	internal static bool adsRemoved;

	public static void showAd(int placement){
		Show("interstitial " + placement);
	}

	public static void showBanner(){
		Show("banner");
	}

	public static void hideBanner(){
		Debug.Log("ad: banner hidden");
	}

	public static void showExitAd(){
		Debug.Log("ad: exit ad shown");
	}

	public static void removeAds(){
		adsRemoved = true;
		Debug.Log("ad: ads removed");
	}

	public static void SendEmail(string subject){
		Debug.Log("mail: subject \"" + subject + "\"");
	}

	internal static void Show(string ad){
		Debug.Log("ad: " + ad + (adsRemoved ? " skipped, ads removed" : " shown"));
	}
}

public class ConsoliPELDERIXUtills {

	public static void showAd(GSSAD.ID id){
		if(id != GSSAD.ID.VIDEO_REWARD){
			ConsoliGSSUtills.Show("interstitial " + id);
			return;
		}
		Debug.Log("ad: rewarded video shown");
		if(ConsoliAds.onRewardedVideoAdShownEvent != null)
			ConsoliAds.onRewardedVideoAdShownEvent();
	}
}

public class GSSAD {

	public enum ID { HOME, VIDEO_REWARD }
}

// Placeholder ids, as the example page in MainMenuScript.
public class AdNetworkID_Android {

	public const string PACKAGE_NAME = "com.example.game";
	public const string MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=ExampleDeveloper";
}
