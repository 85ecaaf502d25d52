using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the levels that the code asks for, runs frames and turns taps into the
/// calls that the buttons, animation events and touches of the scenes make.
/// </summary>
public static class Host {

	public static void Load (string level) {
		EngineHost.LoadScene (level);
		Levels.Build (level);
		Console.WriteLine ("== level " + level + " ==");
	}

	/// <summary>
	/// Runs frames for the given seconds, loading each level that the code asks for on the way.
	/// </summary>
	public static void Run (float seconds) {
		for (float t = 0; t < seconds; t += EngineHost.StepSeconds) {
			EngineHost.Step ();
			if (Application.levelRequested != null)
				Load (Application.levelRequested);
		}
	}

	/// <summary>
	/// A tap: the answer (a button's index) to an open native dialog; a level to change to, as the
	/// menu does; "touch=x,y" or "touch=x,y,x2,y2", a finger on the screen from one point to
	/// another; or a method, "Name" or "Name=argument,...", called on the active object that holds
	/// it, as a button or an animation event does.
	/// </summary>
	public static void Tap (string tap) {
		int answer;
		string[] parts = tap.Split (new[] { '=' }, 2);
		if (NativeToolkit.openDialog != null && int.TryParse (tap, out answer) && answer >= 0 && answer < NativeToolkit.openDialog.buttons.Length)
			NativeToolkit.PressButton (answer);
		else if (tap == "SceneChange")
			Application.LoadLevel (tap);
		else if (parts [0] == "touch")
			Touch (Array.ConvertAll (parts [1].Split (','), float.Parse));
		else if (!Call (parts [0], parts.Length > 1 ? parts [1] : null))
			Console.WriteLine ("Nothing on the screen answers " + parts [0]);
	}

	static void Touch (float[] p) {
		Vector2 from = new Vector2 (p [0], p [1]);
		Vector2 to = p.Length > 3 ? new Vector2 (p [2], p [3]) : from;
		Input.touches = new[] { new UnityEngine.Touch { position = from, phase = TouchPhase.Began } };
		EngineHost.Step ();
		Input.touches = new[] { new UnityEngine.Touch { position = to, phase = TouchPhase.Ended } };
		EngineHost.Step ();
		Input.touches = new UnityEngine.Touch[0];
	}

	static bool Call (string method, string argument) {
		foreach (GameObject go in EngineHost.objects.ToArray ()) {
			foreach (MonoBehaviour b in go.activeInHierarchy ? go.GetComponents<MonoBehaviour> () : new MonoBehaviour[0]) {
				MethodInfo m = EngineHost.Find (b.GetType (), method);
				if (m != null) {
					ParameterInfo[] parameters = m.GetParameters ();
					string[] given = argument == null ? new string[0] : parameters.Length > 1 ? argument.Split (',') : new[] { argument };
					object[] args = new object[given.Length];
					for (int i = 0; i < args.Length; i++)
						args [i] = Convert (given [i], parameters [i].ParameterType);
					EngineHost.Call (b, method, args);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// An argument as the scene would hand it on: text or a number as it is, an achievement by its
	/// name, a component by its type's name.
	/// </summary>
	static object Convert (string argument, Type type) {
		if (type == typeof(BFAchievement))
			return GameStateControl.AllAchievements.Find (a => a.name == argument);
		if (typeof(Component).IsAssignableFrom (type))
			return Find<Component> (c => c.GetType ().Name == argument);
		return System.Convert.ChangeType (argument, type);
	}

	/// <summary>
	/// The first component of the scene, active or not, that is a T and passes the test.
	/// </summary>
	public static T Find<T> (Func<T, bool> test = null) where T : Component {
		foreach (GameObject go in EngineHost.objects)
			foreach (T c in go.GetComponents<T> ())
				if (test == null || test (c))
					return c;
		return null;
	}

	/// <summary>
	/// What the screen shows: the level, the starfish, and each active object that shows text, a
	/// button or flies, at its place.
	/// </summary>
	public static string Screen () {
		var sb = new StringBuilder ();
		GameStateControl gsc = Find<GameStateControl> ();
		sb.AppendFormat ("-- {0}, {1:0.00} s{2}", Application.loadedLevelName, Time.time, gsc == null ? "" : ", starfish " + gsc.starfishCount);
		sb.AppendLine (Time.timeScale == 0 ? ", paused" : "");
		if (NativeToolkit.openDialog != null)
			sb.AppendLine ("dialog \"" + NativeToolkit.openDialog.title + "\": " + string.Join (" ", NativeToolkit.openDialog.buttons.Select ((b, i) => "[" + i + "] " + b)));
		foreach (NativeToolkit.Notification n in NativeToolkit.notifications)
			sb.AppendLine ("notification in " + n.delayMinutes + " min: " + n.title);
		foreach (GameObject go in EngineHost.objects)
			if (go.transform.parent == null)
				Describe (go.transform, 0, sb);
		return sb.ToString ();
	}

	static string Faded (Transform panel) {
		CanvasRenderer renderer = panel.GetComponent<CanvasRenderer> ();
		float alpha = renderer == null ? 1 : renderer.GetAlpha ();
		return alpha < 1 ? " alpha " + alpha.ToString ("0.0") : "";
	}

	static void Describe (Transform t, int depth, StringBuilder sb) {
		if (!t.gameObject.activeSelf)
			return;
		Text text = t.GetComponent<Text> ();
		Button button = t.GetComponent<Button> ();
		string line = (text != null && text.text != string.Empty && text.enabled ? " \"" + text.text + "\"" : "")
			+ (button != null ? button.interactable ? " [on]" : " [off]" : "")
			+ (t.GetComponent<Renderer> () != null ? " (art)" : "")
			+ (t.GetComponent<Rigidbody2D> () != null ? " at " + (Vector2)t.position + Faded (t) : "")
			+ (t.GetComponent<RawImage> () != null && t.GetComponent<RawImage> ().texture != null ? " picture " + t.GetComponent<RawImage> ().texture.width + "x" + t.GetComponent<RawImage> ().texture.height : "")
			+ (!t.localEulerAngles.Equals (new Vector3 ()) ? " turned " + t.localEulerAngles : "")
			+ (t.localScale.x != 1 ? " scale " + t.localScale.x.ToString ("0.0") : "")
			+ (t.GetComponent<ParticleSystem> () != null && t.GetComponent<ParticleSystem> ().isPlaying && t.GetComponent<ParticleSystem> ().enableEmission ? " emitting" : "");
		if (line != string.Empty)
			sb.AppendLine (new string (' ', depth * 2) + t.name + line);
		foreach (Transform child in t)
			Describe (child, depth + 1, sb);
	}
}
