/*
 * Runs when a level is failed: it stops gameplay sounds, nearly freezes time, logs the failure and
 * shows an ad unless ads were bought. Its buttons set Time.timeScale back to 1 before loading
 * another scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFailScript : MonoBehaviour {
	
	public Text objText;
	public AudioSource sirenSoundToStop,hornSoundToStop,gamePlaySoundToStop;
	public GameObject CarAudioGO;
	
	//method triggered first
	void Start(){
		
		// stop non-generic sounds and title music
		if(sirenSoundToStop!= null)
			sirenSoundToStop.Stop();
		if(hornSoundToStop!= null)
			hornSoundToStop.Stop();
		if(gamePlaySoundToStop!= null)
			gamePlaySoundToStop.Stop();

		Debug.Log ("Time Scale is 0 3");

		Time.timeScale = 0.00001f;
		
		ConsoliAds.Instance.LogScreen ("Level "+ Application.loadedLevel+" failed");
		// "Ads" is set to 1 by MainMenuScript.PurchaseSuccessful, so players who bought remove-ads
		// skip this ad.
		if(PlayerPrefs.GetInt("Ads",0) != 1)
		{
			ShowAds();
		}
		
		CarAudioGO.SetActive (false);
		
	}
	
	public void MainMenuButtonClick()
	{
		
		ConsoliGSSUtills.showAd(2);
		
		Time.timeScale = 1;
		transform.root.audio.Play();
		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel("Loading");
	}
	
	public void RestartButtonClick()
	{
		Time.timeScale = 1;
		ConsoliAds.Instance.LogScreen ("Level "+ Application.loadedLevel+" Failed Restart");
		transform.root.audio.Play();
		Application.LoadLevel(Application.loadedLevel);
	}
	public void ShowAds(){
		
		ConsoliGSSUtills.showAd(2);
	}
}
