/*
 * Shows ten level buttons and marks those beyond the saved "Levels Unlocked" count as locked. On a
 * click it stores the chosen level and its data in PlayerPrefs, then loads it through the Loading
 * scene. The parallel arrays below hold one entry per level, and GetLevelData copies the selected
 * entry into PlayerPrefs for the gameplay scene to read.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

	private int totalUnlockedLevels;

	public GameObject watchAdsButton;
	
	public Transform objectiveDialogs;
	
	private int selectedLevel; 
	
	private string[] missionObjectives = {	
	
											"Drive fast & Catch the criminal's car",
											"One of the street racers just voilated a signal. Catch Him",
											"Chase down a Criminal and arrest him to secure the city",
											"A robbery just took place in the nearest bank. Chase the robbers",
											"An over speeding car just crossed by. Follow and stop them",
											"A drunk person is driving a car and causing accidents. Catch him before he kills someone",
											"Some streets racers are casuing problems for traffic. Chase and put them behind bars",
											"A prisoner just broke out and is found running away with a car. Catch him!",
											"Chase down a Criminal and arrest him to secure the city",
											"Chase down a Criminal and arrest him to secure the city"
										};	
	
	/// <summary>
	/// Each table has ten entries, and level n reads index n-1.
	/// </summary>
	private int[] busStops = { 1, 1, 2, 1,1,3,1,4,2,5};
	
	private int[] passengers = { 1, 2, 4, 3,1,6,3,7,5,11};
	
	private int[] time = { 300 , 300, 320, 320,280,205,220,220,210,280};
	
	
	void Start(){
		
		totalUnlockedLevels = PlayerPrefs.GetInt("Levels Unlocked",1);
		
		CheckUnlockedLevels();
		ConsoliAds.Instance.LogScreen ("Level Selection Scene");
	}
	void Update(){
	}
	
	//this will unlocks levels when needed
	private void CheckUnlockedLevels(){
		
		Transform levels = GameObject.Find("Levels").transform;
		
		if(levels != null)
		{
	
		// The first child of each level button is shown when the level is locked and hidden when
		// it is unlocked. For example, with 3 unlocked, buttons 0 to 2 hide it and buttons 3 to 9
		// show it. This needs ten children under "Levels".
		for(int i = 0; i < 10; i++)
		{
			
			if(i < totalUnlockedLevels)
			{
				Debug.Log("testing Child number" + i);
				Transform child = levels.GetChild(i);
				child.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				Transform child = levels.GetChild(i);
				child.GetChild(0).gameObject.SetActive(true);
				Debug.Log("Locked " + totalUnlockedLevels +" Asd " + i);
			}
		}
		}else
		{
			Debug.Log("No Levels Tag");
		}
	}
	
	private void ButtonsAnimation(){
		Transform levelItems = transform.FindChild("Levels");
	   for(int i = 0; i < 10; i++)
	   {
			float y = 144;
			if(i <= 3) { y= 144;}
			else if(i <= 7) { y = -23;}
			else{ y= -185;}
		}
	}
	
	public void WatchAdButtonClick(){
		
	}
	
	public void BackButtonClick(){
		ConsoliGSSUtills.showAd(1);
		audio.Play();
		Application.LoadLevel("MainMenu");
	}
	
	public void LevelButtonClick(int levelNum){
		audio.Play();
		
		// levelNum is 1-based, so with 3 levels unlocked, levels 1 to 3 load and level 4 is
		// ignored.
		if(levelNum > totalUnlockedLevels)
			return;
		
		selectedLevel = levelNum;		
		PlayerPrefs.SetInt("Selected Level",levelNum);
		GetLevelData();
		
		// Removes the persistent menu music so it does not play over the level.
		Destroy(GameObject.FindGameObjectWithTag("Music"));
		
		GameConstants.sceneToLoad = "Level";
		Application.LoadLevel("Loading");
	}
	
	public void GetLevelData(){
		// Rereads the saved level so this method also works when called on its own; it defaults to
		// level 1.
		selectedLevel = PlayerPrefs.GetInt("Selected Level",1);
		
		PlayerPrefs.SetInt("Selected Level",selectedLevel);
		PlayerPrefs.SetString("Objective",missionObjectives[selectedLevel - 1]);
		PlayerPrefs.SetInt("Bus Stops Count",busStops[selectedLevel - 1]);
		PlayerPrefs.SetInt("Passengers Count",passengers[selectedLevel - 1]);
		PlayerPrefs.SetInt("Level Time",time[selectedLevel - 1]);
		
	}
	
	public void incentivizeUsers(){
		
	}
	
	void OnApplicationPause(bool pause) {
	}
	
	void OnApplicationResume(){
	}
	
	void OnApplicationQuit(){
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}

		
	}
