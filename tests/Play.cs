/*
 * Test helpers that wipe process-wide state before each test, load a level through Host and return
 * the objects the tests check. Fresh points PlayerPrefs at a new temporary file and empties the
 * Play Games fake's sign-in, progress, steps and scores, along with other static flags. Start
 * calls Fresh and then loads a level, while Restart loads without Fresh, so whatever the previous
 * run saved is read back. Because every test shares these statics, the assembly turns off parallel
 * test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a device with nothing saved, and builds levels through the example.
/// </summary>
static class Play {

	/// <summary>
	/// Resets static state so that no test sees what an earlier test left behind; the optional
	/// account is the name the Play Games fake signs in with.
	/// </summary>
	public static void Fresh (string account = null) {
		// A new GUID file name means nothing saved by an earlier test is read.
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".json"));
		// With a null account sign-in fails, as the achievements panel test shows.
		Environment.SetEnvironmentVariable ("PLAY_GAMES_ACCOUNT", account);
		PlayGamesPlatform.Instance.SignOut ();
		PlayGamesPlatform.Instance.progress.Clear ();
		PlayGamesPlatform.Instance.steps.Clear ();
		PlayGamesPlatform.Instance.scores.Clear ();
		Social.Active = new Local ();
		Time.timeScale = 1;
		NativeToolkit.openDialog = null;
		NativeToolkit.notifications.Clear ();
		Advertisement.viewerSkips = false;
		GameStateControl.lastLoadedLevelName = null;
	}

	public static GameStateControl Start (string level = "Main", string account = null) {
		Fresh (account);
		Host.Load (level);
		// A tenth of a second lets the level's start-up code run before the controller is looked
		// up.
		Host.Run (0.1f);
		return Host.Find<GameStateControl> ();
	}

	/// <summary>
	/// The level again, as after a restart of the game.
	/// </summary>
	public static GameStateControl Restart (string level = "Main") {
		// No Fresh here, so the PlayerPrefs file from Start is kept and the level loads the saved
		// state.
		Host.Load (level);
		Host.Run (0.1f);
		return Host.Find<GameStateControl> ();
	}

	public static GUIEvents Gui { get { return Host.Find<GUIEvents> (); } }

	public static Button[] GameOverButtons { get { return Gui.gameOverPanel.GetComponentsInChildren<Button> (); } }

	public static BFAchievement Gpg (string name) {
		// The first Google Play entry with that name; List.Find gives null when none matches.
		return GameStateControl.AllAchievements.Find (a => a.name == name && a.platform == AchievementPlatform.GooglePlayGames);
	}

	public static List<string> Log () {
		var logged = new List<string> ();
		// The handler is never removed, so the list keeps filling for the rest of the process with
		// every message logged after the call.
		Application.logMessageReceived += (message, stackTrace, type) => logged.Add (message);
		return logged;
	}
}
