// Stand-in for the Unity engine's player loop: the part of the host that creates the scene and
// runs its steps. One step: Start for new behaviours, then (unless timeScale is 0) time, 2D
// physics, FixedUpdate and due Invokes, then Update.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class EngineHost {
		public const float StepSeconds = 0.02f;

		internal class PendingInvoke {
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke> ();

		/// <summary>
		/// Drops the current scene, as loading a level does, and names the one being built.
		/// </summary>
		public static void LoadScene (string levelName) {
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear ();
			invokes.Clear ();
			Application.loadedLevelName = levelName;
			Application.levelRequested = null;
		}

		/// <summary>
		/// Takes a game object out of the scene, to serve as a prefab that the code instantiates.
		/// </summary>
		public static GameObject Prefab (GameObject go) {
			go.Unregister (false);
			return go;
		}

		public static void Step () {
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.started) {
					b.started = true;
					Call (b, "Start", new object[0]);
				}
			}
			Time.deltaTime = StepSeconds * Time.timeScale;
			if (Time.timeScale > 0) {
				Time.time += Time.deltaTime;
				foreach (GameObject go in objects.ToArray ()) {
					Rigidbody2D body = go.activeInHierarchy ? go.GetComponent<Rigidbody2D> () : null;
					if (body != null)
						body.Simulate (Time.deltaTime);
				}
				CallAll ("FixedUpdate");
				List<PendingInvoke> due = invokes.FindAll (i => i.due <= Time.time);
				due.Sort ((a, b) => a.due.CompareTo (b.due));
				foreach (PendingInvoke i in due) {
					if (invokes.Remove (i) && !i.target.gameObject.destroyed)
						Call (i.target, i.method, new object[0]);
				}
			}
			CallAll ("Update");
		}

		static void CallAll (string method) {
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && !b.gameObject.destroyed)
					Call (b, method, new object[0]);
		}

		static List<MonoBehaviour> Behaviours () {
			var found = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b && b.enabled)
							found.Add (b);
			return found;
		}

		/// <summary>
		/// Calls a method by name, public or not, as the engine does for messages; missing
		/// arguments take their defaults. Returns whether the target has such a method.
		/// </summary>
		public static bool Call (object target, string methodName, object[] args) {
			MethodInfo method = Find (target.GetType (), methodName);
			if (method == null)
				return false;
			ParameterInfo[] parameters = method.GetParameters ();
			var values = new object[parameters.Length];
			for (int i = 0; i < values.Length; i++)
				values [i] = i < args.Length ? args [i] : parameters [i].HasDefaultValue ? parameters [i].DefaultValue : null;
			try {
				method.Invoke (method.IsStatic ? null : target, values);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
			return true;
		}

		public static MethodInfo Find (Type type, string methodName) {
			for (Type t = type; t != null; t = t.BaseType) {
				MethodInfo m = Array.Find (t.GetMethods (BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == methodName);
				if (m != null)
					return m;
			}
			return null;
		}
	}
}
