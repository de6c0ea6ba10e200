using UnityEngine;

public class RotationScript : MonoBehaviour {

	public float speed = 50F; // floating point value for speed
	
	void Start () {
	
	}
	
	void Update () {
		
		// Spins about world Y at speed degrees per second, independent of frame rate.
		transform.Rotate(0, speed * Time.deltaTime, 0,Space.World); // rotates the object in y-axis 
	}
}
