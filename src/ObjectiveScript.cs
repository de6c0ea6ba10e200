/*
 * Shows the objective panel for the saved level and writes that level's objective and counts to
 * PlayerPrefs. It then loads the scene named "Level" plus the level number through the Loading
 * scene. Its tables differ from those in LevelSelectionScript and overwrite the values saved
 * there, but "Level Time" is left as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveScript : MonoBehaviour {
	
	private int selectedLevel; 
	public Transform objectiveDialogs;
	
	private string[] missionObjectives = {	"Pick 10 Policemen",
											"Find Gold Chest",
											"Kill 4 Hunters",
											"Kill 6 Fishermen", 
											"Find 3 Gold Chest",
											"Destroy 3 Boats",
											"Destroy 6 Boats",
											"Destroy 6 Jet Skis",
											"Destroy 9 Jet Skis",
											"Kill 15 Fishermen"
				
										};
	
	private int[] busStops = { 1, 1, 4, 6, 3 , 3 ,6,6,9,15};
	
	private int[] passengers = { 1, 0, 0, 0, 0 ,0 ,0,0,0,0};
	
	
	void Start(){
		
		Text objectiveText = transform.FindChild("Objective Text").GetComponent<Text>();
		
		//Selected Level
		selectedLevel = PlayerPrefs.GetInt("Selected Level",1);
		
		//Show Text
		objectiveText.text = missionObjectives[selectedLevel-1];
		
		PlayerPrefs.SetString("Objective",missionObjectives[selectedLevel - 1]);
		PlayerPrefs.SetInt("Bus Stops Count",busStops[selectedLevel - 1]);
		PlayerPrefs.SetInt("Passengers Count",passengers[selectedLevel - 1]);
		
		ShowObjDialog();
		ConsoliAds.Instance.LogScreen ("ObjectiveScene");
	}
	
	public void ShowObjDialog(){
	
	// Hides every dialog except the one at index selectedLevel-1; for example, level 3 keeps child
	// 2.
	for (int i = 0; i < objectiveDialogs.childCount; i++)
		{
			if (selectedLevel-1 != i) {
							objectiveDialogs.GetChild (i).gameObject.SetActive (false);
				} 		
		} 
	}
	
	public void StartButtonClick()
	{
		
		audio.Play();

		Destroy(GameObject.Find("Music"));

		// For example, level 3 gives "Level3".
		GameConstants.sceneToLoad = "Level"+selectedLevel;
		ConsoliAds.Instance.LogScreen ("Load Level "+GameConstants.sceneToLoad);
		Application.LoadLevel("Loading");
		
	}
	
	public void BackButtonClick()
	{
		
		audio.Play();
		Application.LoadLevel("LevelSelectionScene");
	
	}
	
	void OnApplicationQuit(){
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}
	
}
