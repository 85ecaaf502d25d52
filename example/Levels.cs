/*
 * Build is called by Host.Load right after EngineHost.LoadScene has emptied the scene, so every
 * level starts from nothing and its objects are created here in code. The helpers stack on each
 * other: Make creates a named object with components, Ui adds the UI parts and fills the screen,
 * and Hidden, Panel, Label and Pressable start from Ui. BuildGame sets the references between
 * GameStateControl, GUIEvents and Score in both directions before any engine step runs, so each
 * behaviour's Start already finds them. Pearl and Item take their objects back out of the scene
 * with EngineHost.Prefab, so the game code can instantiate copies of them.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of each level in code and wires their public fields, as the engine's scenes
/// would. The art is blank placeholders.
/// </summary>
public static class Levels {

	/// <summary>
	/// Main, Endless and Pachinko share one layout, and only Pachinko adds the two tagged bodies at
	/// the end. An unknown name throws after LoadScene has already cleared the old scene, which
	/// leaves the host with an empty scene.
	/// </summary>
	public static void Build (string level) {
		switch (level) {
		case "TitleScreen": BuildTitle (); break;
		case "SceneChange": BuildSceneChange (); break;
		case "Main":
		case "Endless":
		case "Pachinko": BuildGame (level == "Pachinko"); break;
		default: throw new ArgumentException ("No such level: " + level);
		}
	}

	static void BuildTitle () {
		// This GameStateControl is built for the title screen alone, because the next load clears
		// it along with every other object.
		GameStateControl gsc = Make ("GameStateControl", null, typeof(GameStateControl)).GetComponent<GameStateControl> ();
		GameObject titleObject = Make ("Title", null, typeof(Title), typeof(ParticleSystem));
		Title title = titleObject.GetComponent<Title> ();
		title.gsc = gsc;
		title.ps = titleObject.GetComponent<ParticleSystem> ();
		// Both labels are children of the Title object, so Host.Screen lists them indented under
		// it.
		title.clickToStartText = Label ("TapToStart", titleObject);
		title.loadingText = Label ("Loading", titleObject);
	}

	static void BuildSceneChange () {
		GameObject screen = Make ("SceneChange", null, typeof(SceneChange), typeof(ScreenFader));
		SceneChange change = screen.GetComponent<SceneChange> ();
		change.sf = screen.GetComponent<ScreenFader> ();
		change.gameModeText = Label ("GameMode", screen);
		change.loadingText = Label ("Loading", screen);
	}

	static void BuildGame (bool pachinko) {
		// The MainCamera tag is the one Unity's Camera.main looks for. A z of -10 puts the camera
		// in front of the 2D scene at z 0.
		GameObject camera = Make ("Main Camera", null, typeof(Camera), typeof(OnPointer));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 0, -10);
		GameObject fish = Make ("Fish", null, typeof(BoxCollider2D));

		GameStateControl gsc = Make ("GameStateControl", null, typeof(GameStateControl)).GetComponent<GameStateControl> ();
		// Every public GameObject field of GameStateControl gets a placeholder named after the
		// field, so a new field of that type is filled without further code. The model fish below
		// relies on this loop having set rocket, windUpKey and hypnoEyes.
		foreach (FieldInfo field in typeof(GameStateControl).GetFields ())
			if (field.FieldType == typeof(GameObject))
				field.SetValue (gsc, Item (field.Name));
		Score score = Make ("Score", null, typeof(Score)).GetComponent<Score> ();

		GameObject canvas = Ui ("Canvas", null, typeof(Canvas), typeof(GraphicRaycaster), typeof(GUIEvents));
		canvas.tag = "ScreenSpaceCanvas";
		GameObject overlay = Ui ("OverlayCanvas", null, typeof(Canvas), typeof(GraphicRaycaster));
		GUIEvents gui = canvas.GetComponent<GUIEvents> ();
		// The references go both ways, and they must all be set before Host.Run steps the engine,
		// because Start and Update use them at once. Score.Start, for example, calls
		// UpdateStarfishCount, which reads gsc and starfishAnimator.
		gsc.gui = gui;
		gsc.score = score;
		gui.gsc = gsc;
		gui.score = score;
		score.gsc = gsc;
		score.gui = gui;
		gui.overlayCanvas = overlay;
		// This AudioClip has a name and nothing else, so the game has something to refer to.
		gui.cashRegister = new AudioClip { name = "cashRegister" };

		gui.scoreGroup = Ui ("ScoreGroup", canvas);
		gui.scoreValueText = Label ("Score", gui.scoreGroup);
		gui.highScoreValueText = Label ("HighScore", gui.scoreGroup);
		// Score.UpdateStarfishCount sets the "count" bool on this Animator, so the group needs
		// one.
		gui.starfishGroup = Ui ("StarfishGroup", canvas, typeof(Animator));
		score.starfishText = Label ("Starfish", gui.starfishGroup);
		score.starfishAnimator = gui.starfishGroup.GetComponent<Animator> ();

		// The game-over panel, and on its child of the same name the groups that GameOverPanel shows.
		GameObject over = Panel ("GameOverPanelRoot", canvas, 0, 0, typeof(PolaroidImage));
		gui.gameOverPanel = over.transform;
		gui.polaroid = over.GetComponent<PolaroidImage> ();
		// The photo starts hidden. PolaroidImage.ShowPolaroid hands it the captured texture and
		// shows it.
		gui.polaroid.photo = Hidden (Ui ("Polaroid", over, typeof(RawImage))).GetComponent<RawImage> ();
		GameObject overPanel = Ui ("GameOverPanel", over, typeof(GameOverPanel));
		GameOverPanel gameOver = overPanel.GetComponent<GameOverPanel> ();
		gameOver.gsc = gsc;
		gameOver.tipText = Hidden (Ui ("TipTextGroup", overPanel, typeof(TipTextGroup)));
		TipTextGroup tips = gameOver.tipText.GetComponent<TipTextGroup> ();
		tips.gsc = gsc;
		tips.logo = Ui ("Logo", gameOver.tipText, typeof(Image)).GetComponent<Image> ();
		tips.textObject = Hidden (Ui ("Tip", gameOver.tipText, typeof(Text), typeof(Animator)));
		tips.tipText = tips.textObject.GetComponent<Text> ();
		gameOver.AndroidPromotion = Hidden (Ui ("AndroidPromotion", overPanel));
		gameOver.AdPromotion = Hidden (Pressable ("ShowAd", overPanel).gameObject);
		gameOver.fullscreenButton = Hidden (Pressable ("Fullscreen", overPanel).gameObject);
		gameOver.backButton = Hidden (Pressable ("Back", overPanel).gameObject);
		gameOver.WinGroup = Hidden (Ui ("WinGroup", overPanel));
		gameOver.PresentGroup = Hidden (Pressable ("DisplayPresentGUI", overPanel).gameObject);
		gameOver.ChangeOutfitGroup = Hidden (Pressable ("DisplayInventory", overPanel).gameObject);
		// No field holds this button. It exists so that the screen shows it and a tap on it can be
		// traced.
		Pressable ("DisplayAchievements", overPanel);
		gui.gambleButton = Pressable ("StartGambling", overPanel, typeof(Animator));
		gui.gambleText = Label ("GambleText", overPanel);
		gui.gambleArrows = Ui ("GambleArrows", gui.gambleButton.gameObject);

		GameObject inventory = Panel ("InventoryPanel", canvas, 0, 600);
		Pressable ("LeaveInventory", inventory);
		gui.inventoryPanel = inventory.transform;
		gui.modelFish = Hidden (Ui ("ModelFish", inventory, typeof(weight)));
		gui.modelFish.transform.localScale = new Vector3 (0.1f, 0.1f, 1);
		// Each worn item becomes a copy under the hidden model fish, so its behaviours stay
		// inactive in the hierarchy and do not run until the inventory shows the model.
		foreach (GameObject worn in new[] { gsc.rocket, gsc.windUpKey, gsc.hypnoEyes })
			((GameObject)UnityEngine.Object.Instantiate (worn, new Vector3 (), new Quaternion ())).transform.parent = gui.modelFish.transform;

		GameObject achievements = Panel ("AchievementPanel", canvas, 0, -600, typeof(AchievementPanel));
		gui.achievementPanel = achievements.transform;
		achievements.GetComponent<AchievementPanel> ().gsc = gsc;
		achievements.GetComponent<AchievementPanel> ().statusText = Label ("SignInStatus", achievements);
		// These buttons are named after AchievementPanel or GUIEvents methods, and Host.Tap calls
		// such methods by name on active objects.
		Pressable ("ShowAchievements", achievements);
		Pressable ("ShowLeaderboards", achievements);
		Pressable ("LogOutFromGooglePlay", achievements);
		Pressable ("LeaveAchievements", achievements);

		GameObject checkpoint = Panel ("CheckpointPanel", canvas, 0, 0, typeof(CheckpointPanel));
		gui.checkpointPanel = checkpoint.transform;
		checkpoint.GetComponent<CheckpointPanel> ().newStuff = Hidden (Ui ("NewStuff", checkpoint));
		// The text is set here because nothing else fills it. It appears only once
		// CheckpointPanel.DisplayNewStuff activates its parent.
		Label ("NewStuffText", checkpoint.GetComponent<CheckpointPanel> ().newStuff).text = "New items to unlock!";
		gui.checkPointTarget = Ui ("CheckpointTarget", canvas).transform;
		gui.checkPointTarget.localPosition = new Vector3 (0, 150, 0);

		GameObject pachinkoPanel = Panel ("PachinkoPanel", canvas, 0, 0);
		gui.pachinkoPanel = pachinkoPanel.transform;
		gui.gamblePachinkoButton = Pressable ("UnlockPachinko", pachinkoPanel, typeof(Animator));

		GameObject win = Panel ("PachinkoWinPanel", canvas, -960, 0, typeof(PachinkoWin));
		gui.pachinkoWinPanel = win.transform;
		PachinkoWin prize = win.GetComponent<PachinkoWin> ();
		// Only the hide button goes in prize.buttons, so PachinkoWin.Activate and Deactivate
		// toggle it alone. GambleAgain is left out and stays interactable.
		prize.buttons = new[] { Pressable ("HidePachinkoWinGUI", win) };
		// The button starts locked, and PachinkoWin.Activate unlocks it.
		prize.buttons [0].interactable = false;
		gui.gamblePachinkoWinButton = Pressable ("GambleAgain", win);
		prize.reward = Hidden (Ui ("Reward", win));
		prize.rewardText = Label ("RewardText", prize.reward);
		prize.oyster = Hidden (Ui ("Oyster", win, typeof(PresentOyster), typeof(Animator), typeof(Canvas)));
		PresentOyster oyster = prize.oyster.GetComponent<PresentOyster> ();
		oyster.gsc = gsc;
		oyster.anim = prize.oyster.GetComponent<Animator> ();
		oyster.presentTune = new AudioClip { name = "presentTune" };
		oyster.presentPosition = Ui ("PresentPosition", prize.oyster).transform;
		oyster.topText = Label ("TopText", prize.oyster);
		oyster.bottomText = Label ("BottomText", prize.oyster);
		oyster.starfishImage = Hidden (Ui ("StarfishImage", prize.oyster));
		oyster.starfishText = Label ("StarfishText", oyster.starfishImage);
		oyster.button1 = Pressable ("BackToMainGame", prize.oyster);
		oyster.button2 = Pressable ("StartGambling", prize.oyster);
		oyster.button3 = Pressable ("DisplayInventory", prize.oyster);
		// Starfish.TriggerCollect adds each pearl's worth to starfishCount and also counts one
		// pearl. The worths run 50, 100, 150, 200, 300, from brown to black.
		oyster.pearl1 = Pearl ("brownPearl", 50);
		oyster.pearl2 = Pearl ("redPearl", 100);
		oyster.pearl3 = Pearl ("greenPearl", 150);
		oyster.pearl4 = Pearl ("bluePearl", 200);
		oyster.pearl5 = Pearl ("blackPearl", 300);

		// The medal toast sits on the overlay canvas, and NGPanelTarget at (250, 200) is a
		// separate point that code can fly it to.
		GameObject toast = Panel ("NGPanel", overlay, 0, 200, typeof(NewGroundsPanel));
		gui.NGPanel = toast.transform;
		toast.GetComponent<NewGroundsPanel> ().nameText = Label ("MedalName", toast);
		gui.NGPanelTarget = Ui ("NGPanelTarget", overlay).transform;
		gui.NGPanelTarget.localPosition = new Vector3 (250, 200, 0);
		gui.pausePanel = Hidden (Ui ("PausePanel", overlay)).transform;
		Label ("Paused", gui.pausePanel.gameObject).text = "Paused";

		if (pachinko) {
			foreach (string tag in new[] { "Ramfish", "Eel" }) {
				// Each body is tagged with its own name, because code that searches by tag finds
				// these objects that way.
				GameObject body = Make (tag, null, typeof(Rigidbody2D));
				body.tag = tag;
				body.transform.position = new Vector3 (0, 4, 0);
				body.GetComponent<Rigidbody2D> ().isKinematic = true;
			}
		}
	}

	/// <summary>
	/// An object with a null parent stays at the root, and Host.Screen walks each root down through
	/// its children.
	/// </summary>
	static GameObject Make (string name, GameObject parent, params Type[] components) {
		GameObject go = new GameObject (name, components);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Ui (string name, GameObject parent, params Type[] components) {
		// RectTransform comes first so that the object's transform is a RectTransform, which the
		// cast below relies on. The requested components follow at index 2 onward.
		Type[] all = new Type[components.Length + 2];
		all [0] = typeof(RectTransform);
		all [1] = typeof(CanvasRenderer);
		components.CopyTo (all, 2);
		GameObject go = Make (name, parent, all);
		((RectTransform)go.transform).sizeDelta = new Vector2 (Screen.width, Screen.height);
		// The local position is reset after parenting, so every UI object starts at its parent's
		// origin until the caller moves it.
		go.transform.localPosition = new Vector3 ();
		return go;
	}

	/// <summary>
	/// SetActive(false) also hides all children in the hierarchy. The same object is returned so
	/// the call can wrap a creation.
	/// </summary>
	static GameObject Hidden (GameObject go) {
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// A panel that flies: starts hidden where given, on a body without gravity whose drag settles it.
	/// </summary>
	static GameObject Panel (string name, GameObject parent, float x, float y, params Type[] components) {
		GameObject panel = Hidden (Ui (name, parent, components));
		panel.transform.localPosition = new Vector3 (x, y, 0);
		// The body is added after Ui's components, so every panel gets one whatever types are
		// passed. EngineHost.Step simulates only bodies on active objects, so a panel stays where
		// it is while hidden.
		Rigidbody2D body = panel.AddComponent<Rigidbody2D> ();
		body.gravityScale = 0;
		body.drag = 6;
		return panel;
	}

	static Text Label (string name, GameObject parent) {
		return Ui (name, parent, typeof(Text)).GetComponent<Text> ();
	}

	/// <summary>
	/// A button, named after what it calls.
	/// </summary>
	static Button Pressable (string name, GameObject parent, params Type[] components) {
		return Ui (name, parent, components).AddComponent<Button> ();
	}

	static GameObject Pearl (string name, int worth) {
		// The Renderer makes Host.Screen mark copies of the pearl as art. The original leaves the
		// scene through Prefab and is neither listed nor updated.
		GameObject pearl = Make (name, null, typeof(Renderer), typeof(Starfish));
		pearl.GetComponent<Starfish> ().type = CollectibleType.pearl;
		pearl.GetComponent<Starfish> ().worth = worth;
		return EngineHost.Prefab (pearl);
	}

	/// <summary>
	/// The placeholder prefab of an item; the three that move carry their behaviours.
	/// </summary>
	static GameObject Item (string name) {
		GameObject item = Make (name, null, typeof(Renderer));
		// The rocket's ParticleSystem is on the item itself and is handed to Rocket.ps.
		if (name == "rocket")
			item.AddComponent<Rocket> ().ps = item.AddComponent<ParticleSystem> ();
		if (name == "windUpKey")
			item.AddComponent<windUpKey> ();
		if (name == "hypnoEyes") {
			hypnoEyes eyes = item.AddComponent<hypnoEyes> ();
			// The eyes are created as children before Prefab, so every copy of the item carries
			// them.
			eyes.leftEye = Make ("LeftEye", item).transform;
			eyes.rightEye = Make ("RightEye", item).transform;
		}
		return EngineHost.Prefab (item);
	}
}
