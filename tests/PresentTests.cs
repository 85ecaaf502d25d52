/*
 * Tests for the present flow. A death can show the oyster on the prize panel in place of the
 * game-over panel, and the oyster gives a pearl or an item. Taking the present schedules the next
 * one, and hiding the prize panel brings game over back. Each test starts from Play.Start, sets
 * GameStateControl fields directly and drives the game with Host.Tap and Host.Run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PresentTests {

	[Fact]
	public void ADeathAfterFiveDeathsWithMoreThanFiveItemsOffersThePresent () {
		GameStateControl gsc = Play.Start ();
		// A sixth unlocked item gives more than the five starter items.
		gsc.UnlockedItems.Add (gsc.AllAvailableItems [60]);
		gsc.deathsSinceToDo = 6;
		// This tap counts as a death, which resets the counter and adds one to numberOfDeaths.
		Host.Tap ("DisplayRestartGUI");
		Host.Run (3);
		Assert.Equal (0, gsc.deathsSinceToDo);
		Assert.Equal (1, gsc.numberOfDeaths);
		Assert.Equal (Host.Find<Score> ().currentScore.ToString (), Play.Gui.scoreValueText.text);
		Assert.True (Host.Find<PachinkoWin> ().oyster.activeSelf);
		// Within three seconds the prize panel slides to about x = 0.
		Assert.InRange (Play.Gui.pachinkoWinPanel.position.x, -5, 5);
		Assert.False (Play.Gui.gameOverPanel.gameObject.activeSelf);

		// With currentPresentDelay raised to 25 and the counter set back to 6, the same tap offers
		// no present: the counter only rises to 7 and game over shows.
		gsc.currentPresentDelay = 25;
		gsc.deathsSinceToDo = 6;
		Host.Tap ("DisplayRestartGUI");
		Assert.Equal (7, gsc.deathsSinceToDo);
		Assert.True (Play.Gui.gameOverPanel.gameObject.activeSelf);
	}

	[Fact]
	public void TheOysterGivesAPearlCollectedTwoSecondsLaterAndSchedulesTheNextPresent () {
		GameStateControl gsc = Play.Start ();
		// GetRange(5, 79) adds items 5 to 83, so all 84 items are unlocked and only a pearl can be
		// won.
		gsc.UnlockedItems.AddRange (gsc.AllAvailableItems.GetRange (5, 79));
		gsc.currentPresentDelay = 350;
		// The second OysterPressed tap checks that opening the oyster once yields exactly one
		// pearl and leaves the three buttons locked.
		Host.Tap ("DisplayPresentGUI");
		Host.Tap ("OysterPressed");
		Host.Tap ("OysterPressed");
		PresentOyster oyster = Host.Find<PresentOyster> ();
		Starfish pearl = oyster.presentPosition.GetComponentsInChildren<Starfish> ().Single ();
		Assert.Contains (pearl.worth, new[] { 50, 100, 150, 200, 300 });
		Assert.False (oyster.button1.interactable || oyster.button2.interactable || oyster.button3.interactable);

		Host.Tap ("ProcessPresent");
		Assert.Equal ("x " + pearl.worth, oyster.starfishText.text);
		// 350 minutes reads as 5 h 50 m.
		Assert.Equal ("Next present: 5 h 50 m , Reminder: On", oyster.bottomText.text);
		// 350 × 60 = 21000 seconds ahead, with five seconds of slack.
		Assert.InRange (gsc.presentAvailableTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds (), 20995, 21005);
		// Taking a present adds 10 minutes to the delay: 350 becomes 360.
		Assert.Equal (360, gsc.currentPresentDelay);
		Assert.Equal (350, NativeToolkit.notifications.Single ().delayMinutes);
		Assert.True (Host.Find<PachinkoWin> ().notificationScheduled);
		Assert.True (Host.Find<PachinkoWin> ().buttons [0].interactable);
		// At 1.9 seconds the starfish count is still the starter 200.
		Host.Run (1.9f);
		Assert.Equal (200, gsc.starfishCount);
		Assert.False (oyster.button1.interactable);

		// Past the two-second mark the pearl's worth is added and the buttons unlock.
		Host.Run (0.2f);
		Assert.Equal (200 + pearl.worth, gsc.starfishCount);
		Assert.Equal (1, gsc.numberOfPearls);
		Assert.Equal ((200 + pearl.worth).ToString (), Host.Find<Score> ().starfishText.text);
		Assert.Empty (oyster.presentPosition.GetComponentsInChildren<Starfish> ());
		Assert.True (oyster.button1.interactable && oyster.button2.interactable && oyster.button3.interactable);
		// The pearl's worth survives a restart, so collecting it also saved.
		Assert.Equal (200 + pearl.worth, Play.Restart ().starfishCount);
	}

	[Fact]
	public void TheOysterSometimesGivesAMissingItemWornAtOnce () {
		// The prize is random, so the test repeats fresh starts until an item comes out, failing
		// after 300 tries.
		for (int tries = 1; ; tries++) {
			GameStateControl gsc = Play.Start ();
			gsc.presentNotifcationsEnabled = false;
			Host.Tap ("DisplayPresentGUI");
			Host.Tap ("OysterPressed");
			// Five items still unlocked means a pearl came out this time.
			if (gsc.UnlockedItems.Count == 5) {
				Assert.True (tries < 300);
				continue;
			}
			UnlockableItem won = gsc.UnlockedItems [5];
			Assert.NotEqual (UnlockableType.Consolation, won.type);
			// The won item's type indexes the slots in the order hat, clothing, glasses, beard,
			// accessoire, so the new item must be the one worn in its slot.
			Assert.Equal (won.id, new[] { gsc.currentHatId, gsc.currentClothingId, gsc.currentGlassesId, gsc.currentBeardId, gsc.currentAccessoireId } [(int)won.type]);
			Assert.Equal (1, Play.Gpg ("fashionAddict").currentScore);

			Host.Tap ("ProcessPresent");
			PresentOyster oyster = Host.Find<PresentOyster> ();
			Assert.Equal ("Unlocked: " + won.DisplayName, oyster.topText.text);
			// At the default delay the next present is 5 minutes away, and the reminder reads Off
			// because notifications were turned off above.
			Assert.Equal ("Next present: 0 h 5 m , Reminder: Off", oyster.bottomText.text);
			Assert.Empty (NativeToolkit.notifications);
			Assert.True (oyster.button1.interactable && oyster.button2.interactable && oyster.button3.interactable);
			// The sixth item is still there after a restart.
			Assert.Equal (6, Play.Restart ().UnlockedItems.Count);
			return;
		}
	}

	[Fact]
	public void HidingThePrizePanelSavesAndBringsTheGameOverPanelBack () {
		GameStateControl gsc = Play.Start ();
		Host.Tap ("DisplayRestartGUI");
		Host.Run (1);
		Host.Tap ("DisplayPresentGUI");
		Host.Run (3);
		// Opening the present pushes the game-over panel off to the right and disables its
		// buttons.
		Assert.True (Play.Gui.gameOverPanel.position.x > 900);
		Assert.All (Play.GameOverButtons, b => Assert.False (b.interactable));

		// This count is set only after the panel opened, so finding it after a restart shows that
		// hiding saved.
		gsc.starfishCount = 333;
		Host.Tap ("HidePachinkoWinGUI");
		Host.Run (3);
		Assert.False (Host.Find<PachinkoWin> ().oyster.activeSelf);
		Assert.True (Play.Gui.pachinkoWinPanel.position.x < -900);
		Assert.InRange (Play.Gui.gameOverPanel.position.x, -5, 5);
		Assert.All (Play.GameOverButtons, b => Assert.True (b.interactable));
		Assert.True (Host.Find<GameOverPanel> ().WinGroup.activeSelf);
		Assert.Equal (333, Play.Restart ().starfishCount);
	}
}
