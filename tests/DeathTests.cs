/*
 * Checks what follows a death: each test starts a run with Play.Start, drives it with Host.Tap and
 * Host.Run, then reads the game state, the UI and the stub plug-ins, and the assertions expect 200
 * starfish at the start.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class DeathTests {

	/// <summary>
	/// One second of an endless run scores 9 to 12, and the death makes that the best score: shown,
	/// posted under the leaderboard ID as given, and kept after Play.Restart. The polaroid photo is
	/// still hidden 1.4 s after the death, shown by 3 s, and as wide as the screen.
	/// </summary>
	[Fact]
	public void ADeathBringsTheGameOverPanelCountsItKeepsTheBestAndTakesAPolaroid () {
		GameStateControl gsc = Play.Start ("Endless", "alice");
		Host.Run (1);
		Host.Tap ("DisplayRestartGUI");
		int kept = Host.Find<Score> ().currentScore;
		RawImage photo = Play.Gui.polaroid.photo;
		Host.Run (1.4f);
		Assert.False (photo.gameObject.activeSelf);
		Host.Run (1.6f);
		Assert.True (photo.gameObject.activeSelf);
		Assert.Equal (Screen.width, photo.texture.width);
		Assert.InRange (Play.Gui.gameOverPanel.position.x, -5, 5);
		Assert.Equal (1, gsc.numberOfDeaths);
		Assert.Equal (1, gsc.deathsSinceToDo);
		Assert.InRange (kept, 9, 12);
		Assert.Equal (kept, gsc.endlessHighScore);
		Assert.Equal (kept, PlayGamesPlatform.Instance.scores ["CgkItp-k5f0WEAIQFQ"]);
		Assert.Equal (kept.ToString (), Play.Gui.scoreValueText.text);
		Assert.Equal (kept.ToString (), Play.Gui.highScoreValueText.text);
		Assert.Equal (kept, Play.Restart ().endlessHighScore);
	}

	/// <summary>
	/// A best of 1000 outlasts a lower score, and a death in Main mode leaves the endless best at 0
	/// even after a second of play.
	/// </summary>
	[Fact]
	public void OnlyAnEndlessRunCanBeatTheBestScore () {
		GameStateControl gsc = Play.Start ("Endless");
		gsc.endlessHighScore = 1000;
		Host.Tap ("DisplayRestartGUI");
		Assert.Equal (1000, gsc.endlessHighScore);
		Assert.Equal ("1000", Play.Gui.highScoreValueText.text);
		gsc = Play.Start ("Main");
		Host.Run (1);
		Host.Tap ("DisplayRestartGUI");
		Assert.Equal (0, gsc.endlessHighScore);
	}

	/// <summary>
	/// Starting from 74, the death that makes 75 opens no prompt and the one that makes 76 does.
	/// Tapping 2, the Rate Now index, turns 200 starfish into 300; the reward panel is still hidden
	/// at 0.45 s and shows its text by 0.55 s.
	/// </summary>
	[Fact]
	public void TheRatingPromptComesAt75DeathsAndRatingPays100 () {
		GameStateControl gsc = Play.Start ();
		gsc.numberOfDeaths = 74;
		Host.Tap ("DisplayRestartGUI");
		Assert.Null (NativeToolkit.openDialog);
		Host.Tap ("DisplayRestartGUI");
		Assert.Equal (new[] { "No, Thanks", "Maybe later", "Rate Now" }, NativeToolkit.openDialog.buttons);
		Host.Tap ("2");
		Assert.Equal (300, gsc.starfishCount);
		Assert.Equal (76, gsc.numberOfDeaths);
		Assert.True (gsc.userHasRated);
		Host.Run (0.45f);
		Assert.False (Play.Gui.pachinkoWinPanel.gameObject.activeSelf);
		Host.Run (0.1f);
		Assert.Equal ("Thanks for rating! x 100", Host.Find<PachinkoWin> ().rewardText.text);
		Assert.Equal ("300", Host.Find<Score> ().starfishText.text);
	}

	/// <summary>
	/// Answer 0 (No, Thanks) sets userHasRated, and answer 1 (Maybe later) records 75 in
	/// lastRatingDeaths; either way the hidden game-over panel returns and no starfish are paid.
	/// </summary>
	[Fact]
	public void RefusingOrPostponingTheRatingShowsTheGameOverPanel () {
		foreach (string answer in new[] { "0", "1" }) {
			GameStateControl gsc = Play.Start ();
			gsc.numberOfDeaths = 75;
			Host.Tap ("DisplayRestartGUI");
			Assert.False (Play.Gui.gameOverPanel.gameObject.activeSelf);
			Host.Tap (answer);
			Assert.True (Play.Gui.gameOverPanel.gameObject.activeSelf);
			Assert.Equal (answer == "0", gsc.userHasRated);
			Assert.Equal (answer == "1" ? 75 : 0, gsc.lastRatingDeaths);
			Assert.Equal (200, gsc.starfishCount);
		}
	}

	/// <summary>
	/// With 40 starfish and a present 5430 s away, the 60 calls must show exactly two texts: the
	/// shortfall, 100 − 40 = 60, and the wait, 90.5 minutes shown as 1 h 31 m.
	/// </summary>
	[Fact]
	public void TheGamblingButtonUnlocksAtTheFeeElseSaysWhatIsMissing () {
		GameStateControl gsc = Play.Start ();
		GUIEvents gui = Play.Gui;
		gui.UpdateGamblingButton ();
		Assert.Equal ("Unlock new items", gui.gambleText.text);
		Assert.True (gui.gambleButton.interactable);
		gsc.starfishCount = 40;
		gsc.presentAvailableTime = GameStateControl.getUnixTimestamp () + 5430;
		var seen = new HashSet<string> ();
		for (int i = 0; i < 60; i++) {
			gui.UpdateGamblingButton ();
			seen.Add (gui.gambleText.text);
		}
		Assert.Equal (new HashSet<string> { "60 more starfish required", "Next present: 1 h 31 m " }, seen);
		Assert.False (gui.gambleButton.interactable);
		Assert.False (gui.gambleButton.gameObject.activeSelf);
	}

	/// <summary>
	/// Unlocking item 60 brings the present and outfit groups instead of the win group, and a
	/// present 60 s away sends the panel back to the win group.
	/// </summary>
	[Fact]
	public void TheGameOverPanelOffersThePresentOrTheWinGroupAndOutfitsPastFiveItems () {
		GameStateControl gsc = Play.Start ();
		Host.Tap ("DisplayRestartGUI");
		Host.Run (0.1f);
		GameOverPanel panel = Host.Find<GameOverPanel> ();
		Assert.True (panel.WinGroup.activeSelf);
		Assert.False (panel.PresentGroup.activeSelf || panel.ChangeOutfitGroup.activeSelf);

		gsc = Play.Start ();
		gsc.UnlockedItems.Add (gsc.AllAvailableItems [60]);
		Host.Tap ("DisplayRestartGUI");
		Host.Run (0.1f);
		panel = Host.Find<GameOverPanel> ();
		Assert.True (panel.PresentGroup.activeSelf && panel.ChangeOutfitGroup.activeSelf);
		Assert.False (panel.WinGroup.activeSelf);
		gsc.presentAvailableTime = GameStateControl.getUnixTimestamp () + 60;
		panel.CheckPresentState ();
		Assert.True (panel.WinGroup.activeSelf);
		Assert.False (panel.PresentGroup.activeSelf);
	}

	/// <summary>
	/// Start is called by hand 60 times; each time exactly one of the ad promotion and the tip must
	/// show, and both outcomes must occur across the runs.
	/// </summary>
	[Fact]
	public void TheGameOverPanelPromotesAReadyAdOrShowsTheTip () {
		Play.Start ();
		Host.Tap ("DisplayRestartGUI");
		Host.Run (0.1f);
		GameOverPanel panel = Host.Find<GameOverPanel> ();
		var shown = new HashSet<bool> ();
		for (int i = 0; i < 60; i++) {
			panel.AdPromotion.SetActive (false);
			panel.tipText.SetActive (false);
			EngineHost.Call (panel, "Start", new object[0]);
			Assert.NotEqual (panel.AdPromotion.activeSelf, panel.tipText.activeSelf);
			shown.Add (panel.AdPromotion.activeSelf);
		}
		Assert.Equal (2, shown.Count);
	}

	/// <summary>
	/// At three deaths since the last to-do, the tip names the starfish, and 3.5 s later the logo's
	/// alpha is between 0.6 and 0.9. An unlocked item 60 then switches the tip to the present and
	/// restores alpha 1.
	/// </summary>
	[Fact]
	public void TheTipTellsOfStarfishOrThePresentAfterThreeDeathsWhileTheLogoFades () {
		GameStateControl gsc = Play.Start ();
		Host.Tap ("DisplayRestartGUI");
		Host.Find<GameOverPanel> ().SwitchToText ();
		TipTextGroup tips = Host.Find<TipTextGroup> ();
		tips.CheckState ();
		Assert.False (tips.textObject.activeSelf);

		gsc.deathsSinceToDo = 3;
		tips.CheckState ();
		Assert.StartsWith ("You have collected enough starfish", tips.tipText.text);
		Host.Run (3.5f);
		Assert.InRange (tips.logo.color.a, 0.6f, 0.9f);

		gsc.UnlockedItems.Add (gsc.AllAvailableItems [60]);
		tips.CheckState ();
		Assert.StartsWith ("A free present is waiting for you!", tips.tipText.text);
		Assert.Equal (1, tips.logo.color.a);
		Assert.True (tips.textObject.activeSelf);
	}

	/// <summary>
	/// A skipped ad pays nothing, while a watched one turns 200 starfish into 220, swaps the ad
	/// promotion for the tip, and the new sum survives a restart.
	/// </summary>
	[Fact]
	public void AWatchedAdPays20AndShowsTheRewardWhileASkippedOnePaysNothing () {
		GameStateControl gsc = Play.Start ();
		Host.Tap ("DisplayRestartGUI");
		Advertisement.viewerSkips = true;
		Host.Tap ("ShowAd");
		Assert.Equal (200, gsc.starfishCount);
		Assert.False (Play.Gui.pachinkoWinPanel.gameObject.activeSelf);

		Advertisement.viewerSkips = false;
		Host.Tap ("ShowAd");
		Assert.Equal (220, gsc.starfishCount);
		Assert.Equal ("Thanks for watching! x 20", Host.Find<PachinkoWin> ().rewardText.text);
		Assert.Equal ("220", Host.Find<Score> ().starfishText.text);
		Assert.True (Host.Find<GameOverPanel> ().tipText.activeSelf);
		Assert.False (Host.Find<GameOverPanel> ().AdPromotion.activeSelf);
		Assert.Equal (220, Play.Restart ().starfishCount);
	}
}
