/*
 * Checks the screens around play: the loaders, Pachinko, the sliding panels, the toasts, pause,
 * the store link, the cosmetic animations and touches. Tests advance by frames with Steps or by
 * seconds with Host.Run, then read positions, texts and Application.levelRequested.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PanelTests {

	/// <summary>
	/// Counts whole frames through EngineHost.Step, for checks measured in frames rather than
	/// seconds.
	/// </summary>
	static void Steps (int count) {
		for (int i = 0; i < count; i++)
			EngineHost.Step ();
	}

	/// <summary>
	/// With fresh prefs, the title requests Main within 8 frames, and the loading text gains a dot
	/// every 15 frames and wraps after three. Once Endless is saved as the last mode, the title
	/// requests Endless after one frame.
	/// </summary>
	[Fact]
	public void TheTitleLoadsTheLastModeWhileLoadingAnimates () {
		Play.Fresh ();
		Host.Load ("TitleScreen");
		Steps (8);
		Title title = Host.Find<Title> ();
		Assert.Equal ("Main", Application.levelRequested);
		Assert.False (title.clickToStartText.enabled);
		var shown = new List<string> ();
		for (int i = 0; i < 5; i++) {
			shown.Add (title.loadingText.text);
			Steps (15);
		}
		Assert.Equal (new[] { "Loading", "Loading.", "Loading..", "Loading...", "Loading" }, shown);

		Play.Restart ("Endless").Save ();
		Host.Load ("TitleScreen");
		Steps (1);
		Assert.Equal ("Endless", Application.levelRequested);
	}

	/// <summary>
	/// The other mode's name shows at once; no level is requested after 48 frames, and the other
	/// mode is requested by frame 52.
	/// </summary>
	[Fact]
	public void TheModeChangeScreenLoadsTheOtherModeAfterASecond () {
		foreach (string last in new[] { "Main", "Endless" }) {
			Play.Fresh ();
			GameStateControl.lastLoadedLevelName = last;
			Host.Load ("SceneChange");
			Steps (48);
			Assert.Null (Application.levelRequested);
			Assert.Equal (last == "Main" ? "Endless Mode" : "Level Mode", Host.Find<SceneChange> ().gameModeText.text);
			Steps (4);
			Assert.Equal (last == "Main" ? "Endless" : "Main", Application.levelRequested);
			Assert.Equal ("Loading", Host.Find<SceneChange> ().loadingText.text);
		}
	}

	/// <summary>
	/// With 4 deaths since the last to-do, unlocking takes 100 of the 200 starfish and zeroes that
	/// count. The Ramfish and Eel then fall below y 0, and the panel leaves past x 900 and is
	/// hidden 4 s later. At 99 starfish, one short, both gamble buttons are off, but the first
	/// win-panel button stays on. BackToMainGame returns to the last mode: Endless, then the Main
	/// set by hand.
	/// </summary>
	[Fact]
	public void PachinkoUnlocksForTheFeeFreesTheFishAndLeadsBackToTheLastMode () {
		Play.Start ("Endless");
		Host.Tap ("DisplayRestartGUI");
		Host.Tap ("StartGambling");
		Host.Run (0.1f);
		Assert.Equal ("Pachinko", Application.loadedLevelName);
		GameStateControl gsc = Host.Find<GameStateControl> ();
		GUIEvents gui = Play.Gui;
		gsc.deathsSinceToDo = 4;
		Host.Tap ("DisplayPachinkoGUI");
		Assert.True (gui.gamblePachinkoButton.interactable);
		Host.Tap ("UnlockPachinko");
		Host.Run (1);
		Assert.Equal (100, gsc.starfishCount);
		Assert.Equal (0, gsc.deathsSinceToDo);
		Assert.False (gui.pachinkoLocked);
		Assert.True (GameObject.FindGameObjectsWithTag ("Ramfish") [0].transform.position.y < 0);
		Assert.True (GameObject.FindGameObjectsWithTag ("Eel") [0].transform.position.y < 0);
		Assert.True (gui.pachinkoPanel.position.x > 900);
		Host.Run (4);
		Assert.False (gui.pachinkoPanel.gameObject.activeSelf);
		Assert.Equal (100, Play.Restart ("Pachinko").starfishCount);
		Host.Find<GameStateControl> ().starfishCount = 99;
		Host.Tap ("DisplayPachinkoGUI");
		Host.Tap ("DisplayPachinkoWinGUI");
		Assert.False (Play.Gui.gamblePachinkoButton.interactable || Play.Gui.gamblePachinkoWinButton.interactable);
		Assert.True (Host.Find<PachinkoWin> ().buttons [0].interactable);
		Host.Tap ("BackToMainGame");
		Host.Run (0.1f);
		Assert.Equal ("Endless", Application.loadedLevelName);
		GameStateControl.lastLoadedLevelName = "Main";
		Host.Load ("Pachinko");
		Host.Tap ("BackToMainGame");
		Host.Run (0.1f);
		Assert.Equal ("Main", Application.loadedLevelName);
	}

	/// <summary>
	/// Each panel slides in within 3 s while the game-over panel sits past x 900 at alpha 0 with
	/// its buttons off. Leaving sends the inventory back to y 600 and the achievements to y −600,
	/// and restores the game-over panel.
	/// </summary>
	[Fact]
	public void TheInventoryAndAchievementPanelsFlyInAndBackOut () {
		Play.Start ();
		GUIEvents gui = Play.Gui;
		CanvasRenderer fade = gui.gameOverPanel.GetComponent<CanvasRenderer> ();
		Host.Tap ("DisplayRestartGUI");
		Host.Run (2);
		Host.Tap ("DisplayInventory");
		Host.Run (3);
		Assert.InRange (gui.inventoryPanel.position.y, -5, 5);
		Assert.True (gui.gameOverPanel.position.x > 900);
		Assert.Equal (0, fade.GetAlpha ());
		Assert.All (Play.GameOverButtons, b => Assert.False (b.interactable));
		Host.Tap ("LeaveInventory");
		Host.Run (3);
		Assert.InRange (gui.inventoryPanel.position.y, 595, 605);
		Assert.InRange (gui.gameOverPanel.position.x, -5, 5);
		Assert.Equal (1, fade.GetAlpha ());
		Assert.All (Play.GameOverButtons, b => Assert.True (b.interactable));

		Host.Tap ("DisplayAchievements");
		Host.Run (3);
		Assert.InRange (gui.achievementPanel.position.y, 0, 10);
		Assert.All (Play.GameOverButtons, b => Assert.False (b.interactable));
		Host.Tap ("LeaveAchievements");
		Host.Run (3);
		Assert.InRange (gui.achievementPanel.position.y, -605, -595);
		Assert.InRange (gui.gameOverPanel.position.x, -5, 5);
		Assert.All (Play.GameOverButtons, b => Assert.True (b.interactable));
	}

	/// <summary>
	/// The checkpoint panel settles near y 150 and shows its news between 1.9 s and 2.9 s, and
	/// hiding it lifts it to about 360. The toast for achievement 35 is near x 250 at 4.9 s, past x
	/// 600 at 6.9 s, and gone at 7.1 s.
	/// </summary>
	[Fact]
	public void TheCheckpointPanelDropsInAndTheMedalToastComesAndGoes () {
		Play.Start ();
		GUIEvents gui = Play.Gui;
		CheckpointPanel checkpoint = Host.Find<CheckpointPanel> ();
		Host.Tap ("DisplayCheckpointGUI");
		Host.Run (1.9f);
		Assert.False (checkpoint.newStuff.activeSelf);
		Host.Run (1);
		Assert.True (checkpoint.newStuff.activeSelf);
		Assert.InRange (checkpoint.transform.position.y, 145, 155);
		gui.HideCheckpointGUI ();
		Host.Run (3);
		Assert.InRange (checkpoint.transform.position.y, 355, 365);

		NewGroundsPanel toast = Host.Find<NewGroundsPanel> ();
		GameStateControl.DisplayAchievement (GameStateControl.AllAchievements [35]);
		Assert.Equal ("A shocking end", toast.nameText.text);
		Host.Run (4.9f);
		Assert.InRange (toast.transform.position.x, 245, 255);
		Host.Run (2);
		Assert.True (toast.gameObject.activeSelf);
		Assert.True (toast.transform.position.x > 600);
		Host.Run (0.2f);
		Assert.False (toast.gameObject.activeSelf);
	}

	/// <summary>
	/// Three paused seconds leave the checkpoint panel at y 360 and its news unshown, so the
	/// pending call waits; 2.1 s after resuming, the news has shown.
	/// </summary>
	[Fact]
	public void PauseStopsTimePanelsAndPendingCallsUntilResumed () {
		Play.Start ();
		CheckpointPanel checkpoint = Host.Find<CheckpointPanel> ();
		Host.Tap ("DisplayCheckpointGUI");
		Host.Tap ("pauseGame");
		Host.Run (3);
		Assert.Equal (0, Time.timeScale);
		Assert.True (Play.Gui.pausePanel.gameObject.activeSelf);
		Assert.False (checkpoint.newStuff.activeSelf);
		Assert.Equal (360, checkpoint.transform.position.y);
		Host.Tap ("pauseGame");
		Host.Run (2.1f);
		Assert.Equal (1, Time.timeScale);
		Assert.False (Play.Gui.pausePanel.gameObject.activeSelf);
		Assert.True (checkpoint.newStuff.activeSelf);
	}

	/// <summary>
	/// Play.Log collects the log lines, where the stub's OpenURL writes the address.
	/// </summary>
	[Fact]
	public void TheStorePageOfTheAppOpens () {
		Play.Start ();
		var logged = Play.Log ();
		Application.bundleIdentifier = "com.example.test";
		Host.Tap ("OpenPlayStore");
		Assert.Contains ("OpenURL market://details?id=com.example.test", logged);
	}

	/// <summary>
	/// Each frame turns the key 1° on y and the left eye 5° on z: 1 and 5 after one frame, 21 and
	/// 105 after 21. Over those 21 frames the fish grows from 0.2 to about 1.
	/// </summary>
	[Fact]
	public void CosmeticsEmitGrowAndSpin () {
		Play.Start ();
		Rocket rocket = Host.Find<Rocket> ();
		rocket.StartEmission ();
		Assert.True (rocket.ps.isPlaying && rocket.ps.enableEmission);
		rocket.StopEmission ();
		Assert.False (rocket.ps.enableEmission);

		Transform fish = Play.Gui.modelFish.transform;
		hypnoEyes eyes = Host.Find<hypnoEyes> ();
		Transform key = Host.Find<windUpKey> ().transform;
		Host.Tap ("DisplayInventory");
		Steps (1);
		Assert.Equal (0.2f, fish.localScale.x, 3);
		Assert.Equal (new[] { 0, 1, 36f }, new[] { key.localEulerAngles.x, key.localEulerAngles.y, key.localEulerAngles.z });
		Assert.Equal (new[] { 5, -5f }, new[] { eyes.leftEye.localEulerAngles.z, eyes.rightEye.localEulerAngles.z });
		Steps (20);
		Assert.InRange (fish.localScale.x, 1, 1.01f);
		Assert.Equal (21, key.localEulerAngles.y);
		Assert.Equal (105, eyes.leftEye.localEulerAngles.z);
	}

	/// <summary>
	/// Records pointer messages in the order they arrive; its methods are private, which
	/// SendMessage still reaches in these stubs.
	/// </summary>
	class Receiver : MonoBehaviour {
		public List<string> got = new List<string> ();

		void OnPointerDown () { got.Add ("down"); }
		void OnPointerUpAsButton () { got.Add ("button"); }
		void OnPointerUp () { got.Add ("up"); }
	}

	/// <summary>
	/// On the 800 by 480 stub screen, a camera of size 5 at the origin maps pixel 256 to x −3,
	/// since (256 − 400) × 10 / 480 = −3, and maps 544 to +3, the two boxes' centres. The two-touch
	/// tap gives the left box only down and the right box only up, and 5,5 hits neither box.
	/// </summary>
	[Fact]
	public void ATouchSendsPointerMessagesToTheTouchedObject () {
		Play.Start ();
		Receiver left = new GameObject ("Left", typeof(BoxCollider2D), typeof(Receiver)).GetComponent<Receiver> ();
		Receiver right = new GameObject ("Right", typeof(BoxCollider2D), typeof(Receiver)).GetComponent<Receiver> ();
		left.transform.position = new Vector3 (-3, 0, 0);
		right.transform.position = new Vector3 (3, 0, 0);
		Host.Tap ("touch=256,240");
		Assert.Equal (new[] { "down", "button", "up" }, left.got);
		Host.Tap ("touch=256,240,544,240");
		Assert.Equal (new[] { "down", "button", "up", "down" }, left.got);
		Assert.Equal (new[] { "up" }, right.got);
		Host.Tap ("touch=5,5");
		Assert.Equal (4, left.got.Count);
		Assert.Single (right.got);
	}
}
