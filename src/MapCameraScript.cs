/*
 * Rolls the map camera around its z axis to match the bus's yaw, so the map turns with the bus
 * heading.
 */
using UnityEngine;

public class MapCameraScript : MonoBehaviour {

	public Transform bus;
	
	void Start () {
	
	}
	
	void Update () {
		
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,bus.localEulerAngles.y);
	}
}
