using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {

	private int blockNum;
	

	private float val= 0.1f;
	private AsyncOperation async;
	
	//grow blocks animation 
	public Texture2D emptyProgressBar; // Set this in inspector.
	public Texture2D fullProgressBar; // Set this in inspector.
	
	public float x; // Set this in inspector.
	public float y; // Set this in inspector.
	public float width; // Set this in inspector.
	public float height; // Set this in inspector.
	
	void Start(){
		
		// Inspector values go through Utils once here, so the fields hold converted values from
		// then on.
		x = Utils.getX(x);
		y = Utils.getY(y);
		width = Utils.getX(width);
		height = Utils.getY(height);
		
		StartCoroutine("animateLoadingBlocks");
		SyncLoadLevel(GameConstants.sceneToLoad);
	}

	void OnGUI(){
	}
	//Load level by scene name
	public void SyncLoadLevel (string levelName){
		// LoadLevelAsync begins loading by itself and switches scene when done.
		async = Application.LoadLevelAsync(levelName);
		Load ();
	}
	IEnumerator Load(){
		yield return async;
	}
	
	IEnumerator replaceScene(){
		yield return new WaitForSeconds(1.5f);
		print("Replace Scene");
		Application.LoadLevel("MainMenu");
	}
	
	IEnumerator animateLoadingBlocks(){
		float time=1;
		// blockNum cycles 0, 1, 2, so this object needs at least three children.
		Transform child = transform.GetChild(blockNum);
		Hashtable ht = new Hashtable();
		ht.Add("x", 1.4);
		ht.Add("y", 1.4);
		ht.Add("time",time);
		ht.Add("easetype",iTween.EaseType.easeInOutBack);
		iTween.ScaleTo(child.gameObject,ht);
		
		// Shrinks back to 1 starting halfway through the grow, overlapping the 1.4 tween.
		iTween.ScaleTo(child.gameObject,iTween.Hash("x",1f,"y",1f,"time",time,"delay",time/2,"easetype",iTween.EaseType.easeInOutBack));
		
		//increment loading block;
		if(blockNum == 2){
			blockNum = 0;
		}else{
			blockNum ++;
		}
		
		iTween.ScaleTo(child.gameObject,iTween.Hash("x",1f,"y",1f,"time",time,"delay",time/2,"easetype",iTween.EaseType.easeInOutBack));
		
		yield return new WaitForSeconds(time/2);
		
		// Reschedules itself every half second to pulse the next block.
		StartCoroutine("animateLoadingBlocks");
		
		
	}
}
