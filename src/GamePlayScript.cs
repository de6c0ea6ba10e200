/*
 * Hides the banner ad when a level starts and shows the objective that the selection or objective
 * screen saved in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;


public class GamePlayScript : MonoBehaviour {
	
	public Text objText;
	void OnApplicationQuit(){
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}
	void Start(){
		
		ConsoliGSSUtills.hideBanner();
		objText.text = PlayerPrefs.GetString("Objective");
		ConsoliAds.Instance.LogScreen ("Level "+ Application.loadedLevel+"");
			
	}
}
