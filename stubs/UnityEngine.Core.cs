// Stand-in for the Unity engine's value types and static services (UnityEngine): vectors, colours,
// time, the application and its levels, the screen, the log, saved preferences and random numbers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override string ToString () { return string.Format ("({0:0.0}, {1:0.0})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString () { return string.Format ("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	/// <summary>Rotations are kept as angles on the transform; the game only passes an empty one.</summary>
	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Mathf {
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// An integer from min up to, not including, max.
		/// </summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Time {
		/// <summary>
		/// These are plain settable fields that change only when the host sets them; in Unity the
		/// engine advances time and deltaTime each frame and they are read-only.
		/// </summary>
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		/// <summary>
		/// The screen is a fixed but settable 800 by 480; Unity reports the device's size and makes
		/// it read-only.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application {
		public static string loadedLevelName;
		public static string bundleIdentifier;
		/// <summary>The level the code asked for; the host builds it.</summary>
		public static string levelRequested;

		public static event Action<string, string, LogType> logMessageReceived;

		/// <summary>
		/// Both only record the name for the host; Unity itself loads the level.
		/// </summary>
		public static void LoadLevel (string name) { levelRequested = name; }
		public static void LoadLevelAsync (string name) { levelRequested = name; }
		public static void ExternalCall (string functionName, params object[] args) { Debug.Log ("ExternalCall " + functionName + "(" + string.Join (", ", args) + ")"); }
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }

		internal static void Log (string message, LogType type) {
			Console.WriteLine ((type == LogType.Log ? "" : "[" + type + "] ") + message);
			logMessageReceived?.Invoke (message, string.Empty, type);
		}
	}

	public static class Debug {
		/// <summary>
		/// This is always true here; Unity gives false in a release build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log (object message) { Application.Log (message.ToString (), LogType.Log); }
		public static void LogError (object message) { Application.Log (message.ToString (), LogType.Error); }
		public static void LogException (Exception exception) { Application.Log (exception.ToString (), LogType.Exception); }
	}

	/// <summary>
	/// Kept in the file that the setting PLAYERPREFS_FILE names (playerprefs.json by default), so a
	/// later run reads what an earlier one saved.
	/// </summary>
	public static class PlayerPrefs {
		static string FilePath { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.json"; } }

		static Dictionary<string, string> Read () {
			return File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath)) : new Dictionary<string, string> ();
		}

		public static string GetString (string key) {
			string value;
			return Read ().TryGetValue (key, out value) ? value : string.Empty;
		}

		public static void SetString (string key, string value) {
			Dictionary<string, string> prefs = Read ();
			prefs [key] = value;
			File.WriteAllText (FilePath, JsonSerializer.Serialize (prefs));
		}
	}
}
