// Stand-in for the Unity engine's 2D physics, camera and touch input (UnityEngine): bodies that
// move under force, drag and gravity, box colliders that a ray finds, an orthographic camera, and
// touches that the host sets.
namespace UnityEngine {

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public float mass = 1;
		public float drag;
		public float gravityScale = 1;
		public Vector2 velocity;
		Vector2 force;

		public void AddForce (Vector2 f) { force = force + f; }
		public void WakeUp () { }

		internal void Simulate (float dt) {
			if (!isKinematic) {
				velocity = (velocity + (force / mass + Physics2D.gravity * gravityScale) * dt) * (1 / (1 + drag * dt));
				transform.position = transform.position + (Vector3)(velocity * dt);
			}
			force = Vector2.zero;
		}
	}

	public class Collider2D : Behaviour {
		internal virtual bool OverlapPoint (Vector2 point) { return false; }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);

		internal override bool OverlapPoint (Vector2 point) {
			Vector3 centre = transform.position;
			return System.Math.Abs (point.x - centre.x) <= size.x / 2 && System.Math.Abs (point.y - centre.y) <= size.y / 2;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2 (0, -9.81f);

		/// <summary>
		/// The game casts straight into the screen, so this hits the collider under the origin.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			foreach (GameObject go in EngineHost.objects) {
				Collider2D c = go.activeInHierarchy ? go.GetComponent<Collider2D> () : null;
				if (c != null && c.enabled && c.OverlapPoint (origin))
					return new RaycastHit2D { collider = c };
			}
			return new RaycastHit2D ();
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>
		/// The camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera"))
					if (go.GetComponent<Camera> () != null)
						return go.GetComponent<Camera> ();
				return null;
			}
		}

		public Ray ScreenPointToRay (Vector3 position) {
			float unitsPerPixel = orthographicSize * 2 / Screen.height;
			Vector3 offset = new Vector3 ((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, 0);
			return new Ray (transform.position + offset, Vector3.forward);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		/// <summary>The touches of this frame, set by the host.</summary>
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches [index]; }
	}
}
