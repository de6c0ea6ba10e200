using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {
	
	private GUITexture texture;
	// Use this for initialization
	void Start () {
		 //need to get the object first 
		texture = transform.GetComponent<GUITexture> ();
		// Rescales the inspector inset once through Utils; needs a GUITexture here.
		texture.pixelInset = new Rect(Utils.getX(texture.pixelInset.x),Utils.getY(texture.pixelInset.y),Utils.getX(texture.pixelInset.width),Utils.getY(texture.pixelInset.height));
	}
	
	
}
