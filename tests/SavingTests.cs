/*
 * Tests for saving and loading through PlayerPrefs, achievement progress and reporting to the Play
 * Games fake depending on sign-in, the achievements panel's sign-in, leaderboard and sign-out
 * buttons, and the Kongregate callback.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SavingTests {

	[Fact]
	public void TheFirstStartListsTheCatalogueGivesTheStarterSetAndSaves () {
		GameStateControl gsc = Play.Start ();
		// The catalogue holds 84 items, and the 48 achievements count entries for every platform.
		Assert.Equal (84, gsc.AllAvailableItems.Count);
		Assert.Equal (48, GameStateControl.AllAchievements.Count);
		Assert.Equal (new[] { 0, 1, 2, 3, 4 }, gsc.UnlockedItems.Select (i => i.id));
		// Each starter item id is worn in one slot.
		Assert.Equal (new[] { 0, 1, 2, 3, 4 }, new[] { gsc.currentClothingId, gsc.currentHatId, gsc.currentGlassesId, gsc.currentBeardId, gsc.currentAccessoireId });
		Assert.Equal (200, gsc.starfishCount);
		Assert.True (gsc.presentAvailableTime <= GameStateControl.getUnixTimestamp ());
		// The first start has already written the BaseData key.
		Assert.NotEqual (string.Empty, PlayerPrefs.GetString ("BaseData"));
	}

	[Fact]
	public void ARestartLoadsBackWhatWasSavedAchievementsIncluded () {
		GameStateControl gsc = Play.Start ();
		gsc.UnlockedItems.Add (gsc.AllAvailableItems [60]);
		gsc.currentHatId = 60;
		gsc.starfishCount = 345;
		gsc.numberOfDeaths = 12;
		gsc.presentAvailableTime = 1234;
		gsc.currentPresentDelay = 45;
		gsc.userHasRated = true;
		GameStateControl.UnlockAchievementByName ("itIsAStart");
		GameStateControl.IncrementAchievementByName ("crateSmasher", 7);
		// Save runs before Restart; what it wrote is what the restart reads back.
		gsc.Save ();

		gsc = Play.Restart ();
		Assert.Equal (new[] { 0, 1, 2, 3, 4, 60 }, gsc.UnlockedItems.Select (i => i.id));
		// presentAvailableTime is cast to int so all five values fit one array.
		Assert.Equal (new[] { 60, 345, 12, 1234, 45 }, new[] { gsc.currentHatId, gsc.starfishCount, gsc.numberOfDeaths, (int)gsc.presentAvailableTime, gsc.currentPresentDelay });
		Assert.True (gsc.userHasRated);
		Assert.True (Play.Gpg ("itIsAStart").unlocked);
		Assert.False (Play.Gpg ("efficiency").unlocked);
		Assert.Equal (7, Play.Gpg ("crateSmasher").currentScore);
	}

	[Fact]
	public void AchievementsProgressUnlockAndReachGooglePlayOnlyWhenSignedIn () {
		GameStateControl gsc = Play.Start ("Main", "alice");
		GameStateControl.UnlockAchievementByName ("floaty");
		// After 30 + 30 steps the local score shows 50 and unlocks only on the second increment,
		// while Play Games receives all 60 steps.
		GameStateControl.IncrementAchievementByName ("crateSmasher", 30);
		Assert.False (Play.Gpg ("crateSmasher").unlocked);
		GameStateControl.IncrementAchievementByName ("crateSmasher", 30);
		Assert.Equal (50, Play.Gpg ("crateSmasher").currentScore);
		Assert.True (Play.Gpg ("crateSmasher").unlocked);
		Assert.Equal (100, PlayGamesPlatform.Instance.progress [Play.Gpg ("floaty").platformId]);
		Assert.Equal (60, PlayGamesPlatform.Instance.steps [Play.Gpg ("crateSmasher").platformId]);
		// Unlocking by name changes the Google Play entry; the Newgrounds entry with the same name
		// stays locked.
		Assert.False (GameStateControl.AllAchievements.Find (a => a.name == "floaty" && a.platform == AchievementPlatform.Newgrounds).unlocked);

		// After sign-out an unlock is still recorded locally but never reaches the service.
		Host.Tap ("LogOutFromGooglePlay");
		GameStateControl.UnlockAchievementByName ("soClose");
		Assert.True (Play.Gpg ("soClose").unlocked);
		Assert.False (PlayGamesPlatform.Instance.progress.ContainsKey (Play.Gpg ("soClose").platformId));
	}

	[Fact]
	public void EachGooglePlayAchievementReachesTheServiceUnderAnIdOfItsOwn () {
		Play.Start ("Main", "alice");
		List<BFAchievement> gpg = GameStateControl.AllAchievements.FindAll (a => a.platform == AchievementPlatform.GooglePlayGames);
		gpg.ForEach (a => GameStateControl.UnlockAchievementByName (a.name));
		// The progress dictionary is keyed by id, so a count equal to the number of achievements
		// means no two share an id.
		Assert.Equal (gpg.Count, PlayGamesPlatform.Instance.progress.Count);
		Assert.All (PlayGamesPlatform.Instance.progress.Keys, id => Assert.Matches ("^CgkItp-k5f0WEAIQ[A-Za-z0-9]{2}$", id));
	}

	[Fact]
	public void FashionAddictTakesTenItemsBeyondTheStarterSet () {
		GameStateControl gsc = Play.Start ();
		// GetRange(12, 9) adds nine items beyond the starter set, one short of the ten needed.
		gsc.UnlockedItems.AddRange (gsc.AllAvailableItems.GetRange (12, 9));
		gsc.CheckForItemAchievements ();
		Assert.False (Play.Gpg ("fashionAddict").unlocked);
		gsc.UnlockedItems.Add (gsc.AllAvailableItems [30]);
		gsc.CheckForItemAchievements ();
		Assert.True (Play.Gpg ("fashionAddict").unlocked);
	}

	[Fact]
	public void TheAchievementsPanelSignsInReportsAgainAndSignsOut () {
		GameStateControl gsc = Play.Start ();
		var logged = Play.Log ();
		GameStateControl.UnlockAchievementByName ("floaty");
		AchievementPanel panel = Host.Find<AchievementPanel> ();
		// No account is set yet, so the panel's sign-in fails within 1.1 seconds.
		Host.Tap ("DisplayAchievements");
		Host.Run (1.1f);
		Assert.Equal ("Google Play sign-in failed", panel.statusText.text);

		// With an account set, the next tap signs in and sends the earlier floaty unlock.
		System.Environment.SetEnvironmentVariable ("PLAY_GAMES_ACCOUNT", "alice");
		Host.Tap ("DisplayAchievements");
		Host.Run (1.1f);
		Assert.Equal ("Signed in as alice", panel.statusText.text);
		Assert.Equal (100, PlayGamesPlatform.Instance.progress [Play.Gpg ("floaty").platformId]);
		gsc.PostLeaderBoardScore (77);
		Host.Tap ("ShowLeaderboards");
		// ShowLeaderboards logs each stored score as an id followed by its value.
		Assert.Contains ("  CgkItp-k5f0WEAIQFQ 77", logged);

		Host.Tap ("LogOutFromGooglePlay=AchievementPanel");
		Assert.Equal ("Signed out of Google Play", panel.statusText.text);
		// Posted after sign-out, 99 never replaces the stored 77, and ShowAchievements logs no
		// list.
		gsc.PostLeaderBoardScore (99);
		Host.Tap ("ShowAchievements");
		Assert.Equal (77, PlayGamesPlatform.Instance.scores ["CgkItp-k5f0WEAIQFQ"]);
		Assert.DoesNotContain ("Play Games achievements of alice:", logged);
	}

	[Fact]
	public void TheKongregateCallbackSetsTheUser () {
		Play.Start ();
		// The text after the equals sign is the callback argument, split at each bar into user id,
		// user name and auth token.
		Host.Tap ("OnKongregateAPILoaded=42|bob|token");
		Assert.True (GameStateControl.isKongregate);
		Assert.Equal (42, GameStateControl.kongUserId);
		Assert.Equal ("bob", GameStateControl.kongUsername);
		Assert.Equal ("token", GameStateControl.kongGameAuthToken);
	}
}
