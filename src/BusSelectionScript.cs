/*
 * Runs a bus selection screen that slides a row of bus models 155 units per step and keeps the
 * selected bus number, from 1 to 3, along with unlock flags in PlayerPrefs. Start unlocks each bus
 * whose cost the saved XP reaches, then slides the row to the saved bus. While a navigation slide
 * runs, further clicks are ignored until the tween's completion callback clears the flag. A
 * rewarded video adds 300 XP, and a successful purchase unlocks every bus.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusSelectionScript : MonoBehaviour, IGSSInAppPurchases
{
	public GameObject buses;
	public GameObject rightButton;
	public GameObject leftButton;
	public GameObject backButton;
	public GameObject unlockAllButton;
	public GameObject watchVideoButton;
	public GameObject lockedImg;
	public Text XPText, costText;
	/// <summary>
	/// Indexed by bus number minus one, so cost[0] is the price of Bus1.
	/// </summary>
	public int[] cost;

	/// <summary>
	/// Set by a navigation click and cleared only by updateBusMovingFlag when the tween completes.
	/// </summary>
	bool isMovingBus;
	int selectedBusNum;

	// Use this for initialization
	void Awake ()
	{			
		ConsoliAds.onRewardedVideoAdShownEvent+=incentivizeUsers;
		// Defaults to 1, so a first visit starts at the leftmost bus with the left button hidden.
		selectedBusNum=PlayerPrefs.GetInt("Selected Bus",1);

		if(selectedBusNum==3)
			rightButton.SetActive(false);
		else if(selectedBusNum==1)
			leftButton.SetActive(false);
		
		if(PlayerPrefs.GetInt("Bus3",0)==1)
		{
			unlockAllButton.SetActive(false);
			lockedImg.SetActive(false);
		}
	}

	// A destroyed screen no longer takes the reward, or each visit would add it once more.
	void OnDestroy ()
	{
		ConsoliAds.onRewardedVideoAdShownEvent-=incentivizeUsers;
	}

	void Start ()
	{
		Time.timeScale=1;
		int xp=PlayerPrefs.GetInt("XP",0);
		XPText.text=xp.ToString("n0");

		// For example, 5000 XP with costs {0, 2000, 8000} sets Bus1 and Bus2 to 1, leaving Bus3
		// locked.
		for(int i=1;i<=cost.Length;i++)
		{
			if(xp>=cost[i-1])
			{
				PlayerPrefs.SetInt("Bus"+i,1);
				// CheckForUnlock later shows the image again if the selected bus is still locked.
				lockedImg.SetActive(false);
			}
		}
		ShowSelectedBus();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void ShowSelectedBus()
	{
		// For bus 3 the row moves -310 from where it starts, matching two right clicks.
		iTween.MoveBy(buses, iTween.Hash( "x", -155f*(selectedBusNum-1), "time", 0.8f, "oncomplete", "updateBusMovingFlag", "oncompletetarget", this.gameObject));

		CheckForUnlock();
	}

	public void LeftNavButton_OnClick ()
	{
		audio.Play();
		// The sound plays even when the click is ignored.
		if(isMovingBus) return;
		isMovingBus=true;

		iTween.MoveBy(buses, iTween.Hash( "x", 155f, "time", 0.8f, "oncomplete", "updateBusMovingFlag", "oncompletetarget", this.gameObject));
		// The number changes before the slide finishes, so CheckForUnlock already sees the new
		// bus.
		selectedBusNum--;
		if(selectedBusNum==1)
			leftButton.SetActive(false);
		if(selectedBusNum==2)
			rightButton.SetActive(true);
		
		CheckForUnlock();
	}

	public void RightNavButton_OnClick ()
	{
		audio.Play();
		if(isMovingBus) return;
		isMovingBus=true;

		iTween.MoveBy(buses, iTween.Hash( "x", -155f, "time", 0.8f, "oncomplete", "updateBusMovingFlag", "oncompletetarget", this.gameObject));
		selectedBusNum++;
		if(selectedBusNum==3)
			rightButton.SetActive(false);
		if(selectedBusNum==2)
			leftButton.SetActive(true);
		
		CheckForUnlock();
	}

	public void UnlockAllBusClick()
	{
		audio.Play();
		handlerIAPItem(AdNetworkID_Android.PACKAGE_NAME + ".unlock_all");
	}
	
	void updateBusMovingFlag()
	{
		isMovingBus=false;
	}
	
	public void BackButtonClick()
	{
		ConsoliPELDERIXUtills.showAd(GSSAD.ID.HOME);
		audio.Play();
		Application.LoadLevel("MainMenu");
	}
	
	public void WatchAdButtonClick()
	{
		ConsoliPELDERIXUtills.showAd(GSSAD.ID.VIDEO_REWARD);
	}

	public void incentivizeUsers()
	{
		PlayerPrefs.SetInt("XP",PlayerPrefs.GetInt("XP")+300);
		XPText.text=PlayerPrefs.GetInt("XP",0).ToString("n0");
	}

	void CheckForUnlock()
	{
		// A locked bus is never saved as Selected Bus, so the saved choice remains the last
		// unlocked bus that was shown.
		if(PlayerPrefs.GetInt("Bus"+selectedBusNum,0)==0)
		{
			lockedImg.SetActive(true);
			costText.text="You need "+cost[selectedBusNum-1].ToString("n0")+"XP to unlock this Bus";
		}
		else
		{
			lockedImg.SetActive(false);
			PlayerPrefs.SetInt("Selected Bus",selectedBusNum);
		}

		// Assumes child order matches bus number.
		buses.transform.GetChild(selectedBusNum-1).localEulerAngles=new Vector3(0, 214.2547f, 0);
	}

	public void PurchaseSuccessful(string Id){
		// Unlocks as many buses as there are child objects, whatever the length of cost.
		for(int i=1;i<=buses.transform.childCount;i++)
		{
			PlayerPrefs.SetInt("Bus"+i,1);
		}

		lockedImg.SetActive(false);
		PlayerPrefs.SetInt("Selected Bus",selectedBusNum);
	}

	#region " IAP "
	public void handlerIAPItem(string id){
		PELDERIXInAppPurchases.PurchaseItem(id, this);
	}
	
	#endregion
	
	#region " Unity3D handler"
	
	void OnApplicationPause(bool pause) {
	} // Android Focus
	
	void OnApplicationResume() {
	}
	
	void OnApplicationQuit() {
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}
	
	#region IGSSInAppPurchases implementation

	public void PurchaseCanceled (string id)
	{
	}

	#endregion
	
	#endregion
}
