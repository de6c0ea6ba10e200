/*
 * Runs once when the level-complete screen appears: it silences gameplay audio, nearly freezes
 * time, unlocks the next level, adds XP and picks a random completion message. Each button handler
 * sets Time.timeScale back to 1 before leaving, because the scale is global and would otherwise
 * carry into the next scene. GameConstants.sceneToLoad tells the Loading scene which scene to
 * open.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCompleteScript : MonoBehaviour {

	public Text objText,xpText;
	public AudioSource sirenSoundToStop,hornSoundToStop,gamePlaySoundToStop;
	public string[] gameCompleteRandomTexts;
	public GameObject CarAudioGO;
	public GameObject GamePlayEndCamera;
	
	//method triggered first
	void Start(){
		
		// stop non-generic sounds and title music
		if(sirenSoundToStop!= null)
			sirenSoundToStop.Stop();
		if(hornSoundToStop!= null)
			hornSoundToStop.Stop();
		if(gamePlaySoundToStop!= null)
			gamePlaySoundToStop.Stop();

		Time.timeScale = 0.000001f;
				Debug.Log ("Time Scale is 0 2");

		ConsoliGSSUtills.showAd(2);
		
		// A level is unlocked only when the finished level is the newest one and is below 10. For
		// example, Selected 3 with Unlocked 3 gives 4 > 3, so Unlocked becomes 4, while replaying
		// level 2 leaves it unchanged.
		if(PlayerPrefs.GetInt("Selected Level") < 10)
		if(PlayerPrefs.GetInt("Selected Level") + 1 > PlayerPrefs.GetInt("Levels Unlocked"))
		{
			PlayerPrefs.SetInt("Levels Unlocked",PlayerPrefs.GetInt("Levels Unlocked",1) + 1);
		}
		ConsoliAds.Instance.LogScreen ("Level "+ Application.loadedLevel+" Complete");
		
		// Each completion adds 700 to the saved total, so repeating a level keeps adding XP.
		PlayerPrefs.SetInt("XP",PlayerPrefs.GetInt("XP")+700); //Adding XP
		xpText.text= PlayerPrefs.GetInt("XP",0).ToString("n0");

		GamePlayEndCamera.SetActive (true);
		
		GameObject.FindGameObjectWithTag("Bus").SendMessage("ResetValues");
		
		//setting text
		int randomObj = Random.Range(0, gameCompleteRandomTexts.Length);
		objText.text = gameCompleteRandomTexts[randomObj];
	
		CarAudioGO.SetActive (false);
		
	}
	
	public void ShowAdd(){
		
		Debug.Log ("Trying To Show Add");
		ShowAds ();
	}
	
	public void NextButtonClick()
	{
		
		transform.root.audio.Play();
		// Makes the main menu offer the rate-us dialog on its next start.
		GameConstants.wasInGamePlay = true;
		
		Time.timeScale = 1;
		// Levels run from 1 to 10; after level 10 there is no next level, so this goes back to
		// level selection instead.
		if(PlayerPrefs.GetInt("Selected Level") < 10)
		{
			PlayerPrefs.SetInt("Selected Level",PlayerPrefs.GetInt("Selected Level") + 1);
		}else
		{
			Application.LoadLevel("LevelSelectionScene");
			return;
		}
		
		ConsoliAds.Instance.LogScreen ("Next Level Button Click");
		
		GameConstants.sceneToLoad = "Level";
		Application.LoadLevel("Loading");
		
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
		ConsoliAds.Instance.LogScreen ("Level "+ Application.loadedLevel+" Restart");
		transform.root.audio.Play();
		Application.LoadLevel(Application.loadedLevel);
	}
	public void ShowAds(){
		
		ConsoliGSSUtills.showAd(2);
	}
	
}
