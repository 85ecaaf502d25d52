// Stand-in for the Unity engine's UI, rendering, animation and audio (UnityEngine, UnityEngine.UI).
// Nothing is drawn or played: each part keeps the state that the game sets, and sound is logged.
using System.Collections.Generic;

namespace UnityEngine {

	public class Canvas : Behaviour {
		public Camera worldCamera;
		public bool overrideSorting;
	}

	public class CanvasRenderer : Component {
		float alpha = 1;

		public void SetAlpha (float value) { alpha = value; }
		public float GetAlpha () { return alpha; }
	}

	public class Renderer : Component {
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public bool isPlaying;

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { return bools.ContainsKey (name) && bools [name]; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) {
			Debug.Log ("Sound " + (clip == null ? "(none)" : clip.name) + " at " + position);
		}
	}

	/// <summary>
	/// A picture of the screen's size. Nothing is drawn, so what it reads is blank.
	/// </summary>
	public class Texture2D : Object {
		public readonly int width, height;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = new Color (1, 1, 1, 1);
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
	}

	public class RawImage : Graphic {
		public Texture2D texture;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class GraphicRaycaster : Behaviour {
	}
}
