/*
 * These tests drive each menu screen through HostTests.Run, and sometimes with extra Program.Press
 * and Program.Frames calls on the scene that stays alive. They check the printed objects, the
 * saved prefs, the opened URLs and the ad lines. Purchase and ad flags are static and survive
 * Engine.Reset, so the tests that set them restore them in finally blocks.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static HostTests;

// The menu screens, each job through the example host.
public class MenuTests {

	[Fact]
	public void MainMenuKeepsOneMusicAndShowsRateUsOnceAfterGamePlay(){
		string back = Run("MainMenu", "BusButton_OnClickListener", "BackButtonClick");
		// After going to bus selection and back, exactly one object must print as "Music: on".
		Assert.Single(Regex.Matches(back, "\nMusic: on\n"));
		Assert.Contains("ad: banner shown", back);
		Assert.Contains("rateUsDialog: off", back);
		Assert.DoesNotContain("exit ad", back);

		// Coming back to the main menu after a level should show the rate-us dialog. Ads=1 should
		// hide the remove-ads button.
		string afterLevel = Run("Ads=1", "Level", "GameComplete", "NextButtonClick", "PauseButtonClick", "MainMenuButtonClick");
		Assert.Contains("scene: MainMenu", afterLevel);
		Assert.Contains("rateUsDialog: on", afterLevel);
		Assert.Contains("removeAdsButton: off", afterLevel);
		// Returning to the main menu after gameplay should clear the gameplay flag.
		Assert.False(GameConstants.wasInGamePlay);

		// The saved answer rateus=1 keeps the dialog hidden.
		Assert.Contains("rateUsDialog: off", Run("rateus=1", "Level", "GameComplete", "NextButtonClick", "PauseButtonClick", "MainMenuButtonClick"));
	}

	[Fact]
	public void MainMenuButtonsOpenPagesScreensAndTheExitAd(){
		// "Escape" matches no public button method, so Press treats it as a key release that the
		// next frames see.
		string output = Run("MainMenu", "LikeItButton_OnClickListener", "FBlikeButton_OnClickListener", "MoreButton_OnClickListener", "Escape", "BusButton_OnClickListener");
		Assert.Contains("OpenURL market://details?id=" + AdNetworkID_Android.PACKAGE_NAME + "\n", output);
		Assert.Contains("OpenURL https://www.facebook.com/ExamplePage\n", output);
		Assert.Contains("OpenURL " + AdNetworkID_Android.MORE_APPS_URL + "\n", output);
		Assert.Contains("ad: exit ad shown", output);
		Assert.Contains("scene: BusSelectionScene", output);
		Assert.Contains("rateus=1", output);
	}

	[Fact]
	public void RemoveAdsChangesNothingUnpaidAndStopsAdsOncePaid(){
		string unpaid = Run("MainMenu", "RemoveAdsButton");
		Assert.Contains("removeAdsButton: on", unpaid);
		Assert.DoesNotContain("Ads=", unpaid);

		// Engine.Reset leaves paid and adsRemoved untouched, so both are reset by hand after the
		// run.
		GSSInAppPurchases.paid = true;
		try {
			string paid = Run("MainMenu", "RemoveAdsButton", "StartButtonClick", "BackButtonClick");
			Assert.Contains("Ads=1", paid);
			Assert.Contains("removeAdsButton: off", paid);
			Assert.Contains("ad: interstitial 1 skipped, ads removed", paid);
		} finally {
			GSSInAppPurchases.paid = false;
			ConsoliGSSUtills.adsRemoved = false;
		}
	}

	[Fact]
	public void RateUsButtonsSaveTheAnswerAndClose(){
		// Each button gets its own full run, which reaches the rate-us dialog through a finished
		// level and the main menu.
		foreach(string button in new[] { "likeItButton_OnClickListener", "notNowButton_OnClickListener", "bugButton_OnClickListener" }){
			string output = Run("Level", "GameComplete", "NextButtonClick", "PauseButtonClick", "MainMenuButtonClick", button);
			Assert.Contains("rateUsDialog: off", output);
			Assert.Contains(button.StartsWith("likeIt") ? "rateus=1" : "rateus=0", output);
			Assert.Equal(button.StartsWith("likeIt"), output.Contains("OpenURL market://details?id=" + AdNetworkID_Android.PACKAGE_NAME));
			Assert.Equal(button.StartsWith("bug"), output.Contains("mail: subject"));
		}
	}

	[Fact]
	public void BusSelectionShowsTheXpAndMovesBetweenBuses(){
		// With 6000 XP, bus 2 (cost 5000) unlocks and is saved, while bus 3 (cost 10000) stays
		// locked. It shows its cost, and the right button turns off at the last bus.
		string output = Run("XP=6000", "BusSelectionScene", "RightNavButton_OnClick", "RightNavButton_OnClick");
		Assert.Contains("XPText: on \"" + 6000.ToString("n0") + "\"", output);
		Assert.Contains("Bus2=1", output);
		Assert.DoesNotContain("Bus3=", output);
		Assert.Contains("rightButton: off", output);
		Assert.Contains("lockedImg: on", output);
		Assert.Contains("costText: on \"You need " + 10000.ToString("n0") + "XP to unlock this Bus\"", output);
		Assert.Contains("Selected Bus=2", output);
		// Two moves leave the buses at -310, which is 155 per move.
		Assert.Equal(-310, GameObject.Find("buses").transform.localPosition.x, 2);

		// The second press comes while the buses move, and is ignored.
		Program.Press("LeftNavButton_OnClick");
		Program.Press("LeftNavButton_OnClick");
		// Five seconds of frames let the one accepted move finish, leaving the buses one step back
		// at -155.
		Program.Frames();
		Assert.Equal(-155, GameObject.Find("buses").transform.localPosition.x, 2);
		Assert.True(GameObject.Find("leftButton").activeSelf);
		// The locked image is switched off on bus 2, so Find returns null.
		Assert.Null(GameObject.Find("lockedImg"));
	}

	[Fact]
	public void BusSelectionRewardsVideosAndUnlocksAllOnlyWhenPaid(){
		// While unpaid, the rewarded video adds 600 XP and Unlock All saves nothing. Back shows
		// the HOME interstitial before the main menu.
		string output = Run("BusSelectionScene", "WatchAdButtonClick", "UnlockAllBusClick", "BackButtonClick", "BusButton_OnClickListener", "WatchAdButtonClick");
		Assert.Contains("XPText: on \"600\"", output);
		Assert.Contains("XP=600", output);
		Assert.DoesNotContain("Bus3=", output);
		Assert.Contains("ad: interstitial HOME shown\nscene: MainMenu", output);

		GSSInAppPurchases.paid = true;
		try {
			output = Run("BusSelectionScene", "RightNavButton_OnClick", "RightNavButton_OnClick", "UnlockAllBusClick", "BackButtonClick", "BusButton_OnClickListener");
		} finally {
			GSSInAppPurchases.paid = false;
		}
		Assert.Contains("Bus3=1", output);
		Assert.Contains("Selected Bus=3", output);
		Assert.Contains("lockedImg: off", output);
		Assert.Contains("unlockAllButton: off", output);
	}

	[Fact]
	public void LevelSelectionStartsOnlyUnlockedLevelsThroughLoading(){
		// Level 4 is beyond the three unlocked levels, so its lock stays on, no level is selected
		// and the menu music keeps playing.
		string locked = Run("Levels Unlocked=3", "MainMenu", "StartButtonClick", "LevelButtonClick:4");
		Assert.Contains("Lock3: off", locked);
		Assert.Contains("Lock4: on", locked);
		Assert.DoesNotContain("Selected Level=", locked);
		Assert.Contains("Music: on", locked);

		string open = Run("Levels Unlocked=3", "MainMenu", "StartButtonClick", "LevelButtonClick:2");
		Assert.Contains("scene: Loading\nscene: Level\n", open);
		Assert.DoesNotContain("Music:", open);
		Assert.Contains("Selected Level=2", open);
		// Choosing level 2 saves that level's objective and counts before the level is loaded.
		Assert.Contains("Objective=One of the street racers just voilated a signal. Catch Him", open);
		Assert.Contains("Bus Stops Count=1\n", open);
		Assert.Contains("Passengers Count=2\n", open);
		Assert.Contains("Level Time=300\n", open);

		Assert.Contains("ad: interstitial 1 shown\nscene: MainMenu", Run("LevelSelectionScene", "BackButtonClick"));
	}

	[Fact]
	public void ObjectiveShowsTheSelectedLevelsObjectiveAndStartsThatLevel(){
		string output = Run("Selected Level=3", "ObjectiveScene");
		// The selected level 3 picks both the text and the third objective dialog.
		Assert.Contains("Objective Text: on \"Kill 4 Hunters\"", output);
		Assert.Contains("ObjectiveDialog3: on", output);
		Assert.Contains("ObjectiveDialog2: off", output);
		Assert.Contains("Objective=Kill 4 Hunters", output);
		Assert.Contains("Bus Stops Count=4\n", output);
		Assert.Contains("Passengers Count=0\n", output);

		// Start goes through Loading to the numbered level scene, here Level3.
		Assert.Contains("scene: Loading\nscene: Level3\n", Run("Selected Level=3", "ObjectiveScene", "StartButtonClick"));
		Assert.Contains("scene: LevelSelectionScene", Run("ObjectiveScene", "BackButtonClick"));
	}

	[Fact]
	public void LoadingRescalesThroughUtilsOnceAndLoadsWhileTheFirstBlockGrows(){
		// This static is set before Open because the Loading script reads it.
		GameConstants.sceneToLoad = "ObjectiveScene";
		Program.Open(new[] { "Loading" });
		LoadingScript loading = GameObject.Find("Loading").GetComponent<LoadingScript>();
		Engine.Frame(0.1f);
		// Screen is 1280x720, so x = 300 becomes 480 and y = 400 becomes 600 after the first
		// frame.
		Assert.Equal(300f * 1280 / 800, loading.x);
		Assert.Equal(400f * 720 / 480, loading.y);
		Assert.Equal(new Rect(0, 0, 1280, 720), GameObject.Find("Background").GetComponent<GUITexture>().pixelInset);
		Assert.NotNull(GameObject.Find("Loading"));

		// The second frame finishes the async load a frame after it was requested, so the
		// Objective scene exists. The first block has grown while the second has not, and x is not
		// rescaled again.
		Engine.Frame(0.1f);
		Assert.True(loading.transform.GetChild(0).localScale.x > 1);
		Assert.Equal(1, loading.transform.GetChild(1).localScale.x);
		Assert.NotNull(GameObject.Find("Objective"));
		Assert.Equal(300f * 1280 / 800, loading.x);
	}
}
