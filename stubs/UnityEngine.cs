// Stand-in for the Unity engine's scene objects (UnityEngine): objects, components, behaviours and
// transforms, kept in the scene that EngineHost runs. Written from what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Copies a game object with its children and components; references between the copied
		/// parts point at the copies, as the engine does.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject may be passed here, as the cast shows; Unity also copies a lone
			// component or other Object.
			var map = new Dictionary<object, object> ();
			GameObject copy = ((GameObject)original).CopyTree (map);
			foreach (object part in map.Values) {
				for (Type t = part.GetType (); t != null; t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue (part);
						if (value != null && map.ContainsKey (value))
							f.SetValue (part, map [value]);
					}
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.parent = null;
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// The object leaves the scene at once, and only a GameObject is accepted; Unity destroys
		/// at the end of the frame and also accepts a component.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			go.Unregister (true);
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject go in EngineHost.objects) {
				T found = go.activeInHierarchy ? go.GetComponent<T> () : null;
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public GameObject (string name, params Type[] componentTypes) {
			this.name = name;
			bool rect = Array.IndexOf (componentTypes, typeof(RectTransform)) >= 0;
			Add (rect ? new RectTransform () : new Transform ());
			foreach (Type t in componentTypes)
				if (t != typeof(RectTransform))
					AddComponent (t);
			EngineHost.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// behaviours.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		Component Add (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		/// <summary>
		/// Like the engine's serializer, gives a null public list field an empty list.
		/// </summary>
		public Component AddComponent (Type type) {
			Component c = Add ((Component)Activator.CreateInstance (type));
			foreach (FieldInfo f in type.GetFields ())
				if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition () == typeof(List<>) && f.GetValue (c) == null)
					f.SetValue (c, Activator.CreateInstance (f.FieldType));
			return c;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof(T));
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T[] GetComponents<T> () {
			return components.FindAll (c => c is T).ConvertAll (c => (T)(object)c).ToArray ();
		}

		public T[] GetComponentsInChildren<T> () {
			var found = new List<T> ();
			if (activeInHierarchy)
				Collect (found);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found) {
			foreach (Component c in components)
				if (c is T t)
					found.Add (t);
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf)
					child.gameObject.Collect (found);
		}

		/// <summary>
		/// Calls the named method, public or not, on each enabled behaviour of an active object.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			if (!Deliver (methodName, value == null ? new object[0] : new[] { value }))
				Debug.LogError ("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public void SendMessageUpwards (string methodName) {
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.Deliver (methodName, new object[0]);
		}

		bool Deliver (string methodName, object[] args) {
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray ())
					if (c is MonoBehaviour b && b.enabled && EngineHost.Call (b, methodName, args))
						received = true;
			return received;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return EngineHost.objects.FindAll (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}

		internal GameObject CopyTree (Dictionary<object, object> map) {
			var copy = (GameObject)MemberwiseClone ();
			map [this] = copy;
			copy.components = new List<Component> ();
			foreach (Component c in components) {
				Component cc = c.Copy ();
				map [c] = cc;
				copy.components.Add (cc);
			}
			copy.transform.children = new List<Transform> ();
			foreach (Transform child in transform.children) {
				GameObject childCopy = child.gameObject.CopyTree (map);
				copy.transform.children.Add (childCopy.transform);
			}
			EngineHost.objects.Add (copy);
			return copy;
		}

		internal void Unregister (bool destroy) {
			destroyed = destroy;
			EngineHost.objects.Remove (this);
			foreach (Transform child in transform.children)
				child.gameObject.Unregister (destroy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
		public void SendMessageUpwards (string methodName) { gameObject.SendMessageUpwards (methodName); }

		internal virtual Component Copy () { return (Component)MemberwiseClone (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override Component Copy () {
			var copy = (MonoBehaviour)base.Copy ();
			copy.started = false;
			return copy;
		}

		/// <summary>
		/// Calls the named method after the given seconds of scaled time.
		/// </summary>
		public void Invoke (string methodName, float time) {
			EngineHost.invokes.Add (new EngineHost.PendingInvoke { target = this, method = methodName, due = Time.time + time });
		}

		/// <summary>
		/// Drops this behaviour's pending calls of the named method.
		/// </summary>
		public void CancelInvoke (string methodName) {
			EngineHost.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}
	}

	/// <summary>
	/// Positions only: the world position is the parent's position plus the local one.
	/// </summary>
	public class Transform : Component, IEnumerable {
		/// <summary>
		/// A parent's rotation and scale never move a child here, unlike Unity, where they apply to
		/// the child's world position.
		/// </summary>
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localEulerAngles;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localEulerAngles = new Vector3 ((localEulerAngles.x + xAngle) % 360, (localEulerAngles.y + yAngle) % 360, (localEulerAngles.z + zAngle) % 360);
		}

		public Transform FindChild (string name) {
			return children.Find (child => child.name == name);
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;

		public Rect rect { get { return new Rect (-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
