/*
 * These tests drive the gameplay overlay through the example host, either whole runs with
 * HostTests.Run or step by step with Program.Open, Program.Press and Engine.Frame. They check the
 * console lines, the printed prefs and the objects still alive after the run. Time.timeScale stays
 * as the last run left it, which lets a test read the pause or fail freeze after Run returns.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static HostTests;

// The gameplay scene's overlay, each job through the example host.
public class GamePlayTests {

	/// <summary>
	/// GameObject.Find only returns active objects. The three sounds are created active, so a null
	/// result here would mean one was switched off rather than just stopped.
	/// </summary>
	static void AssertSoundsStopped(){
		foreach(string sound in new[] { "sirenSoundToStop", "hornSoundToStop", "gamePlaySoundToStop" })
			Assert.False(GameObject.Find(sound).GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void PlayOverlayHidesTheBannerAndShowsTheObjective(){
		string output = Run("Objective=Catch him", "Level");
		Assert.Contains("ad: banner hidden\nanalytics: Level 0\n", output);
		Assert.Contains("objText: on \"Catch him\"", output);
	}

	[Fact]
	public void PauseFreezesAndResumeMainMenuAndRestartGoOn(){
		// With no prefs given, ads are on, which is why the pause interstitial is expected.
		string paused = Run("Level", "PauseButtonClick");
		Assert.Equal(0.000001f, Time.timeScale);
		Assert.Contains("pauseDialog: on", paused);
		Assert.Contains("CarAudioGO: off", paused);
		Assert.Contains("ad: interstitial 3 shown", paused);
		AssertSoundsStopped();

		// Starting with Ads=1 makes the pause show no interstitial, and the resume must bring time
		// back to 1.
		string resumed = Run("Ads=1", "Level", "PauseButtonClick", "ResumeButtonClick");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("pauseDialog: off", resumed);
		Assert.Contains("CarAudioGO: on", resumed);
		Assert.DoesNotContain("interstitial", resumed);

		Assert.Contains("ad: interstitial 2 shown\nscene: Loading\nscene: MainMenu\n", Run("Level", "PauseButtonClick", "MainMenuButtonClick"));
		// Level3 is built twice: once when the run opens it and once after the restart.
		Assert.Equal(2, Regex.Matches(Run("Level3", "PauseButtonClick", "RestartButtonClick"), "scene: Level3\n").Count);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HealthFailsOnTheHundredAndFirstHitAndOpensTheFailDialogThreeSecondsLater(){
		// The output is redirected only after the first frames, so the checked text starts with
		// the hits.
		Program.Open(new[] { "Level" });
		Program.Frames();
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		GameObject bus = GameObject.Find("Bus");
		Transform bar = GameObject.Find("healthBar").transform;
		// A hundred hits leave the bar short of full and the fail camera off. The 101st hit does
		// both.
		for(int hit = 1; hit <= 100; hit++)
			Program.Press("ReduceHealth");
		Assert.True(bar.localScale.x < 1);
		Assert.Null(GameObject.Find("GamePlayFailCamera"));

		Program.Press("ReduceHealth");
		Assert.Equal(1, bar.localScale.x);
		Assert.NotNull(GameObject.Find("GamePlayFailCamera"));
		Assert.True(GameObject.Find("PickupBlue").rigidbody.isKinematic);
		Assert.Contains("SendMessage DoneWithGame has no receiver!", output.ToString());
		// The number of these messages is not fixed, so only a range is checked.
		Assert.InRange(Regex.Matches(output.ToString(), "SendMessage PlayRandomRadioVoice has no receiver!").Count, 5, 40);
		Assert.Equal(3, bus.GetComponent<ParticleEmitter>().minSize);
		Assert.Equal(6, bus.GetComponent<ParticleEmitter>().maxSize);
		Assert.True(bus.GetComponent<AudioSource>().isPlaying);

		// Twenty-eight frames of 0.1 s are 2.8 s, still short of the three-second wait. Four more
		// frames make 3.2 s, which is past it.
		for(int frame = 0; frame < 28; frame++)
			Engine.Frame(0.1f);
		Assert.Null(GameObject.Find("gameOverDialog"));
		for(int frame = 0; frame < 4; frame++)
			Engine.Frame(0.1f);
		Assert.NotNull(GameObject.Find("gameOverDialog"));
	}

	[Fact]
	public void LevelCompleteRewardsUnlocksAndNextMovesOn(){
		// Finishing level 3 with three levels unlocked should unlock a fourth and raise XP from
		// 100 to 800.
		string output = Run("Selected Level=3", "Levels Unlocked=3", "XP=100", "Level", "GameComplete");
		Assert.Equal(0.000001f, Time.timeScale);
		AssertSoundsStopped();
		Assert.Contains("ad: interstitial 2 shown", output);
		Assert.Contains("Levels Unlocked=4\n", output);
		Assert.Contains("XP=800\n", output);
		Assert.Contains("xpText: on \"" + 800.ToString("n0") + "\"", output);
		Assert.Contains("GamePlayEndCamera: on", output);
		Assert.Contains("SendMessage ResetValues has no receiver!", output);
		Assert.Matches("objText: on \"(Well driven!|Great job!|Perfect ride!)\"", output);
		Assert.Contains("CarAudioGO: off", output);
		// When more levels are already unlocked than the finished one, the count stays at 5.
		Assert.Contains("Levels Unlocked=5\n", Run("Selected Level=3", "Levels Unlocked=5", "Level", "GameComplete"));

		string next = Run("Selected Level=3", "Levels Unlocked=4", "Level", "GameComplete", "NextButtonClick");
		Assert.Contains("scene: Loading\nscene: Level\n", next);
		Assert.Contains("Selected Level=4\n", next);
		Assert.True(GameConstants.wasInGamePlay);
		Assert.Equal(1, Time.timeScale);

		// Level 10 is the last one, so Next goes back to level selection without Loading and
		// nothing is raised.
		string last = Run("Selected Level=10", "Levels Unlocked=10", "Level", "GameComplete", "NextButtonClick");
		Assert.Contains("scene: LevelSelectionScene\n", last);
		Assert.DoesNotContain("scene: Loading", last);
		Assert.Contains("Levels Unlocked=10\n", last);
		Assert.Contains("Selected Level=10\n", last);
	}

	[Fact]
	public void LevelFailedFreezesAndSkipsItsAdOnceAdsAreRemoved(){
		string output = Run("Level", "gameOverDialog");
		// Failing freezes time at 0.00001, a different value from the pause's 0.000001.
		Assert.Equal(0.00001f, Time.timeScale);
		AssertSoundsStopped();
		Assert.Contains("analytics: Level 0 failed\nad: interstitial 2 shown", output);
		Assert.Contains("CarAudioGO: off", output);
		Assert.DoesNotContain("interstitial", Run("Ads=1", "Level", "gameOverDialog"));

		Assert.Equal(2, Regex.Matches(Run("Level", "gameOverDialog", "RestartButtonClick"), "scene: Level\n").Count);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MapCameraRollsWithTheBusYaw(){
		Run("Level");
		// The yaw is set after the run, so the single frame that follows is the one that must copy
		// it into the camera.
		GameObject.Find("Bus").transform.localEulerAngles = new Vector3(0, 30, 0);
		Engine.Frame(0.1f);
		Assert.Equal(new Vector3(90, 0, 30), GameObject.Find("MapCamera").transform.localEulerAngles);
	}

	[Fact]
	public void RotationTurnsAboutYBySpeedTimesDeltaTime(){
		Run("Level");
		Transform spinner = GameObject.Find("Rotation").transform;
		float before = spinner.localEulerAngles.y;
		Engine.Frame(0.1f);
		// The spinner is expected to turn 50 degrees per second, checked to three decimal places.
		Assert.Equal(before + 50 * 0.1f, spinner.localEulerAngles.y, 3);
	}
}
