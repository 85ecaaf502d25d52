/*
 * Checks a first start: from the title screen one tap leads to Main, whose screen dump shows 200
 * starfish and the unlock button.
 */
using UnityEngine;
using Xunit;

public class StartTests {

	[Fact]
	public void TheFirstStartGoesFromTheTitleToMainWithItsStarfishAndTheUnlockButton () {
		Play.Fresh ();
		Host.Load ("TitleScreen");
		// Each Run lasts one tap's worth of seconds, so the title and then the tap are processed.
		Host.Run (Program.SecondsATap);
		Host.Tap ("DisplayRestartGUI");
		Host.Run (Program.SecondsATap);
		string screen = Host.Screen ();
		Assert.StartsWith ("-- Main", screen);
		Assert.Contains ("Starfish \"200\"", screen);
		Assert.Contains ("GambleText \"Unlock new items\"", screen);
	}
}
