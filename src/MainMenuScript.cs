/*
 * Sets up the main menu: it starts the banner ad, keeps a single persistent music object, offers
 * the rate-us dialog after returning from gameplay, and hides the remove-ads button once it is
 * bought. It also implements the purchase callbacks: RemoveAdsButton starts a purchase and passes
 * this object, and PurchaseSuccessful saves "Ads" = 1, which the gameplay screens check before
 * showing ads.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour , IGSSInAppPurchases {
	
	public GameObject music,rateUsDialog,removeAdsButton;
	
	void Start(){
		
		ConsoliGSSUtills.showBanner();
		Application.targetFrameRate = 60;
		
		// Creates the music only if none exists, so returning to the menu does not stack copies.
		if(!GameObject.Find("Music"))
		{
			GameObject ob = Instantiate(music,Vector3.zero,Quaternion.identity) as GameObject;
			// Drops the "(Clone)" suffix so later lookups by name can find the object; this relies
			// on the prefab being named "Music".
			ob.name = music.name.Replace("(Clone)",string.Empty);
		}
		
		// Keeps the music alive across scene loads until a later scene destroys it.
		DontDestroyOnLoad(GameObject.Find("Music"));
		
		if(GameConstants.wasInGamePlay)
		{
			ShowRateUsDialog();
			GameConstants.wasInGamePlay = false;
		}
		
		if(PlayerPrefs.GetInt("Ads",0) == 1)
		{
			removeAdsButton.SetActive(false);
		}
			
	}
	
	void Update(){
	if( Input.GetKeyUp(KeyCode.Escape) && (Application.platform == RuntimePlatform.Android))
		{
			ConsoliGSSUtills.showExitAd();
		}
	}
		
	void ShowRateUsDialog(){
		
		// "rateus" is 1 only after Like It, so the dialog stops appearing once the player has
		// rated.
		if(PlayerPrefs.GetInt("rateus",0) == 0){
			rateUsDialog.SetActive(true);
		}
	}
	
	public void StartButtonClick(){
		audio.Play();
		Application.LoadLevel("LevelSelectionScroll");
		ConsoliAds.Instance.LogScreen ("Start Button click");
	}
	
	public void LikeItButton_OnClickListener () {	
		
		
		audio.Play();

		PlayerPrefs.SetInt("rateus",1);
		PlayerPrefs.Save();
		
		if(Application.platform == RuntimePlatform.Android) {    	
        Application.OpenURL("market://details?id="+AdNetworkID_Android.PACKAGE_NAME);
		}
		ConsoliAds.Instance.LogScreen ("Rate Button click");
    
		}
	 
	 public void FBlikeButton_OnClickListener() 
	{
		audio.Play();
		
		ConsoliAds.Instance.LogScreen ("FBLike");

		Application.OpenURL ("https://www.facebook.com/ExamplePage"); 
	}
	
	public void MoreButton_OnClickListener() 
	{
		audio.Play();

		Application.OpenURL (AdNetworkID_Android.MORE_APPS_URL); 
		ConsoliAds.Instance.LogScreen ("More Button click");
	}
	
	public void BusButton_OnClickListener () {	
		
		audio.Play();
		
		Application.LoadLevel("BusSelectionScene");	
    }
	
	public void RemoveAdsButton(){
		handlerIAPItem(AdNetworkID_Android.PACKAGE_NAME+".removeads");
	}


	public void PurchaseSuccessful (string Id)
	{
		// Any successful purchase id is treated as remove-ads, which is the only item offered
		// here.
		PlayerPrefs.SetInt("Ads", 1);
		removeAdsButton.SetActive(false);
		ConsoliGSSUtills.removeAds();
	}
	
	
	public void handlerIAPItem (string id)
	{	
		GSSInAppPurchases.PurchaseItem(id, this);
	}
	
	void OnApplicationPause(bool pause) {
	}
	
	void OnApplicationResume(){
		

		
	}
	
	void OnApplicationQuit(){
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}

	public void PurchaseCanceled (string id)
	{
	}
}
