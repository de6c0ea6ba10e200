using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HostTests {

	// Runs the example host as its command does and returns what it wrote.
	public static string Run(params string[] args){
		GameConstants.wasInGamePlay = false;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Program.Run(args);
		return output.ToString();
	}

	[Fact]
	public void MainMenuStartOpensLevelSelectionWithItsLocks(){
		string output = Run("MainMenu", "StartButtonClick");

		Assert.Contains("scene: MainMenu\n", output);
		Assert.Contains("scene: LevelSelectionScroll\n", output);
		Assert.Contains("Lock1: off\n", output);
		for(int i = 2; i <= 10; i++)
			Assert.Contains("Lock" + i + ": on\n", output);
	}
}
