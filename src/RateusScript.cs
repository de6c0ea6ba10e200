/*
 * Handles the rate-us dialog buttons: each one plays the button sound from the root object, saves
 * the "rateus" choice, logs the click and hides the dialog. Saving 1 stops MainMenuScript from
 * showing the dialog again, while saving 0 lets it return after the next game.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class RateusScript : MonoBehaviour {
	
	private AudioSource buttonSound;
	private GameObject senderObj;
	
	[DllImport ("__Internal")]
	private static extern void sendMail(string subject); //for feedback mail
	
	
	// Use this for initialization
	void Start () {
	// Needs an AudioSource on the root object, because every button plays it.
	buttonSound = transform.root.gameObject.GetComponent<AudioSource>();
	}
	
	public void showRateUs(GameObject sender_) {
		senderObj = sender_;
	}
	//LikeIt button
	public void likeItButton_OnClickListener () {	
		
		buttonSound.Play();
		
		PlayerPrefs.SetInt("rateus",1);
		// Save writes the choice to disk at once rather than waiting for a normal quit.
		PlayerPrefs.Save();
		
		if(Application.platform == RuntimePlatform.Android) {    	
        Application.OpenURL("market://details?id="+AdNetworkID_Android.PACKAGE_NAME);
		}
		
		// The click is logged only on Android and iOS.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			ConsoliAds.Instance.LogScreen ("Like It Button Click");
		}
		
		gameObject.SetActive(false);
	
	}
	
	//Not Now button
	public void notNowButton_OnClickListener () {	

		buttonSound.Play();
		
		PlayerPrefs.SetInt("rateus",0);
		PlayerPrefs.Save();
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			ConsoliAds.Instance.LogScreen ("Not Now Button Click");
		}
		
		gameObject.SetActive(false);
	}
	
	//Report bugs button
	public void bugButton_OnClickListener () {
		buttonSound.Play();
		
		// Opens a feedback mail and keeps "rateus" at 0 so the dialog can come back later.
		SendFeedbackMail();
		
		PlayerPrefs.SetInt("rateus",0);
		PlayerPrefs.Save();
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			ConsoliAds.Instance.LogScreen ("Bug Button Click ");
		}
		
		gameObject.SetActive(false);
	}
	
	public void SendFeedbackMail() {
		
	   ConsoliGSSUtills.SendEmail("Police Mini Bus Crime Pursuit V1.7"); 
	}
	
	
	
}
