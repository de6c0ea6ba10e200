/*
 * Pauses and resumes gameplay. Pausing nearly freezes time, silences the car and other sounds, and
 * shows an ad unless ads were bought. Resuming sets Time.timeScale back to 1 and re-enables the
 * car audio, and leaving to the menu or restarting also resets the scale because it persists
 * across scene loads.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	
	public AudioSource sirenSoundToStop,hornSoundToStop,gamePlaySoundToStop;
	public GameObject CarAudioGO;
	// Use this for initialization
	void Start () {
		
	}

	public void PauseButtonClick(){
		transform.root.audio.Play();
		Time.timeScale = 0.000001f;
		CarAudioGO.SetActive (false);

				Debug.Log ("Time Scale is 0 4");
		gameObject.SetActive(true);	
		
		// Skipped when "Ads" is 1, which is saved after the remove-ads purchase.
		if(PlayerPrefs.GetInt("Ads",0)!= 1)
		{
			ConsoliGSSUtills.showAd(3);
		
		}
	
		// stop non-generic sounds and title music
		if(sirenSoundToStop!= null)
			sirenSoundToStop.Stop();
		if(hornSoundToStop!= null)
			hornSoundToStop.Stop();
		if(gamePlaySoundToStop!= null)
			gamePlaySoundToStop.Stop();
	}

	public void ResumeButtonClick(){
		transform.root.audio.Play();
		Time.timeScale = 1;
		
		gameObject.SetActive(false);
		CarAudioGO.SetActive (true);
	}

	public void MainMenuButtonClick(){

		ConsoliGSSUtills.showAd(2);

		transform.root.audio.Play();
		Time.timeScale = 1;
		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel("Loading");
	
	}
	
	public void RestartButtonClick(){

		transform.root.audio.Play();
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

}
