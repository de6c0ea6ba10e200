using UnityEngine;

/// <summary>
/// Turns inspector values, laid out for the 800x480 design screen, into the device's pixels.
/// </summary>
public class Utils {

	public static float getX(float x){
		return x * Screen.width / 800;
	}

	public static float getY(float y){
		return y * Screen.height / 480;
	}
}
