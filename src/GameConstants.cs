/*
 * Static fields shared by the scene scripts that keep their values across scene loads.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {
	
	public static bool wasInGamePlay;
	public static string sceneToLoad= "MainMenu";
	public static int AdShowTime;
	public static int isGameOver;

}
