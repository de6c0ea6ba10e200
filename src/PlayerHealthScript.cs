/*
 * Tracks damage as a bar whose x scale grows from empty toward 1, and reaching 1 ends the game.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealthScript : MonoBehaviour {

	public Transform healthBar; 
	public GameObject gameOverDialog; 
	
	private float scaleReduceVal; 
	
	public ParticleEmitter HealthDecrementer; 

	public GameObject GamePlayFailCamera;
	
	// Use this for initialization
	void Start () {
		scaleReduceVal = 0.01f;
	
	}
	
	/// <summary>
	/// Each call adds 0.01 to the bar's x scale, so starting from 0 it takes about 100 hits to fill
	/// it.
	/// </summary>
	public void ReduceHealth(){
		audio.Play();
		
		Vector2 vec = healthBar.localScale;
		vec.x +=scaleReduceVal;
		healthBar.localScale = vec;
		
		int randomNum = Random.Range(0,100);
		// About one call in five plays a radio voice, since 0 to 19 out of 0 to 99 pass.
		if(randomNum < 20){
		GameObject gameVoiceSender = GameObject.Find("Canvas");
		gameVoiceSender.SendMessage("PlayRandomRadioVoice");
		}
		
		// Clamps the bar at 1, switches to the fail camera, stops the vehicle and shows the
		// game-over dialog 3 seconds later.
		if(healthBar.localScale.x >= 1){
			
			vec.x =1;
			healthBar.localScale = vec;
			this.GamePlayFailCamera.SetActive(true);
			GameObject PickupBlue = GameObject.Find("PickupBlue");
			PickupBlue.SendMessage("DoneWithGame");
			PickupBlue.rigidbody.isKinematic = true;
			StartCoroutine(ShowGameOverDialog(3));
		}
		
		// The damage particles grow with the bar; for example, at 0.5 their size ranges from 1.5
		// to 3.
		if(vec.x > 0.3)
		{	
			HealthDecrementer.minSize = 3* vec.x;
			HealthDecrementer.maxSize = 6* vec.x;
	
			Debug.Log(":D");
		}
	}
	
	IEnumerator ShowGameOverDialog(float delay){
		yield return new WaitForSeconds(delay);
		gameOverDialog.SetActive(true);
	}
	
}
